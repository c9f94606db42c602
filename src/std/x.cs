/*
 * Declares a 32-byte native-layout value type x, whose static bfr passes both pointers to
 * Module1.cai.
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
        public static unsafe void bfr(x* A_0, x* A_1)
        {
            x* t = A_0;
            // A null first pointer makes bfr do nothing.
            if ( t != null )
            {
                Module1.cai( t, A_1 );
            }
        }
    }
}
