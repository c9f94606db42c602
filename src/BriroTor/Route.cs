using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using ValmeVex;

namespace BriroTor
{
    public partial class Route : Path, IDisposable
    {
        /// <summary>
        /// Native route owned by this wrapper.
        /// </summary>
        private unsafe std.route* m_route;

        public virtual int ContourCount()
        {
            return 1;
        }

        /// <summary>
        /// The attribute lets corrupted-state exceptions from native cleanup be caught.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyNative();
            }
            else
            {
                this.FinalizeNative();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
