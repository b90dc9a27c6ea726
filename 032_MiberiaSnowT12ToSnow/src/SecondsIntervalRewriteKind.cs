/*
 * Thirteen rewrite kinds numbered 0 to 12. None is zero, so default(SecondsIntervalRewriteKind)
 * means None.
 */
namespace Miberia.Snow.T12ToSnow;

public enum SecondsIntervalRewriteKind
{
    None = 0,
    Declaration = 1,
    DefaultLiteral = 2,
    Difference = 3,
    Arithmetic = 4,
    Assignment = 5,
    Text = 6,
    ExtractMinute = 7,
    ExtractSecond = 8,
    TimestampPlus = 9,
    TimestampMinus = 10,
    BinaryDatetime = 11,
    IntervalDivider = 12,
}
