/*
 * Plain data holders exchanged with the native map engine, plus a few wrappers that hold a native
 * pointer and release it in Dispose. Most classes keep private fields behind get/set properties,
 * with constructors setting any non-zero defaults, and bool accessors are marshalled as a single
 * byte. RouteProfile adds index-checked copying of per-road-type weights and gradient bits, and
 * maps custom-type indexes onto road-type numbers. MapRenderer, Route and NoticePosition work
 * through native pointers, and each native call is followed by GC.KeepAlive so the managed wrapper
 * stays alive until the call returns. Lists such as RoutePointList, MapObjectList and LRGeometry
 * are plain List subclasses used as named collection types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Microsoft.Win32.SafeHandles;

namespace BriroTor
{
	#region Data structures
	#region Generated data structures
	/** Meta-data for a map */
	public class MapMetaData
	{
		/// <summary>
		/// No constructor, so every number starts at 0, every string and reference at null, and
		/// every flag at false until the caller or the engine fills them in; nothing here validates
		/// the values.
		/// </summary>
		private int m_file_version_major;
		private int m_file_version_minor;
		private int m_brirotor_version_major;
		private int m_brirotor_version_minor;
		private int m_brirotor_build;
		private string m_data_set_name;
		private string m_copyright;
		private string m_projection_name;
		private string m_projection_parameters;
		private StringList m_layers;
		private PointFormat m_point_format;
		private Rect m_extent_in_map_coords;
		private Rect m_extent_in_degrees;
		private MapTableType m_route_table_type;
		private bool m_route_data_has_gradients;
		private bool m_large_file;
		private bool m_driving_side_known;
		private bool m_drive_on_left;
		public int FileVersionMajor { get { return m_file_version_major; } set { m_file_version_major = value; } }
		public int FileVersionMinor { get { return m_file_version_minor; } set { m_file_version_minor = value; } }
		public int BriroTorVersionMajor { get { return m_brirotor_version_major; } set { m_brirotor_version_major = value; } }
		public int BriroTorVersionMinor { get { return m_brirotor_version_minor; } set { m_brirotor_version_minor = value; } }
		public int BriroTorBuild { get { return m_brirotor_build; } set { m_brirotor_build = value; } }
		public string DataSetName { get { return m_data_set_name; } set { m_data_set_name = value; } }
		public string Copyright { get { return m_copyright; } set { m_copyright = value; } }
		public string ProjectionName { get { return m_projection_name; } set { m_projection_name = value; } }
		public string ProjectionParameters { get { return m_projection_parameters; } set { m_projection_parameters = value; } }
		public StringList Layers { get { return m_layers; } set { m_layers = value; } }
		public PointFormat PointFormat { get { return m_point_format; } set { m_point_format = value; } }
		public Rect ExtentInMapCoords { get { return m_extent_in_map_coords; } set { m_extent_in_map_coords = value; } }
		public Rect ExtentInDegrees { get { return m_extent_in_degrees; } set { m_extent_in_degrees = value; } }
		public MapTableType RouteTableType { get { return m_route_table_type; } set { m_route_table_type = value; } }
		/// <summary>
		/// The MarshalAs U1 attributes make each bool cross the native boundary as one byte instead
		/// of the four-byte default for bool, so the native side must use a one-byte boolean too.
		/// </summary>
		public bool RouteDataHasGradients { [return: MarshalAs(UnmanagedType.U1)] get { return m_route_data_has_gradients; } [param: MarshalAs (UnmanagedType.U1)] set { m_route_data_has_gradients = value; } }
		public bool LargeFile { [return: MarshalAs(UnmanagedType.U1)] get { return m_large_file; } [param: MarshalAs (UnmanagedType.U1)] set { m_large_file = value; } }
		public bool DrivingSideKnown { [return: MarshalAs(UnmanagedType.U1)] get { return m_driving_side_known; } [param: MarshalAs (UnmanagedType.U1)] set { m_driving_side_known = value; } }
		public bool DriveOnLeft { [return: MarshalAs(UnmanagedType.U1)] get { return m_drive_on_left; } [param: MarshalAs (UnmanagedType.U1)] set { m_drive_on_left = value; } }
	}
	#endregion
	#endregion
	#region Crowdsourcing
	#region Data structures
	#region Handwritten data structures
	#endregion
	#endregion
	#endregion
	#region FindNearby
	#region Data structures
	#region Handwritten data structures
	public class FindNearbyParam
	{
		/// <summary>
		/// Type starts at FeatureType.Invalid from the constructor, while Text and Location stay
		/// null until set.
		/// </summary>
		FeatureType m_type;
		string m_text;
		Geometry m_location;
		public FindNearbyParam ()
		{
			m_type = FeatureType.Invalid;
		}
		public FeatureType Type { get { return m_type; } set { m_type = value; } } 
		public string Text { get { return m_text; } set { m_text = value; } } 
		public Geometry Location { get { return m_location; } set { m_location = value; } } 
	};
	#endregion
	#endregion
	#endregion
	#region Find
	#region Data structures
	#region Handwritten data structures
	public class FindParam
	{
		/// <summary>
		/// Only MaxObjectCount, StringMatchMethod, Merge and TimeOut get non-default starting
		/// values; the Geometry and string fields stay null.
		/// </summary>
		int m_max_object_count;
		Geometry m_clip;
		Geometry m_location;
		string m_layers;
		string m_attributes;
		string m_text;
		StringMatchMethod m_string_match_method;
		string m_condition;
		bool m_merge;
		double m_time_out;
		public FindParam ()
		{
			// int.MaxValue as the starting count places no practical cap on how many objects may
			// be returned unless the caller lowers it.
			m_max_object_count = int.MaxValue;
			m_string_match_method = StringMatchMethod.Exact;
			m_merge = true;
			// TimeOut starts at 0.5; the unit is whatever the consumer of FindParam applies.
			m_time_out = 0.5;
		}
		public int MaxObjectCount { get { return m_max_object_count; } set { m_max_object_count = value; } } 
		public Geometry Clip { get { return m_clip; } set { m_clip = value; } } 
		public Geometry Location { get { return m_location; } set { m_location = value; } } 
		public string Layers { get { return m_layers; } set { m_layers = value; } } 
		public string Attributes { get { return m_attributes; } set { m_attributes = value; } } 
		public string Text { get { return m_text; } set { m_text = value; } } 
		public StringMatchMethod StringMatchMethod { get { return m_string_match_method; } set { m_string_match_method = value; } } 
		public string Condition { get { return m_condition; } set { m_condition = value; } } 
		/// <summary>
		/// Merge starts true and crosses the native boundary as a single byte, like the other bool
		/// accessors.
		/// </summary>
		public bool Merge { [return: MarshalAs(UnmanagedType.U1)] get { return m_merge; } [param: MarshalAs (UnmanagedType.U1)] set { m_merge = value; } } 
		public double TimeOut { get { return m_time_out; } set { m_time_out = value; } } 
	};

	public class MapObjectMatch
	{
		/// <summary>
		/// No constructor, so a fresh match reports Found false, null Key and Value, and Start and
		/// End both 0.
		/// </summary>
		bool m_found;
		string m_key;
		string m_value;
		int m_start;
		int m_end;
		public bool Found { [return: MarshalAs(UnmanagedType.U1)] get { return m_found; } [param: MarshalAs (UnmanagedType.U1)] set { m_found = value; } } 
		public string Key { get { return m_key; } set { m_key = value; } } 
		public string Value { get { return m_value; } set { m_value = value; } } 
		public int Start { get { return m_start; } set { m_start = value; } } 
		public int End { get { return m_end; } set { m_end = value; } } 
	};
	#endregion
	#endregion
	#endregion
	#region Generic map objects
	#region Data structures
	#region Handwritten data structures
	public partial class MapObject: Path, IDisposable
	{
		/// <summary>
		/// Native map object this wrapper refers to, stored exactly as passed to the internal
		/// constructor; nothing here checks it for null.
		/// </summary>
		internal unsafe ValmeVex.MapObject* m_map_object;
		#region Construction
		internal unsafe MapObject (ValmeVex.MapObject* aMapObject)
		{
			m_map_object = aMapObject;
		}
		#endregion
#region Interface IDisposable
		/// <summary>
		/// Forwards to Dispose(true) and then suppresses finalization, so any cleanup runs once
		/// through the explicit path rather than again from the finalizer queue.
		/// </summary>
		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);				// prevent finalizing (and freeing) managed object too soon
		}
#endregion
	};
	#endregion
	#endregion
	#endregion
	#region Rendering
	#region Data structures
	#region Handwritten data structures
	public class MapRenderer: IDisposable
	{
		internal Framework m_framework = null; // object references the framework, so that we can make sure the framework is freed after this object
		internal unsafe ValmeVex.MapRenderer* m_map_renderer;
		#region Destruction
		private unsafe void dispose_managed()
		{
			// Throws NullReferenceException before anything is released when m_framework was never
			// set, so on this path the native renderer is freed only for a renderer that was
			// attached to a framework.
			if (m_framework == null)
				throw new NullReferenceException("error in MapRenderer::~MapRenderer: m_framework is null");
			ValmeVex.MapRenderer* map_renderer = m_map_renderer;
			if (map_renderer != null)
			{
				// The renderer is passed to DestroyMapRenderer before its memory goes to delete;
				// reversing the order would hand DestroyMapRenderer freed memory.
				ValmeVex.Module1.DestroyMapRenderer(map_renderer);
				ValmeVex.Module1.delete((void*)map_renderer, 16UL);
			}
			GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
		}
		#endregion
		#region Other functions
		public unsafe void Draw ()
		{
			// m_map_renderer is passed straight through with no null check, so Draw needs a live
			// renderer that has not been disposed.
			ValmeVex.Module1.DrawMap (m_map_renderer);
			GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
		}

		[return: MarshalAs (UnmanagedType.U1)]
		public unsafe bool Valid ()
		{
			// The result is whatever MapRendererValid reports for the renderer; no managed-side state is
			// consulted.
			bool rc = ValmeVex.Module1.MapRendererValid (m_map_renderer);
			GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
			return rc;
		}

		[return: MarshalAs (UnmanagedType.U1)]
		public unsafe bool Enable ([MarshalAs (UnmanagedType.U1)] bool aEnable)
		{
			// The flag goes to EnableMapRenderer as one byte and EnableMapRenderer's result is
			// returned unchanged, so the caller learns the outcome from the return value.
			bool rc = ValmeVex.Module1.EnableMapRenderer (m_map_renderer, aEnable);
			GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
			return rc;
		}
		#endregion
		#region Interface IDisposable
		private unsafe void unsafe_dispose_unmanaged()
		{
			// Same release sequence as dispose_managed, DestroyMapRenderer then delete, but without
			// the m_framework check, so this path frees the renderer even when no framework was
			// attached.
			ValmeVex.MapRenderer* map_renderer = m_map_renderer;
			if (map_renderer != null)
			{
				ValmeVex.Module1.DestroyMapRenderer(map_renderer);
				ValmeVex.Module1.delete((void*)map_renderer, 16UL);
			}
			GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
		}
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool aDisposing)
		{
			// true comes from the public Dispose and takes the checked path; false takes the
			// unchecked release; both skip the work when m_map_renderer is null.
			if (aDisposing)
				dispose_managed ();
			else
				unsafe_dispose_unmanaged ();
		}
		public void Dispose ()
		{
			// Dispose(true) runs first so the native renderer is gone before finalization is
			// suppressed.
			Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);				// prevent finalizing (and freeing) managed object too soon
		}
		#endregion
	}
	#endregion
	#endregion
	#endregion
	#region Location matching
	#region Data structures
	#region Handwritten data structures
	public class LocationMatchParam
	{
		/// <summary>
		/// No constructor, so all three accuracy and distance values start at 0.0 until set.
		/// </summary>
		double m_location_accuracy_in_meters;
		double m_heading_accuracy_in_degrees;
		double m_max_road_distance_in_meters;
		public double LocationAccuracyInMeters { get { return m_location_accuracy_in_meters; } set { m_location_accuracy_in_meters = value; } } 
		public double HeadingAccuracyInDegrees { get { return m_heading_accuracy_in_degrees; } set { m_heading_accuracy_in_degrees = value; } } 
		public double MaxRoadDistanceInMeters { get { return m_max_road_distance_in_meters; } set { m_max_road_distance_in_meters = value; } } 
	};
	#endregion
	#endregion
	#endregion
	#region Routing (directions and routing optimisation)
	#region Data structures
	#region Handwritten data structures
	public class Turn
	{
		TurnType m_type;
		bool m_is_continue;
		RoundaboutState m_roundabout_state;
		double m_turn_angle;
		int m_exit_number;
		double m_distance;
		double m_time;
		string m_from_name;
		string m_from_ref;
		FeatureInfo m_from_route_info;
		string m_to_name;
		string m_to_ref;
		FeatureInfo m_to_route_info;
		string m_destination;
		string m_instructions;
		int m_index;
		/// <summary>
		/// The constructor delegates to Clear, so a new Turn and a cleared one start with the same
		/// values.
		/// </summary>
		public Turn ()
		{
			Clear ();
		}
		public void Clear ()
		{
			m_type = TurnType.None;
			m_is_continue = false;
			m_roundabout_state = RoundaboutState.None;
			m_turn_angle = 0;
			m_exit_number = 0;
			m_distance = 0.0;
			m_time = 0.0;
			m_from_name = null;
			m_from_ref = null;
			m_to_name = null;
			m_to_ref = null;
			m_destination = null;
			m_from_route_info = null;
			m_to_route_info = null;
			m_instructions = null;
			// Index becomes -1, which is outside the range of valid list positions, so an unfilled
			// Turn can be told apart from the one at index 0.
			m_index = -1;
		}
		public TurnType Type { get { return m_type; } set { m_type = value; } } 
		public bool IsContinue { [return: MarshalAs(UnmanagedType.U1)] get { return m_is_continue; } [param: MarshalAs (UnmanagedType.U1)] set { m_is_continue = value; } } 
		public RoundaboutState RoundaboutState { get { return m_roundabout_state; } set { m_roundabout_state = value; } } 
		public double TurnAngle { get { return m_turn_angle; } set { m_turn_angle = value; } } 
		public int ExitNumber { get { return m_exit_number; } set { m_exit_number = value; } } 
		public double Distance { get { return m_distance; } set { m_distance = value; } } 
		public double Time { get { return m_time; } set { m_time = value; } } 
		public string FromName { get { return m_from_name; } set { m_from_name = value; } } 
		public string FromRef { get { return m_from_ref; } set { m_from_ref = value; } } 
		public FeatureInfo FromRouteInfo { get { return m_from_route_info; } set { m_from_route_info = value; } } 
		public string ToName { get { return m_to_name; } set { m_to_name = value; } } 
		public string ToRef { get { return m_to_ref; } set { m_to_ref = value; } } 
		public FeatureInfo ToRouteInfo { get { return m_to_route_info; } set { m_to_route_info = value; } } 
		public string Destination { get { return m_destination; } set { m_destination = value; } } 
		public string Instructions { get { return m_instructions; } set { m_instructions = value; } } 
		public int Index { get { return m_index; } set { m_index = value; } } 
	};
	#endregion
	#endregion
	#region Generated data structures
	/** Routing profile */
	public class RouteProfile
	{
		private string m_name;
		private int m_vehicle_type;
		private double m_weight;
		private double m_axle_load;
		private double m_double_axle_load;
		private double m_triple_axle_load;
		private double m_height;
		private double m_width;
		private double m_length;
		private bool m_hazmat;
		/// <summary>
		/// Speed, Bonus and RestrictionOverride are public arrays with no initializer; they are
		/// null until assigned, and CopyWeights indexes them up to 63, so they need at least
		/// RouteTypeCount entries before it is called.
		/// </summary>
		public double[] Speed;
		public double[] Bonus;
		public int[] RestrictionOverride;
		private int m_turn_time;
		private int m_u_turn_time;
		private int m_cross_traffic_turn_time;
		private int m_traffic_light_time;
		private bool m_shortest;
		private bool m_shortest_by_time;
		private double m_toll_penalty;
		public double[] GradientSpeed;
		public double[] GradientBonus;
		/// <summary>
		/// Holds one bit per road type, bit n for type n; the 64 bits of a ulong match
		/// RouteTypeCount of 64, so every valid type has a bit.
		/// </summary>
		private ulong m_gradient_flags;
		/** Enumeration for Motorway */
		public const int Motorway = 0;
		/** Enumeration for MotorwayLink */
		public const int MotorwayLink = 1;
		/** Enumeration for TrunkRoad */
		public const int TrunkRoad = 2;
		/** Enumeration for TrunkRoadLink */
		public const int TrunkRoadLink = 3;
		/** Enumeration for PrimaryRoad */
		public const int PrimaryRoad = 4;
		/** Enumeration for PrimaryRoadLink */
		public const int PrimaryRoadLink = 5;
		/** Enumeration for SecondaryRoad */
		public const int SecondaryRoad = 6;
		/** Enumeration for SecondaryRoadLink */
		public const int SecondaryRoadLink = 7;
		/** Enumeration for TertiaryRoad */
		public const int TertiaryRoad = 8;
		/** Enumeration for UnclassifiedRoad */
		public const int UnclassifiedRoad = 9;
		/** Enumeration for ResidentialRoad */
		public const int ResidentialRoad = 10;
		/** Enumeration for Track */
		public const int Track = 11;
		/** Enumeration for ServiceRoad */
		public const int ServiceRoad = 12;
		/** Enumeration for PedestrianRoad */
		public const int PedestrianRoad = 13;
		/** Enumeration for VehicularFerry */
		public const int VehicularFerry = 14;
		/** Enumeration for PassengerFerry */
		public const int PassengerFerry = 15;
		/** Enumeration for LivingStreet */
		public const int LivingStreet = 16;
		/** Enumeration for Cycleway */
		public const int Cycleway = 17;
		/** Enumeration for Path */
		public const int Path = 18;
		/** Enumeration for Footway */
		public const int Footway = 19;
		/** Enumeration for Bridleway */
		public const int Bridleway = 20;
		/** Enumeration for Steps */
		public const int Steps = 21;
		/** Enumeration for OtherRoad */
		public const int OtherRoad = 22;
		/** Enumeration for UnpavedRoad */
		public const int UnpavedRoad = 23;
		/** Enumeration for Railway */
		public const int Railway = 24;
		/** Enumeration for LightRail */
		public const int LightRail = 25;
		/** Enumeration for Subway */
		public const int Subway = 26;
		/** Enumeration for AerialWay */
		public const int AerialWay = 27;
		/** Enumeration for SkiDownhill */
		public const int SkiDownhill = 28;
		/** Enumeration for SkiNordic */
		public const int SkiNordic = 29;
		/** Enumeration for Waterway */
		public const int Waterway = 30;
		/** Enumeration for UnknownRoute */
		public const int UnknownRoute = 31;
		/** Enumeration for RouteTypeCount */
		public const int RouteTypeCount = 64;
		/* Copy all the routing weights from one road type to another */
		public Result CopyWeights (int aSourceType, int aDestType)
		{
			// Both indexes must lie in 0 to 63; a negative or too-large index on either side
			// returns ErrorInvalidArgument without touching any array or flag.
			if (aSourceType >= 0 && aSourceType < RouteTypeCount && aDestType >= 0 && aDestType < RouteTypeCount)
			{
				Speed[aDestType] = Speed[aSourceType];
				Bonus[aDestType] = Bonus[aSourceType];
				RestrictionOverride[aDestType] = RestrictionOverride[aSourceType];

				// The destination bit is built once and then set or cleared; for aDestType 3 it is
				// 1 shifted left 3, which is 8.
				ulong bit = (ulong)1 << aDestType;

				// The source's gradient bit decides the destination's: copying from type 2 to type
				// 0 with GradientFlags 4 gives 5, and with GradientFlags 1 gives 0, so the
				// destination always ends up matching the source.
				if ((GradientFlags & ((ulong)1 << aSourceType)) != 0)
					GradientFlags |= bit;
				else
					GradientFlags &= ~bit;

				return Result.Success;
			}
			// Reached only when the range check fails; the arrays and GradientFlags are left
			// unchanged.
			return Result.ErrorInvalidArgument;
		}
		/* Translate between a road type and a custom type */
		public static int CustomType (int aIndex)
		{
			// Custom types occupy road-type numbers from 32 up: index 0 gives 32 and index 31
			// gives 63, the last number CopyWeights accepts, while index 32 gives 64 and would be
			// rejected there.
			return aIndex + 32;
		}

		public string Name { get { return m_name; } set { m_name = value; } }
		public int VehicleType { get { return m_vehicle_type; } set { m_vehicle_type = value; } }
		public double Weight { get { return m_weight; } set { m_weight = value; } }
		public double AxleLoad { get { return m_axle_load; } set { m_axle_load = value; } }
		public double DoubleAxleLoad { get { return m_double_axle_load; } set { m_double_axle_load = value; } }
		public double TripleAxleLoad { get { return m_triple_axle_load; } set { m_triple_axle_load = value; } }
		public double Height { get { return m_height; } set { m_height = value; } }
		public double Width { get { return m_width; } set { m_width = value; } }
		public double Length { get { return m_length; } set { m_length = value; } }
		public bool HazMat { [return: MarshalAs(UnmanagedType.U1)] get { return m_hazmat; } [param: MarshalAs (UnmanagedType.U1)] set { m_hazmat = value; } }
		public int TurnTime { get { return m_turn_time; } set { m_turn_time = value; } }
		public int UTurnTime { get { return m_u_turn_time; } set { m_u_turn_time = value; } }
		public int CrossTrafficTurnTime { get { return m_cross_traffic_turn_time; } set { m_cross_traffic_turn_time = value; } }
		public int TrafficLightTime { get { return m_traffic_light_time; } set { m_traffic_light_time = value; } }
		public bool Shortest { [return: MarshalAs(UnmanagedType.U1)] get { return m_shortest; } [param: MarshalAs (UnmanagedType.U1)] set { m_shortest = value; } }
		public bool ShortestByTime { [return: MarshalAs(UnmanagedType.U1)] get { return m_shortest_by_time; } [param: MarshalAs (UnmanagedType.U1)] set { m_shortest_by_time = value; } }
		public double TollPenalty { get { return m_toll_penalty; } set { m_toll_penalty = value; } }
		public ulong GradientFlags { get { return m_gradient_flags; } set { m_gradient_flags = value; } }
	}

	/** Information about the closest segment that is returned by Route::NearestSegmentInfo(). */
	public class NearestSegmentInfo
	{
		private int m_segment_index;
		private int m_line_index;
		private double m_nearest_point_x;
		private double m_nearest_point_y;
		private double m_distance_to_route;
		private double m_distance_along_route;
		private double m_distance_along_segment;
		private double m_time_along_route;
		private double m_time_along_segment;
		private double m_heading;
		public NearestSegmentInfo ()
		{
			// SegmentIndex starts at -1, outside the range of valid segment positions, so an
			// unfilled result can be told apart from segment 0; every other field starts at 0.
			m_segment_index = -1;
		}
		public int SegmentIndex { get { return m_segment_index; } set { m_segment_index = value; } }
		public int LineIndex { get { return m_line_index; } set { m_line_index = value; } }
		public double NearestPointX { get { return m_nearest_point_x; } set { m_nearest_point_x = value; } }
		public double NearestPointY { get { return m_nearest_point_y; } set { m_nearest_point_y = value; } }
		public double DistanceToRoute { get { return m_distance_to_route; } set { m_distance_to_route = value; } }
		public double DistanceAlongRoute { get { return m_distance_along_route; } set { m_distance_along_route = value; } }
		public double DistanceAlongSegment { get { return m_distance_along_segment; } set { m_distance_along_segment = value; } }
		public double TimeAlongRoute { get { return m_time_along_route; } set { m_time_along_route = value; } }
		public double TimeAlongSegment { get { return m_time_along_segment; } set { m_time_along_segment = value; } }
		public double Heading { get { return m_heading; } set { m_heading = value; } }
	};
	#endregion
	#region Handwritten data structures
	public class RoutePoint
	{
		/// <summary>
		/// No constructor, so a new point sits at 0,0 with Heading 0, HeadingKnown false and a null
		/// LocationMatchParam.
		/// </summary>
		double m_x;
		double m_y;
		double m_heading;
		bool m_heading_known;
		LocationMatchParam m_location_match_param;
		public double X { get { return m_x; } set { m_x = value; } }
		public double Y { get { return m_y; } set { m_y = value; } }
		public double Heading { get { return m_heading; } set { m_heading = value; } }
		public bool HeadingKnown { [return: MarshalAs(UnmanagedType.U1)] get { return m_heading_known; } [param: MarshalAs (UnmanagedType.U1)] set { m_heading_known = value; } }
		public LocationMatchParam LocationMatchParam { get { return m_location_match_param; } set { m_location_match_param = value; } }
	};

	/// <summary>
	/// DefaultMember names the inherited Item indexer as the default member for reflection and for
	/// languages that use it; the class adds no members to List.
	/// </summary>
	[DefaultMember ("Item")]
	public class RoutePointList: List<RoutePoint>
	{
	};

	public class RouteCoordSet
	{
		private CoordType m_coord_type;
		/// <summary>
		/// Created empty with each RouteCoordSet, so RoutePointList is never null unless a caller
		/// assigns null.
		/// </summary>
		public RoutePointList RoutePointList = new RoutePointList();
		public RouteCoordSet ()
		{
			// Points are read as degrees unless CoordType is changed.
			m_coord_type = CoordType.Degree;
		}
		public CoordType CoordType { get { return m_coord_type; } set { m_coord_type = value; } }
	};
	#endregion

	#region Generated data structures
	/** A segment of a route. */
	public class RouteSegment: Path
	{
		#region Core Private data objects
		/// <summary>
		/// Native segment pointer; nothing shown here reads or sets it.
		/// </summary>
		private unsafe ValmeVex.RouteSegment* m_route_segment;
		#endregion

		#region Public methods
		/// <summary>
		/// Always 1, whatever segment the object holds.
		/// </summary>
		public virtual int ContourCount ()
		{
			return 1;
		}
		#endregion
	}

	/** A route. */
	public class Route: Path, IDisposable
	{
		#region Core Private data objects
		private unsafe ValmeVex.Route* m_route;
		#endregion

		#region Public methods
		/// <summary>
		/// Always 1, independent of the route's contents.
		/// </summary>
		public virtual int ContourCount ()
		{
			return 1;
		}
		#endregion
		#region Interface IDisposable
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool aDisposing)
		{
			// Both branches do the same work here; the split mirrors the other wrappers'
			// Dispose(bool) pattern.
			if (aDisposing)
				dispose_managed ();
			else
				unsafe_dispose_unmanaged ();
		}
		public void Dispose ()
		{
			// Releases the native route first, then suppresses finalization.
			Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);				// prevent finalizing (and freeing) managed object too soon
		}
		#endregion
	}
	#endregion
	#endregion
	#region Geocoding (addresses, street search and reverse geocoding)
	#region Data structures
	#region Handwritten data structures
	/** An address. */
	public class Address
	{
		/// <summary>
		/// No constructor, so every address part is null until set.
		/// </summary>
		string m_building;
		string m_feature;
		string m_street;
		string m_sub_locality;
		string m_locality;
		string m_island;
		string m_sub_admin_area;
		string m_admin_area;
		string m_country;
		string m_post_code;
		public string Building { get { return m_building; } set { m_building = value; } }
		public string Feature { get { return m_feature; } set { m_feature = value; } }
		public string Street { get { return m_street; } set { m_street = value; } }
		/// <summary>
		/// The property is spelled SubLocalty but reads and writes m_sub_locality; callers must use
		/// this spelling.
		/// </summary>
		public string SubLocalty { get { return m_sub_locality; } set { m_sub_locality = value; } }
		public string Locality { get { return m_locality; } set { m_locality = value; } }
		public string Island { get { return m_island; } set { m_island = value; } }
		public string SubAdminArea { get { return m_sub_admin_area; } set { m_sub_admin_area = value; } }
		public string AdminArea { get { return m_admin_area; } set { m_admin_area = value; } }
		public string Country { get { return m_country; } set { m_country = value; } }
		public string PostCode { get { return m_post_code; } set { m_post_code = value; } }
	};

	public class NearestRoadInfo
	{
		/// <summary>
		/// No constructor: FeatureInfo and SideOfRoad take their types' default values, Name and
		/// Ref start null, and all coordinates, distance and heading values start at 0.0.
		/// </summary>
		FeatureInfo m_feature_info;
		string m_name;
		string m_ref;
		double m_nearest_point_x;
		double m_nearest_point_y;
		double m_distance;
		double m_heading_in_degrees;
		double m_heading_vector_x;
		double m_heading_vector_y;
		SideOfRoad m_side_of_road;
		public FeatureInfo FeatureInfo { get { return m_feature_info; } set { m_feature_info = value; } }
		public string Name { get { return m_name; } set { m_name = value; } }
		public string Ref { get { return m_ref; } set { m_ref = value; } }
		public double NearestPointX { get { return m_nearest_point_x; } set { m_nearest_point_x = value; } }
		public double NearestPointY { get { return m_nearest_point_y; } set { m_nearest_point_y = value; } }
		public double Distance { get { return m_distance; } set { m_distance = value; } }
		public double HeadingInDegrees { get { return m_heading_in_degrees; } set { m_heading_in_degrees = value; } }
		public double HeadingVectorX { get { return m_heading_vector_x; } set { m_heading_vector_x = value; } }
		public double HeadingVectorY { get { return m_heading_vector_y; } set { m_heading_vector_y = value; } }
		public SideOfRoad SideOfRoad { get { return m_side_of_road; } set { m_side_of_road = value; } }
	};
	#endregion
	#endregion
	#endregion
	#region Traffic info
	#region Data structures
	#region Handwritten data structures
	/// <summary>
	/// A plain List of MapObject; DefaultMember exposes the inherited Item indexer as the default
	/// member.
	/// </summary>
	[DefaultMember ("Item")]
	public class MapObjectList: List<MapObject>
	{
	};

	public class TrafficInfo
	{
		/// <summary>
		/// 255.0 is the value the constructor gives Speed, so a new TrafficInfo carries
		/// NoSpeedLimit until Speed is set.
		/// </summary>
		public const double NoSpeedLimit = 255.0;

		int m_vehicle_types;
		double m_speed;

		/** Construction */
		public TrafficInfo ()
		{
			// The starting mask is this fixed constant; setting VehicleTypes replaces the whole
			// mask rather than combining with it.
			m_vehicle_types = 1879048192;
			m_speed = NoSpeedLimit;
		}
		/** Mask of vehicle types affected by this traffic event. This allows trucks and passenger cars
		 * to travel at different speeds along the same road. */
		public int VehicleTypes { get { return m_vehicle_types; } set { m_vehicle_types = value; } }

		/** Average speed in this range as measured in m/sec. Typically this will
		 * be close to the speed limit but lower in heavy traffic. */
		public double Speed { get { return m_speed; } set { m_speed = value; } }
	};
	#endregion
	#endregion
	#endregion
	#region Location reference
	#region Generated data structures
	/**
	 * A point in a location reference.
	 */
	public sealed class LRPoint
	{
		/// <summary>
		/// Longitude and latitude get no explicit value and start at 0.0; the constructor sets the
		/// remaining fields.
		/// </summary>
		private double m_longitude;
		private double m_latitude;
		private LRFunctionalRoadClass m_frc;
		private LRFormOfWay m_fow;
		private double m_bearing;
		private bool m_bearing_known;
		private double m_distance_to_next_point;
		private LRFunctionalRoadClass m_lowest_road_class_to_next_point;
		public LRPoint ()
		{
			m_frc = LRFunctionalRoadClass.Unknown;
			m_fow = LRFormOfWay.Unknown;
			m_bearing = 0;
			// Bearing starts at 0 with BearingKnown false.
			m_bearing_known = false;
			m_distance_to_next_point = 0;
			// Both road-class fields start at LRFunctionalRoadClass.Unknown and the form of way at
			// LRFormOfWay.Unknown.
			m_lowest_road_class_to_next_point = LRFunctionalRoadClass.Unknown;
		}
		public double Longitude { get { return m_longitude; } set { m_longitude = value; } }
		public double Latitude { get { return m_latitude; } set { m_latitude = value; } }
		public LRFunctionalRoadClass FRC { get { return m_frc; } set { m_frc = value; } }
		public LRFormOfWay FOW { get { return m_fow; } set { m_fow = value; } }
		public double Bearing { get { return m_bearing; } set { m_bearing = value; } }
		public bool BearingKnown { [return: MarshalAs(UnmanagedType.U1)] get { return m_bearing_known; } [param: MarshalAs (UnmanagedType.U1)] set { m_bearing_known = value; } }
		public double DistanceToNextPoint { get { return m_distance_to_next_point; } set { m_distance_to_next_point = value; } }
		public LRFunctionalRoadClass LowestRoadClassToNextPoint { get { return m_lowest_road_class_to_next_point; } set { m_lowest_road_class_to_next_point = value; } }
	}
	#endregion
	#region Handwritten data structures
	/// <summary>
	/// The ordered list of points for a location reference; it adds nothing to List beyond the
	/// DefaultMember attribute.
	/// </summary>
	[DefaultMember ("Item")]
	public class LRGeometry: List<LRPoint>
	{
	};

	/** A location reference. */
	public sealed class LocationRef
	{
		private LRType m_type;
		private string m_id;
		private LRGeometry m_geometry;
		private double m_radius_in_meters;
		private SideOfRoad m_side_of_road;
		private RoadOrientation m_road_orientation;
		/** Constructor */
		public LocationRef (LRType aType)
		{
			// Both constructors create an empty LRGeometry, so Geometry is never null unless a
			// caller assigns null.
			m_type = aType;
			m_geometry = new LRGeometry ();
			m_side_of_road = SideOfRoad.None;
			m_road_orientation = RoadOrientation.None;
		}
		/// <summary>
		/// This constructor leaves Type at the enum's default value, Id null and RadiusInMeters 0;
		/// the geometry, side and orientation defaults match the other constructor.
		/// </summary>
		public LocationRef ()
		{
			m_geometry = new LRGeometry ();
			m_side_of_road = SideOfRoad.None;
			m_road_orientation = RoadOrientation.None;
		}
		public LRType Type { get { return m_type; } set { m_type = value; } }
		public string Id { get { return m_id; } set { m_id = value; } }
		public LRGeometry Geometry { get { return m_geometry; } set { m_geometry = value; } }
		public double RadiusInMeters { get { return m_radius_in_meters; } set { m_radius_in_meters = value; } }
		public SideOfRoad SideOfRoad { get { return m_side_of_road; } set { m_side_of_road = value; } }
		public RoadOrientation RoadOrientation { get { return m_road_orientation; } set { m_road_orientation = value; } }
	};
	#endregion
	#endregion
	#region Traffic event list
	#region Data structures
	#region Handwritten data structures
	public sealed class TrafficEvent
	{
		TrafficInfo m_traffic_info;
		LocationRef m_location_ref;
		public TrafficEvent ()
		{
			// Both parts are created up front, so a new TrafficEvent carries the default speed and
			// mask and an empty location reference rather than nulls.
			m_traffic_info = new TrafficInfo ();
			m_location_ref = new LocationRef ();
		}
		public TrafficInfo TrafficInfo { get { return m_traffic_info; } set { m_traffic_info = value; } }
		public LocationRef LocationRef { get { return m_location_ref; } set { m_location_ref = value; } }
	};
	#endregion
	#endregion
	#endregion
	#region Position in a map
	#region Data structures
	#region Handwritten data structures
	public class NoticePosition: IDisposable
	{
		/// <summary>
		/// Native position released in every Dispose path with no null check, so m_position must
		/// hold a pointer that delete accepts.
		/// </summary>
		internal unsafe ValmeVex.NoticePosition* m_position;

		#region Destruction
		private unsafe void dispose_managed()
		{
			// Frees m_position with delete, the same call the unmanaged path makes.
			ValmeVex.Module1.delete ((void*)m_position, 56UL);
			GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
		}
		private unsafe void unsafe_dispose_unmanaged()
		{
			ValmeVex.Module1.delete ((void*)m_position, 56UL);
			GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
		}
		#endregion

		#region Interface IDisposable
		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose ([MarshalAs (UnmanagedType.U1)] bool aDisposing)
		{
			// The true branch repeats the delete inline instead of calling dispose_managed; both
			// branches free the same pointer the same way.
			if (aDisposing)
			{
				ValmeVex.Module1.delete ((void*)m_position, 56UL);
				GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
			}
			else
			{
				unsafe_dispose_unmanaged ();
			}
		}
		public void Dispose ()
		{
			// The native position is freed before finalization is suppressed.
			Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);				// prevent finalizing (and freeing) managed object too soon
		}
		#endregion
	}
	#endregion
	#endregion
	#endregion
	#region Generic map objects
	#region Data structures
	#region Handwritten data structures
	public class PositionedBitmap
	{
		/// <summary>
		/// The Bitmap reference is stored as given; this class does not implement IDisposable, so
		/// disposing the Bitmap is left to whoever holds it.
		/// </summary>
		private Bitmap m_bitmap;
		private int m_x;
		private int m_y;
		public Bitmap Bitmap { get { return m_bitmap; } set { m_bitmap = value; } }
		public int X { get { return m_x; } set { m_x = value; } }
		public int Y { get { return m_y; } set { m_y = value; } }
	};
	#endregion
	#region Generated data structures
	/// <summary>
	/// Each value is a distinct power of two, so styles combine with bitwise OR, for example Bold
	/// OR Italic gives 3, and are tested with AND.
	/// </summary>
	public class FontStyleFlag
	{
		/** Enumeration for Bold */
		public static uint Bold = 1;
		/** Enumeration for Italic */
		public static uint Italic = 2;
		/** Enumeration for Serif */
		public static uint Serif = 4;
		/** Enumeration for Cursive */
		public static uint Cursive = 8;
		/** Enumeration for Fantasy */
		public static uint Fantasy = 16;
		/** Enumeration for Monospace */
		public static uint Monospace = 32;
	}

	#endregion
	#region Handwritten data structures
	public class MapObjectGroup
	{
		/// <summary>
		/// No constructor, so Name and MapObjectList both start null.
		/// </summary>
		private string m_name;
		private MapObjectList m_map_object_list;
		public string Name { get { return m_name; } set { m_name = value; } }
		public MapObjectList MapObjectList { get { return m_map_object_list; } set { m_map_object_list = value; } }
	};

	/// <summary>
	/// A plain List of MapObjectGroup with the inherited indexer marked as default member.
	/// </summary>
	[DefaultMember ("Item")]
	public class MapObjectGroupList: List<MapObjectGroup>
	{
	};
	#endregion
	#endregion
	#region Generated data structures
	/// <summary>
	/// Distinct powers of two, so flags combine with bitwise OR: Time, Position and Speed together
	/// give 7, and testing 7 AND Course gives 0.
	/// </summary>
	public class ValidityFlag
	{
		/** Enumeration for Time */
		public static uint Time = 1;
		/** Enumeration for Position */
		public static uint Position = 2;
		/** Enumeration for Speed */
		public static uint Speed = 4;
		/** Enumeration for Course */
		public static uint Course = 8;
		/** Enumeration for Height */
		public static uint Height = 16;
	}

	#endregion
	#endregion
}
