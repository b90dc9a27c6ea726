/*
 * Helpers for column-definition replacement. The Save methods record a column's original timestamp
 * time-zone flag and precision in a ColumnDefinitionContext. ChangeTimestampDataType then reads
 * only that saved state to produce a Snowflake TIMESTAMP_TZ type. For this reason the Save methods
 * must run before the conversion.
 */
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public static class TdColumnDefinitionReplacementUtils
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
    
    /// <summary>
    /// Columns that are not timestamps leave localCtx untouched. The flag is set whenever any
    /// time-zone clause is present, because only HasValue is checked.
    /// </summary>
    public static void SaveTimestampInitialState(SqlColumnDefinition node, ref ColumnDefinitionContext localCtx)
    {
        // Timestamp
        if (node.ColumnType.Value is SqlDateTimeType dateTimeType &&
            dateTimeType.DateTime is SqlTimestamp timestampDataType)
        {
            // Capture original timestamp WITH TIME ZONE state
            localCtx.HasToChangeToTimestampTZ = timestampDataType.WithWithoutTimeZone.HasValue;

            // Capture original precision value
            localCtx.OriginalTimestampPrecision = timestampDataType.TimePrecision.HasValue
                                                     ? CastPrecision(timestampDataType.TimePrecision.Value.TypePrecision.GetPrecisionValue())
                                                     : null;
        }
    }

    /// <summary>
    /// For a PERIOD over a timestamp, this records the same flag and precision as a plain timestamp
    /// and also keeps the inner subtype. Any other period subtype returns early without changing
    /// localCtx.
    /// </summary>
    public static void SavePeriodTimestampInitialState(TdPeriodType node, ref ColumnDefinitionContext localCtx)
    {
        // Period
        if (node.DateTime is not SqlDateTimeType dateTimeType ||
            dateTimeType.DateTime is not SqlTimestamp timestampDataType)
        {
            return;
        }

        localCtx.HasToChangeToTimestampTZ = timestampDataType.WithWithoutTimeZone.HasValue;
        localCtx.OriginalTimestampPrecision = timestampDataType.TimePrecision.HasValue
                                                 ? CastPrecision(timestampDataType.TimePrecision.Value.TypePrecision.GetPrecisionValue())
                                                 : null;
        localCtx.OriginalPeriodSubtype = node.DateTime;
    }

    private static SqlLiteral? CastPrecision(string precision)
    {
        // Numeric precision text becomes an integer literal, for example "6" gives 6. Text that
        // does not parse is kept as a string literal.
        return int.TryParse(precision, out var parsedInt) ? parsedInt : precision;
    }

    /// <summary>
    /// The argument must be a SqlDateTimeType, or the cast throws. The type node is rebuilt from
    /// its own parts, and subtypes not listed here are wrapped again unchanged.
    /// </summary>
    public static SqlDataType CreateNewDateTimeType(SqlDataType type)
    {
        var dateTimeType = ((SqlDateTimeType)type).DateTime;
        SqlDateTime newType = dateTimeType switch
        {
            SqlDate => Sql.Date(),
            SqlTimestamp timestampType => Sql.Timestamp(timestampType.TimePrecision.Value,
                                             (SqlWithWithoutTimeZone)timestampType.WithWithoutTimeZone),
            SqlTime time => Sql.Time(time.TimePrecision.Value, time.WithWithoutTimeZone.Value),
            SfTimestampTZ timestampTZ => Sf.TimestampTZ(timestampTZ.Precision.Value),
            _ => dateTimeType,
        };

        return Sql.DateTimeType(newType);
    }

    public static SqlDataType ChangeTimestampDataType(ColumnDefinitionContext localCtx, SqlDataType? currentType)
    {
        // When no time-zone clause was recorded, the current type passes through unchanged.
        // Otherwise a saved precision of 6 yields TIMESTAMP_TZ(6), and no saved precision yields
        // TIMESTAMP_TZ with no size.
        if(localCtx.HasToChangeToTimestampTZ)
        {
            var timestampTypePrecision = localCtx.OriginalTimestampPrecision != null
                                            ? Sql.DataTypeSize(precision: Sql.LiteralPrecision(
                                                  localCtx.OriginalTimestampPrecision))
                                            : null;
            return Sql.DateTimeType(Sf.TimestampTZ(timestampTypePrecision));
        }
        
        return currentType;
    }
    
}
