using System.Runtime.InteropServices;

namespace BriroTor
{
    /// <summary>
    /// Search options handed to the native engine. A new instance places no limit on result count,
    /// uses exact text matching, merges results and has a timeout of 0.5.
    /// </summary>
    public class FindParam
    {
        private int m_max_object_count;
        private Geometry m_clip;
        private Geometry m_location;
        private string m_layers;
        private string m_attributes;
        private string m_text;
        private StringMatchMethod m_method;
        private string m_condition;
        private bool m_merge;
        private double m_timeout;

        public FindParam()
        {
            // int.MaxValue means no practical cap on the number of objects returned.
            m_max_object_count = int.MaxValue;
            m_method = StringMatchMethod.Exact;
            m_merge = true;
            // The default timeout is 0.5, in whatever unit the engine reads TimeOut in.
            m_timeout = 0.5;
        }

        /// <summary>
        /// Carries nearby-search criteria over: a type other than Invalid becomes a condition, the
        /// text is kept, and the location is both the region searched and the place the results are
        /// ordered from, nearest first.
        /// </summary>
        public FindParam(FindNearbyParam aFindNearbyParam) : this()
        {
            if (aFindNearbyParam.Type != FeatureType.Invalid)
                m_condition = "Type=" + (int)aFindNearbyParam.Type;
            m_text = aFindNearbyParam.Text;
            m_clip = aFindNearbyParam.Location;
            m_location = aFindNearbyParam.Location;
        }

        public int MaxObjectCount
        {
            get { return m_max_object_count; }
            set { m_max_object_count = value; }
        }

        public Geometry Clip
        {
            get { return m_clip; }
            set { m_clip = value; }
        }

        public Geometry Location
        {
            get { return m_location; }
            set { m_location = value; }
        }

        public string Layers
        {
            get { return m_layers; }
            set { m_layers = value; }
        }

        public string Attributes
        {
            get { return m_attributes; }
            set { m_attributes = value; }
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public StringMatchMethod StringMatchMethod
        {
            get { return m_method; }
            set { m_method = value; }
        }

        public string Condition
        {
            get { return m_condition; }
            set { m_condition = value; }
        }

        public bool Merge
        {
            // U1 marshals the bool as one byte, so native code sees a single-byte bool and not a
            // four-byte BOOL.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_merge; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_merge = value; }
        }

        public double TimeOut
        {
            get { return m_timeout; }
            set { m_timeout = value; }
        }
    }
}
