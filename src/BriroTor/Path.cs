namespace BriroTor
{
    /// <summary>
    /// Base of the classes that hold a shape made of contours: Geometry, MapObject, Route and
    /// RouteSegment.
    /// </summary>
    public abstract class Path
    {
        /// <summary>Get the number of contours.</summary>
        public abstract int ContourCount();
    }
}
