/*
 * Holds one turn instruction as plain managed fields, filled either by copying out of a native
 * turn record or through its public properties. Clear resets everything to empty values and the
 * constructor calls it, so a new Turn starts with type None, zero numbers, null strings and route
 * infos, and index -1. Set overwrites every field from fixed byte offsets and copies the strings
 * into managed memory, so the Turn keeps no reference to the native record once Set returns.
 */
using System;
using System.Runtime.InteropServices;

namespace BriroTor
{
    public class Turn
    {
        private TurnType m_type;
        private bool m_continue;
        private RoundaboutState m_roundabout_state;
        private double m_turn_angle;
        private int m_exit_number;
        private double m_distance;
        private double m_time;
        private string m_from;
        private string m_from_ref;
        private FeatureInfo m_from_route_info;
        private string m_to;
        private string m_to_ref;
        private FeatureInfo m_to_route_info;
        private string m_destination;
        private string m_instructions;
        /// <summary>
        /// A value of -1 after Clear marks a turn whose index has not been set; Set replaces it
        /// with the native value.
        /// </summary>
        private int m_index;

        public Turn()
        {
            this.Clear();
        }

        public void Clear()
        {
            m_type = TurnType.None;
            m_continue = false;
            m_roundabout_state = RoundaboutState.None;
            m_turn_angle = 0;
            m_exit_number = 0;
            m_distance = 0;
            m_time = 0;
            m_from = null;
            m_from_ref = null;
            m_to = null;
            m_to_ref = null;
            m_destination = null;
            m_from_route_info = null;
            m_to_route_info = null;
            m_instructions = null;
            m_index = -1;
        }

        /// <summary>
        /// Copies a native turn into every field. The offsets are those of the engine's 256-byte turn;
        /// strings are addresses of UTF-16 text, 0 for none.
        /// </summary>
        internal unsafe void Set(ValmeVex.Turn* aTurn)
        {
            byte* turn = (byte*)aTurn;
            m_type = (TurnType)(*(int*)turn);
            // Only the single byte at offset 4 is read; any nonzero value, such as 1 or 255,
            // becomes true.
            m_continue = turn[4] != 0;
            m_roundabout_state = (RoundaboutState)(*(int*)(turn + 8));
            // In the native layout the exit number comes before the angle, although the fields are
            // declared the other way round; offsets 16, 24 and 32 each hold an 8-byte double.
            m_exit_number = *(int*)(turn + 12);
            m_turn_angle = *(double*)(turn + 16);
            m_distance = *(double*)(turn + 24);
            m_time = *(double*)(turn + 32);
            // PtrToStringUni reads up to the terminating null character and returns null for a
            // zero address, so a missing name stays null, as it is after Clear.
            m_from = Marshal.PtrToStringUni(*(IntPtr*)(turn + 40));
            m_from_ref = Marshal.PtrToStringUni(*(IntPtr*)(turn + 48));
            // Fresh FeatureInfo objects are made on each call, so instances handed out earlier by
            // FromRouteInfo or ToRouteInfo keep their old values.
            m_from_route_info = new FeatureInfo();
            // The two 4-byte values at offsets 56 and 60 are copied raw into m_value, with no
            // decoding here.
            m_from_route_info.m_value = *(uint*)(turn + 56);
            m_to_route_info = new FeatureInfo();
            m_to_route_info.m_value = *(uint*)(turn + 60);
            m_to = Marshal.PtrToStringUni(*(IntPtr*)(turn + 64));
            m_to_ref = Marshal.PtrToStringUni(*(IntPtr*)(turn + 72));
            m_destination = Marshal.PtrToStringUni(*(IntPtr*)(turn + 80));
            m_instructions = Marshal.PtrToStringUni(*(IntPtr*)(turn + 88));
            // The index at offset 96 is the last value read, so this copy uses no bytes of the
            // record beyond offset 100.
            m_index = *(int*)(turn + 96);
        }

        public TurnType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public bool IsContinue
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_continue; }
            [param: MarshalAs(UnmanagedType.U1)]  set { m_continue = value; }
        }

        public RoundaboutState RoundaboutState
        {
            get { return m_roundabout_state; }
            set { m_roundabout_state = value; }
        }

        public double TurnAngle
        {
            get { return m_turn_angle; }
            set { m_turn_angle = value; }
        }

        public int ExitNumber
        {
            get { return m_exit_number; }
            set { m_exit_number = value; }
        }

        public double Distance
        {
            get { return m_distance; }
            set { m_distance = value; }
        }

        public double Time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        public string FromName
        {
            get { return m_from; }
            set { m_from = value; }
        }

        public string FromRef
        {
            get { return m_from_ref; }
            set { m_from_ref = value; }
        }

        public FeatureInfo FromRouteInfo
        {
            get { return m_from_route_info; }
            set { m_from_route_info = value; }
        }

        public string ToName
        {
            get { return m_to; }
            set { m_to = value; }
        }

        public string ToRef
        {
            get { return m_to_ref; }
            set { m_to_ref = value; }
        }

        public FeatureInfo ToRouteInfo
        {
            get { return m_to_route_info; }
            set { m_to_route_info = value; }
        }

        public string Destination
        {
            get { return m_destination; }
            set { m_destination = value; }
        }

        public string Instructions
        {
            get { return m_instructions; }
            set { m_instructions = value; }
        }

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }
    }
}
