// Added: the scanner's character-class bit tables, which Scanner reads (Bits.startLetter, partLetter,
// anonym1, anonym3, anonym6, anonym26) but the first commit does not hold; written on the pattern of its
// twin in 070 (Bits.cs). Coco/R writes one such table per character set that reaches far past ASCII: one
// bit per character, 16 characters per entry, the first entry at the offset the scanner subtracts. The
// sets follow from the scanner's states (ch is lowercased): identifier start and part characters; after a
// hexadecimal digit in a '}'-closed literal (anonym1), in a '#'-delimited literal (anonym3) and in a
// double-quoted name (anonym6), the characters of that literal's body that are not hexadecimal digits
// (those, the closing mark and the backslash have their own transitions); identifier starts that are not
// hexadecimal digits (anonym26).
namespace Miberia.Vt.Script.Parser
{
  internal static class Bits
  {
    internal static readonly int[] startLetter = Build(192, IsStartLetter);
    internal static readonly int[] partLetter = Build(176, IsPartLetter);
    internal static readonly int[] anonym1 = Build(32, c => c >= '#' && c != '\\' && c != '{' && c != '}' && !IsHexDigit(c));
    internal static readonly int[] anonym3 = Build(32, c => c >= '$' && c != '\\' && c != '{' && c != '}' && !IsHexDigit(c));
    internal static readonly int[] anonym6 = Build(32, c => c >= '#' && c != '\\' && !IsHexDigit(c));
    internal static readonly int[] anonym26 = Build(192, c => IsStartLetter(c) && !IsHexDigit(c));

    private static bool IsHexDigit(char c) => c >= '0' && c <= '9' || c >= 'a' && c <= 'f';

    private static bool IsStartLetter(char c)
      => char.IsLetter(c) || char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.LetterNumber;

    private static bool IsPartLetter(char c)
    {
      switch (char.GetUnicodeCategory(c))
      {
        case System.Globalization.UnicodeCategory.DecimalDigitNumber:
        case System.Globalization.UnicodeCategory.ConnectorPunctuation:
        case System.Globalization.UnicodeCategory.NonSpacingMark:
        case System.Globalization.UnicodeCategory.SpacingCombiningMark:
        case System.Globalization.UnicodeCategory.Format:
          return true;
        default:
          return IsStartLetter(c);
      }
    }

    private static int[] Build(int first, System.Func<char, bool> member)
    {
      var bits = new int[(65536 - first + 15) >> 4];
      for (int v = first; v < 65536; v++)
        if (member((char)v))
          bits[(v - first) >> 4] |= 1 << (v & 15);
      return bits;
    }
  }
}
