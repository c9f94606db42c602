namespace BriroTor
{
    /// <summary>
    /// Waypoints together with the coordinate system they are written in, which is degrees by
    /// default.
    /// </summary>
    public class RouteCoordSet
    {
        private CoordType m_coord_type;

        public RoutePointList RoutePointList = new RoutePointList();

        public RouteCoordSet()
        {
            m_coord_type = CoordType.Degree;
        }

        public CoordType CoordType
        {
            get { return m_coord_type; }
            set { m_coord_type = value; }
        }
    };
}
