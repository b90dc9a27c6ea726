/*
 * Builds the SELECT expression for one error-table view column: the raw payload for the column's
 * name, converted toward its declared type. Character types get a VARCHAR cast and approximate
 * numerics go through AS_DOUBLE. Other types get a target from GetTargetType, and the payload is
 * cast to VARCHAR and then try-cast to that target. The helpers treat a precision or scale of -1
 * as unset and return null for sizes out of range. A null target leaves the payload unconverted.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public static class TdErrorTableViewPayload
{
    /// <summary>
    /// Upper bound for NUMBER precision, and the precision used when a decimal or number column
    /// gives none.
    /// </summary>
    private const long MaxNumberPrecision = 38L;
    /// <summary>
    /// Fractional-seconds digits used for TIME and TIMESTAMP columns whose precision is -1.
    /// </summary>
    private const long BareFractionalSecondsPrecision = 6L;
    private const long MaxFractionalSecondsPrecision = 9L;

    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    private static readonly HashSet<SqlType> IntegerTypes = new()
    {
        SqlType.Bigint,
        SqlType.Byteint,
        SqlType.Int,
        SqlType.Integer,
        SqlType.Bigint,
        SqlType.Smallint,
        SqlType.Tinyint
    };

    private static readonly HashSet<SqlType> DecimalTypes = new()
    {
        SqlType.Dec,
        SqlType.Decimal,
        SqlType.Numeric
    };

    private static readonly HashSet<SqlType> ApproximateNumericTypes = new()
    {
        SqlType.Double,
        SqlType.Float,
        SqlType.Real,
        SqlType.DoublePrecision,
        SqlType.Float,
        SqlType.Float8
    };

    private static readonly HashSet<SqlType> CharacterTypes = new()
    {
        SqlType.CharacterLargeObject,
        SqlType.CharacterVarying,
        SqlType.Clob,
        SqlType.NationalCharacterLargeObject,
        SqlType.Varchar,
        SqlType.Character,
        SqlType.Char,
        SqlType.Clob,
        SqlType.Long,
        SqlType.NChar,
        SqlType.NVarchar,
        SqlType.CharVarying
    };

    public static SqlExpr Build(TdErrorTableViewColumn column)
    {
        var payload = ErrorTableSelectUtils.BuildErrColumnPayload(column.Name);
        // Untyped columns keep the raw payload expression with no cast at all.
        if (!column.HasType)
        {
            return payload;
        }

        if (CharacterTypes.Contains(column.Type))
        {
            return Sql.ExplicitCast(payload, VarcharType());
        }

        if (ApproximateNumericTypes.Contains(column.Type))
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("AS_DOUBLE"),
                Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(payload) }));
        }

        var targetType = GetTargetType(column);
        if (targetType is null)
        {
            return payload;
        }

        return new SfTryCastFunction.Builder
        {
            Instring = Sql.ExplicitCast(payload, VarcharType()),
            Type = targetType
        }.Build();
    }

    private static SqlDataType? GetTargetType(TdErrorTableViewColumn column)
    {
        if (IntegerTypes.Contains(column.Type))
        {
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Integer));
        }

        if (DecimalTypes.Contains(column.Type))
        {
            return NumberType(column);
        }

        // NUMBER with neither precision nor scale (both -1) maps to DOUBLE; if either is given, it
        // follows the same NUMBER sizing as the decimal types.
        if (column.Type == SqlType.Number)
        {
            if (column.Precision == -1L && column.Scale == -1L)
            {
                return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Double));
            }

            return NumberType(column);
        }

        if (column.Type == SqlType.Date)
        {
            return Sql.DateTimeType(Sql.Date());
        }

        // Reached for date and time types and for any type not matched above. An out-of-range
        // precision gives null here, and types other than TIME, TIMESTAMP and TIMESTAMPTZ still
        // end in null below.
        var timeSize = FractionalSecondsSize(column);
        if (timeSize is null)
        {
            return null;
        }

        if (column.Type == SqlType.Time)
        {
            return Sql.DateTimeType(Sql.Time(timeSize));
        }

        if (column.Type == SqlType.Timestamp)
        {
            return Sql.DateTimeType(Sql.Timestamp(timeSize));
        }

        if (column.Type == SqlType.Timestamptz)
        {
            return Sql.DateTimeType(Sf.TimestampTZ(timeSize));
        }

        return null;
    }

    /// <summary>
    /// An unset precision defaults to 38 and an unset scale to 0. A precision outside 1..38 or a
    /// scale outside 0..precision returns null. For example, DECIMAL(10,2) gives NUMBER(10,2), and
    /// DECIMAL with neither given gives NUMBER(38,0). Precision 5 with scale 7 gives null, so Build
    /// keeps the raw payload.
    /// </summary>
    private static SqlDataType? NumberType(TdErrorTableViewColumn column)
    {
        var precision = MaxNumberPrecision;
        var scale = 0L;

        if (column.Precision != -1L)
        {
            precision = column.Precision;
            scale = 0L;
        }

        if (column.Scale != -1L)
        {
            scale = column.Scale;
        }

        if (precision < 1L || precision > MaxNumberPrecision || scale < 0L || scale > precision)
        {
            return null;
        }

        return Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.Number),
            Sql.DataTypeSize(
                Sql.LiteralPrecision((int)precision),
                true,
                Sql.LiteralPrecision((int)scale)));
    }

    /// <summary>
    /// Precision -1 becomes 6 and values 0 to 9 pass through. Anything else, such as 12, returns
    /// null, so the column keeps its raw payload.
    /// </summary>
    private static SqlDataTypeSize? FractionalSecondsSize(TdErrorTableViewColumn column)
    {
        var fractionalSecondsPrecision = BareFractionalSecondsPrecision;
        if (column.Precision != -1L)
        {
            fractionalSecondsPrecision = column.Precision;
        }

        if (fractionalSecondsPrecision < 0L || fractionalSecondsPrecision > MaxFractionalSecondsPrecision)
        {
            return null;
        }

        return Sql.DataTypeSize(Sql.LiteralPrecision((int)fractionalSecondsPrecision));
    }

    private static SqlSimpleDataType VarcharType()
    {
        return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
    }
}
