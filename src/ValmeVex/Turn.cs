using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValmeVex
{
  /// <summary>
  /// Opaque 256-byte block; managed code never reads its contents, only reserves the size.
  /// </summary>
  [NativeCppClass]
  [UnsafeValueType]
  [StructLayout(LayoutKind.Sequential, Size = 256)]
  internal struct Turn
  {
    private long m_data;
  }
}
