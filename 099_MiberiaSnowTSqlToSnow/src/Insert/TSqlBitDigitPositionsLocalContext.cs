namespace Miberia.Snow.TSqlToSnow.Insert;

/// <summary>The projection positions where a bit value lands in a character column (TSqlInsertSelectBitToCharacterReplacer).</summary>
public struct TSqlBitDigitPositionsLocalContext
{
    public HashSet<int> Positions;
}
