namespace BriroTor
{
    /** The type of router used to create routes. */
    public enum RouterType
    {
        /** The engine chooses the router. */
        Default,
        /** The standard router: a shortest path over the roads of the loaded maps. */
        Standard
    }
}
