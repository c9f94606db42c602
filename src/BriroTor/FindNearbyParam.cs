using System;
using Drawing = System.Drawing;

using std;

namespace BriroTor {
/// <summary>
/// Parameters of a nearby search.
/// </summary>
public class FindNearbyParam
{
/// <summary>
/// Invalid means any type, as the constructor notes.
/// </summary>
private FeatureType m_type;
/// <summary>
/// Starts as null; the docs describe an empty string as matching any text.
/// </summary>
private string m_text;
/// <summary>
/// The search holds a reference only; it does not own or dispose the geometry.
/// </summary>
private Geometry m_location;

    /// <summary>
    /// Construct an FindNearbyParam object.
    /// The feature type is set to Invalid, meaning find any feature types.
    /// </summary>
    public FindNearbyParam()
    {
    m_type = FeatureType.Invalid;
    }

    /// <summary>
    /// Feature type to search for.
    /// Set to Invalid to search for all types.
    /// </summary>
    /// <value>Type: FeatureType</value>
    public FeatureType Type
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
    /// Text to search for.
    /// Set to an empty string to search for any text.
    /// </summary>
    public string Text
    {
        get
        {
            return m_text;
        }
        set
        {
            m_text = value;
        }
    }

    /// <summary>
    /// The region to search within.
    /// Set to null for the whole map.
    /// </summary>
    /// <value>Type: Geometry</value>
    public Geometry Location
    {
        get
        {
            return m_location;
        }
        set
        {
            m_location = value;
        }
    }
}
}
