/*
 * Wraps a native ValmeVex.ExtendedNoticePosition held by pointer, built from a
 * BriroTor.NoticePosition and released through Module1.delete on Dispose or finalization. Both
 * dispose paths delete the pointer and then set the field to null.
 */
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
      this.m_position = null;
      // The 40-byte size requested here matches the size passed to every delete call below.
      ValmeVex.ExtendedNoticePosition* memory = (ValmeVex.ExtendedNoticePosition*) Module1.@new(40UL);
      bool constructed = false;
      ValmeVex.ExtendedNoticePosition* position;
      try
      {
        if (memory != null)
          position = Module1.ConstructExtendedNoticePosition(memory, (ValmeVex.NoticePosition) aBasePosition);
        else
          position = null;
        constructed = true;
      }
      finally
      {
        // If the native constructor throws, constructed stays false and the block is returned
        // before the exception propagates; on success the object owns it.
        if (!constructed)
          Module1.delete(memory, 40UL);
      }
      this.m_position = position;
      // Keeps this object reachable until the pointer is stored, so the finalizer cannot run
      // mid-constructor.
      GC.KeepAlive(this);
    }

    private unsafe void ReleaseNative()
    {
      Module1.delete(this.m_position, 40UL);
      this.m_position = null;
      GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        Module1.delete(this.m_position, 40UL);
        this.m_position = null;
        GC.KeepAlive(this);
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
      // The native block is already deleted, so the finalizer must not run.
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }
  }
}
