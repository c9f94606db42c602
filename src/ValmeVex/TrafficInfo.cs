namespace ValmeVex
{
    /// Traffic information.
    [System.Runtime.InteropServices.StructLayout (System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct TrafficInfo
    {
        /// <summary>
        /// The long field forces 8-byte alignment; Size pads it to 16 bytes.
        /// </summary>
        private long alignment;
    }
}
