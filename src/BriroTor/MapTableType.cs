namespace BriroTor
{
    /** The type of a map's route table. */
    public enum MapTableType
    {
    }
}
