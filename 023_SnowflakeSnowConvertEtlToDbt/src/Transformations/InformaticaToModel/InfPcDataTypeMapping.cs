/*
 * Builds Snowflake SQL type nodes for Informatica columns. BuildSizedSnowflakeType maps the source
 * type name through the shared mapper and attaches a size only for NUMBER and VARCHAR.
 * BuildTightNumberType writes NUMBER(p,s) directly as a type name.
 */
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

internal static class InfPcDataTypeMapping
{
    internal const int DefaultVarcharMaxLength = 16777216;
    internal const int DefaultNumericPrecision = 38;
    internal const string DefaultInformaticaStringType = "string";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// A precision of zero or less counts as missing and takes the default, and scale is used as
    /// given. For example, a NUMBER column with precision 0 and scale 2 becomes NUMBER(38, 2).
    /// Every other mapped type comes back from the mapper without a size.
    /// </summary>
    internal static SqlDataType BuildSizedSnowflakeType(string dataType, int precision, int scale)
    {
        var snowflakeType = InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(dataType);
        return snowflakeType switch
        {
            "NUMBER" => Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.NUMBER),
                Sql.DataTypeSize(
                    Sql.LiteralPrecision(precision > 0 ? precision : DefaultNumericPrecision),
                    true,
                    Sql.LiteralPrecision(scale))),
            "VARCHAR" => Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR),
                Sql.DataTypeSize(Sql.LiteralPrecision(precision > 0 ? precision : DefaultVarcharMaxLength))),
            _ => InfPcToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSfType(snowflakeType),
        };
    }

    /// <summary>
    /// The size is baked into a user-defined type name rather than a size node. Precision 0 and
    /// scale 4 therefore yields the name NUMBER(38,4).
    /// </summary>
    internal static SqlDataType BuildTightNumberType(int precision, int scale)
    {
        var effectivePrecision = precision > 0 ? precision : DefaultNumericPrecision;
        return Sql.UserDefinedType(Sql.SimpleName($"NUMBER({effectivePrecision},{scale})"));
    }
}
