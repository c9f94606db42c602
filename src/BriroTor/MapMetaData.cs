using System.Runtime.InteropServices;
using Drawing = System.Drawing;

namespace BriroTor {
/// <summary>
/// Metadata read from a map file; all values are stored as given with no checks.
/// </summary>
public class MapMetaData
{
    private int m_fileVersionMajor;

    private int m_fileVersionMinor;

    private int m_versionMajor;

    private int m_versionMinor;

    private int m_build;

    private string m_dataSetName;

    private string m_copyright;

    private string m_projectionName;

    private string m_projectionParameters;

    /// <summary>
    /// Can be null until assigned.
    /// </summary>
    private StringList m_layers;

    private PointFormat m_pointFormat;

    private Rect m_extentInMapCoords;

    private Rect m_extentInDegrees;

    private MapTableType m_routeTableType;

    private bool m_routeDataHasGradients;

    private bool m_largeFile;

    /// <summary>
    /// Check this before reading DriveOnLeft.
    /// </summary>
    private bool m_drivingSideKnown;

    private bool m_driveOnLeft;
    /// <summary>
    /// The major version of the file.
    /// </summary>
    public int FileVersionMajor
    {
        get
        {
            return m_fileVersionMajor;
        }
        set
        {
            m_fileVersionMajor = value;
        }
    }

    /// <summary>
    /// The minor version of the file.
    /// </summary>
    public int FileVersionMinor
    {
        get
        {
            return m_fileVersionMinor;
        }
        set
        {
            m_fileVersionMinor = value;
        }
    }

    /// <summary>
    /// The major version of BriroTor that made the file.
    /// </summary>
    public int BriroTorVersionMajor
    {
        get
        {
            return m_versionMajor;
        }
        set
        {
            m_versionMajor = value;
        }
    }

    /// <summary>
    /// The minor version of BriroTor that made the file.
    /// </summary>
    public int BriroTorVersionMinor
    {
        get
        {
            return m_versionMinor;
        }
        set
        {
            m_versionMinor = value;
        }
    }

    /// <summary>
    /// The BriroTor build number.
    /// </summary>
    public int BriroTorBuild
    {
        get
        {
            return m_build;
        }
        set
        {
            m_build = value;
        }
    }

    /// <summary>
    /// The data set name.
    /// </summary>
    public string DataSetName
    {
        get
        {
            return m_dataSetName;
        }
        set
        {
            m_dataSetName = value;
        }
    }

    /// <summary>
    /// The copyright statement.
    /// </summary>
    public string Copyright
    {
        get
        {
            return m_copyright;
        }
        set
        {
            m_copyright = value;
        }
    }

    /// <summary>
    /// The projection name.
    /// </summary>
    public string ProjectionName
    {
        get
        {
            return m_projectionName;
        }
        set
        {
            m_projectionName = value;
        }
    }

    /// <summary>
    /// The projection parameters.
    /// </summary>
    public string ProjectionParameters
    {
        get
        {
            return m_projectionParameters;
        }
        set
        {
            m_projectionParameters = value;
        }
    }

    /// <summary>
    /// The list of layers in the file.
    /// </summary>
    public StringList Layers
    {
        get
        {
            return m_layers;
        }
        set
        {
            m_layers = value;
        }
    }

    /// <summary>
    /// The point format of the map.
    /// </summary>
    public PointFormat PointFormat
    {
        get
        {
            return m_pointFormat;
        }
        set
        {
            m_pointFormat = value;
        }
    }

    /// <summary>
    /// The extent of map data, in map coordinates.
    /// </summary>
    public Rect ExtentInMapCoords
    {
        get
        {
            return m_extentInMapCoords;
        }
        set
        {
            m_extentInMapCoords = value;
        }
    }

    /// <summary>
    /// The extent of the map, in degrees.
    /// </summary>
    public Rect ExtentInDegrees
    {
        get
        {
            return m_extentInDegrees;
        }
        set
        {
            m_extentInDegrees = value;
        }
    }

    /// <summary>
    /// The routing table type.
    /// </summary>
    public MapTableType RouteTableType
    {
        get
        {
            return m_routeTableType;
        }
        set
        {
            m_routeTableType = value;
        }
    }

    /// <summary>
    /// This flag indicates if the routing database has gradient information.
    /// </summary>
    public bool RouteDataHasGradients
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return m_routeDataHasGradients;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            m_routeDataHasGradients = value;
        }
    }

    /// <summary>
    /// Is the file large?
    /// </summary>
    public bool LargeFile
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return m_largeFile;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            m_largeFile = value;
        }
    }

    /// <summary>
    /// Is it known if the regions covered by the file are left-hand or right-hand drive?
    /// </summary>
    public bool DrivingSideKnown
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return m_drivingSideKnown;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            m_drivingSideKnown = value;
        }
    }

    /// <summary>
    /// Is the driving side left? Meaningless if DrivingSideKnown is false.
    /// </summary>
    public bool DriveOnLeft
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return m_driveOnLeft;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            m_driveOnLeft = value;
        }
    }
}
}
