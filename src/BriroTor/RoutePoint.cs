using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Reflection;

namespace BriroTor
{
    /// <summary>
    /// Route waypoint. Heading is used only when HeadingKnown is true, because 0 is a valid
    /// heading.
    /// </summary>
    public class RoutePoint
    {
        private double m_x;
        private double m_y;
        private double m_h;
        private bool m_h_known;
        private LocationMatchParam m_location_match_param;

        public double X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        public double Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        public double Heading
        {
            get { return m_h; }
            set { m_h = value; }
        }

        public bool HeadingKnown
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_h_known; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_h_known = value; }
        }

        /// <summary>
        /// Optional tolerances for this point. It may be null.
        /// </summary>
        public LocationMatchParam LocationMatchParam
        {
            get { return m_location_match_param; }
            set { m_location_match_param = value; }
        }
    }

    [DefaultMember("Item")]
    public class RoutePointList : List<RoutePoint>
    {
    }
}
