/*
 * Inside a procedure whose database name is known, replaces an argument-less DB_NAME call with
 * that name as a national string literal. The name is fixed when the code is translated instead of
 * being looked up when it runs.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.SystemTables;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDbNameInProcedureFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.AboveNormal;
    protected override object SelectionKey => "DB_NAME";

    /// <summary>
    /// All four conditions must hold; a DB_NAME call that passes a database id, or one outside a
    /// procedure, is left to other handling.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        return ctx.IsInsideProcedure
        && !string.IsNullOrEmpty(ctx.ProcedureDatabaseName)
        && node.ArgumentList.Arguments.Count == 0
        && !TSqlTranLocksDecorations.TryGetTranLocksLockDatabase(node, ctx.ItemInstance, out _);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The migration status is recorded on the original node, and only when the context
        // supplies it as a function expression.
        if (ctx.OriginalNode is SqlFunctionExpr originalFunction)
        {
            AssessmentDecorations.SetMigrationStatus(originalFunction, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        // Backslashes and single quotes are doubled so that the name survives inside the literal;
        // for example, a'b\c becomes a''b\\c.
        var literalValue = ctx.ProcedureDatabaseName
            .Replace("\\", "\\\\")
            .Replace("'", "''");

        return Sql.LiteralExpr(Sql.NlString(literalValue));
    }
}
