namespace BriroTor
{
    /** The form of way of a location reference point. */
    public enum LRFormOfWay
    {
        /** The form of way is unknown. */
        Unknown
    }
}
