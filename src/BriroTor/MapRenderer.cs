/*
 * Wraps a 16-byte native map renderer bound to a framework and a window handle, and forwards Draw,
 * Valid and Enable to native calls on the held pointer. The constructor allocates the memory and
 * runs the native constructor, freeing the memory itself only if that constructor throws.
 * Dispose(true) runs DestroyNative, which also demands a framework reference, while the finalizer
 * runs FinalizeNative; both call DestroyMapRenderer before delete. Each native call is followed by
 * GC.KeepAlive so the wrapper is not finalized while its pointer is still in use.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using ValmeVex;

namespace BriroTor
{
    public class MapRenderer : IDisposable
    {
        /// <summary>
        /// Kept for the renderer's whole lifetime; DestroyNative throws if it is null, so explicit
        /// disposal depends on it.
        /// </summary>
        internal Framework m_framework;

        internal unsafe ValmeVex.MapRenderer* m_map_renderer;

        public unsafe MapRenderer(Framework aFramework, IntPtr aWindowHandle)
        {
            this.m_framework = aFramework;
            this.m_map_renderer = null;
            if (aFramework == null)
            {
                throw new NullReferenceException("error in MapRenderer::MapRenderer: aFramework is null");
            }
            if (aWindowHandle.ToPointer() == null)
            {
                throw new NullReferenceException("error in MapRenderer::MapRenderer: aWindowHandle is null");
            }
            // Raw 16 bytes from the native allocator; every delete of this renderer passes the
            // same size.
            ValmeVex.MapRenderer* memory = (ValmeVex.MapRenderer*)Module1.@new(16UL);
            // Stays false only if ConstructMapRenderer throws, which is the one case where the
            // finally block frees the memory; once construction succeeds, the renderer owns it.
            bool constructed = false;
            ValmeVex.MapRenderer* renderer;
            try
            {
                if (memory != null)
                {
                    void* window_handle = aWindowHandle.ToPointer();
                    ValmeVex.Framework* framework = aFramework.GetFramework();
                    renderer = Module1.ConstructMapRenderer(memory, framework, window_handle);
                    constructed = true;
                }
                else
                {
                    // A failed allocation leaves the wrapper holding null rather than throwing.
                    renderer = null;
                    constructed = true;
                }
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, 16UL);
                }
            }
            this.m_map_renderer = renderer;
            GC.KeepAlive(this);
        }

        private unsafe void DestroyNative()
        {
            if (this.m_framework == null)
            {
                throw new NullReferenceException("error in MapRenderer::~MapRenderer: m_framework is null");
            }
            ValmeVex.MapRenderer* map_renderer = this.m_map_renderer;
            if (map_renderer != null)
            {
                Module1.DestroyMapRenderer(map_renderer);
                Module1.delete(map_renderer, 16UL);
                // Clearing the pointer makes a second Dispose skip the native release.
                this.m_map_renderer = null;
            }
            GC.KeepAlive(this);
        }

        public unsafe void Draw()
        {
            Module1.DrawMap(this.m_map_renderer);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Valid()
        {
            bool valid = Module1.MapRendererValid(this.m_map_renderer);
            GC.KeepAlive(this);
            return valid;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Enable([MarshalAs(UnmanagedType.U1)] bool aEnable)
        {
            bool result = Module1.EnableMapRenderer(this.m_map_renderer, aEnable);
            GC.KeepAlive(this);
            return result;
        }

        private unsafe void FinalizeNative()
        {
            // Unlike DestroyNative, this path checks no framework and leaves the pointer field as
            // it is, since the object is being finalized.
            ValmeVex.MapRenderer* map_renderer = this.m_map_renderer;
            if (map_renderer != null)
            {
                Module1.DestroyMapRenderer(map_renderer);
                Module1.delete(map_renderer, 16UL);
            }
            GC.KeepAlive(this);
        }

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

        ~MapRenderer()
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
