using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ValmeVex;

namespace BriroTor
{
/** The view state: view size, centre, scale, rotation and perspective. */
public class ViewState
	{
	/// <summary>Create default view state.</summary>
	public ViewState()
		{
		// The default view is 256 by 256 pixels. All other numeric fields start at 0, so
		// ScaleDenominator is 0 until it is set.
		WidthInPixels = 256;
		HeightInPixels = 256;
		}

	/// <summary>Get or set the width of the view in pixels.</summary>
	public int WidthInPixels { get; set; }

	/// <summary>Get or set the height of the view in pixels.</summary>
	public int HeightInPixels { get; set; }

	/// <summary>Get or set the ground X coordinate of the centre of the view, in degrees.</summary>
	public double ViewCenterDegreesX { get; set; }

	/// <summary>Get or set the ground Y coordinate of the centre of the view, in degrees.</summary>
	public double ViewCenterDegreesY { get; set; }

	/// <summary>Get or set the scale denominator: for example, 100000 means the map scale is 1:100,000.</summary>
	public double ScaleDenominator { get; set; }

	/// <summary>Get or set the clockwise screen rotation in degrees.</summary>
	public double RotationDegrees { get; set; }

	/** Get or set the perspective view flag. */
	public bool Perspective { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

	/** Get or set the perspective view parameters. */
	public PerspectiveParam PerspectiveParam { get; set; }
	}

/// <summary>
/// Navigator parameters.
/// </summary>
public class NavigatorParam
	{
	/// <summary>Create a default set of navigator parameters.</summary>
	public NavigatorParam()
		{
		// Default navigator settings are as follows. GPS fixes closer than 5 m apart are ignored.
		// The route counts as left after 20 m or 30 s off it. Navigation starts enabled.
		MinimumFixDistance = 5;
		RouteDistanceTolerance = 20;
		RouteTimeTolerance = 30;
		NavigationEnabled = true;
		}

	/** Get or set the minimum distance between GPS fixes that is actually used, in meters. */
	public int MinimumFixDistance { get; set; }

	/** Get or set the tolerance for distance off-route, in meters. */
	public int RouteDistanceTolerance { get; set; }

	/** Get or set the tolerance for time off-route, in seconds. */
	public int RouteTimeTolerance { get; set; }

	/** Get or set whether navigation is enabled. */
	public bool NavigationEnabled { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
	}

/// <summary>
/// Framework initialisation parameters.
/// </summary>
public class FrameworkParam
	{
	/// <summary>Create a default framework parameter set.</summary>
	public FrameworkParam()
		{
		// The initial view matches ViewState's 256 by 256 default. The map file policy starts at
		// FilePolicy.Default, and all file names and the key start as null.
		ViewWidth = 256;
		ViewHeight = 256;
		MapFilePolicy = FilePolicy.Default;
		}

	/// <summary>Get or set the name of the file containing the main map data.</summary>
	public string MapFileName { get; set; }

	/// <summary>Get or set the style sheet file name.</summary>
	public string StyleSheetFileName { get; set; }

	/// <summary>Get or set the style sheet contents as text.</summary>
	public string StyleSheetText { get; set; }

	/// <summary>Get or set the font file name.</summary>
	public string FontFileName { get; set; }

	/// <summary>Get or set an initial view width in pixels.</summary>
	public int ViewWidth { get; set; }

	/// <summary>Get or set an initial view height in pixels.</summary>
	public int ViewHeight { get; set; }

	/// <summary>Get or set a license key string.</summary>
	public string Key { get; set; }

	/// <summary>Get or set the map file policy.</summary>
	public FilePolicy MapFilePolicy { get; set; }
	}

/// <summary>
/// Colour in ARGB format.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct Color
	{
	/// <summary>Black.</summary>
	public static Color KBlack = new Color(-16777216);

	/// <summary>Dark grey.</summary>
	public static Color KDarkGray = new Color(-11184811);

	/// <summary>Dark red.</summary>
	public static Color KDarkRed = new Color(-16777088);

	/// <summary>Dark green.</summary>
	public static Color KDarkGreen = new Color(-16744448);

	/// <summary>Dark yellow.</summary>
	public static Color KDarkYellow = new Color(-16744320);

	/// <summary>Dark blue.</summary>
	public static Color KDarkBlue = new Color(-8388608);

	/// <summary>Dark magenta.</summary>
	public static Color KDarkMagenta = new Color(-8388480);

	/// <summary>Dark cyan.</summary>
	public static Color KDarkCyan = new Color(-8355840);

	/// <summary>Red.</summary>
	public static Color KRed = new Color(-16776961);

	/// <summary>Green.</summary>
	public static Color KGreen = new Color(-16711936);

	/// <summary>Yellow.</summary>
	public static Color KYellow = new Color(-16711681);

	/// <summary>Blue.</summary>
	public static Color KBlue = new Color(-65536);

	/// <summary>Magenta.</summary>
	public static Color KMagenta = new Color(-65281);

	/// <summary>Cyan.</summary>
	public static Color KCyan = new Color(-256);

	/// <summary>Grey.</summary>
	public static Color KGray = new Color(-5592406);

	/// <summary>White.</summary>
	public static Color KWhite = new Color(-1);

	/// <summary>Transparent black.</summary>
	public static Color KTransparentBlack = new Color(0);

	/// <summary>
	/// Create the colour from ARGB values, each in the range 0 .. 255.
	/// </summary>
	/// <param name="aRed">Red.</param>
	/// <param name="aGreen">Green.</param>
	/// <param name="aBlue">Blue</param>
	/// <param name="aAlpha">Alpha.</param>
	public Color(int aRed, int aGreen, int aBlue, int aAlpha)
		{
		// Packs the channels into one int with red in the low byte and alpha in the top byte. For
		// example, red 255, green 0, blue 0 and alpha 255 give 0xFF0000FF, which is -16776961 and
		// equals KRed. Red, green and blue are masked to 8 bits, so a value like 256 wraps to 0.
		Value = (((aBlue & 255) | (aAlpha << 8)) << 8 | (aGreen & 255)) << 8 | (aRed & 255);
		}

	/// <summary>
	/// Create the colour with opaque alpha and values each in the range 0 .. 255.
	/// </summary>
	/// <param name="aRed">Red.</param>
	/// <param name="aGreen">Green.</param>
	/// <param name="aBlue">Blue</param>
	public Color(int aRed, int aGreen, int aBlue)
		{
		// Starting from -1 shifted left by 8 leaves 0xFFFFFF00. The later shifts push those set
		// bits into the top byte, so alpha always ends up as 255. For example, (0, 0, 255) gives
		// 0xFFFF0000, which is -65536 and equals KBlue.
		Value = ((((int)-1 << 8) | (aBlue & 255)) << 8 | (aGreen & 255)) << 8 | (aRed & 255);
		}

	/// <summary>
	/// Create the colour from an ARGB value.
	/// </summary>
	/// <param name="aValue">ARGB value</param>
	public Color(int aValue)
		{
		Value = aValue;
		}

	/// <summary>Get the red value, in the range 0 .. 255.</summary>
	public int Red
		{
		// Red sits in the least significant byte, so no shift is needed.
		get { return Value & 0xff; }
		}

	/// <summary>Get the green value, in the range 0 .. 255.</summary>
	public int Green
		{
		// Green is the second byte from the bottom.
		get { return (Value >> 8) & 0xff; }
		}

	/// <summary>Get the grey value, in the range 0 .. 255.</summary>
	public int Gray
		{
		// Takes the plain mean of the blue, green and red bytes, with integer division truncating.
		// KWhite gives 255, KRed gives 255 / 3 = 85, and KGray (0xFFAAAAAA) gives 170. Alpha is
		// ignored.
		get { int v = Value; return (((v >> 16) & 0xff) + ((v >> 8) & 0xff) + (v & 0xff)) / 3; }
		}

	/// <summary>Set the alpha value, in the range 0 .. 255.</summary>
	public int Alpha
		{
		// Keeps the low 24 bits (blue, green, red) and replaces only the top byte. So setting
		// Alpha to 0 on KRed gives 0x000000FF, which then reports IsNull as true.
		set { Value = (Value & 0xffffff) | (value << 24); }
		}

	/// <summary>True if the colour is null, that is its alpha value is zero.</summary>
	public bool IsNull
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get { return (Value & 0xff000000) == 0; }
		}

	/// <summary>Get or set the value, with alpha in the top 8 bits, blue next, then green, then red with the least significant bits.</summary>
	public int Value { get; set; }
	}

/// <summary>
/// A blend style is a set of style strings together with a colour, which overrides a style's colours and replaces its icon.
/// </summary>
public class BlendStyle
	{
	/// <summary>Get or set the comma-separated list of style strings to which this blend will apply.</summary>
	public string Styles { get; set; }

	/// <summary>Get or set the new main colour.</summary>
	public Color MainColor { get; set; }

	/// <summary>Get or set the new border colour.</summary>
	public Color BorderColor { get; set; }

	/// <summary>Get or set the replacement text colour.</summary>
	public Color TextColor { get; set; }

	/// <summary>Get or set the replacement text glow colour.</summary>
	public Color TextGlowColor { get; set; }

	/// <summary>Get or set the replacement icon colour.</summary>
	public Color IconColor { get; set; }
	}

/// <summary>
/// A set of one or more blend styles.
/// </summary>
[DefaultMember("Item")]
public class BlendStyleSet : List<BlendStyle>
	{
	}

	/// <summary>
	/// Represents a matrix of times and distances between a small set of points ("from" points) and multiple points ("to" points).
	/// </summary>
	public partial class TimeAndDistanceMatrix : IDisposable
		{
		internal unsafe ValmeVex.TimeAndDistanceMatrix* m_matrix;

		/// <summary>
		/// Takes ownership of the native pointer. From here on, this wrapper's Dispose or finalizer
		/// releases it.
		/// </summary>
		internal unsafe TimeAndDistanceMatrix(ValmeVex.TimeAndDistanceMatrix* aMatrix)
			{
			m_matrix = aMatrix;
			}

		/** Dispose the underlying C++ object. */
		~TimeAndDistanceMatrix()
			{
			Dispose(false);
			}

		/** An explicit Dispose frees the native matrix as the finalizer does. */
		private unsafe void DestroyMatrix()
			{
			FinalizeMatrix();
			}

		/** Frees the native matrix; a second call finds null and does nothing. */
		private unsafe void FinalizeMatrix()
			{
			if (m_matrix != null)
				{
				Module1.DeleteMatrix(m_matrix);
				m_matrix = null;
				}
			GC.KeepAlive(this);
			}

		/// <summary>Get the number of "from" points.</summary>
		public int FromCount
			{
			get
				{
				unsafe
					{
					// The first 64-bit word of the native matrix is read as the "from" count and
					// narrowed to int. A count above int.MaxValue would wrap.
					int count = (int)(*(long*)m_matrix);
					// Keeps this wrapper reachable until the native read has finished. Otherwise
					// the finalizer could release the matrix while it is still being read.
					GC.KeepAlive(this);
					return count;
					}
				}
			}

		/** Disposable wrapper. */
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool aDisposing)
			{
			// True means Dispose was called from user code, so a full destroy is done. False means
			// the call came from the finalizer, where only native cleanup is done.
			if (aDisposing)
				DestroyMatrix();
			else
				FinalizeMatrix();
			}

		/** Dispose the underlying C++ object. */
		public void Dispose()
			{
			Dispose(true);
			// The native matrix has already been released, so finalization is suppressed to stop
			// the finalizer releasing it a second time.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
			}
		}

/// <summary>
/// TileSet describes an individual set of raster tiles.
/// </summary>
public class TileSet
	{
	/** Get or set the 'template file name' for the tile set. This contains the characters {0}, {1} and {2} which should be replaced with the
	tile's X index, Y index and zoom level. For example, "XXXX{0}xxxx{1}YYYY{2}.ctile". */
	public string FileNameTemplate { get; set; }

	/** Get or set the range of tiles included in the set. */
	public Rect TileRange { get; set; }

	/** Get or set the zoom level of the files in this set. */
	public int FileZoom { get; set; }

	/** Get or set the minimum level at which these files are valid for display. */
	public int MinDisplayZoom { get; set; }

	/** Get or set the maximum level at which these files are valid for display. */
	public int MaxDisplayZoom { get; set; }
	}

/// <summary>
/// TileParam stores related map rendering parameters.
/// </summary>
public class TileParam
	{
	/** Get or set the list of tile sets. */
	public List<TileSet> TileSetList { get; set; }
	}

/// <summary>
/// The Framework class provides map drawing, routing, navigation and tracking.
/// </summary>
public partial class Framework : IDisposable
	{
	/// <summary>
	/// The maximum number of routes displayed.
	/// </summary>
	public static int KMaxRoutesDisplayed = 16;

	internal List<FindAsyncHelper> m_find_async_helper_list;
	internal List<FindAsyncGroupHelper> m_find_async_group_helper_list;
	internal List<CreateRouteAsyncHelper> m_create_route_async_helper_list;
	internal List<LoadMapAsyncHelper> m_load_map_async_helper_list;

	private unsafe ValmeVex.Framework* m_framework;
	private Bitmap m_bitmap;
	private Bitmap m_memory_database_bitmap;
	private Bitmap m_tile_bitmap;
	private uint m_error;

	/// <summary>
	/// Create a framework: load the map file and set the view size given in the parameters, with the
	/// view on the whole map. If the start fails, for example because the map file is missing,
	/// LastError tells why.
	/// </summary>
	/// <param name="aParam">The framework parameters.</param>
	public unsafe Framework(FrameworkParam aParam)
		{
		m_find_async_helper_list = new List<FindAsyncHelper>();
		m_find_async_group_helper_list = new List<FindAsyncGroupHelper>();
		m_create_route_async_helper_list = new List<CreateRouteAsyncHelper>();
		m_load_map_async_helper_list = new List<LoadMapAsyncHelper>();
		ValmeVex.Framework* framework = (ValmeVex.Framework*)Module1.@new(8UL);
		m_error = NativeFramework.Construct(framework, aParam.MapFileName, aParam.ViewWidth, aParam.ViewHeight);
		// A failed start leaves m_framework null, so Dispose has nothing to free.
		if (m_error == (uint)Result.Success)
			m_framework = framework;
		else
			Module1.delete(framework, 8UL);
		GC.KeepAlive(this);
		}

	/// <summary>
	/// Enable or disable automatic drawing of a legend before rendering each map.
	/// </summary>
	public unsafe bool LegendEnabled
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			// Every native call here passes the raw m_framework pointer. The GC.KeepAlive after it
			// stops the wrapper being finalized, and the framework freed, during the call. The
			// same pattern is used throughout this class.
			bool enabled = NativeFramework.LegendEnabled(m_framework);
			GC.KeepAlive(this);
			return enabled;
			}
		[param: MarshalAs(UnmanagedType.U1)]
		set
			{
			NativeFramework.SetLegendEnabled(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// Enable or disable automatic drawing of a scale bar before rendering each map.
	/// </summary>
	public unsafe bool ScaleBarEnabled
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool enabled = NativeFramework.ScaleBarEnabled(m_framework);
			GC.KeepAlive(this);
			return enabled;
			}
		[param: MarshalAs(UnmanagedType.U1)]
		set
			{
			NativeFramework.SetScaleBarEnabled(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// Enable or disable automatic drawing of turn instructions before rendering each map.
	/// </summary>
	public unsafe bool TurnInstructionsEnabled
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool enabled = NativeFramework.TurnInstructionsEnabled(m_framework);
			GC.KeepAlive(this);
			return enabled;
			}
		[param: MarshalAs(UnmanagedType.U1)]
		set
			{
			NativeFramework.SetTurnInstructionsEnabled(m_framework, value);
			GC.KeepAlive(this);
			}
		}
	/// <summary>
	/// Draw any optional map notices automatically.
	/// </summary>
	/// <param name="aEnable">True to enable automatic drawing.</param>
	public unsafe void DrawNoticesAutomatically([MarshalAs(UnmanagedType.U1)] bool aEnable)
		{
		NativeFramework.DrawNoticesAutomatically(m_framework, aEnable);
		GC.KeepAlive(this);
		}

	/// <summary>
	/// The framework's notice state. Call this function after rendering a map to see if there are any notices
	/// for the current map and location.
	/// </summary>
	/// <value>True if there are notices, false otherwise.</value>
	public unsafe bool HasNotices
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool hasNotices = NativeFramework.HasNotices(m_framework);
			GC.KeepAlive(this);
			return hasNotices;
			}
		}

	/// <summary>
	/// Cancel automatic map and other data loading. Data loading is automatically triggered by a change in the map view.
	/// </summary>
	public unsafe void CancelAutomaticMapLoading()
		{
		NativeFramework.CancelAutomaticMapLoading(m_framework);
		GC.KeepAlive(this);
		}

	/// <summary>
	/// Get a value indicating whether the specified map contains no objects.
	/// </summary>
	/// <param name="aHandle">The handle of the map.</param>
	/// <returns>True if the map contains no objects, false if it has objects.</returns>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool MapIsEmpty(int aHandle)
		{
		// The int handle is cast back to uint, so a negative handle returned by MapHandle or
		// LastMapHandle round-trips to the same native value.
		bool empty = NativeFramework.MapIsEmpty(m_framework, (uint)aHandle);
		GC.KeepAlive(this);
		return empty;
		}

	/// <summary>
	/// Get the number of currently loaded maps.
	/// </summary>
	public unsafe int MapCount
		{
		get
			{
			int count = (int)NativeFramework.MapCount(m_framework);
			GC.KeepAlive(this);
			return count;
			}
		}

	/// <summary>
	/// Get a map handle from its index. The available maps range from 0 to MapCount - 1 inclusive.
	/// </summary>
	/// <param name="aIndex">The index of the map, in the range 0 to MapCount - 1.</param>
	/// <returns>The handle for the specified index.</returns>
	public unsafe int MapHandle(int aIndex)
		{
		// A negative index becomes a very large ulong after the cast. The handle comes back as a
		// uint and is reinterpreted as int, so handles above int.MaxValue appear negative.
		uint handle = NativeFramework.MapHandle(m_framework, (ulong)aIndex);
		GC.KeepAlive(this);
		return (int)handle;
		}

	/// <summary>
	/// Return a value indicating whether the map at the specified index is writable.
	/// </summary>
	/// <param name="aIndex">Index of the map.</param>
	/// <returns>True if the map is writable, false if not.</returns>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool MapIsWritable(int aIndex)
		{
		// This takes a map index, in the range 0 to MapCount - 1, not a handle like MapIsEmpty.
		bool writable = NativeFramework.MapIsWritable(m_framework, (ulong)aIndex);
		GC.KeepAlive(this);
		return writable;
		}

	/// <summary>
	/// Get the handle of the last-added map.
	/// </summary>
	public unsafe int LastMapHandle
		{
		get
			{
			uint handle = NativeFramework.LastMapHandle(m_framework);
			GC.KeepAlive(this);
			return (int)handle;
			}
		}

	/// <summary>
	/// Get the handle of the main map.
	/// </summary>
	public unsafe int MainMapHandle
		{
		get
			{
			uint handle = NativeFramework.MainMapHandle(m_framework);
			GC.KeepAlive(this);
			return (int)handle;
			}
		}

	/// <summary>
	/// Get the handle of the memory database.
	/// </summary>
	public unsafe int MemoryMapHandle
		{
		get
			{
			uint handle = NativeFramework.MemoryMapHandle(m_framework);
			GC.KeepAlive(this);
			return (int)handle;
			}
		}

	/// <summary>
	/// The device resolution in dpi.  Example value: 96.
	/// </summary>
	public unsafe double ResolutionDpi
		{
		get
			{
			double resolution = NativeFramework.ResolutionDpi(m_framework);
			GC.KeepAlive(this);
			return resolution;
			}
		}

	/// <summary>
	/// The current scale denominator of the map: for example, 100000 means the map scale is 1:100,000.
	/// </summary>
	public unsafe double ScaleDenominator
		{
		get
			{
			double value = NativeFramework.ScaleDenominator(m_framework);
			GC.KeepAlive(this);
			return value;
			}
		}

	/// <summary>
	/// Get the framework's current scale denominator in the view.
	/// </summary>
	public unsafe double ScaleDenominatorInView
		{
		get
			{
			// The value is returned as given by the native side.
			double scaleDenominator = NativeFramework.ScaleDenominatorInView(m_framework);
			GC.KeepAlive(this);
			return scaleDenominator;
			}
		}

	/// <summary>
	/// Return the distance in meters between the two specified coordinates.
	/// </summary>
	/// <param name="aX1">The first location's X coordinate.</param>
	/// <param name="aY1">The first location's Y coordinate.</param>
	/// <param name="aX2">The second location's X coordinate.</param>
	/// <param name="aY2">The second location's Y coordinate.</param>
	/// <param name="aCoordType">The coordinate type to use for both coordinates.</param>
	/// <returns>The distance in meters between the two locations.</returns>
	public unsafe double DistanceInMeters(double aX1, double aY1, double aX2, double aY2, CoordType aCoordType)
		{
		double value = NativeFramework.DistanceInMeters(m_framework, aX1, aY1, aX2, aY2, (ValmeVex.CoordType)aCoordType);
		GC.KeepAlive(this);
		return value;
		}

	/// <summary>
	/// Get the scale denominator corresponding to a zoom level.
	/// </summary>
	/// <param name="aZoomLevel">The zoom level.</param>
	/// <param name="aImageSizeInPixels">Image size in pixels, normally 256 or 512.</param>
	/// <returns>The scale denominator for this zoom level.</returns>
	public unsafe double ScaleDenominatorFromZoomLevel(double aZoomLevel, int aImageSizeInPixels)
		{
		double value = NativeFramework.ScaleDenominatorFromZoomLevel(m_framework, aZoomLevel, aImageSizeInPixels);
		GC.KeepAlive(this);
		return value;
		}

	/// <summary>
	/// Get the zoom level corresponding to the specified scale denominator.
	/// </summary>
	/// <param name="aScaleDenominator">The scale denominator (such as 100000, which is 1:100,000).</param>
	/// <param name="aImageSizeInPixels">The size of the image in pixels, normally 256 or 512.</param>
	/// <returns>The zoom level for this scale denominator.</returns>
	public unsafe double ZoomLevelFromScaleDenominator(double aScaleDenominator, int aImageSizeInPixels)
		{
		double value = NativeFramework.ZoomLevelFromScaleDenominator(m_framework, aScaleDenominator, aImageSizeInPixels);
		GC.KeepAlive(this);
		return value;
		}

	/// <summary>
	/// True if the view is in perspective.
	/// </summary>
	public unsafe bool Perspective
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool perspective = NativeFramework.Perspective(m_framework);
			GC.KeepAlive(this);
			return perspective;
			}
		}

	/// <summary>Enable or disable drawing of 3D buildings.</summary>
	public unsafe bool Draw3DBuildings
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool buildings = NativeFramework.Draw3DBuildings(m_framework);
			GC.KeepAlive(this);
			return buildings;
			}
		[param: MarshalAs(UnmanagedType.U1)]
		set
			{
			NativeFramework.SetDraw3DBuildings(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>Enable or disable animation of smooth transitions between map positions, for example panning on touch-and-drag.</summary>
	public unsafe bool AnimateTransitions
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool animate = NativeFramework.AnimateTransitions(m_framework);
			GC.KeepAlive(this);
			return animate;
			}
		[param: MarshalAs(UnmanagedType.U1)]
		set
			{
			NativeFramework.SetAnimateTransitions(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// Get or set the frame rate for animation of label movement, in frames per second.
	/// </summary>
	public unsafe double LabelFPS
		{
		get
			{
			double fps = NativeFramework.LabelFPS(m_framework);
			GC.KeepAlive(this);
			return fps;
			}
		set
			{
			NativeFramework.SetLabelFPS(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// Get or set the view-fixed label mode. If true, the position of each label's tail is fixed in the view.
	/// </summary>
	public unsafe bool FixedLabels
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool fixedLabels = NativeFramework.FixedLabels(m_framework);
			GC.KeepAlive(this);
			return fixedLabels;
			}
		[param: MarshalAs(UnmanagedType.U1)]
		set
			{
			NativeFramework.SetFixedLabels(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// Get or set the angle in degrees used to keep feature labels oriented "up" with respect to the screen when the map is very steep.
	/// </summary>
	public unsafe double LabelUpAngle
		{
		get
			{
			double angle = NativeFramework.LabelUpAngle(m_framework);
			GC.KeepAlive(this);
			return angle;
			}
		set
			{
			NativeFramework.SetLabelUpAngle(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// Get the framework's current screen rotation in degrees. A positive angle means clockwise.
	/// </summary>
	public unsafe double Rotation
		{
		get
			{
			double rotation = NativeFramework.Rotation(m_framework);
			GC.KeepAlive(this);
			return rotation;
			}
		}

	/// <summary>
	/// Convert screen pixels to meters.
	/// </summary>
	/// <param name="aPixels">The number of pixels to convert.</param>
	/// <returns>The number of meters in the specified number of pixels.</returns>
	public unsafe double PixelsToMeters(double aPixels)
		{
		double meters = NativeFramework.PixelsToMeters(m_framework, aPixels);
		GC.KeepAlive(this);
		return meters;
		}

	/// <summary>
	/// Convert meters to screen pixels.
	/// </summary>
	/// <param name="aMeters">The number of meters to convert.</param>
	/// <returns>The number of pixels in the specified number of meters.</returns>
	public unsafe double MetersToPixels(double aMeters)
		{
		double pixels = NativeFramework.MetersToPixels(m_framework, aMeters);
		GC.KeepAlive(this);
		return pixels;
		}

	/// <summary>
	/// Enable or disable clipping the map background to the bounds of the map.
	/// </summary>
	/// <param name="aEnable">True to enable clipping.</param>
	/// <returns>The previous value of this flag.</returns>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool ClipBackgroundToMapBounds([MarshalAs(UnmanagedType.U1)] bool aEnable)
		{
		bool previous = NativeFramework.ClipBackgroundToMapBounds(m_framework, aEnable);
		// The previous setting is returned, so a caller can restore it later.
		GC.KeepAlive(this);
		return previous;
		}

	/// <summary>
	/// Set the number of zoom levels above a tile set's maximum display zoom level that can still be displayed.
	/// </summary>
	/// <param name="aLevels">The number of levels.</param>
	/// <returns>The previous number of levels.</returns>
	public unsafe int SetTileOverSizeZoomLevels(int aLevels)
		{
		// Returns the old level count, so the caller can set it back after a temporary change.
		int levels = NativeFramework.SetTileOverSizeZoomLevels(m_framework, aLevels);
		GC.KeepAlive(this);
		return levels;
		}

	/// <summary>
	/// Find map objects near a point.
	/// </summary>
	/// <param name="aObjectList">The list to receive the results.</param>
	/// <param name="aFindNearbyParam">The criteria for matching.</param>
	/// <returns>Result.Ok on success, or an error code; Result.ErrorInvalidArgument if either argument is null.</returns>
	public Result Find(MapObjectList aObjectList, FindNearbyParam aFindNearbyParam)
		{
		// Check for null arguments.
		if (aObjectList == null || aFindNearbyParam == null)
			return Result.ErrorInvalidArgument;
		// The nearby criteria are wrapped in a general FindParam and passed to the general Find
		// overload. The null check has to come first so that a null is never wrapped.
		return Find(aObjectList, new FindParam(aFindNearbyParam));
		}

	/// <summary>
	/// Find map objects.
	/// </summary>
	/// <param name="aObjectList">The list to receive the results.</param>
	/// <param name="aFindParam">The criteria for matching.</param>
	/// <returns>Result.Success on success, or an error code; Result.ErrorInvalidArgument if either argument is null.</returns>
	public unsafe Result Find(MapObjectList aObjectList, FindParam aFindParam)
		{
		if (aObjectList == null || aFindParam == null)
			return Result.ErrorInvalidArgument;

		Geometry clip = aFindParam.Clip;
		Geometry location = aFindParam.Location;
		List<IntPtr> found = new List<IntPtr>();
		uint result = NativeFramework.Find(m_framework, aFindParam.Layers, aFindParam.Text, (ValmeVex.StringMatchMethod)aFindParam.StringMatchMethod, aFindParam.Condition,
										   clip != null ? clip.m_geometry : null, location != null ? location.m_geometry : null, aFindParam.MaxObjectCount, found);
		GC.KeepAlive(clip);
		GC.KeepAlive(location);
		// Each MapObject owns the native object the engine made for it.
		foreach (IntPtr p in found)
			aObjectList.Add(new MapObject((ValmeVex.MapObject*)p));
		GC.KeepAlive(this);
		return (Result)result;
		}


	/// <summary>Get or set night mode.</summary>
	public unsafe bool NightMode
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool mode = NativeFramework.NightMode(m_framework);
			GC.KeepAlive(this);
			return mode;
			}
		[param: MarshalAs(UnmanagedType.U1)]
		set
			{
			NativeFramework.SetNightMode(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>Get or set monochrome mode, with all colours converted to grey tones.</summary>
	public unsafe bool Monochrome
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool mode = NativeFramework.Monochrome(m_framework);
			GC.KeepAlive(this);
			return mode;
			}
		[param: MarshalAs(UnmanagedType.U1)]
		set
			{
			NativeFramework.SetMonochrome(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>This setting specifies the preferred router type.</summary>
	public unsafe RouterType PreferredRouterType
		{
		get
			{
			ValmeVex.RouterType router = NativeFramework.PreferredRouterType(m_framework);
			GC.KeepAlive(this);
			return (RouterType)router;
			}
		set
			{
			NativeFramework.SetPreferredRouterType(m_framework, (ValmeVex.RouterType)value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// The actual router type that's applied to the last requested route.
	/// </summary>
	public unsafe RouterType ActualRouterType
		{
		get
			{
			ValmeVex.RouterType router = NativeFramework.ActualRouterType(m_framework);
			GC.KeepAlive(this);
			return (RouterType)router;
			}
		}

	/// <summary>
	/// Create a route asynchronously, supplying a start, finish and via-points in a RouteCoordSet object.
	/// </summary>
	/// <param name="aDelegate">A delegate to be called with the result of the operation.</param>
	/// <param name="aProfile">The profile of the route (optional, may be null).</param>
	/// <param name="aCoordSet">The set of coordinates to be used for the route.</param>
	/// <param name="aOverride">Override the setting of AutomaticMapLoading for this call.</param>
	/// <returns>Return an appropriate code such as Result.Ok if the operation has been successfully started.</returns>
	public Result CreateRouteAsync(RouterAsyncDelegate aDelegate, RouteProfile aProfile, RouteCoordSet aCoordSet, [MarshalAs(UnmanagedType.U1)] bool aOverride)
		{
		// A plain route is the best-route call with optimisation off. Start and end are not fixed
		// and iterations are 0.
		return CreateRouteAsync(aDelegate, false, aProfile, aCoordSet, false, false, 0, aOverride);
		}

	/// <summary>
	/// Create a best route asynchronously, supplying a start, finish and via-points in a RouteCoordSet object.
	/// A best route is created by optimising the order of via-points.
	/// </summary>
	/// <param name="aDelegate">A delegate to be called with the result of the operation.</param>
	/// <param name="aProfile">The profile of the route (optional, may be null).</param>
	/// <param name="aCoordSet">The set of coordinates to be used for the route.</param>
	/// <param name="aStartFixed">True if the start coordinate is fixed.</param>
	/// <param name="aEndFixed">True if the end coordinate is fixed.</param>
	/// <param name="aIterations">The approximate number of iterations to perform.</param>
	/// <param name="aOverride">Override the setting of AutomaticMapLoading for this call.</param>
	/// <returns>Return an appropriate code such as Result.Ok if the operation has been successfully started.</returns>
	public Result CreateBestRouteAsync(RouterAsyncDelegate aDelegate, RouteProfile aProfile, RouteCoordSet aCoordSet, [MarshalAs(UnmanagedType.U1)] bool aStartFixed, [MarshalAs(UnmanagedType.U1)] bool aEndFixed, int aIterations, [MarshalAs(UnmanagedType.U1)] bool aOverride)
		{
		// True selects via-point order optimisation. The fixed flags and iteration count only
		// matter on this path.
		return CreateRouteAsync(aDelegate, true, aProfile, aCoordSet, aStartFixed, aEndFixed, aIterations, aOverride);
		}

	/// <summary>
	/// Start a route or best route request. The helper keeps the delegate in
	/// m_create_route_async_helper_list until the engine answers, and the delegate is then called
	/// once with the result and the new Route, which the caller owns.
	/// </summary>
	private unsafe Result CreateRouteAsync(RouterAsyncDelegate aDelegate, bool aBest, RouteProfile aProfile, RouteCoordSet aCoordSet, bool aStartFixed, bool aEndFixed, int aIterations, bool aOverride)
		{
		if (aDelegate == null || aCoordSet == null || aCoordSet.RoutePointList.Count < 2)
			return Result.ErrorInvalidArgument;

		// A null profile hands the engine a null pointer, so it uses the built-in profile in use.
		ValmeVex.RouteProfile profile;
		ValmeVex.RouteProfile* native_profile = aProfile != null ? aProfile.ToNative(&profile) : null;
		CreateRouteAsyncHelper helper = new CreateRouteAsyncHelper(this, aDelegate);
		lock (m_create_route_async_helper_list)
			m_create_route_async_helper_list.Add(helper);
		uint result;
		fixed (double* points = Coordinates(aCoordSet))
			result = NativeFramework.CreateRouteAsync(m_framework, aBest, native_profile, points, aCoordSet.RoutePointList.Count, (ValmeVex.CoordType)aCoordSet.CoordType,
													  aStartFixed, aEndFixed, aIterations, helper.Answer);
		GC.KeepAlive(this);
		return (Result)result;
		}

	/// <summary>The X and Y of each point of a coordinate set, in turn.</summary>
	private static double[] Coordinates(RouteCoordSet aCoordSet)
		{
		RoutePointList points = aCoordSet.RoutePointList;
		double[] coordinates = new double[points.Count * 2];
		for (int i = 0; i < points.Count; i++)
			{
			coordinates[i * 2] = points[i].X;
			coordinates[i * 2 + 1] = points[i].Y;
			}
		return coordinates;
		}

	/// <summary>
	/// Create a matrix of the times and distances along the roads from each "from" point to each "to" point.
	/// </summary>
	/// <param name="aFrom">The "from" points.</param>
	/// <param name="aTo">The "to" points.</param>
	/// <param name="aProfile">The profile of the routes (optional, may be null).</param>
	/// <returns>The matrix, or null if it could not be made: LastError then tells why, for example Result.ErrorInvalidArgument for a null or empty point set.</returns>
	public unsafe TimeAndDistanceMatrix CreateTimeAndDistanceMatrix(RouteCoordSet aFrom, RouteCoordSet aTo, RouteProfile aProfile)
		{
		if (aFrom == null || aTo == null || aFrom.RoutePointList.Count == 0 || aTo.RoutePointList.Count == 0)
			{
			m_error = (uint)Result.ErrorInvalidArgument;
			return null;
			}

		ValmeVex.RouteProfile profile;
		ValmeVex.RouteProfile* native_profile = aProfile != null ? aProfile.ToNative(&profile) : null;
		ValmeVex.TimeAndDistanceMatrix* matrix;
		uint error;
		fixed (double* from = Coordinates(aFrom), to = Coordinates(aTo))
			matrix = NativeFramework.CreateTimeAndDistanceMatrix(m_framework, from, aFrom.RoutePointList.Count, (ValmeVex.CoordType)aFrom.CoordType,
																 to, aTo.RoutePointList.Count, (ValmeVex.CoordType)aTo.CoordType, native_profile, &error);
		m_error = error;
		GC.KeepAlive(this);
		return matrix != null ? new TimeAndDistanceMatrix(matrix) : null;
		}

	/// <summary>
	/// End navigation.
	/// </summary>
	public unsafe void EndNavigation()
		{
		NativeFramework.EndNavigation(m_framework);
		GC.KeepAlive(this);
		}

	/// <summary>True if in navigation mode, false if not.</summary>
	public unsafe bool NavigationEnabled
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool enabled = NativeFramework.NavigationEnabled(m_framework);
			GC.KeepAlive(this);
			return enabled;
			}
		[param: MarshalAs(UnmanagedType.U1)]
		set
			{
			NativeFramework.SetNavigationEnabled(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// Get the number of available built-in route profiles.
	/// </summary>
	public unsafe int BuiltInRouteProfileCount
		{
		get
			{
			int count = (int)NativeFramework.BuiltInRouteProfileCount(m_framework);
			GC.KeepAlive(this);
			return count;
			}
		}

	/// <summary>
	/// Get information on the specified built-in route profile.
	/// </summary>
	/// <param name="aIndex">The index of the built-in profile, ranging from 0 to BuiltInRouteProfileCount - 1.</param>
	/// <returns>A RouteProfile object with information about the specified profile, or null if there is none.</returns>
	public unsafe RouteProfile BuiltInRouteProfile(int aIndex)
		{
		// Stays null when the native side has no profile for the index, for example an index
		// outside 0 to BuiltInRouteProfileCount - 1.
		RouteProfile rp = null;

		ValmeVex.RouteProfile* profile = NativeFramework.BuiltInRouteProfile(m_framework, (uint)aIndex);
		if (profile != null)
			{
			rp = new RouteProfile();
			// Copies the native profile into a new managed object, so the caller gets its own
			// RouteProfile.
			rp.Set(profile);
			}

		GC.KeepAlive(this);
		return rp;
		}

	/// <summary>
	/// Get the index of the built-in route profile in use.
	/// </summary>
	/// <returns>The index of the built-in profile.</returns>
	public unsafe int BuiltInRouteProfileIndex()
		{
		int i = (int)NativeFramework.BuiltInRouteProfileIndex(m_framework);
		GC.KeepAlive(this);
		return i;
		}

	/// <summary>
	/// Get the first turn on the current route, in the current navigation state.
	/// </summary>
	/// <value>Turn.</value>
	public unsafe Turn FirstTurn
		{
		get
			{
			// A new Turn is always returned, never null. Its contents come from whatever the
			// native side reports for the current navigation state.
			Turn turn = new Turn();
			turn.Set(NativeFramework.FirstTurn(m_framework));
			GC.KeepAlive(this);
			return turn;
			}
		}

	/// <summary>
	/// Get the turn following the first turn on the current route, in the current navigation state.
	/// </summary>
	/// <value>Turn.</value>
	public unsafe Turn SecondTurn
		{
		get
			{
			Turn turn = new Turn();
			turn.Set(NativeFramework.SecondTurn(m_framework));
			GC.KeepAlive(this);
			return turn;
			}
		}

	/// <summary>
	/// Get the continuation turn.
	/// </summary>
	/// <value>Turn.</value>
	public unsafe Turn ContinuationTurn
		{
		get
			{
			Turn turn = new Turn();
			turn.Set(NativeFramework.ContinuationTurn(m_framework));
			GC.KeepAlive(this);
			return turn;
			}
		}

	/// <summary>
	/// Get the current navigation state.
	/// </summary>
	/// <value>Navigation state.</value>
	public unsafe NavigationState NavigationState
		{
		get
			{
			ValmeVex.NavigationState state = NativeFramework.NavigationState(m_framework);
			GC.KeepAlive(this);
			return (NavigationState)state;
			}
		}

	/// <summary>
	/// Set the minimum distance between GPS fixes that is actually used, in meters.
	/// </summary>
	/// <value>Value in meters.</value>
	public unsafe int NavigationMinimumFixDistance
		{
		set
			{
			NativeFramework.SetNavigationMinimumFixDistance(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// Set the tolerance for time off-route, in seconds.
	/// </summary>
	/// <value>Tolerance in seconds.</value>
	public unsafe int NavigationTimeOffRouteTolerance
		{
		set
			{
			NativeFramework.SetNavigationTimeOffRouteTolerance(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// Set the tolerance for distance off-route, in meters.
	/// </summary>
	/// <value>Tolerance in meters.</value>
	public unsafe int NavigationDistanceOffRouteTolerance
		{
		set
			{
			NativeFramework.SetNavigationDistanceOffRouteTolerance(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// Delete the previous warning for a nearby object.
	/// </summary>
	/// <param name="aId">The ID of the map object.</param>
	/// <returns>True if an object with the specified ID was found and the warning deleted, false if not.</returns>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool DeleteNearbyObjectWarning(int aId)
		{
		// The ID is passed as uint, so a negative int maps to a large native ID.
		bool deleted = NativeFramework.DeleteNearbyObjectWarning(m_framework, (uint)aId);
		GC.KeepAlive(this);
		return deleted;
		}

	/// <summary>
	/// Clear the list of nearby object warnings.
	/// </summary>
	/// <returns>True if there were previous warnings, false if the list was already empty.</returns>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool ClearNearbyObjectWarnings()
		{
		// False means there were no warnings to clear, not that clearing failed.
		bool cleared = NativeFramework.ClearNearbyObjectWarnings(m_framework);
		GC.KeepAlive(this);
		return cleared;
		}

	/// <summary>
	/// Get the distance from the vehicle's present position to the destination along the route, in meters.
	/// </summary>
	/// <value>Distance in meters.</value>
	public unsafe double DistanceToDestination
		{
		get
			{
			double distance = NativeFramework.DistanceToDestination(m_framework);
			GC.KeepAlive(this);
			return distance;
			}
		}

	/// <summary>
	/// Get the estimated time to the destination, in seconds.
	/// </summary>
	/// <value>Time in seconds.</value>
	public unsafe double EstimatedTimeToDestination
		{
		get
			{
			double time = NativeFramework.EstimatedTimeToDestination(m_framework);
			GC.KeepAlive(this);
			return time;
			}
		}

	/// <summary>
	/// Set the offset of the vehicle position.
	/// </summary>
	/// <param name="aXOffset">The X offset.</param>
	/// <param name="aYOffset">The Y offset.</param>
	public unsafe void SetVehiclePosOffset(double aXOffset, double aYOffset)
		{
		NativeFramework.SetVehiclePosOffset(m_framework, aXOffset, aYOffset);
		GC.KeepAlive(this);
		}

	/// <summary>
	/// Get the current follow mode.
	/// </summary>
	/// <value>The follow mode.</value>
	public unsafe FollowMode FollowMode
		{
		get
			{
			ValmeVex.FollowMode mode = NativeFramework.FollowMode(m_framework);
			GC.KeepAlive(this);
			return (FollowMode)mode;
			}
		}

	/// <summary>True if the units in use are metric, false if not.</summary>
	public unsafe bool MetricUnits
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool metric = NativeFramework.MetricUnits(m_framework);
			GC.KeepAlive(this);
			return metric;
			}
		[param: MarshalAs(UnmanagedType.U1)]
		set
			{
			NativeFramework.SetMetricUnits(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>
	/// Add a speed limit along a line.
	/// </summary>
	/// <param name="aId">The returned traffic event ID.</param>
	/// <param name="aLine">The line to which the speed limit applies.</param>
	/// <param name="aSpeed">The speed limit.</param>
	/// <param name="aVehicleTypes">The vehicle types to which the speed limit applies.</param>
	/// <returns>Result.Ok on success, or an error code; Result.ErrorInvalidArgument if the line is null.</returns>
	public Result AddLineSpeedLimit(ref long aId, LRGeometry aLine, double aSpeed, int aVehicleTypes)
		{
		// The null check happens before any traffic event is built, so nothing is added for a null
		// line.
		if (aLine == null)
			return Result.ErrorInvalidArgument;

		TrafficEvent te = new TrafficEvent();
		te.TrafficInfo.VehicleTypes = aVehicleTypes;
		te.TrafficInfo.Speed = aSpeed;
		// A Line location applies the limit along the line itself. AddClosedLineSpeedLimit differs
		// only in using ClosedLine, which applies the limit inside the shape.
		te.LocationRef.Type = LocationRefType.Line;
		te.LocationRef.Geometry = aLine;
		GC.KeepAlive(this);
		// aId receives the new event's ID through AddTrafficEvent.
		return AddTrafficEvent(ref aId, te);
		}

	/// <summary>
	/// Add a speed limit inside a closed line.
	/// </summary>
	/// <param name="aId">The returned traffic event ID.</param>
	/// <param name="aLine">The closed line to which the speed limit applies.</param>
	/// <param name="aSpeed">The speed limit.</param>
	/// <param name="aVehicleTypes">The vehicle types to which the speed limit applies.</param>
	/// <returns>Result.Ok on success, or an error code; Result.ErrorInvalidArgument if the line is null.</returns>
	public Result AddClosedLineSpeedLimit(ref long aId, LRGeometry aLine, double aSpeed, int aVehicleTypes)
		{
		if (aLine == null)
			return Result.ErrorInvalidArgument;

		TrafficEvent te = new TrafficEvent();
		te.TrafficInfo.VehicleTypes = aVehicleTypes;
		te.TrafficInfo.Speed = aSpeed;
		// ClosedLine makes the geometry an area boundary rather than a path.
		te.LocationRef.Type = LocationRefType.ClosedLine;
		te.LocationRef.Geometry = aLine;
		GC.KeepAlive(this);
		return AddTrafficEvent(ref aId, te);
		}

	/// <summary>
	/// Hand a traffic event to the engine: its traffic info as a native TrafficInfo, and its location
	/// reference as a type and the longitude and latitude of each point.
	/// </summary>
	/// <param name="aId">The returned traffic event ID.</param>
	/// <param name="aEvent">The traffic event.</param>
	/// <returns>The engine's result.</returns>
	private unsafe Result AddTrafficEvent(ref long aId, TrafficEvent aEvent)
		{
		// The native TrafficInfo holds the vehicle types at offset 0 and the speed at offset 8.
		ValmeVex.TrafficInfo info;
		*(int*)&info = aEvent.TrafficInfo.VehicleTypes;
		*(double*)((byte*)&info + 8) = aEvent.TrafficInfo.Speed;
		LRGeometry line = aEvent.LocationRef.Geometry;
		double[] coordinates = new double[line.Count * 2];
		for (int i = 0; i < line.Count; i++)
			{
			coordinates[i * 2] = line[i].Longitude;
			coordinates[i * 2 + 1] = line[i].Latitude;
			}
		long id = 0;
		uint result;
		fixed (double* points = coordinates)
			result = NativeFramework.AddTrafficEvent(m_framework, &info, (ValmeVex.LocationRefType)aEvent.LocationRef.Type, points, line.Count, &id);
		aId = id;
		GC.KeepAlive(this);
		return (Result)result;
		}

	/// <summary>True to enable receipt of traffic info, for example accidents and speed limits.</summary>
	public unsafe bool TrafficInfoEnabled
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool enabled = NativeFramework.TrafficInfoEnabled(m_framework);
			GC.KeepAlive(this);
			return enabled;
			}
		[param: MarshalAs(UnmanagedType.U1)]
		set
			{
			NativeFramework.SetTrafficInfoEnabled(m_framework, value);
			GC.KeepAlive(this);
			}
		}

	/// <summary>Start tracking GPS fixes.</summary>
	public unsafe void StartTracking()
		{
		NativeFramework.StartTracking(m_framework);
		GC.KeepAlive(this);
		}

	/// <summary>End tracking.</summary>
	public unsafe void EndTracking()
		{
		NativeFramework.EndTracking(m_framework);
		GC.KeepAlive(this);
		}

	/// <summary>Delete the last track.</summary>
	public unsafe void DeleteTrack()
		{
		NativeFramework.DeleteTrack(m_framework);
		GC.KeepAlive(this);
		}

	/// <summary>True if tracking is enabled.</summary>
	public unsafe bool Tracking
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool tracking = NativeFramework.Tracking(m_framework);
			GC.KeepAlive(this);
			return tracking;
			}
		}

	/// <summary>True if the track is being displayed, false if not.</summary>
	public unsafe bool DisplayTrack
		{
		[return: MarshalAs(UnmanagedType.U1)]
		get
			{
			bool display = NativeFramework.DisplayTrack(m_framework);
			GC.KeepAlive(this);
			return display;
			}
		}

	/// <summary>Returns the length of the track, in meters.</summary>
	public unsafe double TrackLengthInMeters
		{
		get
			{
			double length = NativeFramework.TrackLengthInMeters(m_framework);
			GC.KeepAlive(this);
			return length;
			}
		}

	/// <summary>
	/// Return the this object's last error code.
	/// </summary>
	public Result LastError
		{
		// Reports the stored code only. Reading it does not call the native side or reset the
		// value.
		get { return (Result)m_error; }
		}

	/// <summary>
	/// Hands out the raw pointer without extending the wrapper's lifetime. A caller that uses it
	/// must keep this Framework alive across its own native calls.
	/// </summary>
	internal unsafe ValmeVex.Framework* GetFramework()
		{
		return m_framework;
		}

	/// <summary>Dispose the underlying C++ object.</summary>
	~Framework()
		{
		Dispose(false);
		}

	/// <summary>An explicit Dispose frees the native framework as the finalizer does.</summary>
	private void DestroyFramework()
		{
		FinalizeFramework();
		}

	/// <summary>The finalizer path: frees only the native framework; a second call finds null and does nothing.</summary>
	private unsafe void FinalizeFramework()
		{
		ValmeVex.Framework* framework = m_framework;
		if (framework != null)
			{
			NativeFramework.Destroy(framework);
			Module1.delete(framework, 8UL);
			m_framework = null;
			}
		GC.KeepAlive(this);
		}

	/// <summary>Disposable wrapper. If aDisposing is true, the user code called Dispose; otherwise only the native
	/// cleanup is done.</summary>
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool aDisposing)
		{
		// Same split as the matrix wrapper. An explicit Dispose destroys the framework fully,
		// while the finalizer path does only the native part and touches no other managed objects.
		if (aDisposing)
			DestroyFramework();
		else
			FinalizeFramework();
		}

	/// <summary>Dispose the underlying C++ object.</summary>
	public void Dispose()
		{
		Dispose(true);
		// Prevents the finalizer from running cleanup again on a framework that was already
		// destroyed.
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
		}
	};

/// <summary>
/// Style flags for legends and other collections of map objects.
/// </summary>
public class LegendStyleFlag
	{
	/// <summary>Style 1: draw a title.</summary>
	public static uint Title				= 1;

	/// <summary>Style 2: draw a scale bar in the title.</summary>
	public static uint ScaleInTitle			= 2;

	/// <summary>Style 4: draw map objects.</summary>
	public static uint MapObjects			= 4;

	/// <summary>Style 8: draw a scale bar.</summary>
	public static uint ScaleBar				= 8;

	/// <summary>Style 16: draw a height profile.</summary>
	public static uint HeightProfile		= 16;

	/// <summary>Style 15: This is a shortcut to select all the usual styles.</summary>
	public static uint StandardStyle		= 15;

	/// <summary>Style 32: draw turn instructions.</summary>
	public static uint TurnStyle			= 32;

	/// <summary>Style 64: Draw a legend arranged as a vertical scale.</summary>
	public static uint ScaleStyle			= 64;

	/// <summary>Style 0: an empty style.</summary>
	public static uint EmptyStyle			= 0;
	}

}
