namespace BriroTor
{
    /** Specifies the coordinate system of points. */
    public enum CoordType
    {
        /** Display pixels, with the origin at the top left of the view. */
        Display,
        /** Degrees of longitude (X) and latitude (Y). */
        Degree,
        /** Map coordinates: spherical Mercator meters. */
        Map
    }
}
