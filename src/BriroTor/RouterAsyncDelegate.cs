namespace BriroTor
{
    /// <summary>
    /// Called once with the result of CreateRouteAsync or CreateBestRouteAsync, and the route when
    /// one was made (null otherwise); the caller owns the route and disposes it.
    /// </summary>
    public delegate void RouterAsyncDelegate(Result aResult, Route aRoute);
}
