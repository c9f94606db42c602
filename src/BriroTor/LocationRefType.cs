namespace BriroTor
{
    /** Specifies the type of a location reference. */
    public enum LocationRefType
    {
        /** A line consisting of two or more points. */
        Line,
        /** A point consisting of a latitude and a longitude. */
        GeoCoordinate,
        /** A point along a line. */
        PointAlongLine,
        /** A point with an optional access point. */
        PointWithAccessPoint,
        /** A circle. */
        Circle,
        /** A rectangle. */
        Rectangle,
        /** A polygon. */
        Polygon,
        /** A closed line. */
        ClosedLine
    }
}
