using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using ValmeVex;

namespace BriroTor
{
    public partial class MapObject : Path, IDisposable
    {
        internal unsafe ValmeVex.MapObject* m_map_object;

        /// <summary>
        /// Takes the native pointer as given; this wrapper then owns it and releases it on Dispose
        /// or finalization.
        /// </summary>
        internal unsafe MapObject(ValmeVex.MapObject* aMapObject)
        {
            m_map_object = aMapObject;
        }

        /// <summary>
        /// The attribute lets corrupted-state exceptions from native teardown reach managed
        /// handlers.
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
            // KeepAlive keeps the object reachable until SuppressFinalize has run.
            GC.KeepAlive(this);
        }
    }
}
