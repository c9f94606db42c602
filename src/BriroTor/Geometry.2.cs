using System;
using System.Linq;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Drawing = System.Drawing;

using vc.cppcli.modopts;
using std;

namespace BriroTor {
/// <summary>
/// The Geometry class defines shapes in a .NET-friendly way,
/// not tied to any of the BriroTor maps.
/// </summary>
public unsafe class Geometry : Path, IDisposable
{
#pragma warning disable 108,114

    /// <summary>
    /// Takes ownership of the native pointer; it is freed on Dispose or finalization.
    /// </summary>
    internal Geometry(ValmeVex.Geometry* aGeometry)
{
m_geometry = aGeometry;
}

/// <summary>
/// Constructor: copies a one-contour version of another geometry.
/// The other geometry can have multiple contours, but only the
/// one specified contour is copied.
/// </summary>
/// <param name="aOther">The other geometry.</param>
/// <param name="aContourIndex">
/// The index of the contour that must be copied.
/// </param>
    public Geometry(Geometry aOther, int aContourIndex)
{
m_geometry = null;
if (aOther == null)
    {
    throw new Exception("Geometry::Geometry: null pointer");
    }
// Indices outside 0..ContourCount()-1 throw after the null check, and no native memory is
// allocated for them.
if (aContourIndex >= 0 && aContourIndex < aOther.ContourCount())
    {
    var allocated = (ValmeVex.Geometry*)Module1.@new(32uL);
    bool constructed = false;
    ValmeVex.Geometry* geometry;
    try
        {
        if (allocated != null)
            {
            var source = (ValmeVex.at*)aOther.m_geometry;
            Module1.aau((ValmeVex.at*)allocated, source, (ulong)aContourIndex);
            geometry = allocated;
            }
        else
            {
            geometry = null;
            }
        // Set only after the copy succeeds, so if aau throws the finally block frees the 32-byte
        // block.
        constructed = true;
        }
    finally
        {
        if (!constructed)
            {
            Module1.delete((void*)allocated, 32uL);
            }
        }
m_geometry = geometry;
GC.KeepAlive(this);
return;
}
throw new Exception("Geometry::Geometry: illegal contour index");
}

/// <summary>
/// Tests whether the contour at the specified index is an outer contour.
/// </summary>
/// <param name="aIndex">The index of the contour.</param>
/// <returns>True if the geometry is an outer contour.</returns>
[return: MarshalAs(UnmanagedType.U1)]
    public bool ContourIsOuter(int aIndex)
    {
int outer;
    // Each contour record is 24 bytes, starting at the array pointer at the head of the native
    // geometry; a positive value from acj means outer, and the index is not range-checked.
    if (Module1.acj(aIndex * 24L + *(long*)m_geometry) > 0.0)
        {
        outer = 1;
        }
    else
        {
        outer = 0;
        }
    GC.KeepAlive(this);
    return (byte)outer != 0;
    }

/// <summary>
/// Clears the geometry.
/// </summary>
    public void Clear()
    {
    Module1.aat((ValmeVex.at*)m_geometry);
    GC.KeepAlive(this);
    }

/// <summary>
/// Adds a point to the geometry.
/// </summary>
/// <param name="aX">X value of the point.</param>
/// <param name="aY">Y value of the point.</param>
    public void AppendPoint(double aX, double aY)
    {
    Module1.aar((ValmeVex.at*)m_geometry, aX, aY);
    GC.KeepAlive(this);
    }

/// <summary>
/// Adds a point to the geometry.
/// </summary>
/// <param name="aPoint">Point coordinates. Passing null is a no-op.</param>
    public void AppendPoint(Point aPoint)
    {
// A null point adds nothing.
if (aPoint != null)
        {
        ValmeVex.Geometry* geometry = m_geometry;
        double x;
        double y = aPoint.Y;
        x = aPoint.X;
        Module1.aar((ValmeVex.at*)geometry, x, y);
        }
GC.KeepAlive(this);
return;
}

/// <summary>
/// Starts a new contour in the geometry.
/// </summary>
public void BeginContour()
    {
    Module1.aaq((ValmeVex.at*)m_geometry);
    GC.KeepAlive(this);
    }

    /// <summary>
    /// Tests whether the geometry is empty.
    /// </summary>
    /// <value>Type: Boolean</value>
public bool IsEmpty
    {
[return: MarshalAs(UnmanagedType.U1)]
        get
{
bool empty = Module1.aas((ValmeVex.at*)m_geometry);
            GC.KeepAlive(this);
            return empty;
        }
    }

/// <summary>
/// Reverses the direction of each contour.
/// </summary>
public void Reverse()
    {
    Module1.aap((ValmeVex.at*)m_geometry);
    GC.KeepAlive(this);
    }

    /// <summary>
    /// Tests whether the geometry and the map object intersect.
    /// </summary>
    /// <param name="aMapObject">The map object to be tested.</param>
    /// <returns>The intersection type.</returns>
    public PathIntersectionType IntersectionType(MapObject aMapObject)
    {
if (aMapObject == null)
        {
        return PathIntersectionType.Unknown;
        }
    // A null map object gives Unknown without calling into native code.
    ValmeVex.PathIntersectionType type = Module1.are(m_geometry, aMapObject.m_map_object);
    GC.KeepAlive(this);
    return (PathIntersectionType)type;
    }

    /// <summary>
    /// Tests whether the geometry intersects a map object.
    /// </summary>
    /// <param name="aMapObject">The map object to be tested.</param>
    /// <returns>True if the geometry and the map object intersect.</returns>
[return: MarshalAs(UnmanagedType.U1)]
    public bool Intersects(MapObject aMapObject)
    {
int intersects = 0;
    if (aMapObject != null)
        {
        ValmeVex.PathIntersectionType type = Module1.are(m_geometry, aMapObject.m_map_object);
        // Every result other than Separate and Unknown counts as intersecting.
        if (type != ValmeVex.PathIntersectionType.Separate &&
            type != ValmeVex.PathIntersectionType.Unknown)
            {
            intersects = 1;
            }
        }
    GC.KeepAlive(this);
    return (byte)intersects != 0;
    }

    /// <summary>
    /// Tests whether the geometry contains the map object.
    /// </summary>
    /// <param name="aMapObject">The map object to be tested.</param>
    /// <returns>True if the geometry contains the map object.</returns>
[return: MarshalAs(UnmanagedType.U1)]
    public bool Contains(MapObject aMapObject)
    {
int contains = 0;
    if (aMapObject != null)
        {
        ValmeVex.Geometry* geometry = m_geometry;
        ValmeVex.MapObject* mapObject = aMapObject.m_map_object;
        if (Module1.are(geometry, mapObject) == ValmeVex.PathIntersectionType.Contains)
            {
            contains = 1;
            }
        }
    GC.KeepAlive(this);
    return (byte)contains != 0;
    }

    /// <summary>
    /// Tests whether the geometry is contained by the map object.
    /// </summary>
    /// <param name="aMapObject">The map object to be tested.</param>
    /// <returns>
    /// True if the geometry is contained by the map object.
    /// </returns>
[return: MarshalAs(UnmanagedType.U1)]
    public bool Contained(MapObject aMapObject)
    {
int contained = 0;
    if (aMapObject != null)
        {
        ValmeVex.Geometry* geometry = m_geometry;
        ValmeVex.MapObject* mapObject = aMapObject.m_map_object;
        if (Module1.are(geometry, mapObject) == ValmeVex.PathIntersectionType.Contained)
            {
            contained = 1;
            }
        }
    GC.KeepAlive(this);
    return (byte)contained != 0;
    }

/// <summary>
/// Destroys the native geometry and releases its 32 bytes; a null pointer is skipped.
/// </summary>
private void FinalizeNative()
{
ValmeVex.Geometry* geometry = m_geometry;
    if (geometry != null)
        {
        Module1.adr((std.cl*)geometry);
        Module1.delete((void*)geometry, 32uL);
        }
GC.KeepAlive(this);
}

private void DisposeNative()
{
ValmeVex.Geometry* geometry = m_geometry;
    if (geometry != null)
        {
        Module1.adr((std.cl*)geometry);
        Module1.delete((void*)geometry, 32uL);
        }
GC.KeepAlive(this);
}

    /// <summary>
    /// true comes from Dispose() and false from finalization; both free the same native memory.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
if (disposing)
        {
        DisposeNative();
        return;
        }
    FinalizeNative();
    }

/// <summary>
/// Suppresses finalization once native memory is freed, so it is not released a second time.
/// </summary>
public void Dispose()
    {
    Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
    }
    internal ValmeVex.Geometry* m_geometry;
}
}
