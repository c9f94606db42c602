using System.Linq;
using Drawing = System.Drawing;

namespace BriroTor {
/// <summary>
/// Holds one sample of a height profile; time and distance are counted from the start of the
/// profile.
/// </summary>
public sealed class HeightProfilePoint
{
    private double m_longitude;

    private double m_latitude;

    private double m_heightInMeters;

    private double m_timeInSeconds;

    private double m_distanceInMeters;

    /// <summary>
    /// The longitude, in degrees.
    /// </summary>
    public double Longitude
    {
        get
        {
            return m_longitude;
        }
        set
        {
            m_longitude = value;
        }
    }

    /// <summary>
    /// The latitude, in degrees.
    /// </summary>
    public double Latitude
    {
        get
        {
            return m_latitude;
        }
        set
        {
            m_latitude = value;
        }
    }

    /// <summary>
    /// The height in meters.
    /// </summary>
    public double HeightInMeters
    {
        get
        {
            return m_heightInMeters;
        }
        set
        {
            m_heightInMeters = value;
        }
    }

    /// <summary>
    /// The time in seconds from the start.
    /// </summary>
    public double TimeInSeconds
    {
        get
        {
            return m_timeInSeconds;
        }
        set
        {
            m_timeInSeconds = value;
        }
    }

    /// <summary>
    /// The distance in meters from the start.
    /// </summary>
    public double DistanceInMeters
    {
        get
        {
            return m_distanceInMeters;
        }
        set
        {
            m_distanceInMeters = value;
        }
    }
}
}
