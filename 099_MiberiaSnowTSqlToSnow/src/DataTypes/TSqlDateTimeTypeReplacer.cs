using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Keyword = Miberia.Transact.Sql.Ast.Keyword;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

[Export(
    "Sy->Snow",
    typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate)
)]
[Export(
    "TSql->Snow",
    typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate)
)]
public class TSqlDateTimeTypeReplacer
    : TSqlSingleReplaceAstDelegate<TSqlDateTimeType, SqlDataType, TSqlToSnowContext>
{
    /// <summary>
    /// Fractional digits used when no size is declared; for example DATETIME gives TIMESTAMP_NTZ(3)
    /// and SMALLDATETIME gives TIMESTAMP_NTZ(0).
    /// </summary>
    private const int DateTimePrecision = 3;
    private const int TimePrecision = 7;
    private const int SmallDateTimePrecision = 0;

    // The supported date/time keywords and the fractional-seconds precision a column of that
    // type carries when no size is declared.
    public static readonly IDictionary<string, int?> SupportedTypes = new Dictionary<string, int?>(
        System.StringComparer.OrdinalIgnoreCase
    )
    {
        // The T-SQL default for TIME, DATETIME2 and DATETIMEOFFSET is 7 fractional digits; a
        // column without an explicit size carries that default.
        { Keyword.Time.ToString(), TimePrecision },
        { Keyword.Date.ToString(), null },
        { Keyword.Datetime.ToString(), DateTimePrecision },
        { Keyword.Datetime2.ToString(), TimePrecision },
        { Keyword.Smalldatetime.ToString(), SmallDateTimePrecision },
        { Keyword.Datetimeoffset.ToString(), TimePrecision }
    };

    /// <summary>
    /// The names are matched case-insensitively against the Keyword enum names.
    /// </summary>
    protected override bool IsApplicable(
        TSqlDateTimeType node,
        TSqlToSnowContext context
    )
    {
        var type = node.DateTime as TSqlDateTimes;
        return type != null && SupportedTypes.ContainsKey(type.Alias.Kind.ToString());
    }

    protected override void EnterNode(
        TSqlDateTimeType node,
        TSqlToSnowContext ctx
    )
    {
        // Only column definitions record decorations, and only for the first DEFAULT constraint.
        if (ctx.Parent is not SqlColumnDefinition columnDefinition)
        {
            return;
        }

        var option = columnDefinition.ColumnOptions.FirstOrDefault(x =>
            x is SqlDefaultColumnConstraint
        ) as SqlDefaultColumnConstraint;

        if (option == null)
        {
            return;
        }

        if (option.DefaultClause.DefaultOption.Value is not SqlDefaultOption defaultOption)
        {
            return;
        }

        // The type and precision are stored on the default option so the default-cast replacer can
        // build the same target type.
        var type = ((TSqlDateTimes)node.DateTime).Alias.Kind.ToString();
        TSqlDecorations.AddDatetimeType(defaultOption, type, ctx.ItemInstance);
        TSqlDecorations.AddDatetimePrecision(
            defaultOption,
            GetDeclaredOrDefaultPrecision(node, type, useDefaultWhenUnspecified: true),
            ctx.ItemInstance
        );
    }

    /// <summary>
    /// Builds the Snowflake data type for a classifier date/time type name: <c>TIME</c> -> TIME;
    /// <c>DATE</c> -> DATE; <c>DATETIME</c>, <c>SMALLDATETIME</c> and <c>DATETIME2</c> ->
    /// TIMESTAMP_NTZ; <c>DATETIMEOFFSET</c> -> TIMESTAMP_TZ. Returns <c>null</c> for an
    /// unrecognized name so the caller can fall back to the type's original definition.
    /// </summary>
    public static SqlDataType? BuildTargetDataType(string? type, int? precision)
    {
        // Enum.TryParse also accepts numeric strings, so any name has to be checked against the
        // switch; an unmatched keyword gives null.
        if (type == null
            || !System.Enum.TryParse<Keyword>(type, ignoreCase: true, out var keyword))
        {
            return null;
        }

        // A null precision leaves the type unsized, as DATE always is.
        var sizeArg = GetDataTypeSize(precision);

        return keyword switch
        {
            Keyword.Date => Sql.DateTimeType(Sql.Date()),
            Keyword.Datetime or Keyword.Smalldatetime or Keyword.Datetime2 =>
                Sql.DateTimeType(Sql.TimestampNTZ(sizeArg)),
            Keyword.Time => Sql.DateTimeType(Sql.Time(sizeArg, null)),
            Keyword.Datetimeoffset => Sql.DateTimeType(Sf.TimestampTZ(sizeArg)),
            _ => null,
        };
    }

    protected override SqlDataType NewNode(
        TSqlDateTimeType node,
        TSqlToSnowContext ctx
    )
    {
        // For the return type of an inline SQL function only a declared precision is kept;
        // column types use the declared-or-default precision.
        var dateTime = node.DateTime as TSqlDateTimes;
        if (dateTime == null)
        {
            return Sql.DateTimeType(node.DateTime);
        }

        // A function's return type with no declared size stays unsized, so TIME returns TIME
        // rather than TIME(7).
        var isInlineFunctionReturnType =
            ctx.ShouldEmitInlineSqlUdfBody
            && ctx.Parent is SqlReturnsDataType;

        var precision = GetDeclaredOrDefaultPrecision(
            node,
            dateTime.Alias.Kind.ToString(),
            useDefaultWhenUnspecified: !isInlineFunctionReturnType
        );
        var targetType = BuildTargetDataType(dateTime.Alias.Kind.ToString(), precision);
        if (targetType != null)
        {
            return targetType;
        }

        // Unrecognized tsql date/time name: keep the tsql type's original definition.
        return Sql.DateTimeType(node.DateTime);
    }

    private static int? GetDeclaredOrDefaultPrecision(TSqlDateTimeType node, string type, bool useDefaultWhenUnspecified)
    {
        // A declared size always wins, so DATETIME2(2) gives TIMESTAMP_NTZ(2).
        var size = node.GetSize();
        if (size?.HasPrecision == true)
        {
            return (int)size.Precision;
        }

        // This throws KeyNotFoundException when the type is not in SupportedTypes; IsApplicable
        // filters such types out before this point.
        return useDefaultWhenUnspecified ? SupportedTypes[type] : null;
    }

    private static SqlDataTypeSize? GetDataTypeSize(int? precision)
    {
        return precision.HasValue
            ? Sql.DataTypeSize(Sql.LiteralPrecision(precision.Value))
            : null;
    }
}
