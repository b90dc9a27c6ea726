/*
 * Adjusts column data types for Snowflake Iceberg target tables and is exported through MEF as an
 * ISfColumnTypeConverter. ConvertTypeSize rewrites a type's size from three static tables.
 * UnsupportedTypes and TypeAliasMappings are exposed as data for callers to look up types to
 * reject and datetime aliases to replace.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common.Utils;

[Export(typeof(ISfColumnTypeConverter))]
public class SfIcebergColumnTypeConverter : ISfColumnTypeConverter
{
    public SfTableType TargetTableType => SfTableType.SnowflakeIceberg;
    /// <summary>
    /// The checks run in a fixed order. A restricted type always gets its forced size even if one
    /// was given, a size-forbidden type loses any size, and a required-size type gets a default
    /// only when it has none. For example, TIME(9) becomes TIME(6), NUMERIC with no size gets
    /// precision 38 and scale 0, and NUMERIC(10,2) keeps its size.
    /// </summary>
    public SqlDataTypeSize ConvertTypeSize(SqlType type, SqlDataTypeSize currentSize)
    {
        if (TypesWithSizeRestricted.TryGetValue(type, out var restrictedSize))
            return restrictedSize;
        // Returning null removes any size the column had.
        if (TypesWithSizeNotAllowed.Contains(type))
            return null;
        if (currentSize == null && TypesWithSizeRequired.TryGetValue(type, out var requiredSize))
            return requiredSize;

        return currentSize;
    }

    /// <summary>
    /// Types listed here are only exposed; ConvertTypeSize does not consult this set.
    /// </summary>
    public HashSet<SqlType> UnsupportedTypes { get; } = [
        SqlType.UNIQUEIDENTIFIER,
        SqlType.N_NATIONAL_TEXT_MAX,
        SqlType.SysName,
    ];

    /// <summary>
    /// Maps datetime aliases to timestamp aliases. Time-with-zone aliases become TIMESTAMP_TZ6 and
    /// all others become precision 9. (SMALLDATETIME, DATETIME2, DATETIME and DATETIMEOFFSET are not keys: no alias
    /// of theirs stands in 056, where such a name would be how a bracketed T-SQL type is read.)
    /// </summary>
    public Dictionary<SqlTypeAlias, SqlTypeAlias> TypeAliasMappings { get; } = new Dictionary<SqlTypeAlias, SqlTypeAlias>
        {
            { SqlTypeAlias.DATETIME2NTZ, SqlTypeAlias.TIMESTAMP_NTZ9 },
            { SqlTypeAlias.DATETIME2NTZ9, SqlTypeAlias.TIMESTAMP_NTZ9 },
            { SqlTypeAlias.DATETIMENTZ, SqlTypeAlias.TIMESTAMP_NTZ9 },
            { SqlTypeAlias.DATETIMENTZ9, SqlTypeAlias.TIMESTAMP_NTZ9 },
            { SqlTypeAlias.DATETIME2NTZ6, SqlTypeAlias.TIMESTAMP_NTZ9 },
            { SqlTypeAlias.DATETIMENTZ6, SqlTypeAlias.TIMESTAMP_NTZ9 },
            { SqlTypeAlias.TIMEWTZ, SqlTypeAlias.TIMESTAMP_TZ6 },
            { SqlTypeAlias.TIMEWTZ9, SqlTypeAlias.TIMESTAMP_TZ6 },
            { SqlTypeAlias.TIMEWTZ6, SqlTypeAlias.TIMESTAMP_TZ6 },
        };

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// A single forced size for every entry of TypesWithSizeRestricted, so the TIME9 and TIME7
    /// variants are cut to precision 6.
    /// </summary>
    private static readonly SqlDataTypeSize TimeSize = Sql.DataTypeSize(Sql.LiteralPrecision(6));

    /// <summary>
    /// Precision 38 with scale 0, shared by every entry of TypesWithSizeRequired, including the
    /// character and timestamp types listed there.
    /// </summary>
    private static readonly SqlDataTypeSize DefaultNumberSize = Sql.DataTypeSize(Sql.LiteralPrecision(38), true,
        Sql.LiteralPrecision(0));

    private static readonly HashSet<SqlType> TypesWithSizeNotAllowed =
    [
        SqlType.DATETIMEOFFSET_TYPENM,
        SqlType.DATETIME2NTZ,
        SqlType.DATETIME2NTZ9,
        SqlType.DATETIMENTZ,
        SqlType.DATETIMENTZ9,
        SqlType.DATETIME2NTZ_TYPENM,
        SqlType.DATETIME2NTZ9_TYPENM,
        SqlType.DATETIMENTZ_TYPENM,
        SqlType.DATETIMENTZ9_TYPENM,
        SqlType.TIMEWTZ,
        SqlType.TIMEWTZ_TYPENM,
    ];

    private static readonly Dictionary<SqlType, SqlDataTypeSize> TypesWithSizeRestricted = new()
    {
        { SqlType.TIME9NTZ, TimeSize },
        { SqlType.TIME9NTZ_TYPENM, TimeSize },
        { SqlType.TIME7NTZ, TimeSize },
        { SqlType.TIME7NTZ_TYPENM, TimeSize },
        { SqlType.Time, TimeSize },
    };

    private static readonly Dictionary<SqlType, SqlDataTypeSize> TypesWithSizeRequired = new()
    {
        { SqlType.Numeric, DefaultNumberSize },
        { SqlType.Decimal, DefaultNumberSize },
        { SqlType.NChar, DefaultNumberSize },
        { SqlType.NVarchar, DefaultNumberSize },
        { SqlType.Number, DefaultNumberSize },
        { SqlType.NUMBER_TYPENM, DefaultNumberSize },
        { SqlType.Timestamp_NTZ, DefaultNumberSize },
        { SqlType.Timestamp_LTZ, DefaultNumberSize },
        { SqlType.TIMESTAMP_LTZ_TYPENM, DefaultNumberSize },
        { SqlType.TIMESTAMP_NTZ_TYPENM, DefaultNumberSize },
    };
}
