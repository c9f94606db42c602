/*
 * Holds a 2-D point plus a PointType. Geometry.AppendPoint(PathPoint) passes all three values to
 * the native geometry.
 */
namespace BriroTor
{
    public class PathPoint
    {
        private System.Double m_x;
        private System.Double m_y;
        /// <summary>
        /// Starts at the PointType enum's zero value, unless a constructor or the setter sets it.
        /// </summary>
        private PointType m_type;
        // BriroTor::PathPoint::PathPoint
        public PathPoint(PathPoint aPoint)
        {
            // A null argument copies nothing, leaving (0, 0) with the zero PointType.
            if ( aPoint != null )
            {
                this.m_x = aPoint.m_x;
                this.m_y = aPoint.m_y;
                this.m_type = aPoint.m_type;
            }
        }
        
        // BriroTor::PathPoint::PathPoint
        public PathPoint(System.Double aX, System.Double aY, PointType aType)
        {
            this.m_x = aX;
            this.m_y = aY;
            this.m_type = aType;
        }
        // BriroTor::PathPoint::PathPoint
        public PathPoint()
        {
        }
        public System.Double X
        {
            get
            {
                return this.m_x;
            }
            set
            {
                this.m_x = value;
            }
        }
        
        public System.Double Y
        {
            get
            {
                return this.m_y;
            }
            set
            {
                this.m_y = value;
            }
        }
        public PointType Type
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
    }
}
