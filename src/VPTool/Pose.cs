/*
 * Holds a list of strPose entries together with a KalmanFilter instance.
 */
using System.Collections.Generic;

namespace VPTool
{
    public class Pose
    {
        public List<strPose> m_lsPose = new List<strPose>();

        public KalmanFilter m_kf = new KalmanFilter();
        public Pose()
        {
        }


    }
}
