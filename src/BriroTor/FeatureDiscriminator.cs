namespace BriroTor
{
    /** The kind of a feature, held in the low two bits of a FeatureInfo. */
    public enum FeatureDiscriminator
    {
        /** A feature that is not a route. */
        NonRoute,
        /** A route on a bridge. */
        Bridge,
        /** A route in a tunnel. */
        Tunnel,
        /** A route. */
        Route
    }
}
