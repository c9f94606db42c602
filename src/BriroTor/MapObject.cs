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
        /// The native map object is laid out as a native geometry, so its first two 8-byte words are
        /// the addresses of the start and the end of its 24-byte contour entries.
        /// </summary>
        public override unsafe int ContourCount()
        {
            long* contours = (long*)m_map_object;
            int count = (int)((contours[1] - contours[0]) / 24);
            GC.KeepAlive(this);
            return count;
        }

        private unsafe void DestroyNative()
        {
            ValmeVex.MapObject* map_object = m_map_object;
            if (map_object != null)
            {
                // The contours are freed before the 32-byte object itself.
                Module1.DestroyContours((std.vector*)map_object);
                Module1.delete(map_object, 32UL);
                m_map_object = null;
            }
            GC.KeepAlive(this);
        }

        private unsafe void FinalizeNative()
        {
            DestroyNative();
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

        ~MapObject()
        {
            this.Dispose(false);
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
