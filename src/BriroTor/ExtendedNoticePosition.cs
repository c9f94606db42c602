using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ValmeVex;

namespace BriroTor
{
  public class ExtendedNoticePosition : IDisposable
  {
    internal unsafe ValmeVex.ExtendedNoticePosition* m_position;

    public unsafe ExtendedNoticePosition(BriroTor.NoticePosition aBasePosition)
    {
      this.m_position = (ValmeVex.ExtendedNoticePosition*) null;
      // Allocates exactly 40 bytes, matching the declared size of the native layout; delete must
      // be passed the same size.
      ValmeVex.ExtendedNoticePosition* memory = (ValmeVex.ExtendedNoticePosition*) global::Module1.@new(40UL);
      bool constructed = false;
      ValmeVex.ExtendedNoticePosition* @new;
      try
      {
        // A null allocation leaves the wrapper holding a null pointer instead of calling the
        // constructor.
        if (memory != null)
          @new = global::Module1.ConstructExtendedNoticePosition(memory, (ValmeVex.NoticePosition) aBasePosition);
        else
          @new = (ValmeVex.ExtendedNoticePosition*) null;
        constructed = true;
      }
      finally
      {
        // Frees the raw block only if the constructor call threw, so a failed construction does
        // not leak.
        if (!constructed)
          global::Module1.delete((void*) memory, 40UL);
      }
      this.m_position = @new;
      // Keeps this object reachable until the pointer is stored.
      GC.KeepAlive((object) this);
    }

    private unsafe void ReleaseNative()
    {
      global::Module1.delete((void*) this.m_position, 40UL);
      this.m_position = (ValmeVex.ExtendedNoticePosition*) null;
      GC.KeepAlive((object) this);
    }

    /// <summary>
    /// Both branches free the native object and null the pointer, so a second call passes null to
    /// delete.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        global::Module1.delete((void*) this.m_position, 40UL);
        this.m_position = (ValmeVex.ExtendedNoticePosition*) null;
        GC.KeepAlive((object) this);
      }
      else
        this.ReleaseNative();
    }

    ~ExtendedNoticePosition()
    {
      this.Dispose(false);
    }

    public void Dispose()
    {
      this.Dispose(true);
      // The native object is already freed, so finalization is skipped.
      GC.SuppressFinalize((object) this);
      GC.KeepAlive((object) this);
    }
  }
}
