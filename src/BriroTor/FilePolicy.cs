namespace BriroTor
{
    /** Specifies how a map file is opened. */
    public enum FilePolicy
    {
        /** The default policy. */
        Default
    }
}
