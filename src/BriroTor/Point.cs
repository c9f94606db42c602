/*
 * Holds a 2-D point as two unchecked doubles. Geometry.AppendPoint(Point) reads X and Y from it,
 * and the copy constructor duplicates another point.
 */
namespace BriroTor
{
    public class Point
    {
        private System.Double m_x;
        private System.Double m_y;
        // BriroTor::Point::Point
        public Point(Point aPoint)
        {
            // A null argument is accepted and yields the point (0, 0).
            if ( aPoint != null )
            {
                this.m_x = aPoint.m_x;
                this.m_y = aPoint.m_y;
            }
        }
        
        // BriroTor::Point::Point
        public Point(System.Double aX, System.Double aY)
        {
            this.m_x = aX;
            this.m_y = aY;
        }
        // BriroTor::Point::Point
        public Point()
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
    }
}
