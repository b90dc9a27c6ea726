/*
 * Maps a resolved element type to a DATEADD unit and step, and builds DATEADD(unit, step, value)
 * from them. DATE gives one DAY. Timestamp types index SubSecondGranules by their fractional
 * precision, which defaults to 6, so the step is one unit of the finest fraction that precision
 * keeps.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Derives the native normalization granule from the T12 column type, and builds the
/// matching DATEADD delta.
/// </summary>
public static class TdPeriodGranuleHelper
{
    private const string DayDatePart = "DAY";
    private const string SecondDatePart = "SECOND";
    private const string MillisecondDatePart = "MILLISECOND";
    private const string MicrosecondDatePart = "MICROSECOND";
    private const int DefaultFractionalPrecision = 6;

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static readonly (string DatePart, int Value)[] SubSecondGranules = {
        (SecondDatePart, 1),
        (MillisecondDatePart, 100),
        (MillisecondDatePart, 10),
        (MillisecondDatePart, 1),
        (MicrosecondDatePart, 100),
        (MicrosecondDatePart, 10),
        (MicrosecondDatePart, 1),
    };

    public static (string DatePart, int Value) DefaultDayGranule => (DayDatePart, 1);

    public static bool TryGetGranule(SqlSymbolType elementType, out string datePart, out int value)
    {
        // The outputs are set before any return, so every false result leaves null and 0.
        datePart = null;
        value = 0;
        if (elementType is null)
        {
            return false;
        }

        if (elementType == SqlType.Date)
        {
            datePart = DayDatePart;
            value = 1;
            return true;
        }

        if (IsSubSecondType(elementType.Value))
        {
            SqlSymbolTypeSize size = elementType.Size;
            // Example: TIMESTAMP(2) has precision 2 and selects (MILLISECOND, 10); a type whose
            // size carries no precision uses 6 and gets (MICROSECOND, 1).
            int precision = size is not null && size.HasPrecision ? (int)size.Precision : DefaultFractionalPrecision;
            // Precisions outside 0 to 6 match no table entry and fall through to false, as does
            // every type that is neither DATE nor one of the three timestamp kinds.
            if (precision >= 0 && precision < SubSecondGranules.Length)
            {
                (string DatePart, int Value) granule = SubSecondGranules[precision];
                datePart = granule.DatePart;
                value = granule.Value;
                return true;
            }
        }

        return false;
    }

    public static SqlFunctionExpr BuildGranuleDateAdd(string datePart, int value, SqlExpr valueExpr)
    {
        SqlArgumentList args = Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.SingleNameExpr(datePart)),
            Sql.Argument(Sql.LiteralExpr(value)),
            Sql.Argument(valueExpr)
        });
        // The arguments go in the order unit, step, value, so the result adds one granule to
        // valueExpr.
        return Sql.FunctionExpr(Sql.SingleNameExpr("DATEADD"), args);
    }

    private static bool IsSubSecondType(SqlType type)
    {
        switch (type)
        {
            // The type analyzer gives TIMESTAMP(n) as Timestamp with its precision in the size,
            // and WITH / WITHOUT TIME ZONE as Timestamptz / Timestampntz.
            case SqlType.Timestamp:
            case SqlType.Timestamptz:
            case SqlType.Timestampntz:
                return true;
            default:
                return false;
        }
    }
}
