/*
 * Wraps a 56-byte native notice position built from an anchor value that is cast straight to the
 * native enum. The constructor allocates and constructs, and frees the memory only if the native
 * constructor throws. Disposal returns the 56 bytes through delete with no separate destroy call.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using ValmeVex;

namespace BriroTor
{
    public class NoticePosition : IDisposable
    {
        internal unsafe ValmeVex.NoticePosition* m_position;

        public unsafe NoticePosition(NoticeAnchor aAnchor)
        {
            m_position = null;
            ValmeVex.NoticePosition* memory = (ValmeVex.NoticePosition*)Module1.@new(56UL);
            // Remains false only when ConstructNoticePosition throws, so the finally block frees
            // the memory in exactly that case.
            bool constructed = false;
            ValmeVex.NoticePosition* position;
            try
            {
                if (memory != null)
                {
                    position = Module1.ConstructNoticePosition(memory, (ValmeVex.NoticeAnchor)aAnchor);
                    constructed = true;
                }
                else
                {
                    position = null;
                    constructed = true;
                }
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, 56UL);
                }
            }
            m_position = position;
            GC.KeepAlive(this);
        }

        private unsafe void DestroyNative()
        {
            Module1.delete(m_position, 56UL);
            GC.KeepAlive(this);
        }

        private unsafe void FinalizeNative()
        {
            Module1.delete(m_position, 56UL);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Module1.delete(m_position, 56UL);
                // Nulling the field after delete means a later Dispose hands delete a null pointer
                // instead of the freed block.
                m_position = null;
                GC.KeepAlive(this);
            }
            else
            {
                // The finalizer path deletes through FinalizeNative and leaves the field
                // unchanged, because the object is going away.
                this.FinalizeNative();
            }
        }

        ~NoticePosition()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
