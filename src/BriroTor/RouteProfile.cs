using System;
using System.Runtime.InteropServices;

namespace BriroTor
{
    /// <summary>
    /// Vehicle limits and per-route-type weights. The arrays are indexed by route type, from 0 to
    /// RouteTypeCount-1.
    /// </summary>
    public class RouteProfile
    {
        private string m_name;
        private int m_vehicle_type;
        private double m_weight;
        private double m_axle;
        private double m_double_axle;
        private double m_triple_axle;
        private double m_height;
        private double m_width;
        private double m_length;
        private bool m_hazmat;

        /// <summary>
        /// These arrays are never allocated in this class; they must hold 64 entries before
        /// CopyWeights is used.
        /// </summary>
        public double[] Speed;
        public double[] Bonus;
        public int[] RestrictionOverride;

        private int m_turn_time;
        private int m_uturn_time;
        private int m_cross_time;
        private int m_light_time;
        private bool m_shortest;
        private bool m_shortest_by_time;
        private double m_toll_penalty;
        public double[] GradientSpeed;
        public double[] GradientBonus;
        /// <summary>
        /// Bit n means gradient handling is on for route type n, so a 64-bit field covers all 64
        /// types.
        /// </summary>
        private UInt64 m_gradient_flags;

        /// <summary>
        /// Highest valid route-type index, equal to RouteTypeCount-1.
        /// </summary>
        private const int m_max_route_type = 63;

        public const int Motorway = 0;
        public const int MotorwayLink = 1;
        public const int TrunkRoad = 2;
        public const int TrunkRoadLink = 3;
        public const int PrimaryRoad = 4;
        public const int PrimaryRoadLink = 5;
        public const int SecondaryRoad = 6;
        public const int SecondaryRoadLink = 7;
        public const int TertiaryRoad = 8;
        public const int UnclassifiedRoad = 9;
        public const int ResidentialRoad = 10;
        public const int Track = 11;
        public const int ServiceRoad = 12;
        public const int PedestrianRoad = 13;
        public const int VehicularFerry = 14;
        public const int PassengerFerry = 15;
        public const int LivingStreet = 16;
        public const int Cycleway = 17;
        public const int Path = 18;
        public const int Footway = 19;
        public const int Bridleway = 20;
        public const int Steps = 21;
        public const int OtherRoad = 22;
        public const int UnpavedRoad = 23;
        public const int Railway = 24;
        public const int LightRail = 25;
        public const int Subway = 26;
        public const int AerialWay = 27;
        public const int SkiDownhill = 28;
        public const int SkiNordic = 29;
        public const int Waterway = 30;
        /// <summary>
        /// Indices 32 to 63 are kept for custom types, reached through CustomType.
        /// </summary>
        public const int UnknownRoute = 31;
        public const int RouteTypeCount = 64;

        /// <summary>
        /// Copies speed, bonus, restriction override and gradient flag from one type to another. It
        /// returns ErrorInvalidArgument when either index is outside 0 to 63.
        /// </summary>
        public Result CopyWeights(int aSourceType, int aDestType)
        {
            if (aSourceType < 0 || aSourceType > m_max_route_type || aDestType < 0 || aDestType > m_max_route_type)
                return Result.ErrorInvalidArgument;

            Speed[aDestType] = Speed[aSourceType];
            Bonus[aDestType] = Bonus[aSourceType];
            RestrictionOverride[aDestType] = RestrictionOverride[aSourceType];

            // The destination bit is set or cleared to match the source bit. For example, with
            // source 2 set and dest 5, mask is 0x20 and bit 5 is set.
            UInt64 mask = (ulong)1 << aDestType;
            if (((ulong)1 << aSourceType & m_gradient_flags) != 0)
                m_gradient_flags = m_gradient_flags | mask;
            else
                m_gradient_flags = ~mask & m_gradient_flags;

            return Result.Success;
        }

        /// <summary>
        /// Maps a custom index to its route type: 0 gives 32. No range check is done, so indices
        /// above 31 go past 63.
        /// </summary>
        public static int CustomType(int aIndex)
        {
            return aIndex + 32;
        }

        /// <summary>
        /// Copies a native profile into every field and array.
        /// </summary>
        internal unsafe void Set(ValmeVex.RouteProfile* aProfile)
        {
            m_name = new string(aProfile->Name);
            m_vehicle_type = aProfile->VehicleType;
            m_weight = aProfile->Weight;
            m_axle = aProfile->AxleLoad;
            m_double_axle = aProfile->DoubleAxleLoad;
            m_triple_axle = aProfile->TripleAxleLoad;
            m_height = aProfile->Height;
            m_width = aProfile->Width;
            m_length = aProfile->Length;
            m_hazmat = aProfile->HazMat != 0;
            m_turn_time = aProfile->TurnTime;
            m_uturn_time = aProfile->UTurnTime;
            m_cross_time = aProfile->CrossTrafficTurnTime;
            m_light_time = aProfile->TrafficLightTime;
            m_shortest = aProfile->Shortest != 0;
            m_shortest_by_time = aProfile->ShortestByTime != 0;
            m_toll_penalty = aProfile->TollPenalty;
            m_gradient_flags = aProfile->GradientFlags;
            Speed = new Span<double>(aProfile->Speed, RouteTypeCount).ToArray();
            Bonus = new Span<double>(aProfile->Bonus, RouteTypeCount).ToArray();
            RestrictionOverride = new Span<int>(aProfile->RestrictionOverride, RouteTypeCount).ToArray();
            GradientSpeed = new Span<double>(aProfile->GradientSpeed, FeatureInfo.KGradientCount).ToArray();
            GradientBonus = new Span<double>(aProfile->GradientBonus, FeatureInfo.KGradientCount).ToArray();
        }

        /// <summary>
        /// Copies the native profile at an address, such as the one a native route holds.
        /// </summary>
        internal unsafe void Set(long aAddress)
        {
            Set((ValmeVex.RouteProfile*)aAddress);
        }

        /// <summary>
        /// Writes this profile into a native profile, to hand it to the engine; an array that is null
        /// leaves its native entries at 0, and a longer name is cut short.
        /// </summary>
        internal unsafe ValmeVex.RouteProfile* ToNative(ValmeVex.RouteProfile* aProfile)
        {
            *aProfile = default;
            (m_name ?? "").AsSpan(0, Math.Min((m_name ?? "").Length, ValmeVex.RouteProfile.NameLength - 1)).CopyTo(new Span<char>(aProfile->Name, ValmeVex.RouteProfile.NameLength));
            aProfile->VehicleType = m_vehicle_type;
            aProfile->Weight = m_weight;
            aProfile->AxleLoad = m_axle;
            aProfile->DoubleAxleLoad = m_double_axle;
            aProfile->TripleAxleLoad = m_triple_axle;
            aProfile->Height = m_height;
            aProfile->Width = m_width;
            aProfile->Length = m_length;
            aProfile->HazMat = (byte)(m_hazmat ? 1 : 0);
            aProfile->TurnTime = m_turn_time;
            aProfile->UTurnTime = m_uturn_time;
            aProfile->CrossTrafficTurnTime = m_cross_time;
            aProfile->TrafficLightTime = m_light_time;
            aProfile->Shortest = (byte)(m_shortest ? 1 : 0);
            aProfile->ShortestByTime = (byte)(m_shortest_by_time ? 1 : 0);
            aProfile->TollPenalty = m_toll_penalty;
            aProfile->GradientFlags = m_gradient_flags;
            Speed?.CopyTo(new Span<double>(aProfile->Speed, RouteTypeCount));
            Bonus?.CopyTo(new Span<double>(aProfile->Bonus, RouteTypeCount));
            RestrictionOverride?.CopyTo(new Span<int>(aProfile->RestrictionOverride, RouteTypeCount));
            GradientSpeed?.CopyTo(new Span<double>(aProfile->GradientSpeed, FeatureInfo.KGradientCount));
            GradientBonus?.CopyTo(new Span<double>(aProfile->GradientBonus, FeatureInfo.KGradientCount));
            return aProfile;
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int VehicleType
        {
            get { return m_vehicle_type; }
            set { m_vehicle_type = value; }
        }

        public double Weight
        {
            get { return m_weight; }
            set { m_weight = value; }
        }

        public double AxleLoad
        {
            get { return m_axle; }
            set { m_axle = value; }
        }

        public double DoubleAxleLoad
        {
            get { return m_double_axle; }
            set { m_double_axle = value; }
        }

        public double TripleAxleLoad
        {
            get { return m_triple_axle; }
            set { m_triple_axle = value; }
        }

        public double Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public double Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public double Length
        {
            get { return m_length; }
            set { m_length = value; }
        }

        public bool HazMat
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_hazmat; }
            [param: MarshalAs(UnmanagedType.U1)] set { m_hazmat = value; }
        }

        public int TurnTime
        {
            get { return m_turn_time; }
            set { m_turn_time = value; }
        }

        public int UTurnTime
        {
            get { return m_uturn_time; }
            set { m_uturn_time = value; }
        }

        public int CrossTrafficTurnTime
        {
            get { return m_cross_time; }
            set { m_cross_time = value; }
        }

        public int TrafficLightTime
        {
            get { return m_light_time; }
            set { m_light_time = value; }
        }

        public bool Shortest
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_shortest; }
            [param: MarshalAs(UnmanagedType.U1)] set { m_shortest = value; }
        }

        public bool ShortestByTime
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_shortest_by_time; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_shortest_by_time = value; }
        }

        public double TollPenalty
        {
            get { return m_toll_penalty; }
            set { m_toll_penalty = value; }
        }

        public UInt64 GradientFlags
        {
            get { return m_gradient_flags; }
            set { m_gradient_flags = value; }
        }
    }
}
