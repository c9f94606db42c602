namespace BriroTor
{
    /** The functional road class of a location reference point. */
    public enum LRFunctionalRoadClass
    {
        /** The road class is unknown. */
        Unknown
    }
}
