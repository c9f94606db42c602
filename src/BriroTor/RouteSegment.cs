using System.Runtime.ExceptionServices;
using System.Security.Permissions;

using ValmeVex;

namespace BriroTor
{
    /// <summary>
    /// Managed view of one native route segment; it reports a single contour.
    /// </summary>
    public class RouteSegment : Path
    {
        private unsafe ValmeVex.RouteSegment* m_route_segment;

        public override int ContourCount()
        {
            return 1;
        }
    }
}
