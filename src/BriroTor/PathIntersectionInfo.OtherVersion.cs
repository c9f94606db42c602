using System;
using Drawing = System.Drawing;

using vc.cppcli.modopts;
using std;

namespace BriroTor {
/// <summary>
/// Result of comparing two paths; the type stays Unknown until it is set.
/// </summary>
public class PathIntersectionInfo
{
    private PathIntersectionType m_type;
    private double m_distance;
    private double m_nearestX1;
    private double m_nearestY1;
    private double m_nearestX2;
    private double m_nearestY2;
/// <summary>
/// Unknown is the same value the Geometry tests treat as having no result.
/// </summary>
public PathIntersectionInfo()
    {
    m_type = PathIntersectionType.Unknown;
    }

    /// <summary>
    /// Intersection type.
    /// </summary>
    public PathIntersectionType Type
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

    /// <summary>
    /// Shortest distance between paths, or zero if paths intersect.
    /// </summary>
    public double Distance
    {
        get
        {
            return m_distance;
        }
        set
        {
            m_distance = value;
        }
    }

    /// <summary>
    /// X value of nearest point on first path.
    /// </summary>
    public double NearestX1
    {
        get
        {
            return m_nearestX1;
        }
        set
        {
            m_nearestX1 = value;
        }
    }

    /// <summary>
    /// Y value of nearest point on first path.
    /// </summary>
    public double NearestY1
    {
        get
        {
            return m_nearestY1;
        }
        set
        {
            m_nearestY1 = value;
        }
    }

    /// <summary>
    /// X value of nearest point on second path.
    /// </summary>
    public double NearestX2
    {
        get
        {
            return m_nearestX2;
        }
        set
        {
            m_nearestX2 = value;
        }
    }

    /// <summary>
    /// Y value of nearest point on second path.
    /// </summary>
    public double NearestY2
    {
        get
        {
            return m_nearestY2;
        }
        set
        {
            m_nearestY2 = value;
        }
    }

}
}
