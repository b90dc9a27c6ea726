/*
 * Holds message text as one byte table that the static constructor transforms in place once.
 * Slices are then handed out as UTF-8 strings, each cached after its first request.
 */
using System.Runtime.InteropServices;

namespace Messages
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    class Strings
    {
        /// <summary>
        /// Not readable until the static constructor has run; each slice below starts where the
        /// previous one ends.
        /// </summary>
        internal static byte[] byteCache = new byte[] {
            197, 201, 194, 204, 205, 219, 248, 194, 241, 198,
            210, 200, 199, 203, 205, 223, 223, 245, 205, 213,
            210, 249, 213, 211, 213, 214, 194, 193, 196, 222,
            218, 193, 162, 248, 225, 243, 235, 178, 160, 253,
            240, 236, 234, 228, 229, 243, 247, 184, 179, 214,
            249, 235, 245, 191, 241, 244, 225, 254, 241, 229,
            245, 255};
        internal static string[] textCache = new string[6];
        static Strings()
        {
            int i;
            for (i = 0; i < byteCache.Length; i = i + 1)
            {
                // Each byte is XORed with its own index and 170. This runs once, before any Text
                // method can read the table.
                byteCache[i] = (byte)(byteCache[i] ^ i ^ 170);
            }

        }

        /// <summary>
        /// The cache slot is filled after decoding, so concurrent first calls only repeat the
        /// decode and store equal strings.
        /// </summary>
        private static string GetText(int index, int offset, int length)
        {
            string val = System.Text.Encoding.UTF8.GetString(byteCache, offset, length);
            textCache[index] = val;
            return val;
        }

        /// <summary>
        /// The six slices cover offsets 0 to 61 back to back (17, 4, 17, 10, 1 and 13 bytes), which
        /// is the full 62-byte table.
        /// </summary>
        public static string Text0()
        { return textCache[0] ?? GetText(0, 0, 17); }

        public static string Text1()
        { return textCache[1] ?? GetText(1, 17, 4); }

        public static string Text2()
        { return textCache[2] ?? GetText(2, 21, 17); }

        public static string Text3()
        { return textCache[3] ?? GetText(3, 38, 10); }

        public static string Text4()
        { return textCache[4] ?? GetText(4, 48, 1); }

        public static string Text5()
        { return textCache[5] ?? GetText(5, 49, 13); }

    }

}
