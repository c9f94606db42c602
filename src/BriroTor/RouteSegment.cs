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
        private unsafe std.segment* m_route_segment;

        public virtual int ContourCount()
        {
            return 1;
        }
    }
}
