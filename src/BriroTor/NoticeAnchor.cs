namespace BriroTor
{
    /** The place in the view to which a notice is anchored. */
    public enum NoticeAnchor
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }
}
