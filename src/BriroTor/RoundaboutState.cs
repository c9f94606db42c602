namespace BriroTor
{
    /** The relation of a turn to a roundabout. */
    public enum RoundaboutState
    {
        /** The turn is not at a roundabout. */
        None
    }
}
