using System.Drawing;

namespace BriroTor
{
    /// <summary>
    /// Bitmap with its pixel position. It does not own or dispose the Bitmap.
    /// </summary>
    public class PositionedBitmap
    {
        private Bitmap m_bitmap;
        private int m_x;
        private int m_y;

        public Bitmap Bitmap
        {
            get { return m_bitmap; }
            set { m_bitmap = value; }
        }

        public int X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        public int Y
        {
            get { return m_y; }
            set { m_y = value; }
        }
    }
}
