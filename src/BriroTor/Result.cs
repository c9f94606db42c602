namespace BriroTor
{
    /** The result of an operation: success or the reason for failure. */
    public enum Result
    {
        /** The operation succeeded. */
        Success,
        /** An argument was null or out of range. */
        ErrorInvalidArgument,
        /** A file or an object was not found. */
        ErrorNotFound,
        /** A file could not be read: its data are not in the expected format. */
        ErrorCorrupt,
        /** No route could be made between the points. */
        ErrorNoRoute
    }
}
