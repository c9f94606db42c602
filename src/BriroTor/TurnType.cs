namespace BriroTor
{
    /** The type of a turn, from its angle. */
    public enum TurnType
    {
        /** No turn. */
        None,
        /** Straight on. */
        Ahead,
        BearRight,
        Right,
        SharpRight,
        /** A turn back the way the route came. */
        UTurn,
        SharpLeft,
        Left,
        BearLeft
    }
}
