namespace VPTool
{
    /// <summary>
    /// Kalman filter of a tracker position that is held still: each row of the measurement column
    /// (x, y, z in cm) is filtered on its own with a constant-position model, so the jitter of the
    /// tracker is smoothed before Control.checkPoseStable_KF judges whether the pose is still.
    /// </summary>
    public class KalmanFilter
    {
        // process noise: how far the true position may drift between two samples (cm^2)
        private readonly double m_dQ = 0.01;
        // measurement noise of the tracker (cm^2)
        private readonly double m_dR = 0.1;
        private double[,] m_dArrX = null;
        private double[,] m_dArrP = null;

        /// <summary>
        /// Predicts the state from the last one, corrects it with the measurement z and returns
        /// the corrected state, a column of the same size as z. The first measurement starts the
        /// state.
        /// </summary>
        public double[,] PredictionCorrection(double[,] dArrZ)
        {
            int nRows = dArrZ.GetLength(0);
            if (m_dArrX == null || m_dArrX.GetLength(0) != nRows)
            {
                m_dArrX = (double[,])dArrZ.Clone();
                m_dArrP = new double[nRows, 1];
                for (int i = 0; i < nRows; i++)
                    m_dArrP[i, 0] = m_dR;
                return (double[,])m_dArrX.Clone();
            }

            for (int i = 0; i < nRows; i++)
            {
                // prediction: the position stays, its uncertainty grows
                double dP = m_dArrP[i, 0] + m_dQ;
                // correction
                double dK = dP / (dP + m_dR);
                m_dArrX[i, 0] = m_dArrX[i, 0] + dK * (dArrZ[i, 0] - m_dArrX[i, 0]);
                m_dArrP[i, 0] = (1 - dK) * dP;
            }
            return (double[,])m_dArrX.Clone();
        }
    }
}
