/*
 * Rebuilds a RETURN statement inside a procedural object that is being migrated to Snowflake
 * Scripting. A bare RETURN gets an explicit NULL return value.
 */
using System.ComponentModel.Composition;

using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Replaces the SQL return statement
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class SqlReturnStatementReplacer : SingleReplaceAstDelegate<SqlReturnStatement, SqlReturnStatement, ToSnowContext>
{
    /// <summary>
    /// This is emitted as a single name expression, so the output text reads NULL.
    /// </summary>
    const string ExprToReturn = "NULL";

    public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;

    protected override bool IsApplicable(SqlReturnStatement node, ToSnowContext context)
    {
        // A null context makes the replacer inapplicable. Otherwise both the procedural-object
        // flag and the scripting-migration flag must be true.
        return context != null && context.IsInsideProceduralObject && context.ShouldMigrateToSnowScript;
    }

    protected override SqlReturnStatement NewNode(SqlReturnStatement node, ToSnowContext ctx)
    {
        // For example, a bare RETURN becomes RETURN NULL, while RETURN x keeps x as its value.
        ISqlReturnValue retValue = node.ReturnValue.HasValue ? node.ReturnValue.Value : Sql.SingleNameExpr(ExprToReturn);
        return Sql.ReturnStatement(retValue);
    }
}
