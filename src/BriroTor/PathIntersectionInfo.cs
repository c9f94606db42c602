/*
 * Carries one intersection result: its PathIntersectionType, a distance, and two nearest points
 * given as X1/Y1 and X2/Y2. It only stores values that callers set.
 */
namespace BriroTor
{
    public class PathIntersectionInfo
    {
        private PathIntersectionType m_type;
        private System.Double m_distance;
        private System.Double m_nearest_x1;
        private System.Double m_nearest_y1;
        private System.Double m_nearest_x2;
        private System.Double m_nearest_y2;
        // BriroTor::PathIntersectionInfo::PathIntersectionInfo
        public PathIntersectionInfo()
        {
            // The type starts as Unknown; the distance and both nearest points start at 0.
            this.m_type = PathIntersectionType.Unknown;
        }
        public PathIntersectionType Type
        {
            get
            {
                return this.m_type;
            }
            set
            {
                this.m_type = value;
            }
        }
        
        public System.Double Distance
        {
            get
            {
                return this.m_distance;
            }
            set
            {
                this.m_distance = value;
            }
        }
        
        public System.Double NearestX1
        {
            get
            {
                return this.m_nearest_x1;
            }
            set
            {
                this.m_nearest_x1 = value;
            }
        }
        
        public System.Double NearestY1
        {
            get
            {
                return this.m_nearest_y1;
            }
            set
            {
                this.m_nearest_y1 = value;
            }
        }
        
        public System.Double NearestX2
        {
            get
            {
                return this.m_nearest_x2;
            }
            set
            {
                this.m_nearest_x2 = value;
            }
        }
        
        public System.Double NearestY2
        {
            get
            {
                return this.m_nearest_y2;
            }
            set
            {
                this.m_nearest_y2 = value;
            }
        }
    }
}
