/*
 * Keeps three strings as one masked byte table, unmasked once by the static constructor, then
 * decoded as UTF-8 on first request and cached.
 */
using System.Text;

namespace ResourceStrings
{
    internal class StringTable
    {
        internal static byte[] EncodedData;
        internal static string[] Cache;

        /// <summary>
        /// Caching means each slice is decoded once; offsets 0–3, 3–14 and 14–25 together span all
        /// 25 bytes.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            string value = Encoding.UTF8.GetString(EncodedData, offset, length);
            Cache[index] = value;
            return value;
        }

        public static string GetFirstString()
        {
            return Cache[0] ?? Decode(0, 0, 3);
        }

        public static string GetSecondString()
        {
            return Cache[1] ?? Decode(1, 3, 11);
        }

        public static string GetThirdString()
        {
            return Cache[2] ?? Decode(2, 14, 11);
        }

        static StringTable()
        {
            Cache = new string[3];
            EncodedData = new byte[] { 217, 200, 204, 200, 222, 223, 223, 200, 214, 215, 201, 207, 193, 212, 247, 203, 213, 204, 251, 214, 208, 201, 217, 207, 198 };
            for (int i = 0; i < EncodedData.Length; i++)
            {
                // Each byte is XORed with its own index and 170, so equal masked bytes unmask
                // differently by position.
                EncodedData[i] = (byte)(EncodedData[i] ^ i ^ 170);
            }
        }
    }
}
