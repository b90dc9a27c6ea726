/*
 * Builds the expression for an @variable used with .nodes(). Inside table-valued or embedded
 * function contexts, the provider renames the variable but it stays an @name. Otherwise, converted
 * variables go through TSqlAtNameReferenceBuilder, and other variables are returned as-is.
 */
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Emits the Snowflake reference to a local XML variable after <c>.nodes()</c>.
/// </summary>
public static class TSqlXmlNodesVariableReference
{
    public static SqlExpr Build(
        SqlIdent variableName,
        TSqlToSnowContext ctx,
        ITSqlProcedureVariableTransformationProvider variableProvider)
    {
        TSqlAtNameExpr atName = TSqlEmit.Instance.AtNameExpr(variableName);
        if (ctx.IsInTableValuedFunction
            || ctx is TSqlEmbeddedInFunctionContext)
        {
            // The cast throws InvalidCastException if the provider returns anything other than an
            // SqlIdent.
            return TSqlEmit.Instance.AtNameExpr(
                (SqlIdent)variableProvider.TransformTSqlName(atName, ctx));
        }
        return TSqlAtNameReferenceBuilder.IsConverted(atName, ctx)
            ? TSqlAtNameReferenceBuilder.Build(atName, ctx, variableProvider)
            : atName;
    }
}
