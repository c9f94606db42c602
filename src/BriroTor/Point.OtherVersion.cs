/*
 * Mutable pair of double coordinates with copy, value and empty constructors; the empty
 * constructor leaves both at 0.
 */
using Drawing = System.Drawing;

using vc.cppcli.modopts;
using std;

namespace BriroTor {
public class Point
{
private double m_x;
private double m_y;
public Point(Point aPoint)
    {
// A null source leaves both coordinates at their default 0.
if (aPoint != null)
        {
m_x = aPoint.m_x;
        m_y = aPoint.m_y;
        }
    }
public Point(double aX, double aY)
    {
    m_x = aX;
    m_y = aY;
    }
public Point()
    {
    }
    public double X
    {
        get
        {
            return m_x;
        }
        set
        {
            m_x = value;
        }
    }

    public double Y
    {
        get
        {
            return m_y;
        }
        set
        {
            m_y = value;
        }
    }

}
}
