namespace BriroTor
{
    /// <summary>
    /// Result of a nearest-road query: the road's identity, the nearest point, the distance and the
    /// road direction, given both as an angle and as a vector.
    /// </summary>
    public class NearestRoadInfo
    {
        private FeatureInfo m_feature_info;
        private string m_name;
        private string m_ref;
        private double m_nearest_point_x;
        private double m_nearest_point_y;
        private double m_dist;
        private double m_heading;
        private double m_heading_x;
        private double m_heading_y;
        private SideOfRoad m_side;

        public FeatureInfo FeatureInfo
        {
            get { return m_feature_info; }
            set { m_feature_info = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Ref
        {
            get { return m_ref; }
            set { m_ref = value; }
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

        public double Distance
        {
            get { return m_dist; }
            set { m_dist = value; }
        }

        public double HeadingInDegrees
        {
            get { return m_heading; }
            set { m_heading = value; }
        }

        public double HeadingVectorX
        {
            get { return m_heading_x; }
            set { m_heading_x = value; }
        }

        public double HeadingVectorY
        {
            get { return m_heading_y; }
            set { m_heading_y = value; }
        }

        /// <summary>
        /// The side of the road the query point lies on.
        /// </summary>
        public SideOfRoad SideOfRoad
        {
            get { return m_side; }
            set { m_side = value; }
        }
    }
}
