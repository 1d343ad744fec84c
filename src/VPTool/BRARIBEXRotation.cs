/*
 * Converts 3-D rotations between rotation matrices, quaternions and Euler angles in radians, and
 * adds degree/radian and clamp helpers, all as static methods with no shared state. The 3×3
 * rotation sits in the M11–M33 fields of a Matrix4x4, read as row and column. Matrices built here
 * have M44 = 1 and zero translation. The quaternion paths go through that matrix, so QuatToEuler
 * is QuatToRotMat followed by RotMatToEuler. Every converter ends by snapping components below
 * 1e-6 in magnitude to zero. The order string selects the axis sequence, each method handles its
 * own set of orders, and an unmatched string leaves the method's starting default.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Numerics;
using System.Reflection.Emit;
using System.Security;
using System.Windows.Forms;
using static System.Net.WebRequestMethods;

namespace VPTool
{
    internal class BRARIBEXRotation
    {
        /// <summary>
        /// Used only by RotMatToQuat as the trace threshold that picks the w-led formula; at or
        /// below it the largest diagonal entry leads instead.
        /// </summary>
        private static readonly double Q_EPSILON = 1E-12;
        /// <summary>
        /// Upper bound for snapping small positive components to 0; comparisons promote the float
        /// operand to double.
        /// </summary>
        private static readonly double POS_EPSILON = 1E-06;
        /// <summary>
        /// Lower bound for snapping small negative components; for example cos((float)(π/2)) ≈
        /// -4.4e-8 lies between -1e-6 and 0 and becomes 0.
        /// </summary>
        private static readonly double NEG_EPSILON = -1E-06;

        /// <summary>
        /// 將value 限制在min & max之間
        /// </summary>
        /// <param name="value"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static float Clamp(float value, float min, float max)
        {
            // Applies the upper bound first, then the lower, so if min exceeds max the result is
            // min. Callers use it to keep asin arguments in [-1, 1], so float drift such as
            // 1.0000001 cannot turn into NaN.
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// 根據所選軸順序,將旋轉矩陣轉換為歐拉角
        /// </summary>
        /// <param name="Rotm"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public static Vector3 RotMatToEuler(Matrix4x4 Rotm, string order = "ZYX")
        {
            // Angles default to 0, so an order other than the four cases below returns (0, 0, 0).
            float x = 0.0f;
            float y = 0.0f;
            float z = 0.0f;

            switch (order)
            {
                // Reads the matrix as Rz(Z)·Ry(Y)·Rx(X): M31 = -sin Y, M32/M33 give X and M21/M11
                // give Z, with the common cos Y factor cancelling inside atan2.
                case "ZYX":
                    y = (float)Math.Asin(-Clamp(Rotm.M31, -1.0f, 1.0f));

                    // Gimbal lock is when |M31| reaches 1 (pitch ±90°). Otherwise the general
                    // branch runs.
                    if (Math.Abs(Rotm.M31) < 1f)
                    {
                        x = (float)Math.Atan2(Rotm.M32, Rotm.M33);
                        z = (float)Math.Atan2(Rotm.M21, Rotm.M11);
                    }
                    else
                    {
                        // Gimbal lock
                        x = 0f;
                        // With cos Y at 0 only a combined X/Z angle is recoverable, so X is fixed
                        // at 0 and Z takes the whole angle from the upper-left 2×2 block; for
                        // example M31 = -1 gives Y = asin(1) = π/2.
                        z = (float)Math.Atan2(-Rotm.M12, Rotm.M22);
                    }
                    break;

                // Reads the matrix as Rz(X)·Ry(Y)·Rz(Z), the layout EulerToRotMat builds for
                // "ZYZ", so for 0 < Y < π the angles round-trip: M33 = cos Y, M23/M13 = sin X/cos
                // X times sin Y, and M32/-M31 = sin Z/cos Z times sin Y.
                case "ZYZ":
                    if (Rotm.M33 < 1f)
                    {
                        if (Rotm.M33 > -1f)
                        {
                            x = (float)Math.Atan2(Rotm.M23, Rotm.M13);
                            // Acos needs no clamp here because the enclosing checks keep M33
                            // strictly inside (-1, 1), so Y lies in (0, π).
                            y = (float)Math.Acos(Rotm.M33);
                            z = (float)Math.Atan2(Rotm.M32, -Rotm.M31);
                        }
                        else
                        {
                            // Gimbal lock
                            x = (float)Math.Atan2(-Rotm.M21, Rotm.M22);
                            // M33 at or below -1 means Y = π; M21 and M22 then hold sin and cos of
                            // X − Z, so that difference is stored in X and Z is set to 0.
                            y = (float)Math.PI;
                            z = 0;
                        }
                    }
                    else
                    {
                        // Gimbal lock
                        x = (float)Math.Atan2(Rotm.M21, Rotm.M22);
                        // M33 at or above 1 means Y = 0, where the two Z turns add; M21/M22 give X
                        // + Z, which is stored entirely in X.
                        y = 0;
                        z = 0;
                    }
                    break;

                // Reads the matrix as Rz(Z)·Rx(X)·Ry(Y), which is the rotation EulerToQuat builds
                // for "ZXY" once QuatToRotMat turns it into a matrix: M32 = sin X, M31/M33 give Y
                // and M12/M22 give Z.
                case "ZXY":
                    x = (float)Math.Asin(Clamp(Rotm.M32, -1f, 1f));

                    if (Math.Abs(Rotm.M32) < 1f)
                    {
                        y = (float)Math.Atan2(-Rotm.M31, Rotm.M33);
                        z = (float)Math.Atan2(-Rotm.M12, Rotm.M22);
                    }
                    else
                    {
                        // Gimbal lock
                        y = 0f;
                        // With |sin X| = 1, Y is fixed at 0 and M21/M11 carry the combined angle;
                        // for X = +π/2 that is Z + Y.
                        z = (float)Math.Atan2(Rotm.M21, Rotm.M11);
                    }
                    break;

                // Reads the matrix as Ry(Y)·Rx(X)·Rz(Z): M23 = -sin X, M13/M33 give Y and M21/M22
                // give Z.
                case "YXZ":
                    x = (float)Math.Asin(-Clamp(Rotm.M23, -1f, 1f));

                    if (Math.Abs(Rotm.M23) < 1f)
                    {
                        y = (float)Math.Atan2(Rotm.M13, Rotm.M33);
                        z = (float)Math.Atan2(Rotm.M21, Rotm.M22);
                    }
                    else
                    {
                        // Gimbal lock
                        y = (float)Math.Atan2(-Rotm.M31, Rotm.M11);
                        // In gimbal lock Y takes the combined angle from M31 and M11 and Z is set
                        // to 0.
                        z = 0f;
                    }
                    break;
            }

            Vector3 shortestForm;
            shortestForm.X = x;
            shortestForm.Y = y;
            shortestForm.Z = z;

            // Angles strictly within 1e-6 rad of zero become exactly 0; exact zeros and larger
            // angles pass unchanged.
            if (shortestForm.X > 0 && shortestForm.X < POS_EPSILON) shortestForm.X = 0f;
            if (shortestForm.Y > 0 && shortestForm.Y < POS_EPSILON) shortestForm.Y = 0f;
            if (shortestForm.Z > 0 && shortestForm.Z < POS_EPSILON) shortestForm.Z = 0f;
            if (shortestForm.X < 0 && shortestForm.X > NEG_EPSILON) shortestForm.X = 0f;
            if (shortestForm.Y < 0 && shortestForm.Y > NEG_EPSILON) shortestForm.Y = 0f;
            if (shortestForm.Z < 0 && shortestForm.Z > NEG_EPSILON) shortestForm.Z = 0f;

            return shortestForm;
        }

        /// <summary>
        /// 根據ZYX or ZYZ,將歐拉角轉換為旋轉矩陣
        /// </summary>
        /// <param name="euler"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public static Matrix4x4 EulerToRotMat(Vector3 euler, string order = "ZYX")
        {
            // Only the 3×3 rotation block is written below, so M44 stays 1 and translation stays
            // 0; an order other than "ZYX" or "ZYZ" returns this block all zero.
            Matrix4x4 rotationMatrix = new Matrix4x4(
                0.0f, 0.0f, 0.0f, 0.0f,
                0.0f, 0.0f, 0.0f, 0.0f,
                0.0f, 0.0f, 0.0f, 0.0f,
                0.0f, 0.0f, 0.0f, 1.0f
            );

            // Full-angle sines and cosines here, unlike EulerToQuat, which works with half angles.
            float sx = (float)Math.Sin(euler.X);
            float cx = (float)Math.Cos(euler.X);
            float sy = (float)Math.Sin(euler.Y);
            float cy = (float)Math.Cos(euler.Y);
            float sz = (float)Math.Sin(euler.Z);
            float cz = (float)Math.Cos(euler.Z);

            switch (order)
            {
                // In this layout euler.X pairs with cos Y in M11 and M21, so it turns about Z, and
                // euler.Z pairs with cos Y in M32 and M33, so it turns about X. Example: euler =
                // (π/2, 0, 0) gives M21 = 1, M12 = -1, M33 = 1, a quarter turn about Z, and the
                // -4.4e-8 left in M11 and M22 is snapped to 0 below.
                case "ZYX":
                    // New matrix for ZYX rotation order
                    rotationMatrix.M11 = cx * cy;
                    rotationMatrix.M12 = cx * sy * sz - sx * cz;
                    rotationMatrix.M13 = cx * sy * cz + sx * sz;

                    rotationMatrix.M21 = sx * cy;
                    rotationMatrix.M22 = sx * sy * sz + cx * cz;
                    rotationMatrix.M23 = sx * sy * cz - cx * sz;

                    rotationMatrix.M31 = -sy;
                    rotationMatrix.M32 = cy * sz;
                    rotationMatrix.M33 = cy * cz;
                    break;

                // Builds Rz(X)·Ry(Y)·Rz(Z); RotMatToEuler's "ZYZ" case reads these entries back.
                case "ZYZ":
                    // New matrix for ZYZ rotation order
                    rotationMatrix.M11 = cx * cy * cz - sx * sz;
                    rotationMatrix.M12 = -cx * cy * sz - sx * cz;
                    rotationMatrix.M13 = cx * sy;

                    rotationMatrix.M21 = sx * cy * cz + cx * sz;
                    rotationMatrix.M22 = -sx * cy * sz + cx * cz;
                    rotationMatrix.M23 = sx * sy;

                    rotationMatrix.M31 = -sy * cz;
                    rotationMatrix.M32 = sy * sz;
                    rotationMatrix.M33 = cy;
                    break;
            }

            // Each of the nine entries is set to 0 when strictly within 1e-6 of zero, the positive
            // side first and then the negative; the passes cannot interfere because a snapped
            // entry is exactly 0.
            if (rotationMatrix.M11 > 0 && rotationMatrix.M11 < POS_EPSILON) rotationMatrix.M11 = 0f;
            if (rotationMatrix.M12 > 0 && rotationMatrix.M12 < POS_EPSILON) rotationMatrix.M12 = 0f;
            if (rotationMatrix.M13 > 0 && rotationMatrix.M13 < POS_EPSILON) rotationMatrix.M13 = 0f;
            if (rotationMatrix.M21 > 0 && rotationMatrix.M21 < POS_EPSILON) rotationMatrix.M21 = 0f;
            if (rotationMatrix.M22 > 0 && rotationMatrix.M22 < POS_EPSILON) rotationMatrix.M22 = 0f;
            if (rotationMatrix.M23 > 0 && rotationMatrix.M23 < POS_EPSILON) rotationMatrix.M23 = 0f;
            if (rotationMatrix.M31 > 0 && rotationMatrix.M31 < POS_EPSILON) rotationMatrix.M31 = 0f;
            if (rotationMatrix.M32 > 0 && rotationMatrix.M32 < POS_EPSILON) rotationMatrix.M32 = 0f;
            if (rotationMatrix.M33 > 0 && rotationMatrix.M33 < POS_EPSILON) rotationMatrix.M33 = 0f;

            if (rotationMatrix.M11 < 0 && rotationMatrix.M11 > NEG_EPSILON) rotationMatrix.M11 = 0f;
            if (rotationMatrix.M12 < 0 && rotationMatrix.M12 > NEG_EPSILON) rotationMatrix.M12 = 0f;
            if (rotationMatrix.M13 < 0 && rotationMatrix.M13 > NEG_EPSILON) rotationMatrix.M13 = 0f;
            if (rotationMatrix.M21 < 0 && rotationMatrix.M21 > NEG_EPSILON) rotationMatrix.M21 = 0f;
            if (rotationMatrix.M22 < 0 && rotationMatrix.M22 > NEG_EPSILON) rotationMatrix.M22 = 0f;
            if (rotationMatrix.M23 < 0 && rotationMatrix.M23 > NEG_EPSILON) rotationMatrix.M23 = 0f;
            if (rotationMatrix.M31 < 0 && rotationMatrix.M31 > NEG_EPSILON) rotationMatrix.M31 = 0f;
            if (rotationMatrix.M32 < 0 && rotationMatrix.M32 > NEG_EPSILON) rotationMatrix.M32 = 0f;
            if (rotationMatrix.M33 < 0 && rotationMatrix.M33 > NEG_EPSILON) rotationMatrix.M33 = 0f;

            return rotationMatrix;
        }

        /// <summary>
        /// 將Quaternioon四元數轉換為旋轉矩陣
        /// </summary>
        /// <param name="quaternion"></param>
        /// <returns></returns>
        public static Matrix4x4 QuatToRotMat(Quaternion quaternion)
        {
            Matrix4x4 rotationMatrix = new Matrix4x4(
                0.0f, 0.0f, 0.0f, 0.0f,
                0.0f, 0.0f, 0.0f, 0.0f,
                0.0f, 0.0f, 0.0f, 0.0f,
                0.0f, 0.0f, 0.0f, 1.0f
            );
            // Normalize the quaternion
            float norm = (float)Math.Sqrt(quaternion.W * quaternion.W + quaternion.X * quaternion.X + quaternion.Y * quaternion.Y + quaternion.Z * quaternion.Z);
            // The quaternion is rescaled to unit norm whenever its norm is nonzero; a norm of 0
            // yields all zeros.
            if (norm > 0f)
            {
                // Quaternion is a value type, so these divisions change only the local copy, not
                // the caller's value.
                quaternion.W /= norm;
                quaternion.X /= norm;
                quaternion.Y /= norm;
                quaternion.Z /= norm;
            }

            // Calculate rotation matrix elements
            rotationMatrix.M11 = quaternion.W * quaternion.W + quaternion.X * quaternion.X - quaternion.Y * quaternion.Y - quaternion.Z * quaternion.Z;
            // The diagonal uses the w² + x² − y² − z² form, which equals 1 − 2(y² + z²) only for a
            // unit quaternion, hence the normalization above. Example: (x, y, z, w) = (0, 0,
            // 0.7071, 0.7071) gives M11 = 0, M12 = -1, M21 = 1, M33 = 1, a quarter turn about Z.
            rotationMatrix.M12 = 2.0f * (quaternion.X * quaternion.Y - quaternion.W * quaternion.Z);
            rotationMatrix.M13 = 2.0f * (quaternion.W * quaternion.Y + quaternion.X * quaternion.Z);
            rotationMatrix.M21 = 2.0f * (quaternion.W * quaternion.Z + quaternion.X * quaternion.Y);
            rotationMatrix.M22 = quaternion.W * quaternion.W - quaternion.X * quaternion.X + quaternion.Y * quaternion.Y - quaternion.Z * quaternion.Z;
            rotationMatrix.M23 = 2.0f * (quaternion.Y * quaternion.Z - quaternion.W * quaternion.X);
            rotationMatrix.M31 = 2.0f * (quaternion.X * quaternion.Z - quaternion.W * quaternion.Y);
            rotationMatrix.M32 = 2.0f * (quaternion.W * quaternion.X + quaternion.Y * quaternion.Z);
            rotationMatrix.M33 = quaternion.W * quaternion.W - quaternion.X * quaternion.X - quaternion.Y * quaternion.Y + quaternion.Z * quaternion.Z;

            // The same 1e-6 snap as in EulerToRotMat is applied to the nine rotation entries.
            if (rotationMatrix.M11 > 0 && rotationMatrix.M11 < POS_EPSILON) rotationMatrix.M11 = 0f;
            if (rotationMatrix.M12 > 0 && rotationMatrix.M12 < POS_EPSILON) rotationMatrix.M12 = 0f;
            if (rotationMatrix.M13 > 0 && rotationMatrix.M13 < POS_EPSILON) rotationMatrix.M13 = 0f;
            if (rotationMatrix.M21 > 0 && rotationMatrix.M21 < POS_EPSILON) rotationMatrix.M21 = 0f;
            if (rotationMatrix.M22 > 0 && rotationMatrix.M22 < POS_EPSILON) rotationMatrix.M22 = 0f;
            if (rotationMatrix.M23 > 0 && rotationMatrix.M23 < POS_EPSILON) rotationMatrix.M23 = 0f;
            if (rotationMatrix.M31 > 0 && rotationMatrix.M31 < POS_EPSILON) rotationMatrix.M31 = 0f;
            if (rotationMatrix.M32 > 0 && rotationMatrix.M32 < POS_EPSILON) rotationMatrix.M32 = 0f;
            if (rotationMatrix.M33 > 0 && rotationMatrix.M33 < POS_EPSILON) rotationMatrix.M33 = 0f;

            if (rotationMatrix.M11 < 0 && rotationMatrix.M11 > NEG_EPSILON) rotationMatrix.M11 = 0f;
            if (rotationMatrix.M12 < 0 && rotationMatrix.M12 > NEG_EPSILON) rotationMatrix.M12 = 0f;
            if (rotationMatrix.M13 < 0 && rotationMatrix.M13 > NEG_EPSILON) rotationMatrix.M13 = 0f;
            if (rotationMatrix.M21 < 0 && rotationMatrix.M21 > NEG_EPSILON) rotationMatrix.M21 = 0f;
            if (rotationMatrix.M22 < 0 && rotationMatrix.M22 > NEG_EPSILON) rotationMatrix.M22 = 0f;
            if (rotationMatrix.M23 < 0 && rotationMatrix.M23 > NEG_EPSILON) rotationMatrix.M23 = 0f;
            if (rotationMatrix.M31 < 0 && rotationMatrix.M31 > NEG_EPSILON) rotationMatrix.M31 = 0f;
            if (rotationMatrix.M32 < 0 && rotationMatrix.M32 > NEG_EPSILON) rotationMatrix.M32 = 0f;
            if (rotationMatrix.M33 < 0 && rotationMatrix.M33 > NEG_EPSILON) rotationMatrix.M33 = 0f;

            return rotationMatrix;
        }

        /// <summary>
        /// 將旋轉矩陣轉換為Quaternioon四元數
        /// </summary>
        /// <param name="RotMatrix"></param>
        /// <returns></returns>
        public static Quaternion RotMatToQuat(Matrix4x4 RotMatrix)
        {
            // Starts from the identity (x, y, z, w) = (0, 0, 0, 1), though every branch below
            // overwrites all four components.
            Quaternion quaternion = new Quaternion(0f, 0f, 0f, 1f);

            // Calculate the quaternion from the rotation matrix
            double trace = RotMatrix.M11 + RotMatrix.M22 + RotMatrix.M33;
            // The largest of w, x, y, z is used as the square-root term, so the divisor 4·term
            // stays large; with the trace above 1e-12, w = ½√(trace + 1) exceeds 0.5. Example: the
            // identity has trace 3, so w = 1, scale = 0.25 and x = y = z = 0.
            if (trace > Q_EPSILON)
            {
                quaternion.W = (float)(0.5 * Math.Sqrt(trace + 1.0));
                float scale = 1f / (quaternion.W * 4.0f);
                quaternion.X = (RotMatrix.M32 - RotMatrix.M23) * scale;
                quaternion.Y = (RotMatrix.M13 - RotMatrix.M31) * scale;
                quaternion.Z = (RotMatrix.M21 - RotMatrix.M12) * scale;
            }
            else
            {
                // Otherwise the largest diagonal entry picks the leading component. Example: a
                // half turn about X has diagonal (1, -1, -1) and trace -1, so this branch gives x
                // = ½√4 = 1 and w = y = z = 0.
                if (RotMatrix.M11 > RotMatrix.M22 && RotMatrix.M11 > RotMatrix.M33)
                {
                    quaternion.X = (float)(0.5 * Math.Sqrt(RotMatrix.M11 - RotMatrix.M22 - RotMatrix.M33 + 1f));
                    float scale = 1f / (quaternion.X * 4.0f);
                    quaternion.W = (RotMatrix.M32 - RotMatrix.M23) * scale;
                    quaternion.Y = (RotMatrix.M21 + RotMatrix.M12) * scale;
                    quaternion.Z = (RotMatrix.M31 + RotMatrix.M13) * scale;
                }
                else if (RotMatrix.M22 > RotMatrix.M33)
                {
                    quaternion.Y = (float)(0.5 * Math.Sqrt(RotMatrix.M22 - RotMatrix.M33 - RotMatrix.M11 + 1f));
                    float scale = 1f / (quaternion.Y * 4.0f);
                    quaternion.W = (RotMatrix.M13 - RotMatrix.M31) * scale;
                    quaternion.X = (RotMatrix.M21 + RotMatrix.M12) * scale;
                    quaternion.Z = (RotMatrix.M32 + RotMatrix.M23) * scale;
                }
                else
                {
                    // Ties and an all-zero 3×3 block end up here; the zero block yields z = 0.5,
                    // scale = 0.5 and w = x = y = 0.
                    quaternion.Z = (float)(0.5 * Math.Sqrt(RotMatrix.M33 - RotMatrix.M11 - RotMatrix.M22 + 1f));
                    float scale = 1f / (quaternion.Z * 4.0f);
                    quaternion.W = (RotMatrix.M21 - RotMatrix.M12) * scale;
                    quaternion.X = (RotMatrix.M31 + RotMatrix.M13) * scale;
                    quaternion.Y = (RotMatrix.M32 + RotMatrix.M23) * scale;
                }
            }

            // Each component within 1e-6 of zero is snapped to exactly 0, as in the other
            // converters.
            if (quaternion.W > 0 && quaternion.W < POS_EPSILON) quaternion.W = 0f;
            if (quaternion.X > 0 && quaternion.X < POS_EPSILON) quaternion.X = 0f;
            if (quaternion.Y > 0 && quaternion.Y < POS_EPSILON) quaternion.Y = 0f;
            if (quaternion.Z > 0 && quaternion.Z < POS_EPSILON) quaternion.Z = 0f;
            if (quaternion.W < 0 && quaternion.W > NEG_EPSILON) quaternion.W = 0f;
            if (quaternion.X < 0 && quaternion.X > NEG_EPSILON) quaternion.X = 0f;
            if (quaternion.Y < 0 && quaternion.Y > NEG_EPSILON) quaternion.Y = 0f;
            if (quaternion.Z < 0 && quaternion.Z > NEG_EPSILON) quaternion.Z = 0f;

            return quaternion;
        }

        /// <summary>
        /// 四元數轉換歐拉角
        /// </summary>
        /// <param name="quaternion"></param>
        /// <param name="order"></param>
        public static Vector3 QuatToEuler(Quaternion quaternion, string order = "ZYX" )
        {
            //1.四元數轉旋轉矩陣
            Matrix4x4 matrix4X4 = QuatToRotMat(quaternion);

            //2.旋轉矩陣轉歐拉角
            Vector3 shortestForm = RotMatToEuler(matrix4X4, order);

            if (shortestForm.X > 0 && shortestForm.X < POS_EPSILON) shortestForm.X = 0f;
            if (shortestForm.Y > 0 && shortestForm.Y < POS_EPSILON) shortestForm.Y = 0f;
            if (shortestForm.Z > 0 && shortestForm.Z < POS_EPSILON) shortestForm.Z = 0f;
            if (shortestForm.X < 0 && shortestForm.X > NEG_EPSILON) shortestForm.X = 0f;
            if (shortestForm.Y < 0 && shortestForm.Y > NEG_EPSILON) shortestForm.Y = 0f;
            if (shortestForm.Z < 0 && shortestForm.Z > NEG_EPSILON) shortestForm.Z = 0f;
            
            // The result follows RotMatToEuler's order handling and gimbal-lock choices, applied
            // to the normalized quaternion's matrix. A zero quaternion gives an all-zero matrix
            // and, for "ZYX", angles (0, 0, 0), since Math.Atan2(0, 0) is 0.
            return shortestForm;
        }

        /// <summary>
        /// 歐拉角轉換四元數Quaternion
        /// </summary>
        /// <param name="euler"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public static Quaternion EulerToQuat(Vector3 euler, string order = "ZYX")
        {
            // The identity is returned for any order other than "ZYX", "ZXY" or "ZYZ".
            Quaternion quaternion = new Quaternion(0f, 0f, 0f, 1f);

            // Assuming euler angles in radians and applying a rotation order (ZYX in this example)
            float sx = (float)Math.Sin(0.5f * euler.X);
            // These are half-angle terms, because a rotation by θ contributes cos(θ/2) and
            // sin(θ/2) to a quaternion.
            float cx = (float)Math.Cos(0.5f * euler.X);
            float sy = (float)Math.Sin(0.5f * euler.Y);
            float cy = (float)Math.Cos(0.5f * euler.Y);
            float sz = (float)Math.Sin(0.5f * euler.Z);
            float cz = (float)Math.Cos(0.5f * euler.Z);

            switch (order)
            {
                // Matches EulerToRotMat's "ZYX" layout, with euler.X turning about Z and euler.Z
                // about X. Example: (π/2, 0, 0) gives W = Z ≈ 0.7071 and X = Y = 0, which
                // QuatToRotMat turns into the same quarter turn about Z.
                case "ZYX":
                    // Calculate quaternion components
                    quaternion.W = cz * cy * cx + sz * sy * sx;
                    quaternion.X = cx * cy * sz - sx * sy * cz;
                    quaternion.Y = cz * sy * cx + sz * cy * sx;
                    quaternion.Z = sx * cy * cz - cx * sy * sz;
                    break;

                // Here each angle turns about its own axis; the product qz·(qx·qy) is
                // Rz(Z)·Rx(X)·Ry(Y), the layout RotMatToEuler reads for "ZXY".
                case "ZXY":
                    // Create quaternions individually for each axis
                    Quaternion qx = new Quaternion(sx, 0.0f, 0.0f, cx);
                    Quaternion qy = new Quaternion(0.0f, sy, 0.0f, cy);
                    Quaternion qz = new Quaternion(0.0f, 0.0f, sz, cz);

                    Quaternion product1 = qx * qy;
                    quaternion = qz * product1;
                    break;

                // Gives the quaternion of Rz(X)·Ry(Y)·Rz(Z), the same rotation EulerToRotMat
                // builds for "ZYZ"; X and Z enter only through their half sum and half difference.
                case "ZYZ":
                    // Assuming euler.x, euler.y, euler.z are in radians

                    // Calculate half angles to work with quaternions
                    float halfX = euler.X * 0.5f;
                    float halfY = euler.Y * 0.5f;
                    float halfZ = euler.Z * 0.5f;

                    // Create quaternions for each axis using the respective angles
                    quaternion.W = (float)(Math.Cos(halfY) * Math.Cos(halfX + halfZ));
                    quaternion.X = (float)(Math.Sin(halfY) * Math.Sin(-halfX + halfZ));
                    quaternion.Y = (float)(Math.Sin(halfY) * Math.Cos(-halfX + halfZ));
                    quaternion.Z = (float)(Math.Cos(halfY) * Math.Sin(halfX + halfZ));
                    break;
            }
            // The same 1e-6 snap to zero as the other converters.
            if (quaternion.W > 0 && quaternion.W < POS_EPSILON) quaternion.W = 0f;
            if (quaternion.X > 0 && quaternion.X < POS_EPSILON) quaternion.X = 0f;
            if (quaternion.Y > 0 && quaternion.Y < POS_EPSILON) quaternion.Y = 0f;
            if (quaternion.Z > 0 && quaternion.Z < POS_EPSILON) quaternion.Z = 0f;
            if (quaternion.W < 0 && quaternion.W > NEG_EPSILON) quaternion.W = 0f;
            if (quaternion.X < 0 && quaternion.X > NEG_EPSILON) quaternion.X = 0f;
            if (quaternion.Y < 0 && quaternion.Y > NEG_EPSILON) quaternion.Y = 0f;
            if (quaternion.Z < 0 && quaternion.Z > NEG_EPSILON) quaternion.Z = 0f;

            return quaternion;
        }

        /// <summary>
        /// 角度轉弧度
        /// </summary>
        /// <param name="degrees"></param>
        /// <returns></returns>
        public static float DegreesToRadians(float degrees)
        {
            // 180 degrees gives (float)π; the product is formed in double and rounded once to
            // float.
            return (float)( Math.PI/180 * degrees);
        }


        /// <summary>
        /// 弧度轉角度
        /// </summary>
        /// <param name="radians"></param>
        /// <returns></returns>
        public static double RadiansToDegrees(float radians)
        {
            // Computed in double from a float argument, so the float rounding of the input shows:
            // (float)(π/2) gives about 90.0000025.
            return (180 / Math.PI) * radians;
        }
    }
}
