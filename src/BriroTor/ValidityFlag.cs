namespace BriroTor
{
    /// <summary>
    /// Bit masks for which fields of a position fix are valid; combine them with OR, for example
    /// Position|Speed gives 6.
    /// </summary>
    public class ValidityFlag
    {
        public static uint Time = 1u;

        public static uint Position = 2u;

        public static uint Speed = 4u;

        public static uint Course = 8u;

        public static uint Height = 16u;

    }
}
