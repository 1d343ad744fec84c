/*
 * Plain holder for a focus and a zoom value, both starting at 0.
 */
namespace VPTool
{
    public class MarsMessage
    {
        public MarsMessage()
        {
            Focus = 0.0;
            Zoom = 0.0;
        }
        public double Focus { get; set; }
        public double Zoom { get; set; }

    }
}
