/*
 * Holds an axis-aligned rectangle as minimum and maximum X and Y doubles; the parameterless
 * constructor leaves all four bounds at 0.
 */
namespace BriroTor
{
    public class Rect
    {
        private System.Double m_min_x;
        private System.Double m_min_y;
        private System.Double m_max_x;
        private System.Double m_max_y;
        // BriroTor::Rect::Rect
        public Rect(System.Double aMinX, System.Double aMinY, System.Double aMaxX, System.Double aMaxY)
        {
            // Values are stored as given, with no swapping or checks, so MinX may exceed MaxX and
            // such a rectangle is kept unchanged.
            this.m_min_x = aMinX;
            this.m_min_y = aMinY;
            this.m_max_x = aMaxX;
            this.m_max_y = aMaxY;
        }
        // BriroTor::Rect::Rect
        public Rect()
        {
        }
        public System.Double MinX
        {
            get
            {
                return this.m_min_x;
            }
            set
            {
                this.m_min_x = value;
            }
        }
        
        public System.Double MinY
        {
            get
            {
                return this.m_min_y;
            }
            set
            {
                this.m_min_y = value;
            }
        }
        
        public System.Double MaxX
        {
            get
            {
                return this.m_max_x;
            }
            set
            {
                this.m_max_x = value;
            }
        }
        
        public System.Double MaxY
        {
            get
            {
                return this.m_max_y;
            }
            set
            {
                this.m_max_y = value;
            }
        }
    }
}
