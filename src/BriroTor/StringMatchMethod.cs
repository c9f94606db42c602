namespace BriroTor
{
    /** The way text is matched when finding map objects. */
    public enum StringMatchMethod
    {
        /** The whole text matches exactly. */
        Exact,
        /** The text starts with the string searched for. */
        Prefix,
        /** The text contains the string searched for. */
        Substring
    }
}
