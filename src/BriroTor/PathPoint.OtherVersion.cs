using System;
using Drawing = System.Drawing;

using vc.cppcli.modopts;
using std;

namespace BriroTor {
/// <summary>
/// A coordinate pair plus a point type, used for path data.
/// </summary>
public class PathPoint
{
    private double m_x;
    private double m_y;
    private PointType m_type;
/// <summary>
/// A null source gives (0, 0) with the point type's default value.
/// </summary>
public PathPoint(PathPoint aPoint)
    {
if (aPoint != null)
        {
m_x = aPoint.m_x;
        m_y = aPoint.m_y;
        m_type = aPoint.m_type;
        }
    }
public PathPoint(double aX, double aY, PointType aType)
    {
    m_x = aX;
    m_y = aY;
    m_type = aType;
    }
public PathPoint()
    {
    }

    /// <summary>
    /// The x or longitude value. Type: Double
    /// </summary>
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

    /// <summary>
    /// The y or latitude value. Type: Double
    /// </summary>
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

    /// <summary>
    /// The point type. Type: PointType
    /// </summary>
    public PointType Type
    {
        get
        {
            return m_type;
        }
        set
        {
            m_type = value;
        }
    }

}
}
