namespace BriroTor
{
    /// <summary>
    /// Tolerances used when snapping a route point to the road network, in meters and degrees as
    /// the property names state.
    /// </summary>
    public class LocationMatchParam
    {
        private double m_max_location_acccuracy;
        private double m_max_heading_accuracy;
        private double m_max_road_distance;

        public double LocationAccuracyInMeters
        {
            get { return m_max_location_acccuracy; }
            set { m_max_location_acccuracy = value; }
        }

        public double HeadingAccuracyInDegrees
        {
            get { return m_max_heading_accuracy; }
            set { m_max_heading_accuracy = value; }
        }

        public double MaxRoadDistanceInMeters
        {
            get { return m_max_road_distance; }
            set { m_max_road_distance = value; }
        }
    }
}
