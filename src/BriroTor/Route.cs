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
        private unsafe ValmeVex.Route* m_route;

        /// <summary>
        /// Takes ownership of a native route handed out by the engine; this wrapper releases it on
        /// Dispose.
        /// </summary>
        internal unsafe Route(ValmeVex.Route* aRoute)
        {
            m_route = aRoute;
        }

        /// <summary>
        /// Unlike MapRenderer, no framework reference is checked; a null m_route makes this a
        /// no-op, otherwise the route goes to DestroyRoute and then to delete.
        /// </summary>
        private unsafe void DestroyNative()
        {
            ValmeVex.Route* route = m_route;
            if (route != null)
            {
                // DestroyRoute must see the route before delete releases its memory.
                Module1.DestroyRoute(route);
                Module1.delete(route, 16UL);
                m_route = null;
            }
            GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
        }

        /// <summary>
        /// Each read builds a new RouteProfile and calls Set with an address computed from
        /// m_route-&gt;Address plus 192, so two reads give two distinct objects; m_route is
        /// dereferenced with no null check.
        /// </summary>
        public unsafe RouteProfile Profile { get {
            RouteProfile rc = new RouteProfile ();
            rc.Set ((long)m_route->Address + 192);
            GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
            return rc;
        } }
        public unsafe double TollRoadDistance { get {
            // Reads m_route->Address and returns TollRoadDistance's result directly, so like
            // Profile this needs a non-null route.
            double rc = Module1.TollRoadDistance (m_route->Address);
            GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
            return rc; } }

        public override int ContourCount()
        {
            return 1;
        }

        private unsafe void FinalizeNative()
        {
            // Same release sequence as DestroyNative; both Dispose paths free the route
            // identically.
            ValmeVex.Route* route = m_route;
            if (route != null)
            {
                Module1.DestroyRoute(route);
                Module1.delete(route, 16UL);
                m_route = null;
            }
            GC.KeepAlive (this); // prevent finalizing (and freeing) managed object too soon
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

        ~Route()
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
