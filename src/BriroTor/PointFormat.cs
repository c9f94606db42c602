namespace BriroTor
{
    /** The format of the points in a map file. */
    public enum PointFormat
    {
    }
}
