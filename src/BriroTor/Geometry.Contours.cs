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
public unsafe partial class Geometry : Path, IDisposable
{
#pragma warning disable 108,114

/// <summary>
/// Clears the geometry.
/// </summary>
    public void Clear()
    {
    Module1.ClearGeometry(m_geometry);
    GC.KeepAlive(this);
    }

/// <summary>
/// Starts a new contour in the geometry.
/// </summary>
public void BeginContour()
    {
    Module1.BeginContour(m_geometry);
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
bool empty = Module1.GeometryIsEmpty(m_geometry);
            GC.KeepAlive(this);
            return empty;
        }
    }
}
}
