/*
 * Fixed 32-byte native-layout value whose copy step hands both pointers to Module1.Copy, skipped
 * when the destination is null.
 */
#pragma warning disable CS0162
#pragma warning disable CS0219
#pragma warning disable CS0414

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
[StructLayout(LayoutKind.Sequential, Size = 32)]
[UnsafeValueType]
[NativeCppClass]
internal struct l
{
    [SpecialName]
    public static unsafe void MarshalCopy(l* destination, l* source)
    {
if (destination != null)
        {
Module1.Copy(destination, source);
        }
    }

    private long m_data;
}
}
