namespace BriroTor
{
    /** The side of a road. */
    public enum SideOfRoad
    {
        /** No side. */
        None
    }
}
