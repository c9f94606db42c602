/*
 * Packs a map feature's attributes into one 32-bit word, m_value, and exposes them as properties
 * that decode or rewrite its bit fields. Bits 0-1 choose the kind (non-route, bridge, tunnel,
 * route) and bits 2-5 hold a signed level. Above that the layout forks. Bridges, tunnels and
 * routes share a 5-bit road type, flag bits 11-14, an 8-bit speed limit, a 3-bit gradient and
 * access bits 26-31. Non-routes use a 15-bit type and an 11-bit subtype from bit 21. A getter for
 * a field of the other layout returns 0 or false instead of reading foreign bits, and the
 * conversion members copy the word into a native FeatureInfo.
 */
namespace BriroTor
{
    public partial class FeatureInfo
    {
        /// <summary>
        /// Number of values the 5-bit route type field, bits 6-10, can hold.
        /// </summary>
        public const System.Int32 KRouteTypeCount = 32;
        /// <summary>
        /// Number of values the 3-bit Gradient field returns, 0 to 7.
        /// </summary>
        public const System.Int32 KGradientCount = 8;
        /// <summary>
        /// Largest SubType, the maximum of the 11 bits from bit 21 to bit 31.
        /// </summary>
        public const System.Int32 KMaxSubType = 2047;
        /// <summary>
        /// Access bits start at bit 26, and KRouteAccessMask covers bits 26-31, written as a
        /// negative int because the constants are signed.
        /// </summary>
        public const System.Int32 KRouteAccessShift = 26;
        public const System.Int32 KRouteAccessMask = -67108864;
        /// <summary>
        /// Bit 26 also serves as the direction bit of a one-way route; ReverseOneWayDirection
        /// toggles it, and OneWayBackward requires it.
        /// </summary>
        public const System.Int32 KRouteAccessWrongWayFlag = 67108864;
        /// <summary>
        /// A set access bit marks a restriction, so PedestrianAccess, CycleAccess,
        /// MotorVehicleAccess and EmergencyVehicleAccess return the inverse of their bit.
        /// </summary>
        public const System.Int32 KRouteAccessPedestrianFlag = 134217728;
        public const System.Int32 KRouteAccessCycleFlag = 268435456;
        public const System.Int32 KRouteAccessMotorVehicleFlag = 536870912;
        public const System.Int32 KRouteAccessEmergencyVehicleFlag = 1073741824;
        /// <summary>
        /// Bit 31 is written as int.MinValue; OtherAccessRestricted reports this bit as it is,
        /// without inverting it.
        /// </summary>
        public const System.Int32 KRouteAccessOtherFlag = -2147483648;
        /// <summary>
        /// The cycle, motor vehicle and emergency vehicle bits together (28-30); SetVehicleAccess
        /// sets or clears all three at once.
        /// </summary>
        public const System.Int32 KRouteAccessVehicle = 1879048192;
        /// <summary>
        /// The pedestrian, cycle and motor vehicle bits (27-29); IsPrivate is true when a route has
        /// all three set.
        /// </summary>
        public const System.Int32 KRouteAccessNormal = 939524096;
        /// <summary>
        /// Internal layout constants assigned in the static constructor. The property bodies test
        /// and write the discriminator, masks and flags through these names; their shifts are
        /// literals of the same values.
        /// </summary>
        internal static System.UInt32 KDiscriminatorMask;
        internal static System.UInt32 KDiscriminatorNonRoute;
        internal static System.UInt32 KDiscriminatorBridge;
        internal static System.UInt32 KDiscriminatorTunnel;
        internal static System.UInt32 KDiscriminatorRoute;
        internal static System.UInt32 KLevelShift;
        internal static System.UInt32 KLevelMask;
        internal static System.UInt32 KTypeShift;
        internal static System.UInt32 KRouteTypeMask;
        internal static System.UInt32 KRouteOneWayFlag;
        internal static System.UInt32 KRouteDriveOnLeftFlag;
        internal static System.UInt32 KRouteRoundaboutFlag;
        internal static System.UInt32 KRouteTollFlag;
        internal static System.UInt32 KRouteSpeedLimitShift;
        internal static System.UInt32 KRouteSpeedLimitMask;
        internal static System.UInt32 KRouteGradientShift;
        internal static System.UInt32 KRouteGradientMask;
        internal static System.UInt32 KRouteGradientDirectionFlag;
        internal static System.UInt32 KNonRouteTypeMask;
        internal static System.UInt32 KNonRouteSubTypeShift;
        internal static System.UInt32 KNonRouteSubTypeMask;
        /// <summary>
        /// The packed word; every property reads or writes it, and the native conversion copies it
        /// as it is.
        /// </summary>
        internal System.UInt32 m_value;
        // BriroTor::FeatureInfo::FeatureInfo
        public FeatureInfo()
        {
            // Only bit 11 is set, so a new instance decodes as a non-route at level 0 with Type 32
            // (2048 >> 6) and SubType 0; bit 11 is read as OneWay only on route kinds.
            System.UInt32 t = 2048;
            m_value = t;
        }
        
        public FeatureDiscriminator Discriminator
        {
            get
            {
                System.UInt32 t = m_value;
                System.GC.KeepAlive( this );
                System.GC.KeepAlive( this );
                // The low two bits are cast straight to FeatureDiscriminator, so the enum values
                // are matched by number, 0 to 3.
                return ( FeatureDiscriminator )( t & KDiscriminatorMask );
            }
        }
        
        public System.Boolean Route
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.UInt32 t = m_value;
                System.GC.KeepAlive( this );
                System.Int32 @as;
                // Any non-zero discriminator counts as a route, so bridges and tunnels are routes
                // too and every route-only property applies to them.
                if ( ( t & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    @as = 0;
                }
                else
                {
                    @as = 1;
                }
                System.GC.KeepAlive( this );
                return @as != 0;
            }
        }
        
        public System.Boolean Tunnel
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.UInt32 t = m_value;
                System.GC.KeepAlive( this );
                // Only discriminator 2 is a tunnel; a plain route, value 3, is not.
                System.Boolean @as = ( t & KDiscriminatorMask ) == KDiscriminatorTunnel;
                System.GC.KeepAlive( this );
                return @as;
            }
        }
        
        public System.Boolean Bridge
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.UInt32 t = m_value;
                System.GC.KeepAlive( this );
                // Only discriminator 1 is a bridge.
                System.Boolean @as = ( t & KDiscriminatorMask ) == KDiscriminatorBridge;
                System.GC.KeepAlive( this );
                return @as;
            }
        }
        
        public System.Int32 Level
        {
            get
            {
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                // Bits 2-5 form a 4-bit two's-complement number: raw values 8-15 map to -8..-1, so
                // a raw 14 reads as -2.
                System.Int32 t = ( System.Int32 )@as >>> 2 & 15;
                System.Int32 by;
                if ( t > 7 )
                {
                    by = t - 16;
                }
                else
                {
                    by = t;
                }
                System.GC.KeepAlive( this );
                return by;
            }
            set
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                t = value;
                // Out-of-range input is clamped to -8..7, not rejected: Level = 20 stores 7 and
                // Level = -100 stores -8.
                if ( t < -8 )
                {
                    t = -8;
                }
                else
                {
                    System.Int32 by;
                    if ( t <= 7 )
                    {
                        by = t;
                    }
                    else
                    {
                        by = 7;
                    }
                    t = by;
                }
                // Masking with 15 keeps the low nibble of a negative value: -3 gives nibble 13,
                // which is stored as 52 in bits 2-5, while ~KLevelMask keeps every other bit of the
                // old word.
                m_value = ( ( System.UInt32 )t & 15 ) << 2 | ( @as & ~KLevelMask );
            }
        }
        
        public FeatureType Type
        {
            get
            {
                System.UInt32 t = m_value;
                System.GC.KeepAlive( this );
                System.UInt32 by = t;
                System.Int32 @do;
                if ( ( t & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    @do = 0;
                }
                else
                {
                    @do = 1;
                }
                System.UInt32 @as;
                if ( @do == 0 )
                {
                    // Non-routes use mask 2097088, bits 6-20, and routes use 1984, bits 6-10. Both
                    // masks are shifted down by 6 along with the word, so a route word 3 + (5 <<
                    // 6) = 323 gives 323 >> 6 = 5, and 5 & 31 yields Type 5.
                    @as = KNonRouteTypeMask;
                }
                else
                {
                    @as = KRouteTypeMask;
                }
                System.GC.KeepAlive( this );
                return ( FeatureType )( ( by >> 6 ) & ( @as >> 6 ) );
            }
        }
        
        public System.Boolean OneWay
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                System.Int32 by;
                if ( ( @as & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    by = 0;
                }
                else
                {
                    by = 1;
                }
                // OneWay is bit 11, reported only for route kinds; on a non-route that bit is part
                // of Type.
                if ( by != 0 && ( @as & KRouteOneWayFlag ) != 0 )
                {
                    t = 1;
                }
                else
                {
                    t = 0;
                }
                System.GC.KeepAlive( this );
                return t != 0;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                // Writes bit 11 through SetRouteFlag, the setter this class uses for single route
                // flags.
                SetRouteFlag( KRouteOneWayFlag, value );
            }
        }
        
        public System.Boolean OneWayForward
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.UInt32 t = m_value;
                System.GC.KeepAlive( this );
                System.Int32 @as;
                if ( ( t & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    @as = 0;
                }
                else
                {
                    @as = 1;
                }
                System.UInt32 by;
                if ( @as == 1 )
                {
                    by = t & 67110912;
                }
                else
                {
                    by = 0;
                }
                // The mask 67110912 keeps bit 11 (one-way) and bit 26 together; forward means
                // exactly 2048, that is, one-way with bit 26 clear.
                System.Boolean @do = by == KRouteOneWayFlag;
                System.GC.KeepAlive( this );
                return @do;
            }
        }
        
        public System.Boolean OneWayBackward
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.UInt32 t = m_value;
                System.GC.KeepAlive( this );
                System.Int32 @as;
                if ( ( t & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    @as = 0;
                }
                else
                {
                    @as = 1;
                }
                System.UInt32 by;
                if ( @as == 1 )
                {
                    by = t & 67110912;
                }
                else
                {
                    by = 0;
                }
                // Backward needs both bits, 67110912; a word with only bit 26 set is neither
                // forward nor backward.
                System.Boolean @do = by == 67110912;
                System.GC.KeepAlive( this );
                return @do;
            }
        }
        
        public System.Boolean DriveOnLeft
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                System.Int32 by;
                if ( ( @as & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    by = 0;
                }
                else
                {
                    by = 1;
                }
                // A set bit 12 on a route kind means drive on left.
                if ( by != 0 && ( @as & KRouteDriveOnLeftFlag ) != 0 )
                {
                    t = 1;
                }
                else
                {
                    t = 0;
                }
                System.GC.KeepAlive( this );
                return t != 0;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                SetRouteFlag( KRouteDriveOnLeftFlag, value );
            }
        }
        
        public System.Boolean DriveOnRight
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                System.Int32 by;
                if ( ( @as & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    by = 0;
                }
                else
                {
                    by = 1;
                }
                if ( by != 0 && ( @as & KRouteDriveOnLeftFlag ) != 0 )
                {
                    t = 1;
                }
                else
                {
                    t = 0;
                }
                // This is the negation of the DriveOnLeft test, so every non-route reports true
                // here.
                System.Boolean @do = t == 0;
                System.GC.KeepAlive( this );
                return @do;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                // Writes bit 12 with the opposite value, so on routes DriveOnRight and DriveOnLeft
                // stay exact complements.
                SetRouteFlag( KRouteDriveOnLeftFlag, !value );
            }
        }
        
        public void ReverseOneWayDirection()
        {
            System.UInt32 t = m_value;
            System.GC.KeepAlive( this );
            System.Int32 by;
            if ( ( t & KDiscriminatorMask ) == KDiscriminatorNonRoute )
            {
                by = 0;
            }
            else
            {
                by = 1;
            }
            System.Int32 @as;
            // Only a route kind with bit 11 set is changed; any other word is written back
            // unchanged.
            if ( by != 0 && ( t & KRouteOneWayFlag ) != 0 )
            {
                @as = 1;
            }
            else
            {
                @as = 0;
            }
            if ( @as != 0 )
            {
                // XOR with bit 26 switches between OneWayForward and OneWayBackward, and a second
                // call restores the original.
                t = t ^ KRouteAccessWrongWayFlag;
            }
            m_value = t;
        }
        
        public System.Boolean Roundabout
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                System.Int32 by;
                if ( ( @as & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    by = 0;
                }
                else
                {
                    by = 1;
                }
                // Roundabout is bit 13 and is reported only on route kinds.
                if ( by != 0 && ( @as & KRouteRoundaboutFlag ) != 0 )
                {
                    t = 1;
                }
                else
                {
                    t = 0;
                }
                System.GC.KeepAlive( this );
                return t != 0;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                SetRouteFlag( KRouteRoundaboutFlag, value );
            }
        }
        
        public System.Boolean Toll
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                System.Int32 by;
                if ( ( @as & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    by = 0;
                }
                else
                {
                    by = 1;
                }
                // Toll is bit 14 and is reported only on route kinds.
                if ( by != 0 && ( @as & KRouteTollFlag ) != 0 )
                {
                    t = 1;
                }
                else
                {
                    t = 0;
                }
                System.GC.KeepAlive( this );
                return t != 0;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                SetRouteFlag( KRouteTollFlag, value );
            }
        }
        
        public System.Boolean WrongWay
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                System.Int32 by;
                if ( ( @as & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    by = 0;
                }
                else
                {
                    by = 1;
                }
                // Reads bit 26 directly, the same bit that decides between forward and backward on
                // a one-way route.
                if ( by != 0 && ( @as & KRouteAccessWrongWayFlag ) != 0 )
                {
                    t = 1;
                }
                else
                {
                    t = 0;
                }
                System.GC.KeepAlive( this );
                return t != 0;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                SetRouteFlag( KRouteAccessWrongWayFlag, value );
            }
        }
        
        public System.Int32 SpeedLimit
        {
            get
            {
                System.UInt32 t = m_value;
                System.GC.KeepAlive( this );
                System.Int32 @as;
                if ( ( t & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    @as = 0;
                }
                else
                {
                    @as = 1;
                }
                // Bits 15-22 give a speed limit of 0-255, and non-routes read as 0; a route word
                // with 50 << 15 added reads 50.
                System.UInt32 by;
                if ( @as == 1 )
                {
                    by = t >> 15 & 255;
                }
                else
                {
                    by = 0;
                }
                System.GC.KeepAlive( this );
                return ( System.Int32 )by;
            }
            set
            {
                // Uses the 8-bit speed mask and shift 15. The first argument is true, as it is for
                // the other route field, while SubType, the non-route field, passes false.
                SetField( true, KRouteSpeedLimitMask, 15, value );
            }
        }
        
        public System.Int32 Gradient
        {
            get
            {
                System.UInt32 t = m_value;
                System.GC.KeepAlive( this );
                System.Int32 @as;
                if ( ( t & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    @as = 0;
                }
                else
                {
                    @as = 1;
                }
                // Bits 23-25 give 0-7. Bit 25 is also KRouteGradientDirectionFlag, so the values
                // 4-7 are those with the direction flag set.
                System.UInt32 by;
                if ( @as == 1 )
                {
                    by = t >> 23 & 7;
                }
                else
                {
                    by = 0;
                }
                System.GC.KeepAlive( this );
                return ( System.Int32 )by;
            }
            set
            {
                // One value writes all of bits 23-25, direction bit included.
                SetField( true, KRouteGradientMask, 23, value );
            }
        }
        
        public void SetVehicleAccess([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean aValue)
        {
            System.Int32 @as;
            // The argument is inverted because access bits mark restrictions: false sets the
            // cycle, motor and emergency bits, and true clears them.
            if ( ! aValue )
            {
                @as = KRouteAccessVehicle;
            }
            else
            {
                @as = 0;
            }
            // The value is either the whole mask KRouteAccessVehicle or 0, with shift 0, so only bits
            // 28-30 change and pedestrian access is left alone.
            SetField( true, KRouteAccessVehicle, 0, @as );
        }
        
        public System.Boolean PedestrianAccess
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                System.Int32 by;
                if ( ( @as & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    by = 0;
                }
                else
                {
                    by = 1;
                }
                // Access is granted when bit 27 is clear; non-routes also report true because the
                // flag test fails on them.
                if ( by != 0 && ( @as & KRouteAccessPedestrianFlag ) != 0 )
                {
                    t = 1;
                }
                else
                {
                    t = 0;
                }
                System.Boolean @do = t == 0;
                System.GC.KeepAlive( this );
                return @do;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                // Stores the inverse, so granting pedestrian access clears bit 27.
                SetRouteFlag( KRouteAccessPedestrianFlag, !value );
            }
        }
        
        public System.Boolean CycleAccess
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                System.Int32 by;
                if ( ( @as & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    by = 0;
                }
                else
                {
                    by = 1;
                }
                // Cycle access is the inverse of bit 28; non-routes report true.
                if ( by != 0 && ( @as & KRouteAccessCycleFlag ) != 0 )
                {
                    t = 1;
                }
                else
                {
                    t = 0;
                }
                System.Boolean @do = t == 0;
                System.GC.KeepAlive( this );
                return @do;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                SetRouteFlag( KRouteAccessCycleFlag, !value );
            }
        }
        
        public System.Boolean MotorVehicleAccess
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                System.Int32 by;
                if ( ( @as & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    by = 0;
                }
                else
                {
                    by = 1;
                }
                // Motor vehicle access is the inverse of bit 29; non-routes report true.
                if ( by != 0 && ( @as & KRouteAccessMotorVehicleFlag ) != 0 )
                {
                    t = 1;
                }
                else
                {
                    t = 0;
                }
                System.Boolean @do = t == 0;
                System.GC.KeepAlive( this );
                return @do;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                SetRouteFlag( KRouteAccessMotorVehicleFlag, !value );
            }
        }
        
        public System.Boolean EmergencyVehicleAccess
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                System.Int32 by;
                if ( ( @as & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    by = 0;
                }
                else
                {
                    by = 1;
                }
                // Emergency vehicle access is the inverse of bit 30; non-routes report true.
                if ( by != 0 && ( @as & KRouteAccessEmergencyVehicleFlag ) != 0 )
                {
                    t = 1;
                }
                else
                {
                    t = 0;
                }
                System.Boolean @do = t == 0;
                System.GC.KeepAlive( this );
                return @do;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                SetRouteFlag( KRouteAccessEmergencyVehicleFlag, !value );
            }
        }
        
        public System.Boolean OtherAccessRestricted
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.Int32 t;
                System.UInt32 @as = m_value;
                System.GC.KeepAlive( this );
                System.Int32 by;
                if ( ( @as & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    by = 0;
                }
                else
                {
                    by = 1;
                }
                // Unlike the other access properties, this reports bit 31 as it is, not inverted,
                // and is false on non-routes.
                if ( by != 0 && ( @as & 2147483648 ) != 0 )
                {
                    t = 1;
                }
                else
                {
                    t = 0;
                }
                System.GC.KeepAlive( this );
                return t != 0;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                SetRouteFlag( 2147483648, value );
            }
        }
        
        public System.Boolean IsPrivate
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                System.UInt32 t = m_value;
                System.GC.KeepAlive( this );
                System.Int32 @as;
                if ( ( t & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    @as = 0;
                }
                else
                {
                    @as = 1;
                }
                System.Boolean by;
                // Private needs all of bits 27-29 set, so pedestrian, cycle and motor access are
                // all restricted. A route with only two of them set is not private, and the
                // emergency bit plays no part.
                if ( @as != 0 )
                {
                    by = ( t & KRouteAccessNormal ) == KRouteAccessNormal;
                }
                else
                {
                    by = false;
                }
                System.GC.KeepAlive( this );
                return by;
            }
        }
        
        public System.Int32 SubType
        {
            get
            {
                System.UInt32 t = m_value;
                System.GC.KeepAlive( this );
                System.Int32 @as;
                if ( ( t & KDiscriminatorMask ) == KDiscriminatorNonRoute )
                {
                    @as = 0;
                }
                else
                {
                    @as = 1;
                }
                System.UInt32 by;
                // SubType is the whole top of the word from bit 21, 0-2047, read only on
                // non-routes; on route kinds those bits hold gradient and access, so routes read
                // as 0.
                if ( @as == 0 )
                {
                    by = t >> 21;
                }
                else
                {
                    by = 0;
                }
                System.GC.KeepAlive( this );
                return ( System.Int32 )by;
            }
            set
            {
                // The mask 4292870144 covers bits 21-31; false marks this as the non-route field.
                SetField( false, KNonRouteSubTypeMask, 21, value );
            }
        }
        
        /// <summary>
        /// Writes the packed word into the first four bytes of the native FeatureInfo at aNative
        /// and returns aNative, so the native side gets exactly the managed bits.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal unsafe ValmeVex.FeatureInfo* op_Implicit(ValmeVex.FeatureInfo* aNative)
        {
            *( System.Int32* )aNative = 2048;
            *( System.Int32* )aNative = ( System.Int32 )m_value;
            System.GC.KeepAlive( this );
            return aNative;
        }
        
        /// <summary>
        /// Makes the same copy as the implicit conversion, but as a named method.
        /// </summary>
        internal unsafe ValmeVex.FeatureInfo* ToNative(ValmeVex.FeatureInfo* aNative)
        {
            *( System.Int32* )aNative = 2048;
            *( System.Int32* )aNative = ( System.Int32 )m_value;
            System.GC.KeepAlive( this );
            return aNative;
        }
        
        /// <summary>
        /// Fills the internal layout constants once, before the class is first used; the values
        /// match the shifts written as literals in the property bodies.
        /// </summary>
        static FeatureInfo()
        {
            KNonRouteSubTypeShift = 21;
            KRouteGradientShift = 23;
            KRouteSpeedLimitShift = 15;
            KRouteTollFlag = 16384;
            KRouteRoundaboutFlag = 8192;
            KRouteDriveOnLeftFlag = 4096;
            KRouteOneWayFlag = 2048;
            KTypeShift = 6;
            KLevelShift = 2;
            KDiscriminatorRoute = 3;
            KDiscriminatorTunnel = 2;
            KDiscriminatorBridge = 1;
            KDiscriminatorNonRoute = 0;
            KDiscriminatorMask = 3;
            KLevelMask = 60;
            KRouteTypeMask = 1984;
            KRouteSpeedLimitMask = 8355840;
            KRouteGradientMask = 58720256;
            KRouteGradientDirectionFlag = 33554432;
            KNonRouteTypeMask = 2097088;
            KNonRouteSubTypeMask = 4292870144;
        }
    }
}
