using System.Runtime.InteropServices;

namespace BriroTor
{
    /// <summary>
    /// Perspective camera. Position and azimuth are automatic by default; the default declination
    /// is 30° and the field of view 22.5°.
    /// </summary>
    public class PerspectiveParam
    {
        private double m_x;
        private double m_y;
        private bool m_auto_position;
        private double m_height;
        private double m_azimuth;
        private bool m_auto_azimuth;
        private double m_declination;
        private double m_rotation;
        private double m_fov;

        public PerspectiveParam()
        {
            // Position and azimuth are only read when their Auto flags are false.
            m_auto_position = true;
            m_auto_azimuth = true;
            m_declination = 30;
            m_fov = 22.5;
        }

        public double PositionDegreesX
        {
            get { return m_x; }
            set { m_x = value; }
        }

        public double PositionDegreesY
        {
            get { return m_y; }
            set { m_y = value; }
        }

        public bool AutoPosition
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_auto_position; }
            [param: MarshalAs(UnmanagedType.U1)]  set { m_auto_position = value; }
        }

        public double HeightMeters
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public double AzimuthDegrees
        {
            get { return m_azimuth; }
            set { m_azimuth = value; }
        }

        public bool AutoAzimuth
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_auto_azimuth; }
            [param: MarshalAs(UnmanagedType.U1)]  set { m_auto_azimuth = value; }
        }

        public double DeclinationDegrees
        {
            get { return m_declination; }
            set { m_declination = value; }
        }

        public double RotationDegrees
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }

        public double FieldOfViewDegrees
        {
            get { return m_fov; }
            set { m_fov = value; }
        }
    }
}
