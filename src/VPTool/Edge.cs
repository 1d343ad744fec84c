/*
 * Stores two read-only System.Drawing points, From and To, fixed when the edge is constructed.
 */
using System.Drawing;

namespace VPTool
{
    internal class Edge
    {
        public readonly Point From;
        public readonly Point To;

        public Edge(Point from, Point to)
        {
            From = from;
            To = to;
        }
    }
}
