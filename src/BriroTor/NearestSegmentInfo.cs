namespace BriroTor
{
    /// <summary>
    /// Position of a point relative to a route: the nearest segment and line, the distance and time
    /// along the route, and the heading.
    /// </summary>
    public class NearestSegmentInfo
    {
        private int m_segment_index;
        private int m_line_index;
        private double m_nearest_point_x;
        private double m_nearest_point_y;
        private double m_distance_to_route;
        private double m_distance_along_route;
        private double m_distance_along_segment;
        private double m_time_along_route;
        private double m_time_along_segment;
        private double m_heading;

        public NearestSegmentInfo()
        {
            // -1 means no segment has been found yet.
            m_segment_index = -1;
        }

        public int SegmentIndex
        {
            get { return m_segment_index; }
            set { m_segment_index = value; }
        }

        public int LineIndex
        {
            get { return m_line_index; }
            set { m_line_index = value; }
        }

        public double NearestPointX
        {
            get { return m_nearest_point_x; }
            set { m_nearest_point_x = value; }
        }

        public double NearestPointY
        {
            get { return m_nearest_point_y; }
            set { m_nearest_point_y = value; }
        }

        public double DistanceToRoute
        {
            get { return m_distance_to_route; }
            set { m_distance_to_route = value; }
        }

        public double DistanceAlongRoute
        {
            get { return m_distance_along_route; }
            set { m_distance_along_route = value; }
        }

        public double DistanceAlongSegment
        {
            get { return m_distance_along_segment; }
            set { m_distance_along_segment = value; }
        }

        public double TimeAlongRoute
        {
            get { return m_time_along_route; }
            set { m_time_along_route = value; }
        }

        public double TimeAlongSegment
        {
            get { return m_time_along_segment; }
            set { m_time_along_segment = value; }
        }

        public double Heading
        {
            get { return m_heading; }
            set { m_heading = value; }
        }
    }
}
