namespace BriroTor
{
    /// <summary>
    /// Bit masks combined with OR, for example Bold|Italic gives 3.
    /// </summary>
    public class FontStyleFlag
    {
        public static uint Bold = 1u;

        public static uint Italic = 2u;

        public static uint Serif = 4u;

        public static uint Cursive = 8u;

        public static uint Fantasy = 16u;

        public static uint Monospace = 32u;
    }
}
