using Drawing = System.Drawing;

namespace BriroTor {
/// <summary>
/// Defines a rectangle.
/// All coordinates are double values.
/// </summary>
public class Rect
{
    private double m_minX;

    private double m_minY;

    private double m_maxX;

    private double m_maxY;
public Rect(double aMinX, double aMinY, double aMaxX, double aMaxY)
    {
    m_minX = aMinX;
    m_minY = aMinY;
    m_maxX = aMaxX;
    m_maxY = aMaxY;
    }
public Rect()
    {
    }

    /// <summary>
    /// The minimum x value or longitude.
    /// </summary>
    public double MinX
    {
        get
        {
            return m_minX;
        }
        set
        {
            m_minX = value;
        }
    }

    /// <summary>
    /// The minimum y value or latitude.
    /// </summary>
    public double MinY
    {
        get
        {
            return m_minY;
        }
        set
        {
            m_minY = value;
        }
    }

    /// <summary>
    /// The maximum x value or longitude.
    /// </summary>
    public double MaxX
    {
        get
        {
            return m_maxX;
        }
        set
        {
            m_maxX = value;
        }
    }

    /// <summary>
    /// The maximum y value or latitude.
    /// </summary>
    public double MaxY
    {
        get
        {
            return m_maxY;
        }
        set
        {
            m_maxY = value;
        }
    }

}
}
