// Added: the scanner's character-class bit table, which Scanner.IsEscapedIdentChar reads (Bits.anonym0)
// but the first commit does not hold. Coco/R writes one such table per character set that reaches past
// Latin-1: one bit per character, 16 characters per entry, the first entry at U+00A0. This set is the
// identifier characters beyond ASCII: letters and digits.
namespace Miberia.SnowFlake.Parser
{
  internal static class Bits
  {
    internal static readonly int[] anonym0 = Build(160, c => char.IsLetterOrDigit(c));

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
