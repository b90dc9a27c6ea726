/*
 * Holds a table of UTF-8 text entries packed end to end in one byte array and hands out each entry
 * through its own accessor. The static constructor allocates the cache and restores the byte array
 * in place by XOR-ing every byte with its position and with 170, so the bytes are readable before
 * any accessor runs. Each accessor returns its cached string if present; otherwise Decode cuts
 * that entry's slice from the restored bytes, stores it in the cache slot and returns it. The
 * accessor index, byte offset and byte length of each entry are fixed and must stay consistent
 * with the byte array.
 */
using System.Text;

namespace Strings;

/// <summary>
/// The class is not static, but all of its members are static; AssessmentReport reads entries 80 to
/// 90 for CSV keys, warning message fragments and the file search pattern.
/// </summary>
internal class ValidationStrings
{
    /// <summary>
    /// After the static constructor has run, holds the restored UTF-8 bytes of every entry; within
    /// this class only that constructor writes into it, and entries are read from it by offset and
    /// length.
    /// </summary>
    internal static byte[] EncodedBytes;
    /// <summary>
    /// One slot per accessor, indices 0 to 90; a null slot means that entry has not been decoded
    /// yet.
    /// </summary>
    internal static string[] DecodedCache;

    /// <summary>
    /// Decodes length bytes starting at offset as UTF-8, stores the string in slot index and
    /// returns it; index, offset and length come from the fixed arguments in the accessors below.
    /// </summary>
    private static string Decode(int index, int offset, int length)
    {
        // Encoding.UTF8.GetString reads exactly length bytes from offset; an offset plus length
        // past the end of the array throws ArgumentOutOfRangeException.
        var value = Encoding.UTF8.GetString(EncodedBytes, offset, length);
        // Storing the string lets later calls to the same accessor return it without decoding
        // again; two threads making the first call together may each decode, storing equal
        // strings.
        DecodedCache[index] = value;
        // The first call and every later call return the same string instance, the one held in the
        // cache slot.
        return value;
    }

    /// <summary>
    /// Each accessor returns its cache slot and decodes only on a null slot. Offsets chain: each
    /// entry starts where the previous one ends, so entry 01 begins at 0 + 6 = 6 and entry 02 at 6
    /// + 7 = 13, and changing one length shifts every later offset.
    /// </summary>
    public static string GetStringEntry00() => DecodedCache[0] ?? Decode(0, 0, 6);
    public static string GetStringEntry01() => DecodedCache[1] ?? Decode(1, 6, 7);
    public static string GetStringEntry02() => DecodedCache[2] ?? Decode(2, 13, 4);
    public static string GetStringEntry03() => DecodedCache[3] ?? Decode(3, 17, 8);
    public static string GetStringEntry04() => DecodedCache[4] ?? Decode(4, 25, 4);
    public static string GetStringEntry05() => DecodedCache[5] ?? Decode(5, 29, 5);
    public static string GetStringEntry06() => DecodedCache[6] ?? Decode(6, 34, 5);
    public static string GetStringEntry07() => DecodedCache[7] ?? Decode(7, 39, 10);
    public static string GetStringEntry08() => DecodedCache[8] ?? Decode(8, 49, 25);
    /// <summary>
    /// Length 0 produces a zero-length string that still fills the cache slot, because the test is
    /// for null, not for emptiness; entry 10 therefore starts at the same offset, 74.
    /// </summary>
    public static string GetStringEntry09() => DecodedCache[9] ?? Decode(9, 74, 0);
    public static string GetStringEntry10() => DecodedCache[10] ?? Decode(10, 74, 8);
    public static string GetStringEntry11() => DecodedCache[11] ?? Decode(11, 82, 35);
    public static string GetStringEntry12() => DecodedCache[12] ?? Decode(12, 117, 12);
    public static string GetStringEntry13() => DecodedCache[13] ?? Decode(13, 129, 15);
    public static string GetStringEntry14() => DecodedCache[14] ?? Decode(14, 144, 13);
    public static string GetStringEntry15() => DecodedCache[15] ?? Decode(15, 157, 13);
    public static string GetStringEntry16() => DecodedCache[16] ?? Decode(16, 170, 16);
    /// <summary>
    /// Entries 17 to 19 are the three longest, at 144, 121 and 174 bytes, laid out back to back
    /// from offset 186 through 624.
    /// </summary>
    public static string GetStringEntry17() => DecodedCache[17] ?? Decode(17, 186, 144);
    public static string GetStringEntry18() => DecodedCache[18] ?? Decode(18, 330, 121);
    public static string GetStringEntry19() => DecodedCache[19] ?? Decode(19, 451, 174);
    public static string GetStringEntry20() => DecodedCache[20] ?? Decode(20, 625, 48);
    public static string GetStringEntry21() => DecodedCache[21] ?? Decode(21, 673, 5);
    public static string GetStringEntry22() => DecodedCache[22] ?? Decode(22, 678, 49);
    public static string GetStringEntry23() => DecodedCache[23] ?? Decode(23, 727, 15);
    public static string GetStringEntry24() => DecodedCache[24] ?? Decode(24, 742, 19);
    public static string GetStringEntry25() => DecodedCache[25] ?? Decode(25, 761, 8);
    public static string GetStringEntry26() => DecodedCache[26] ?? Decode(26, 769, 18);
    public static string GetStringEntry27() => DecodedCache[27] ?? Decode(27, 787, 25);
    public static string GetStringEntry28() => DecodedCache[28] ?? Decode(28, 812, 16);
    public static string GetStringEntry29() => DecodedCache[29] ?? Decode(29, 828, 11);
    public static string GetStringEntry30() => DecodedCache[30] ?? Decode(30, 839, 4);
    public static string GetStringEntry31() => DecodedCache[31] ?? Decode(31, 843, 10);
    public static string GetStringEntry32() => DecodedCache[32] ?? Decode(32, 853, 9);
    public static string GetStringEntry33() => DecodedCache[33] ?? Decode(33, 862, 15);
    public static string GetStringEntry34() => DecodedCache[34] ?? Decode(34, 877, 8);
    public static string GetStringEntry35() => DecodedCache[35] ?? Decode(35, 885, 19);
    public static string GetStringEntry36() => DecodedCache[36] ?? Decode(36, 904, 43);
    public static string GetStringEntry37() => DecodedCache[37] ?? Decode(37, 947, 24);
    public static string GetStringEntry38() => DecodedCache[38] ?? Decode(38, 971, 43);
    public static string GetStringEntry39() => DecodedCache[39] ?? Decode(39, 1014, 12);
    public static string GetStringEntry40() => DecodedCache[40] ?? Decode(40, 1026, 62);
    public static string GetStringEntry41() => DecodedCache[41] ?? Decode(41, 1088, 84);
    public static string GetStringEntry42() => DecodedCache[42] ?? Decode(42, 1172, 23);
    public static string GetStringEntry43() => DecodedCache[43] ?? Decode(43, 1195, 28);
    public static string GetStringEntry44() => DecodedCache[44] ?? Decode(44, 1223, 106);
    public static string GetStringEntry45() => DecodedCache[45] ?? Decode(45, 1329, 12);
    public static string GetStringEntry46() => DecodedCache[46] ?? Decode(46, 1341, 45);
    public static string GetStringEntry47() => DecodedCache[47] ?? Decode(47, 1386, 25);
    public static string GetStringEntry48() => DecodedCache[48] ?? Decode(48, 1411, 58);
    public static string GetStringEntry49() => DecodedCache[49] ?? Decode(49, 1469, 8);
    public static string GetStringEntry50() => DecodedCache[50] ?? Decode(50, 1477, 18);
    /// <summary>
    /// Entries 51 to 67 are short, 3 to 8 bytes each, and sit back to back from offset 1495 through
    /// 1569.
    /// </summary>
    public static string GetStringEntry51() => DecodedCache[51] ?? Decode(51, 1495, 3);
    public static string GetStringEntry52() => DecodedCache[52] ?? Decode(52, 1498, 4);
    public static string GetStringEntry53() => DecodedCache[53] ?? Decode(53, 1502, 8);
    public static string GetStringEntry54() => DecodedCache[54] ?? Decode(54, 1510, 4);
    public static string GetStringEntry55() => DecodedCache[55] ?? Decode(55, 1514, 4);
    public static string GetStringEntry56() => DecodedCache[56] ?? Decode(56, 1518, 5);
    public static string GetStringEntry57() => DecodedCache[57] ?? Decode(57, 1523, 4);
    public static string GetStringEntry58() => DecodedCache[58] ?? Decode(58, 1527, 3);
    public static string GetStringEntry59() => DecodedCache[59] ?? Decode(59, 1530, 6);
    public static string GetStringEntry60() => DecodedCache[60] ?? Decode(60, 1536, 3);
    public static string GetStringEntry61() => DecodedCache[61] ?? Decode(61, 1539, 6);
    public static string GetStringEntry62() => DecodedCache[62] ?? Decode(62, 1545, 4);
    public static string GetStringEntry63() => DecodedCache[63] ?? Decode(63, 1549, 3);
    public static string GetStringEntry64() => DecodedCache[64] ?? Decode(64, 1552, 6);
    public static string GetStringEntry65() => DecodedCache[65] ?? Decode(65, 1558, 4);
    public static string GetStringEntry66() => DecodedCache[66] ?? Decode(66, 1562, 4);
    public static string GetStringEntry67() => DecodedCache[67] ?? Decode(67, 1566, 4);
    public static string GetStringEntry68() => DecodedCache[68] ?? Decode(68, 1570, 21);
    public static string GetStringEntry69() => DecodedCache[69] ?? Decode(69, 1591, 19);
    public static string GetStringEntry70() => DecodedCache[70] ?? Decode(70, 1610, 10);
    public static string GetStringEntry71() => DecodedCache[71] ?? Decode(71, 1620, 15);
    public static string GetStringEntry72() => DecodedCache[72] ?? Decode(72, 1635, 16);
    public static string GetStringEntry73() => DecodedCache[73] ?? Decode(73, 1651, 26);
    public static string GetStringEntry74() => DecodedCache[74] ?? Decode(74, 1677, 17);
    public static string GetStringEntry75() => DecodedCache[75] ?? Decode(75, 1694, 3);
    public static string GetStringEntry76() => DecodedCache[76] ?? Decode(76, 1697, 6);
    public static string GetStringEntry77() => DecodedCache[77] ?? Decode(77, 1703, 14);
    public static string GetStringEntry78() => DecodedCache[78] ?? Decode(78, 1717, 15);
    public static string GetStringEntry79() => DecodedCache[79] ?? Decode(79, 1732, 4);
    /// <summary>
    /// Entries 80 and 81 are the two counter keys that BuildWarnings compares; the entry 80 count
    /// is the base for the 2 percent threshold and must be positive for that check.
    /// </summary>
    public static string GetStringEntry80() => DecodedCache[80] ?? Decode(80, 1736, 10);
    public static string GetStringEntry81() => DecodedCache[81] ?? Decode(81, 1746, 28);
    /// <summary>
    /// Entries 82 to 84 are the text pieces placed, in that order, after the entry 81 count, after
    /// the entry 80 count and after the literal 2 in the threshold warning.
    /// </summary>
    public static string GetStringEntry82() => DecodedCache[82] ?? Decode(82, 1774, 4);
    public static string GetStringEntry83() => DecodedCache[83] ?? Decode(83, 1778, 37);
    public static string GetStringEntry84() => DecodedCache[84] ?? Decode(84, 1815, 16);
    /// <summary>
    /// Entry 85 is the key of the counter whose positive value alone adds a warning; entry 86 is
    /// the text appended after that count.
    /// </summary>
    public static string GetStringEntry85() => DecodedCache[85] ?? Decode(85, 1831, 27);
    public static string GetStringEntry86() => DecodedCache[86] ?? Decode(86, 1858, 52);
    /// <summary>
    /// Entry 87 is the key whose zero or missing value, together with a positive entry 80 count,
    /// adds the warning that is built from entry 88, that count and entry 89.
    /// </summary>
    public static string GetStringEntry87() => DecodedCache[87] ?? Decode(87, 1910, 14);
    public static string GetStringEntry88() => DecodedCache[88] ?? Decode(88, 1924, 32);
    public static string GetStringEntry89() => DecodedCache[89] ?? Decode(89, 1956, 7);
    /// <summary>
    /// Entry 90 is the search pattern passed to DirectoryInfo.EnumerateFiles in ReadLatestCsv; its
    /// slice ends at 1963 + 16 = 1979.
    /// </summary>
    public static string GetStringEntry90() => DecodedCache[90] ?? Decode(90, 1963, 16);

    /// <summary>
    /// Runs once, before the first access to any static member, so both fields are ready by the
    /// time an accessor or Decode is reached.
    /// </summary>
    static ValidationStrings()
    {
        // 91 slots, one per accessor from 00 to 90; a smaller array would make the higher
        // accessors throw IndexOutOfRangeException.
        DecodedCache = new string[91];
        // The literal holds masked bytes that become UTF-8 only after the loop below, so reading
        // this array directly does not give the entry text.
        EncodedBytes = new byte[] { 229, 222, 220, 217, 219, 219, 254, 200, 210, 204, 210, 213, 213, 235, 203, 194, 201, 239, 221, 203, 223, 219, 221, 201, 211, 251, 217, 199, 211, 243, 198, 192, 227, 239, 219, 249, 239, 253, 231, 201, 227, 247, 225, 227, 244, 238, 231, 238, 233, 211, 225, 251, 236, 246, 248, 201, 243, 241, 252, 244, 213, 248, 250, 227, 143, 153, 155, 128, 129, 129, 161, 130, 134, 134, 179, 149, 135, 137, 128, 132, 136, 159, 177, 151, 136, 158, 144, 148, 150, 211, 184, 136, 148, 133, 157, 145, 158, 170, 170, 165, 171, 140, 163, 163, 180, 166, 178, 178, 175, 168, 170, 136, 181, 191, 189, 227, 254, 151, 165, 191, 160, 186, 180, 133, 183, 181, 184, 176, 89, 99, 81, 75, 92, 70, 72, 121, 67, 65, 76, 68, 106, 78, 87, 81, 114, 66, 90, 75, 87, 91, 117, 83, 81, 95, 69, 85, 83, 127, 77, 87, 120, 98, 108, 76, 118, 108, 96, 120, 102, 102, 72, 120, 100, 117, 109, 97, 89, 116, 118, 127, 119, 120, 90, 116, 126, 118, 81, 101, 54, 123, 113, 116, 25, 31, 72, 6, 0, 10, 76, 2, 4, 67, 40, 24, 4, 21, 13, 1, 46, 26, 26, 21, 27, 12, 80, 93, 58, 10, 18, 3, 31, 19, 32, 20, 40, 39, 45, 5, 39, 60, 56, 97, 98, 11, 57, 35, 52, 46, 32, 12, 52, 56, 52, 44, 58, 58, 112, 125, 61, 33, 112, 25, 47, 53, 38, 60, 206, 232, 199, 199, 200, 198, 203, 235, 203, 207, 197, 129, 207, 212, 132, 215, 223, 202, 205, 208, 204, 218, 216, 157, 197, 219, 213, 223, 150, 255, 205, 215, 248, 226, 236, 221, 239, 237, 224, 232, 193, 236, 238, 247, 227, 245, 247, 236, 245, 245, 213, 246, 250, 250, 188, 244, 225, 179, 227, 244, 226, 183, 224, 250, 202, 184, 141, 133, 139, 140, 152, 132, 148, 134, 168, 152, 132, 149, 141, 129, 174, 154, 154, 149, 155, 140, 208, 221, 186, 138, 146, 131, 159, 147, 160, 148, 168, 167, 173, 133, 167, 188, 184, 225, 226, 139, 185, 163, 180, 174, 160, 140, 180, 184, 180, 172, 186, 186, 240, 253, 179, 189, 180, 241, 158, 174, 182, 167, 67, 79, 109, 81, 77, 67, 89, 73, 71, 3, 67, 64, 72, 7, 75, 75, 86, 66, 24, 91, 91, 31, 73, 78, 87, 87, 16, 70, 95, 67, 92, 21, 66, 114, 106, 123, 103, 107, 88, 108, 96, 111, 101, 66, 105, 105, 114, 96, 104, 104, 113, 118, 112, 82, 115, 121, 119, 46, 67, 116, 122, 114, 119, 97, 3, 29, 13, 33, 23, 13, 30, 4, 6, 32, 15, 15, 0, 14, 3, 35, 19, 23, 29, 89, 29, 30, 18, 93, 29, 29, 28, 8, 86, 21, 17, 85, 63, 56, 45, 45, 110, 56, 37, 57, 42, 99, 8, 56, 36, 53, 45, 33, 14, 58, 58, 53, 59, 28, 51, 51, 36, 54, 34, 34, 63, 56, 58, 24, 197, 207, 205, 148, 253, 202, 192, 200, 193, 215, 201, 215, 195, 139, 132, 202, 200, 155, 207, 209, 219, 209, 156, 144, 159, 251, 201, 211, 196, 222, 208, 225, 235, 233, 228, 236, 205, 224, 226, 251, 231, 241, 243, 232, 233, 233, 201, 234, 254, 254, 184, 240, 237, 191, 240, 248, 244, 231, 176, 240, 226, 183, 253, 225, 153, 203, 140, 140, 136, 142, 153, 129, 150, 195, 200, 149, 137, 199, 150, 128, 155, 159, 216, 141, 150, 154, 220, 144, 157, 151, 149, 209, 144, 133, 155, 152, 234, 191, 160, 172, 238, 172, 163, 163, 164, 170, 167, 225, 160, 174, 168, 160, 243, 146, 182, 175, 191, 179, 181, 185, 242, 165, 177, 189, 163, 178, 244, 179, 69, 89, 8, 93, 70, 74, 12, 76, 80, 68, 85, 76, 67, 73, 80, 5, 114, 66, 90, 75, 87, 91, 104, 92, 80, 95, 85, 125, 95, 68, 64, 15, 42, 37, 98, 122, 97, 97, 69, 99, 116, 98, 108, 104, 98, 39, 114, 100, 118, 110, 125, 57, 120, 112, 110, 61, 102, 123, 117, 49, 119, 101, 115, 96, 7, 14, 6, 29, 78, 39, 21, 15, 16, 10, 4, 34, 9, 9, 2, 12, 29, 61, 17, 21, 27, 69, 92, 45, 0, 22, 6, 24, 19, 0, 50, 16, 43, 63, 61, 59, 43, 60, 5, 35, 52, 34, 44, 40, 34, 23, 54, 32, 44, 50, 61, 46, 24, 51, 61, 58, 33, 22, 62, 50, 57, 51, 61, 59, 205, 226, 198, 223, 207, 195, 197, 201, 130, 230, 206, 194, 201, 195, 205, 203, 221, 129, 152, 240, 208, 201, 221, 209, 219, 215, 144, 248, 216, 199, 193, 193, 170, 219, 233, 251, 239, 226, 233, 249, 231, 241, 186, 161, 207, 244, 205, 235, 234, 238, 236, 221, 247, 237, 249, 254, 230, 252, 226, 232, 215, 229, 230, 244, 132, 140, 141, 166, 128, 131, 149, 185, 144, 150, 133, 190, 182, 149, 139, 134, 159, 136, 139, 156, 154, 209, 145, 146, 144, 154, 156, 152, 140, 146, 181, 134, 185, 174, 187, 186, 163, 170, 162, 185, 143, 172, 164, 164, 170, 132, 171, 168, 183, 180, 182, 156, 152, 158, 175, 174, 183, 160, 163, 188, 179, 185, 160, 145, 67, 89, 77, 74, 90, 64, 94, 84, 103, 81, 82, 78, 84, 29, 4, 108, 84, 77, 89, 85, 87, 91, 28, 82, 71, 71, 64, 68, 66, 23, 80, 92, 120, 110, 107, 125, 97, 125, 117, 35, 34, 87, 104, 100, 38, 119, 101, 113, 114, 59, 63, 62, 62, 124, 115, 104, 126, 119, 48, 127, 121, 99, 52, 119, 15, 75, 11, 27, 11, 14, 24, 8, 6, 89, 64, 63, 78, 88, 94, 62, 59, 86, 34, 24, 83, 5, 35, 32, 41, 50, 93, 43, 23, 90, 14, 69, 103, 114, 23, 20, 100, 51, 110, 101, 125, 121, 27, 31, 100, 26, 56, 103, 120, 114, 115, 123, 119, 123, 31, 40, 33, 39, 63, 60, 5, 52, 60, 48, 199, 202, 235, 220, 221, 219, 195, 192, 241, 192, 200, 196, 203, 198, 132, 196, 200, 220, 205, 212, 219, 209, 200, 157, 209, 210, 222, 150, 194, 151, 214, 208, 170, 254, 251, 236, 234, 175, 251, 228, 246, 235, 160, 211, 227, 233, 229, 232, 243, 245, 255, 223, 247, 243, 249, 189, 243, 225, 247, 228, 251, 242, 250, 225, 175, 153, 154, 134, 156, 213, 204, 169, 131, 151, 129, 193, 145, 134, 150, 128, 146, 148, 141, 138, 155, 223, 212, 208, 150, 218, 208, 144, 152, 147, 212, 182, 191, 184, 188, 166, 163, 239, 191, 174, 170, 166, 173, 160, 230, 239, 233, 182, 243, 251, 168, 184, 172, 190, 177, 184, 166, 182, 162, 162, 246, 180, 181, 187, 68, 68, 92, 9, 76, 74, 12, 88, 81, 70, 68, 1, 82, 72, 67, 64, 78, 83, 93, 75, 119, 81, 74, 92, 94, 90, 84, 17, 117, 66, 71, 65, 101, 102, 40, 90, 109, 103, 105, 96, 99, 57, 32, 84, 117, 98, 65, 125, 115, 104, 108, 112, 112, 120, 82, 124, 127, 118, 65, 100, 119, 123, 125, 115, 3, 8, 9, 29, 7, 0, 2, 56, 17, 6, 37, 25, 15, 20, 16, 12, 20, 28, 54, 24, 19, 26, 45, 8, 19, 31, 25, 23, 31, 20, 21, 1, 35, 36, 38, 105, 47, 61, 43, 56, 47, 38, 46, 53, 102, 36, 37, 43, 122, 52, 54, 53, 39, 127, 62, 56, 114, 38, 35, 52, 50, 119, 35, 60, 222, 195, 136, 200, 142, 204, 217, 222, 214, 204, 205, 129, 213, 196, 204, 192, 215, 218, 152, 214, 204, 159, 221, 157, 209, 198, 195, 197, 217, 218, 148, 209, 235, 255, 233, 235, 239, 252, 233, 173, 227, 241, 231, 244, 235, 226, 234, 241, 180, 201, 253, 247, 255, 242, 245, 243, 245, 213, 249, 253, 243, 222, 250, 227, 139, 135, 129, 141, 206, 153, 141, 129, 151, 134, 192, 135, 137, 149, 196, 145, 146, 158, 216, 152, 140, 152, 137, 144, 151, 157, 132, 209, 164, 146, 154, 148, 167, 162, 166, 174, 136, 166, 160, 168, 248, 227, 132, 160, 178, 166, 144, 188, 170, 190, 155, 172, 173, 171, 179, 176, 187, 169, 177, 165, 191, 184, 186, 147, 67, 71, 77, 96, 64, 89, 77, 65, 75, 71, 0, 87, 71, 75, 81, 64, 26, 93, 87, 75, 30, 75, 84, 88, 18, 82, 66, 86, 67, 90, 81, 91, 126, 43, 76, 104, 122, 110, 88, 116, 114, 102, 67, 116, 117, 115, 107, 104, 115, 97, 121, 109, 119, 112, 114, 91, 123, 127, 117, 43, 54, 83, 117, 97, 11, 9, 9, 26, 11, 38, 2, 27, 3, 15, 9, 5, 70, 35, 5, 17, 27, 25, 25, 10, 27, 69, 92, 49, 61, 48, 94, 2, 7, 27, 0, 16, 56, 42, 44, 40, 58, 46, 98, 41, 38, 47, 110, 37, 43, 43, 106, 39, 46, 62, 41, 119, 60, 43, 45, 115, 52, 63, 126, 55, 58, 56, 53, 49, 132, 198, 196, 135, 195, 195, 195, 204, 198, 141, 205, 205, 194, 137, 208, 213, 148, 207, 200, 204, 211, 207, 146, 201, 194, 199, 216, 216, 192, 210, 154, 221, 251, 231, 216, 251, 235, 255, 237, 255, 235, 237, 231, 161, 213, 232, 241, 247, 249, 254, 184, 218, 241, 251, 249, 209, 253, 242, 244, 248, 248, 240, 180, 198, 133, 158, 154, 138, 139, 207, 175, 130, 134, 134, 163, 142, 136, 145, 129, 151, 142, 146, 150, 158, 169, 141, 149, 137, 155, 157, 151, 209, 164, 146, 135, 128, 166, 191, 187, 159, 175, 163, 165, 169, 163, 183, 169, 175, 161, 231, 151, 166, 181, 171, 189, 138, 177, 170, 174, 190, 183, 243, 147, 190, 178, 178, 244, 133, 69, 88, 92, 89, 92, 64, 79, 72, 81, 80, 73, 79, 65, 116, 74, 74, 77, 120, 87, 93, 91, 111, 78, 82, 81, 86, 67, 66, 89, 69, 71, 68, 102, 120, 107, 123, 103, 127, 120, 78, 109, 109, 118, 100, 116, 116, 109, 106, 116, 87, 119, 126, 48, 102, 101, 100, 107, 94, 93, 117, 114, 57, 92, 93, 7, 6, 27, 26, 64, 3, 3, 10, 54, 12, 20, 0, 10, 33, 13, 9, 31, 8, 62, 16, 18, 26, 15, 42, 27, 7, 24, 33, 4, 18, 4, 7, 37, 40, 45, 58, 61, 38, 34, 42, 7, 49, 50, 46, 52, 52, 100, 42, 60, 123, 120, 63, 55, 51, 57, 46, 114, 53, 49, 56, 58, 50, 48, 117, 218, 217, 205, 132, 222, 221, 195, 206, 199, 208, 211, 200, 200, 192, 132, 141, 214, 210, 213, 208, 202, 133, 156, 152, 146, 220, 214, 145, 194, 223, 209, 149, 236, 226, 228, 236, 253, 166, 162, 203, 235, 239, 229, 242, 209, 238, 240, 237, 207, 245, 253, 225, 238, 250, 255, 233, 247, 247, 213, 255, 245, 248, 240, 252, 132, 140, 200, 143, 135, 131, 137, 158, 194, 148, 133, 147, 131, 199, 138, 138, 142, 219, 155, 150, 144, 137, 153, 143, 134, 150, 148, 209, 148, 146, 151, 148, 191, 184, 173, 233, 161, 169, 236, 185, 170, 166, 169, 179, 230, 162, 170, 166, 181, 191, 177, 183, 185, 241, 136, 178, 166, 178, 188, 146, 185, 179, 177, 128, 68, 66, 92, 90, 96, 64, 12, 78, 77, 71, 69, 1, 83, 73, 77, 81, 26, 76, 89, 74, 30, 92, 83, 83, 68, 86, 66, 69, 83, 83, 20, 83, 120, 100, 101, 41, 46, 105, 101, 97, 103, 112, 46, 64, 117, 116, 97, 118, 105, 118, 125, 119, 106, 49, 54, 51, 113, 96, 102 };

        // Each byte is XOR-ed with its own position and with 170, then cast back to byte, so only
        // the low 8 bits of the position count: a stored value v at position 3 becomes v ^ 3 ^
        // 170, and position 259 uses the same mask as position 3. Running the loop a second time
        // would bring back the masked form, so it must run exactly once, and the static
        // constructor runs only once.
        for (var position = 0; position < EncodedBytes.Length; position++)
            EncodedBytes[position] = (byte)(EncodedBytes[position] ^ position ^ 170);
    }
}
