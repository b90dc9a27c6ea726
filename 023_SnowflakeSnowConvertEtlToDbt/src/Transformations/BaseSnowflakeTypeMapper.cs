using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations;

/// <summary>
/// Subclasses supply the source-specific mapping; this base turns the resulting type name into a
/// SQL data type node.
/// </summary>
public abstract class BaseSnowflakeTypeMapper : ITypeMapper
{
    /// SqlEmit instance for constructing AST nodes for type declarations
    private static readonly SqlEmit sql = SqlEmit.Instance;

    /// Set of Snowflake types that need quotes in type declarations
    public static readonly HashSet<string> TypesThatNeedQuotes = new(StringComparer.OrdinalIgnoreCase)
    {
        "VARCHAR", "CHAR", "TEXT", "DATE", "TIME", "TIMESTAMP", "TIMESTAMP_NTZ", "BINARY", "VARIANT"
    };

    /// <summary>
    /// Precision and scale are passed by ref so an implementation can adjust them along with the
    /// type name.
    /// </summary>
    public abstract string MapToSnowflakeType(string sourceType, ref int precision, ref int scale);

    /// <summary>
    /// Maps a Snowflake type string to the appropriate SqlEmit type construction method
    /// </summary>
    public virtual SqlDataType GetSqlDataTypeFromSfType(string sfType)
    {
        return GetSqlDataTypeFromSfType(sfType, null);
    }

    public virtual SqlDataType GetSqlDataTypeFromSfType(string sfType, SqlDataTypeSize? dimension)
    {
        // The comparison ignores case. TEXT is emitted as VARCHAR, and TIMESTAMP_TZ, TIMESTAMP_NTZ
        // and VARIANT ignore the dimension.
        return sfType.ToUpperInvariant() switch
        {
            "VARCHAR"       => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), dimension),
            "TEXT"          => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), dimension),
            "NUMBER"        => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.NUMBER), dimension),
            "INTEGER"       => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.INTEGER), dimension),
            "DECIMAL"       => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.DECIMAL), dimension),
            "FLOAT"         => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.FLOAT), dimension),
            "FLOAT8"        => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.FLOAT8), dimension),
            "BOOLEAN"       => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.BOOLEAN), dimension),
            "DATE"          => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.DATE), dimension),
            "TIME"          => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.TIME), dimension),
            "TIMESTAMP"     => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.TIMESTAMP), dimension),
            "TIMETZ"        => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.TIMETZ), dimension), 
            "TIMESTAMP_TZ"  => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.Timestamptz)),
            "TIMESTAMP_NTZ" => sql.DateTimeType(sql.TimestampNTZ()),
            "BINARY"        => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.BINARY), dimension),
            "CHAR"          => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.CHAR), dimension),
            "VARIANT"       => sql.VariantType(),
            // Default fallback - treat as VARCHAR for unmapped types
            _              => sql.SimpleDataType(sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), dimension)
        };
    }
}
