using System;

namespace BriroTor
{
    /// <summary>
    /// Keeps the delegate of one asynchronous route request alive in its framework's list until the
    /// engine answers, then hands the answer on to the delegate.
    /// </summary>
    internal class CreateRouteAsyncHelper
    {
        private Framework m_framework;
        private RouterAsyncDelegate m_delegate;

        internal CreateRouteAsyncHelper(Framework aFramework, RouterAsyncDelegate aDelegate)
        {
            m_framework = aFramework;
            m_delegate = aDelegate;
        }

        /// <summary>
        /// Called once by the engine with its result and the native route, which the new Route
        /// takes over; a null route reaches the delegate as null.
        /// </summary>
        internal unsafe void Answer(uint aResult, IntPtr aRoute)
        {
            lock (m_framework.m_create_route_async_helper_list)
                m_framework.m_create_route_async_helper_list.Remove(this);
            Route route = aRoute != IntPtr.Zero ? new Route((ValmeVex.Route*)aRoute) : null;
            m_delegate((Result)aResult, route);
        }
    }

    // Nothing in this library starts a find or a map load asynchronously, so these helpers have no
    // members; Framework keeps a list of each.
    internal class FindAsyncHelper
    {
    }

    internal class FindAsyncGroupHelper
    {
    }

    internal class LoadMapAsyncHelper
    {
    }
}
