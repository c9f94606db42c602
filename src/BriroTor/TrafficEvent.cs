using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace BriroTor
{
    /// <summary>
    /// One point of a location reference. Bearing is used only when BearingKnown is true.
    /// </summary>
    public sealed class LRPoint
    {
        private double m_longitude;
        private double m_latitude;
        private LRFunctionalRoadClass m_frc;
        private LRFormOfWay m_fow;
        private double m_bearing;
        private bool m_bearing_known;
        /// <summary>
        /// Distance to the next point in the geometry; the last point keeps 0.
        /// </summary>
        private double m_dist_to_next_point;
        private LRFunctionalRoadClass m_low_frc_to_next_point;

        public LRPoint()
        {
            m_frc = LRFunctionalRoadClass.Unknown;
            m_fow = LRFormOfWay.Unknown;
            m_bearing = 0;
            m_bearing_known = false;
            m_dist_to_next_point = 0;
            m_low_frc_to_next_point = LRFunctionalRoadClass.Unknown;
        }

        public double Longitude
        {
            get { return m_longitude; }
            set { m_longitude = value; }
        }

        public double Latitude
        {
            get { return m_latitude; }
            set { m_latitude = value; }
        }

        public LRFunctionalRoadClass FRC
        {
            get { return m_frc; }
            set { m_frc = value; }
        }

        public LRFormOfWay FOW
        {
            get { return m_fow; }
            set { m_fow = value; }
        }

        public double Bearing
        {
            get { return m_bearing; }
            set { m_bearing = value; }
        }

        public bool BearingKnown
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_bearing_known; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_bearing_known = value; }
        }

        public double DistanceToNextPoint
        {
            get { return m_dist_to_next_point; }
            set { m_dist_to_next_point = value; }
        }

        public LRFunctionalRoadClass LowestRoadClassToNextPoint
        {
            get { return m_low_frc_to_next_point; }
            set { m_low_frc_to_next_point = value; }
        }
    }

    [DefaultMember("Item")]
    public class LRGeometry : List<LRPoint>
    {
    }


    /// <summary>
    /// A location reference: an id, ordered geometry points, a radius, a side of road and an
    /// orientation.
    /// </summary>
    public sealed class LocationRef
    {
        private LocationRefType m_type;
        private string m_id;
        private LRGeometry m_geometry;
        private double m_radius;
        private SideOfRoad m_side;
        private RoadOrientation m_orientation;

        public LocationRef(LocationRefType aType)
        {
            m_type = aType;
            m_geometry = new LRGeometry();
            m_side = SideOfRoad.None;
            m_orientation = RoadOrientation.None;
        }

        /// <summary>
        /// Type keeps its default enum value here; use the other constructor to set it.
        /// </summary>
        public LocationRef()
        {
            m_geometry = new LRGeometry();
            m_side = SideOfRoad.None;
            m_orientation = RoadOrientation.None;
        }

        public LocationRefType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public string Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public LRGeometry Geometry
        {
            get { return m_geometry; }
            set { m_geometry = value; }
        }

        public double RadiusInMeters
        {
            get { return m_radius; }
            set { m_radius = value; }
        }

        public SideOfRoad SideOfRoad
        {
            get { return m_side; }
            set { m_side = value; }
        }

        public RoadOrientation RoadOrientation
        {
            get { return m_orientation; }
            set { m_orientation = value; }
        }
    }

    /// <summary>
    /// A traffic event pairing its data with its location. Both are created non-null.
    /// </summary>
    public sealed class TrafficEvent
    {
        private TrafficInfo m_traffic_info;
        private LocationRef m_location_ref;

        public TrafficEvent()
        {
            m_traffic_info = new TrafficInfo();
            m_location_ref = new LocationRef();
        }

        public TrafficInfo TrafficInfo
        {
            get { return m_traffic_info; }
            set { m_traffic_info = value; }
        }

        public LocationRef LocationRef
        {
            get { return m_location_ref; }
            set { m_location_ref = value; }
        }
    }
}
