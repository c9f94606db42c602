/*
 * Stores one sample of a height profile as doubles: its position as longitude and latitude, its
 * height, and the elapsed time and distance.
 */
namespace BriroTor
{
    /// <summary>
    /// Every property is freely settable and independent of the others. Nothing checks ranges or
    /// keeps time and distance consistent, and a new instance is all zero.
    /// </summary>
    public sealed class HeightProfilePoint
    {
        private System.Double m_longitude;
        private System.Double m_latitude;
        private System.Double m_height_in_meters;
        private System.Double m_time_in_seconds;
        private System.Double m_distance_in_meters;
        public System.Double Longitude
        {
            get
            {
                return this.m_longitude;
            }
            set
            {
                this.m_longitude = value;
            }
        }
        
        public System.Double Latitude
        {
            get
            {
                return this.m_latitude;
            }
            set
            {
                this.m_latitude = value;
            }
        }
        
        public System.Double HeightInMeters
        {
            get
            {
                return this.m_height_in_meters;
            }
            set
            {
                this.m_height_in_meters = value;
            }
        }
        
        public System.Double TimeInSeconds
        {
            get
            {
                return this.m_time_in_seconds;
            }
            set
            {
                this.m_time_in_seconds = value;
            }
        }
        
        public System.Double DistanceInMeters
        {
            get
            {
                return this.m_distance_in_meters;
            }
            set
            {
                this.m_distance_in_meters = value;
            }
        }
        // BriroTor::HeightProfilePoint::HeightProfilePoint
        public HeightProfilePoint()
        {
        }
    }
}
