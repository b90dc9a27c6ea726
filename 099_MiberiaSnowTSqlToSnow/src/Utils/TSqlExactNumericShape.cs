/*
 * Holds the precision, scale, sign and integrality of an exact numeric type. Precision is capped
 * at 38, and the class derives the count of integer digits and the widest printed text.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

public sealed class TSqlExactNumericShape
{
    public const int MaxPrecision = 38;

    public TSqlExactNumericShape(int precision, int scale, bool signed, bool integral)
    {
        Precision = Math.Min(precision, MaxPrecision);
        Scale = scale;
        Signed = signed;
        Integral = integral;
    }

    public int Precision { get; }

    public int Scale { get; }

    public bool Signed { get; }

    public bool Integral { get; }

    public int LeadingDigits => Precision - Scale;

    public long MaxRenderedWidth
    {
        get
        {
            // Worked example: precision 10, scale 2, signed gives 10 digits, plus one for the sign
            // and one for the decimal point, so 12.
            long width = Precision;
            if (Signed) width++;
            if (Scale > 0) width++;
            return width;
        }
    }
}
