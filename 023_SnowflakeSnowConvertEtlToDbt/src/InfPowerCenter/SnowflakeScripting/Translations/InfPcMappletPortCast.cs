using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Casts an operand to a mapplet port's declared Snowflake type. String ports are
/// truncated with LEFT to the port length before the CAST.
/// </summary>
internal static class InfPcMappletPortCast
{
    private static SqlEmit Sql => SqlEmit.Instance;

    public static SqlExpr Apply(SqlExpr operand, Column port)
    {
        // Only ports that map to VARCHAR get wrapped in LEFT; every other type is cast as is.
        // Example: a STRING port with precision 10 becomes CAST(LEFT(x, 10) AS <sized type>).
        var expr = TryGetVarcharLength(port, out var varcharLength)
            ? (SqlExpr)Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"LEFT"),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)new System.Collections.Generic.List<SqlArgumentBase>
                {
                    Sql.Argument(operand),
                    Sql.Argument(Sql.LiteralExpr(varcharLength)),
                }))
            : operand;

        // The CAST always runs, even after LEFT, so the result carries the port's declared
        // precision and scale.
        return Sql.CastSpecification(
            Sql.CastOperand(expr),
            Sql.CastTargetType(InfPcDataTypeMapping.BuildSizedSnowflakeType(port.DataType, port.Precision, port.Scale)));
    }

    /// <summary>
    /// Snowflake VARCHAR has a maximum size of 16,777,216. Preserve explicit
    /// finite lengths and use that platform maximum only for an unspecified
    /// Informatica STRING. A VARCHAR-to-VARCHAR CAST would otherwise reject
    /// otherwise-valid values exceeding a shorter source declaration.
    /// </summary>
    private static bool TryGetVarcharLength(Column port, out int length)
    {
        if (InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(port.DataType) != "VARCHAR")
        {
            // Callers ignore the length when this returns false; zero is only a placeholder.
            length = 0;
            return false;
        }

        // A precision of zero or less counts as unspecified and falls back to 16777216. A declared
        // length of 50 stays 50.
        length = port.Precision > 0 ? port.Precision : 16777216;
        return true;
    }
}
