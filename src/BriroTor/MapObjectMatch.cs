using System.Runtime.InteropServices;

namespace BriroTor
{
    /// <summary>
    /// Result of matching text against a map object's key/value data; Start and End hold the
    /// matched range inside Value.
    /// </summary>
    public class MapObjectMatch
    {
        private bool m_found;
        private string m_key;
        private string m_value;
        private int m_start;
        private int m_end;

        /// <summary>
        /// The bool is marshalled as one byte across the native boundary.
        /// </summary>
        public bool Found { [return: MarshalAs(UnmanagedType.U1)] get => m_found; [param: MarshalAs(UnmanagedType.U1)] set => m_found = value; }
        public string Key { get => m_key; set => m_key = value; }
        public string Value { get => m_value; set => m_value = value; }
        public int Start { get => m_start; set => m_start = value; }
        public int End { get => m_end; set => m_end = value; }
    }
}
