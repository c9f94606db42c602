using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValmeVex
{
  /// <summary>
  /// Opaque 40-byte block; only the size matters to managed code, the field merely fills it.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 40)]
  [NativeCppClass]
  [UnsafeValueType]
  internal struct ExtendedNoticePosition
  {
    private long m_data;
  }
}
