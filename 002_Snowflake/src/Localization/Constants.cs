/*
 * Holds two kinds of fixed text. ConfigText is a table of 70 strings kept as transformed bytes and
 * decoded on demand. The rest are plain constant classes for progress labels, command-line flag
 * names and job statuses, plus a four-value node kind. ConfigText's static constructor restores
 * the whole byte array once, and the runtime runs it before any of the class's static members are
 * used. After that, each getter returns its cache slot or, on its first call, decodes a fixed
 * UTF-8 byte range into that slot. The constant classes below need no setup.
 */
using System;

namespace Localization
{
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal class ConfigText
    {
        /// <summary>
        /// Read by every getter through Decode. After the constructor runs, it holds the restored
        /// bytes, and the getters index into it with hard-coded offsets. Inserting, removing or
        /// reordering bytes shifts every later string.
        /// </summary>
        internal static byte[] Payload;
        /// <summary>
        /// Lazy string slots indexed 0 to 69, with exactly one getter per slot. A null entry means
        /// the string has not been decoded yet, and Decode is the only code that writes a slot.
        /// </summary>
        internal static string[] Cache;
        /// <summary>
        /// Runs once, before the first access to Payload, Cache or any getter, so no getter ever
        /// sees the array in its stored form.
        /// </summary>
        static ConfigText()
        {
            // The size of 70 is the highest getter index, 69, plus one; a getter for a higher
            // index would throw IndexOutOfRangeException here.
            Cache = new string[70];
            // The bytes are stored in transformed form, and the loop below turns them into the
            // UTF-8 text the getters slice, so this literal cannot be edited as plain text.
            Payload = new byte[] { 244, 247, 140, 245, 213, 135, 247, 243, 223, 254, 138, 136, 250, 218, 128, 251, 134, 158, 144, 226, 224, 154, 130, 224, 152, 154, 149, 143, 146, 229, 241, 242, 207, 211, 215, 205, 203, 201, 205, 216, 206, 215, 223, 204, 199, 211, 199, 205, 197, 207, 209, 212, 219, 208, 201, 201, 244, 250, 254, 248, 229, 255, 195, 231, 131, 159, 129, 135, 137, 187, 131, 162, 144, 138, 135, 136, 136, 134, 136, 169, 149, 156, 159, 156, 138, 177, 157, 144, 151, 161, 149, 130, 134, 152, 154, 134, 175, 162, 187, 136, 189, 188, 169, 190, 177, 174, 165, 175, 178, 134, 177, 177, 181, 182, 185, 173, 183, 188, 189, 177, 190, 170, 133, 161, 186, 184, 181, 177, 79, 79, 122, 76, 93, 95, 67, 67, 81, 70, 77, 84, 85, 83, 114, 68, 86, 82, 92, 88, 74, 90, 111, 94, 93, 67, 85, 99, 83, 68, 68, 90, 100, 120, 109, 123, 107, 126, 121, 100, 112, 102, 115, 77, 111, 100, 97, 107, 105, 126, 74, 124, 109, 111, 115, 115, 97, 118, 99, 100, 102, 103, 123, 103, 30, 14, 12, 44, 22, 27, 9, 3, 17, 10, 15, 15, 21, 53, 1, 22, 10, 20, 22, 10, 27, 24, 25, 9, 49, 28, 20, 20, 50, 18, 7, 22, 56, 34, 56, 61, 33, 61, 30, 40, 49, 51, 47, 47, 53, 34, 50, 36, 54, 50, 60, 56, 42, 58, 12, 60, 32, 50, 61, 52, 34, 50, 38, 38, 248, 206, 219, 217, 193, 193, 223, 200, 212, 194, 204, 200, 194, 198, 208, 192, 233, 216, 215, 201, 219, 237, 217, 206, 194, 220, 222, 194, 211, 210, 204, 208, 233, 254, 252, 236, 220, 234, 255, 253, 237, 237, 243, 228, 199, 245, 246, 228, 244, 252, 253, 214, 240, 243, 229, 248, 234, 246, 243, 228, 226, 242, 213, 231, 152, 138, 134, 142, 139, 160, 130, 129, 155, 177, 133, 146, 150, 136, 138, 150, 159, 190, 140, 149, 191, 141, 142, 156, 156, 148, 149, 190, 152, 155, 141, 144, 178, 174, 171, 188, 186, 170, 137, 185, 174, 130, 178, 179, 167, 169, 163, 160, 149, 181, 180, 160, 140, 186, 175, 173, 189, 189, 163, 180, 246, 178, 172, 176, 73, 94, 92, 64, 65, 65, 12, 68, 81, 3, 78, 78, 82, 7, 87, 80, 74, 75, 87, 75, 74, 90, 88, 29, 80, 74, 16, 69, 94, 94, 71, 21, 105, 100, 108, 108, 46, 127, 126, 98, 97, 102, 115, 114, 105, 117, 42, 102, 123, 117, 123, 124, 114, 77, 121, 110, 98, 124, 126, 98, 115, 120, 127, 59, 25, 8, 9, 0, 65, 12, 3, 3, 4, 10, 7, 78, 22, 11, 17, 2, 19, 21, 86, 0, 19, 19, 82, 14, 17, 18, 25, 94, 88, 4, 17, 6, 57, 34, 39, 39, 99, 44, 35, 35, 36, 42, 39, 111, 44, 52, 43, 43, 116, 40, 59, 56, 55, 112, 63, 50, 60, 53, 57, 54, 121, 39, 38, 58, 192, 206, 203, 221, 128, 214, 193, 193, 220, 205, 213, 205, 202, 233, 209, 201, 214, 245, 237, 245, 242, 252, 233, 238, 230, 252, 253, 238, 229, 249, 251, 226, 201, 196, 198, 223, 203, 221, 216, 210, 198, 194, 212, 192, 217, 202, 205, 194, 200, 218, 204, 208, 209, 209, 195, 206, 209, 219, 213, 220, 215, 212, 193, 198, 190, 164, 165, 182, 189, 161, 163, 186, 164, 175, 161, 170, 163, 184, 183, 166, 178, 190, 181, 184, 161, 185, 179, 175, 173, 183, 177, 165, 183, 168, 185, 188, 141, 153, 137, 157, 135, 128, 130, 146, 143, 134, 148, 128, 130, 134, 144, 132, 183, 190, 172, 184, 186, 190, 168, 188, 141, 190, 185, 182, 164, 182, 160, 188, 69, 69, 119, 90, 77, 71, 73, 64, 67, 103, 97, 117, 103, 120, 105, 108, 125, 105, 121, 109, 119, 112, 114, 126, 103, 96, 100, 126, 123, 104, 103, 123, 69, 92, 75, 70, 64, 89, 73, 95, 86, 92, 68, 64, 82, 70, 91, 83, 91, 87, 81, 93, 95, 75, 85, 82, 92, 76, 67, 82, 94, 82, 89, 84, 41, 62, 59, 61, 33, 34, 51, 62, 44, 44, 55, 39, 42, 38, 47, 32, 37, 40, 59, 49, 59, 50, 61, 34, 52, 60, 34, 46, 50, 54, 32, 52, 21, 29, 9, 5, 7, 11, 13, 25, 11, 12, 14, 30, 11, 2, 16, 4, 30, 26, 12, 24, 51, 58, 40, 60, 54, 50, 36, 48, 9, 33, 53, 57, 195, 207, 201, 221, 199, 192, 194, 242, 209, 192, 200, 196, 203, 198, 224, 228, 238, 250, 231, 239, 255, 243, 245, 249, 243, 231, 249, 254, 248, 244, 225, 230, 222, 196, 197, 214, 221, 193, 195, 218, 193, 204, 206, 215, 195, 213, 208, 218, 217, 212, 213, 212, 209, 209, 195, 206, 209, 219, 213, 220, 215, 212, 193, 198, 190, 164, 165, 182, 189, 161, 163, 186, 164, 175, 161, 170, 163, 184, 183, 166, 178, 190, 181, 184, 161, 185, 179, 175, 173, 176, 191, 188, 187, 184, 186, 170, 135, 142, 156, 136, 138, 142, 152, 140, 175, 166, 180, 160, 162, 166, 176, 164, 133, 184, 183, 180, 179, 176, 178, 130, 161, 176, 184, 180, 187, 182, 151, 154, 103, 102, 103, 103, 109, 122, 127, 121, 109, 110, 127, 114, 104, 104, 115, 102, 117, 117, 110, 124, 108, 107, 99, 105, 119, 126, 96, 110, 101, 116, 124, 112, 71, 74, 75, 92, 93, 91, 67, 64, 93, 80, 78, 78, 81, 65, 72, 68, 81, 94, 71, 74, 93, 87, 89, 80, 83, 76, 86, 94, 68, 72, 64, 80, 39, 59, 55, 36, 43, 59, 45, 41, 35, 55, 33, 12, 3, 19, 5, 1, 27, 15, 25, 38, 10, 26, 17, 13, 45, 0, 19, 25, 19, 26, 21, 33, 15, 6, 24, 10, 27, 28, 24, 2, 15, 28, 19, 15, 9, 16, 2, 9, 27, 16, 29, 6, 26, 30, 8, 28, 16, 18, 3, 20, 9, 17, 27, 7, 245, 230, 237, 253, 239, 235, 237, 249, 227, 224, 245, 242, 242, 232, 233, 250, 233, 245, 247, 238, 253, 240, 242, 235, 247, 225, 228, 238, 242, 246, 224, 244, 200, 202, 219, 204, 227, 234, 248, 236, 230, 226, 244, 224, 217, 227, 229, 241, 251, 249, 249, 234, 251, 251, 253, 233, 243, 241, 241, 226, 243, 200, 228, 231, 143, 141, 129, 145, 189, 161, 163, 186, 161, 172, 174, 183, 163, 181, 176, 186, 187, 178, 159, 156, 138, 177, 157, 144, 151, 150, 136, 148, 149, 130, 128, 144, 163, 184, 137, 186, 189, 170, 191, 190, 175, 166, 174, 181, 135, 178, 176, 170, 183, 186, 172, 176, 189, 190, 176, 177, 171, 134, 160, 189, 185, 182, 176, 176, 78, 89, 77, 88, 91, 70, 94, 72, 81, 111, 73, 66, 67, 73, 87, 64, 73, 78, 72, 73, 81, 77, 72, 88, 86, 118, 72, 69, 83, 89, 71, 92, 101, 101, 123, 110, 107, 123, 79, 98, 102, 102, 68, 100, 117, 100, 118, 108, 106, 111, 119, 107, 115, 106, 111, 105, 68, 114, 124, 120, 114, 118, 96, 112, 57, 8, 7, 25, 11, 25, 13, 1, 11, 7, 1, 21, 3, 55, 5, 23, 27, 22, 29, 13, 27, 13, 15, 24, 10, 22, 19, 4, 2, 18, 53, 7, 56, 42, 38, 46, 43, 0, 34, 33, 59, 38, 56, 36, 37, 50, 48, 32, 31, 47, 52, 24, 44, 45, 61, 51, 53, 54, 31, 63, 58, 46, 34, 52, 198, 194, 204, 200, 218, 202, 255, 206, 205, 211, 197, 194, 199, 201, 199, 192, 214, 200, 221, 205, 242, 208, 219, 218, 215, 193, 194, 212, 215, 211, 228, 199, 229, 236, 250, 236, 253, 252, 200, 232, 241, 224, 242, 232, 246, 243, 235, 247, 232, 254, 249, 253, 205, 252, 243, 237, 247, 197, 241, 253, 255, 243, 245, 225, 131, 132, 134, 185, 156, 128, 139, 159, 135, 144, 147, 165, 131, 148, 135, 151, 147, 139, 140, 150, 140, 185, 149, 145, 151, 160, 132, 144, 155, 135, 212, 142, 234, 135, 169, 186, 186, 152, 190, 164, 182, 166, 149, 181, 165, 231, 249, 229, 246, 251, 148, 188, 176, 184, 168, 181, 242, 238, 240, 245, 173, 235, 241, 240, 20 };
            // Visits every position, because each byte's transform depends on where it sits in the
            // array.
            for (int i = 0; i < Payload.Length; i++)
            {
                // XORs each byte with its position and then with 170. The int result is cut back
                // to a byte, so only the low 8 bits of i matter; position 300, for example, uses
                // 300 & 255 = 44. XOR undoes itself, so the stored literal is what this same step
                // produces from the plain bytes, and running the loop a second time would bring
                // back the stored form.
                Payload[i] = (byte)((Payload[i] ^ i) ^ 170);
            }
        }
        /// <summary>
        /// Turns count bytes starting at offset into a string, stores it in the given slot and
        /// returns it. Offset and count are measured in bytes, so a multibyte UTF-8 character gives
        /// fewer chars than count. A range past the array's end makes GetString throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string Decode(int index, int offset, int count)
        {
            string text = System.Text.Encoding.UTF8.GetString(Payload, offset, count);
            // Writing the slot before returning lets the ?? in each getter skip decoding on later
            // calls and hand back the same string instance.
            Cache[index] = text;
            return text;
        }
        /// <summary>
        /// Every getter has this shape: return the cached slot if it is set, otherwise decode the
        /// slot's range. Ranges follow index order back to back. Slot 0 takes bytes 0 to 14, slot 1
        /// starts at 15 and takes 14 bytes up to 28, and slot 2 starts at 29. All 70 ranges
        /// together cover bytes 0 through 1408 with no gap or overlap, so changing one length means
        /// shifting every later offset.
        /// </summary>
        public static string GetString0()
        {
            return Cache[0] ?? Decode(0, 0, 15);
        }
        public static string GetString2()
        {
            return Cache[2] ?? Decode(2, 29, 27);
        }
        public static string GetString4()
        {
            return Cache[4] ?? Decode(4, 82, 15);
        }
        public static string GetString6()
        {
            return Cache[6] ?? Decode(6, 138, 25);
        }
        public static string GetString8()
        {
            return Cache[8] ?? Decode(8, 186, 27);
        }
        public static string GetString10()
        {
            return Cache[10] ?? Decode(10, 238, 26);
        }
        public static string GetString12()
        {
            return Cache[12] ?? Decode(12, 285, 15);
        }
        public static string GetString14()
        {
            return Cache[14] ?? Decode(14, 311, 26);
        }
        public static string GetString16()
        {
            return Cache[16] ?? Decode(16, 351, 29);
        }
        public static string GetString18()
        {
            return Cache[18] ?? Decode(18, 431, 14);
        }
        public static string GetString20()
        {
            return Cache[20] ?? Decode(20, 447, 23);
        }
        public static string GetString22()
        {
            return Cache[22] ?? Decode(22, 496, 24);
        }
        public static string GetString24()
        {
            // Four bytes, 521 to 524, starting right after slot 23's single byte at 520.
            return Cache[24] ?? Decode(24, 521, 4);
        }
        public static string GetString26()
        {
            return Cache[26] ?? Decode(26, 529, 4);
        }
        public static string GetString28()
        {
            return Cache[28] ?? Decode(28, 573, 51);
        }
        public static string GetString30()
        {
            return Cache[30] ?? Decode(30, 649, 14);
        }
        public static string GetString32()
        {
            // The longest range, 52 bytes from 704 to 755, running right after slot 31 ends at
            // 703.
            return Cache[32] ?? Decode(32, 704, 52);
        }
        public static string GetString34()
        {
            return Cache[34] ?? Decode(34, 782, 15);
        }
        public static string GetString36()
        {
            return Cache[36] ?? Decode(36, 829, 43);
        }
        public static string GetString38()
        {
            return Cache[38] ?? Decode(38, 894, 6);
        }
        public static string GetString40()
        {
            return Cache[40] ?? Decode(40, 930, 41);
        }
        public static string GetString42()
        {
            return Cache[42] ?? Decode(42, 991, 4);
        }
        public static string GetString44()
        {
            return Cache[44] ?? Decode(44, 1033, 27);
        }
        public static string GetString46()
        {
            return Cache[46] ?? Decode(46, 1077, 15);
        }
        public static string GetString48()
        {
            return Cache[48] ?? Decode(48, 1106, 7);
        }
        public static string GetString50()
        {
            return Cache[50] ?? Decode(50, 1120, 33);
        }
        /// <summary>
        /// The getters are declared out of index order, but for each one the number in its name,
        /// its cache slot and its place in the byte layout agree. Slot 1 fills the gap between slot
        /// 0, which ends at 14, and slot 2, which starts at 29.
        /// </summary>
        public static string GetString1()
        {
            return Cache[1] ?? Decode(1, 15, 14);
        }
        public static string GetString52()
        {
            return Cache[52] ?? Decode(52, 1168, 19);
        }
        public static string GetString54()
        {
            return Cache[54] ?? Decode(54, 1204, 17);
        }
        public static string GetString56()
        {
            return Cache[56] ?? Decode(56, 1239, 18);
        }
        public static string GetString58()
        {
            return Cache[58] ?? Decode(58, 1278, 13);
        }
        public static string GetString60()
        {
            return Cache[60] ?? Decode(60, 1297, 9);
        }
        public static string GetString62()
        {
            return Cache[62] ?? Decode(62, 1328, 37);
        }
        public static string GetString64()
        {
            return Cache[64] ?? Decode(64, 1374, 3);
        }
        public static string GetString66()
        {
            return Cache[66] ?? Decode(66, 1392, 11);
        }
        public static string GetString68()
        {
            // Slots 67, 68 and 69 each take two bytes: 1403 to 1404, 1405 to 1406 and 1407 to
            // 1408.
            return Cache[68] ?? Decode(68, 1405, 2);
        }
        public static string GetString53()
        {
            return Cache[53] ?? Decode(53, 1187, 17);
        }
        public static string GetString55()
        {
            return Cache[55] ?? Decode(55, 1221, 18);
        }
        public static string GetString57()
        {
            return Cache[57] ?? Decode(57, 1257, 21);
        }
        public static string GetString59()
        {
            return Cache[59] ?? Decode(59, 1291, 6);
        }
        public static string GetString61()
        {
            return Cache[61] ?? Decode(61, 1306, 22);
        }
        public static string GetString63()
        {
            return Cache[63] ?? Decode(63, 1365, 9);
        }
        public static string GetString65()
        {
            return Cache[65] ?? Decode(65, 1377, 15);
        }
        public static string GetString67()
        {
            return Cache[67] ?? Decode(67, 1403, 2);
        }
        public static string GetString69()
        {
            // This range, 1407 to 1408, is the last one in the layout; no slot reads past byte
            // 1408.
            return Cache[69] ?? Decode(69, 1407, 2);
        }
        public static string GetString3()
        {
            return Cache[3] ?? Decode(3, 56, 26);
        }
        public static string GetString5()
        {
            return Cache[5] ?? Decode(5, 97, 41);
        }
        public static string GetString7()
        {
            return Cache[7] ?? Decode(7, 163, 23);
        }
        public static string GetString9()
        {
            return Cache[9] ?? Decode(9, 213, 25);
        }
        public static string GetString11()
        {
            return Cache[11] ?? Decode(11, 264, 21);
        }
        public static string GetString13()
        {
            return Cache[13] ?? Decode(13, 300, 11);
        }
        public static string GetString15()
        {
            return Cache[15] ?? Decode(15, 337, 14);
        }
        public static string GetString17()
        {
            return Cache[17] ?? Decode(17, 380, 51);
        }
        public static string GetString19()
        {
            // Two bytes, 445 to 446, between slot 18, which ends at 444, and slot 20, which starts
            // at 447.
            return Cache[19] ?? Decode(19, 445, 2);
        }
        public static string GetString21()
        {
            return Cache[21] ?? Decode(21, 470, 26);
        }
        public static string GetString23()
        {
            // The only one-byte range, at position 520, between slot 22, which ends at 519, and
            // slot 24, which starts at 521.
            return Cache[23] ?? Decode(23, 520, 1);
        }
        public static string GetString25()
        {
            return Cache[25] ?? Decode(25, 525, 4);
        }
        public static string GetString27()
        {
            return Cache[27] ?? Decode(27, 533, 40);
        }
        public static string GetString29()
        {
            return Cache[29] ?? Decode(29, 624, 25);
        }
        public static string GetString31()
        {
            return Cache[31] ?? Decode(31, 663, 41);
        }
        public static string GetString33()
        {
            return Cache[33] ?? Decode(33, 756, 26);
        }
        public static string GetString35()
        {
            return Cache[35] ?? Decode(35, 797, 32);
        }
        public static string GetString37()
        {
            return Cache[37] ?? Decode(37, 872, 22);
        }
        public static string GetString39()
        {
            return Cache[39] ?? Decode(39, 900, 30);
        }
        public static string GetString41()
        {
            return Cache[41] ?? Decode(41, 971, 20);
        }
        public static string GetString43()
        {
            return Cache[43] ?? Decode(43, 995, 38);
        }
        public static string GetString45()
        {
            return Cache[45] ?? Decode(45, 1060, 17);
        }
        public static string GetString47()
        {
            return Cache[47] ?? Decode(47, 1092, 14);
        }
        public static string GetString49()
        {
            return Cache[49] ?? Decode(49, 1113, 7);
        }
        /// <summary>
        /// Slot 51 covers 1153 to 1167, between slot 50, which ends at 1152, and slot 52, which
        /// starts at 1168. It is the last getter declared.
        /// </summary>
        public static string GetString51()
        {
            return Cache[51] ?? Decode(51, 1153, 15);
        }
    }
}

namespace CodeProcessorHost
{
    /// <summary>
    /// Progress descriptor names used by product code processors.
    /// </summary>
    public static class ProgressLabels
    {
        /// <summary>
        /// Human-readable labels with spaces and title case. As const fields, their text is copied
        /// into calling assemblies at compile time, so a changed value reaches other assemblies
        /// only after they are rebuilt.
        /// </summary>
        public const string OverallProgress = "Overall progress";
        public const string LoadingSourceCode = "Loading Source Code";
        public const string AnalyzingSourceCode = "Analyzing Source Code";
        public const string WritingResults = "Writing Results";
    }
    /// <summary>
    /// Names of parameters for DMA validation.
    /// </summary>
    public static class CliFlags
    {
        /// <summary>
        /// Each value includes the leading double dash and kebab-case words, so it matches a raw
        /// argument token rather than a bare option name.
        /// </summary>
        public const string SyncStrategy = "--sync-strategy";
        public const string ChecksumExpression = "--checksum-expression";
        public const string WatermarkColumn = "--watermark-column";
        public const string TrackModifications = "--track-modifications";
        public const string TrackDeletions = "--track-deletions";
        public const string PrimaryKeyColumns = "--primary-key-columns";
    }
    /// <summary>
    /// Status constants reported for a job.
    /// </summary>
    public static class JobStatus
    {
        /// <summary>
        /// Upper case with underscores. All six values differ, so a status can be told apart by
        /// plain string equality.
        /// </summary>
        public const string Pending = "PENDING";
        public const string InProgress = "IN_PROGRESS";
        public const string Finished = "FINISHED";
        public const string Failed = "FAILED";
        public const string Cancelled = "CANCELLED";
        public const string Disconnected = "DISCONNECTED";
    }
    /// <summary>
    /// The values 0 to 3 are set explicitly, so reordering the members does not change any member's
    /// number.
    /// </summary>
    public enum NodeKind
    {
        /// <summary>
        /// As the zero value, First is also what default(NodeKind) and an unassigned field of this
        /// type hold.
        /// </summary>
        First = 0,
        Second = 1,
        Third = 2,
        Fourth = 3
    }
}
