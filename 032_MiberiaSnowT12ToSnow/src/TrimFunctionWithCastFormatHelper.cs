/*
 * Works out how many characters to left-pad when TRIM wraps a CAST with a FORMAT attribute. It
 * does so by counting the digit positions in a numeric picture that has no decimal point.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;
[Export(typeof(ITrimFunctionWithCastFormatHelper))]
public class TrimFunctionWithCastFormatHelper : ITrimFunctionWithCastFormatHelper
{
    /// <summary>
    /// Each n(k) group is k digits written with three extra characters, the digit and two
    /// parentheses, plus the characters of k itself.
    /// </summary>
    private const int UnnecessaryDigits = 3;

    public int CalculateLeftPadLength(SqlTrimFunction trimFunction)
    {
        var dataTypeAttribute = GetDataTypeAttribute(trimFunction);
        if (dataTypeAttribute == null)
        {
            return 0;
        }

        string format = dataTypeAttribute.QuotedString.Text.Trim('\'');
        // Pictures containing a decimal point, like one without a FORMAT cast, give 0.
        if (!format.Contains('.'))
        {
            return CountNumberFormat(format);
        }

        return 0;
    }

    private static TdFormatDataTypeAttribute? GetDataTypeAttribute(SqlTrimFunction trimFunction)
    {
        if (trimFunction.Operands.Source is SqlCastSpecification { Target: TdDataAttributeCastTarget { DataAttribute: TdFormatDataTypeAttribute dataTypeAttribute } })
        {
            return dataTypeAttribute;
        }

        return null;
    }

    private static int CountNumberFormat(string numberFormat)
    {
        if (string.IsNullOrEmpty(numberFormat) || !Regex.IsMatch(numberFormat, @"(9+\(\d+\))*9*"))
        {
            return 0;
        }

        // A picture made of one repeated character, such as 99999, is simply its length, 5.
        if (Enumerable.Distinct(numberFormat).Count() == 1)
        {
            return numberFormat.Length;
        }

        MatchCollection matchCollection = Regex.Matches(numberFormat, @"(\d\(\d+\))");
        int count = numberFormat.Length;
        foreach (Capture match in matchCollection)
        {
            string value = match.Value.Substring(2, match.Value.Length - 3);
            int.TryParse(value, out int digitAmount);
            // Example: 99(10) has length 6. The group 9(10) adds 10 minus 2 minus 3, giving 11
            // digit positions.
            count += digitAmount - value.Length - UnnecessaryDigits;
        }

        return count;
    }
}
