namespace BriroTor
{
    public class TrafficInfo
    {
        /// <summary>
        /// 255 is the value meaning no speed limit.
        /// </summary>
        public const double NoSpeedLimit = 255;

        private int m_vehicle_types;
        private double m_speed;

        public TrafficInfo()
        {
            // The default vehicle-type mask is 0x70000000, so an event applies to those vehicle
            // classes unless changed.
            m_vehicle_types = 0x70000000;
            m_speed = TrafficInfo.NoSpeedLimit;
        }

        public int VehicleTypes
        {
            get { return m_vehicle_types; }
            set { m_vehicle_types = value; }
        }

        public double Speed
        {
            get { return m_speed; }
            set { m_speed = value; }
        }
    }
}
