namespace BriroTor
{
    /** The orientation of a location reference relative to the road. */
    public enum RoadOrientation
    {
        /** No orientation. */
        None
    }
}
