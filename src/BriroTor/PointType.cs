namespace BriroTor
{
    /** The type of a point in a path. */
    public enum PointType
    {
        /** A point on the path. */
        OnCurve
    }
}
