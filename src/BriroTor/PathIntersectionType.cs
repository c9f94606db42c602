namespace BriroTor
{
    /** The relation of a path to another path. The values line up with the engine's. */
    public enum PathIntersectionType
    {
        /** The paths do not meet. */
        Separate,
        /** The paths cross or touch. */
        Intersects,
        /** The other path lies inside this one. */
        Contains,
        /** This path lies inside the other one. */
        Contained,
        /** The relation is not known, for example because a path is empty. */
        Unknown
    }
}
