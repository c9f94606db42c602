/*
 * STAND-IN: the native map engine's types (namespace ValmeVex), which the repository does not
 * have. The engine is a whole native engine and renderer; this plain stand-in lets the managed
 * wrapper in src/ run. The blocks below are the ones the wrapper allocates with Module1.@new,
 * hands to the engine, and in places reads itself; their layouts are documented here and in the
 * files that fill them (Shapes.cs, Engine.cs, Router.cs, Renderer.cs).
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// A growable native array (the engine's vector): the addresses of its first item, of the end of
    /// its items and of the end of its storage. A geometry starts with the vector of its contours,
    /// and each 24-byte contour record is a vector of its points.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct vector
    {
        public byte* Begin;
        public byte* End;
        public byte* Capacity;
    }
}

namespace ValmeVex
{
    /// <summary>
    /// A native geometry (32 bytes): the vector of its contours at offset 0, its coordinate type at
    /// 24 and its closed flag at 28. A point record is 24 bytes: X and Y as doubles, then its type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct Geometry
    {
        public std.vector Contours;
        public CoordType CoordType;
        public byte Closed;
    }

    /// <summary>A map object handed out by a find: a geometry, laid out as Geometry, in degrees.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct MapObject
    {
    }

    /// <summary>A framework (8 bytes): a handle to the engine's Engine object.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct Framework
    {
    }

    /// <summary>A renderer (16 bytes): a handle to the engine's Renderer object.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct MapRenderer
    {
    }

    /// <summary>
    /// A route (16 bytes): Address is the address of the route's own block, laid out as described
    /// in Router.cs, with the route's profile 192 bytes in.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe struct Route
    {
        public byte* Address;
    }

    /// <summary>A segment of a route; nothing in the library makes one.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct RouteSegment
    {
    }

    /// <summary>
    /// A time and distance matrix: the from-count at 0 and the to-count at 8 (8 bytes each), then
    /// for each from-point and to-point the time in seconds and the distance in meters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct TimeAndDistanceMatrix
    {
    }

    /// <summary>A feature info word.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct FeatureInfo
    {
    }

    /// <summary>
    /// A notice position (56 bytes): the anchor at 0, then the place of the anchor in the view as
    /// fractions of its width (8) and height (16), from the top left.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    internal struct NoticePosition
    {
        public NoticeAnchor Anchor;
        public double X;
        public double Y;

        public static unsafe explicit operator NoticePosition(BriroTor.NoticePosition aPosition)
        {
            return *aPosition.m_position;
        }
    }

    /// <summary>
    /// A routing profile. Speeds are in km/h by road type; VehicleType is a mask of the access
    /// bits of FeatureInfo (pedestrian 0x8000000, cycle 0x10000000, motor vehicle 0x20000000).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct RouteProfile
    {
        public const int NameLength = 32;
        public fixed char Name[NameLength];
        public int VehicleType;
        public double Weight;
        public double AxleLoad;
        public double DoubleAxleLoad;
        public double TripleAxleLoad;
        public double Height;
        public double Width;
        public double Length;
        public byte HazMat;
        public byte Shortest;
        public byte ShortestByTime;
        public int TurnTime;
        public int UTurnTime;
        public int CrossTrafficTurnTime;
        public int TrafficLightTime;
        public double TollPenalty;
        public ulong GradientFlags;
        public fixed double Speed[64];
        public fixed double Bonus[64];
        public fixed int RestrictionOverride[64];
        public fixed double GradientSpeed[8];
        public fixed double GradientBonus[8];
    }

    // The engine's enums line up by value with the library's enums of the same names.
    internal enum CoordType { Display, Degree, Map }
    internal enum FollowMode { None, LocationHeading }
    internal enum NavigationState { None, Turn, Arrival }
    internal enum NoticeAnchor { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    internal enum PathIntersectionType { no_intersection, intersects, outer_object_contained_in_geometry, outer_object_contains_geometry, unknown }
    internal enum PointType { OnCurve }
    internal enum RouterType { Default, Standard }
    internal enum StringMatchMethod { Exact, Prefix, Substring }
    internal enum LocationRefType { Line, GeoCoordinate, PointAlongLine, PointWithAccessPoint, Circle, Rectangle, Polygon, ClosedLine }
}
