namespace BriroTor
{
    /** The state of navigation along the current route. */
    public enum NavigationState
    {
        /** There is no route, or navigation is off. */
        None,
        /** A turn lies ahead. */
        Turn,
        /** No turn lies ahead: the next thing is the destination. */
        Arrival
    }
}
