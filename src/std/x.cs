/*
 * Declares a 32-byte native-layout value type x, whose static MarshalCopy passes both pointers to
 * Module1.Copy.
 */
namespace std
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 32)]
    [System.Runtime.CompilerServices.UnsafeValueType]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct x
    {
        private System.Int64 m_data;
        
        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void MarshalCopy(x* destination, x* source)
        {
            // A null destination makes MarshalCopy do nothing.
            if ( destination != null )
            {
                Module1.Copy( destination, source );
            }
        }
    }
}
