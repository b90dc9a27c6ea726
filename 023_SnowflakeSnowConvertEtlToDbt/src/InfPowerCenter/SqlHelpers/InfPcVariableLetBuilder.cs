/*
 * Builds a terminated inline declaration of a variable whose value comes from calling
 * public.GetControlVariableUDF with the lookup key as a string literal and the :scope host
 * parameter. The call result is cast to a data type resolved from a Snowflake type name, and that
 * same type is used for the declaration. Number-like type names resolve to FLOAT.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using SnowFlake.Common.Script.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

public static class InfPcVariableLetBuilder
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// NUMBER, NUMERIC and DECIMAL are matched case-insensitively against the incoming name; any
    /// other name, such as "VARCHAR", goes to the type mapper unchanged.
    /// </summary>
    internal const string VarcharTypeName = "VARCHAR";
    internal const string NumberTypeName = "NUMBER";
    internal const string NumericTypeName = "NUMERIC";
    internal const string DecimalTypeName = "DECIMAL";
    internal const string FloatTypeName = "FLOAT";

    public static ISqlStatement BuildVariableLet(string varName, string lookupKey, string snowflakeTypeName)
    {
        // "scope" is one of the scanner's reserved names, so this host parameter is never reported
        // as a referenced variable.
        var functionCall = Sql.FunctionExpr(
            Sql.SingleNameExpr("public.GetControlVariableUDF"),
            Sql.ArgumentList([
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(lookupKey))),
                Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr("scope")))
            ]));

        // The type is resolved once so the cast and the declared type always agree; for example
        // "decimal" gives FLOAT for both.
        var sqlDataType = ResolveVariableSqlDataType(snowflakeTypeName);
        var castedArgument = Sql.ExplicitCast(functionCall, sqlDataType);
        var assignment = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
            castedArgument
        );

        return Sql.StatementWithTermination(
            Sf.InlineDeclaration(
                Sql.LocalVariableDeclare(
                    Sql.NameList(new SqlName[] { Sql.SimpleName(varName) }),
                    Sql.DataTypeAttribute(sqlDataType),
                    assignment
                )
            ),
            true
        );
    }

    /// <summary>
    /// Maps the Snowflake type name to the appropriate SqlDataType.
    /// NUMBER/NUMERIC/DECIMAL (in any case) are mapped to FLOAT.
    /// </summary>
    internal static SqlDataType ResolveVariableSqlDataType(string snowflakeTypeName) =>
        (string.Equals(snowflakeTypeName, NumberTypeName, StringComparison.OrdinalIgnoreCase)
            || string.Equals(snowflakeTypeName, NumericTypeName, StringComparison.OrdinalIgnoreCase)
            || string.Equals(snowflakeTypeName, DecimalTypeName, StringComparison.OrdinalIgnoreCase))
            ? InfPcToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSfType(FloatTypeName)
            : InfPcToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSfType(snowflakeTypeName);
}
