namespace BriroTor
{
    /** Specifies whether the view follows the vehicle. */
    public enum FollowMode
    {
        /** The view does not follow the vehicle. */
        None,
        /** The view follows the vehicle's location and heading. */
        LocationHeading
    }
}
