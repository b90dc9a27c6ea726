/*
 * Sets a scope on each ERROR_SEVERITY call, matching the name without regard to case. The scope is
 * caught-error when some ancestor is a try-catch whose catch statements include another ancestor.
 * It is no-error when the call runs directly in a batch: outside any procedure and dynamic SQL
 * block, with no DDL ancestor. The catch test takes precedence, and calls that match neither case
 * get no scope.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlErrorSeverityCatchScopePreprocess
    : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
{
    protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
    {
        if (!FunctionArgumentUtils
            .GetFunctionName(
                node,
                NameFormat.RetainMultiPartIdWithProcedureQuoteSensitivity)
            .Equals("ERROR_SEVERITY", System.StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        // Parents are collected by reference identity, so membership tests match the exact
        // ancestor nodes rather than nodes that only compare equal.
        var path = new HashSet<object>(ReferenceEqualityComparer.Instance);
        foreach (var parent in ctx.GetParents())
        {
            path.Add(parent);
        }

        if (IsUnderCatchBody(path))
        {
            TSqlDecorations.SetErrorSeverityScope(
                node,
                ctx.ItemInstance,
                TSqlErrorSeverityScope.CaughtError);
        }
        else if (IsRunDirectlyByBatch(path, ctx))
        {
            TSqlDecorations.SetErrorSeverityScope(
                node,
                ctx.ItemInstance,
                TSqlErrorSeverityScope.NoError);
        }
    }

    private static bool IsUnderCatchBody(System.Collections.Generic.HashSet<object> path)
    {
        foreach (var element in path)
        {
            if (element is TSqlTryCatchStatement tryCatch
                && tryCatch.CatchStatement.Any(statement => path.Contains(statement))) {
                return true;
            }
        }

        return false;
    }

    private static bool IsRunDirectlyByBatch(
        System.Collections.Generic.HashSet<object> path,
        TSqlPreProcessContext ctx)
    {
        return !ctx.IsInsideProcedure
            && !ctx.DynamicSqlBlock.IsInside
            && !path.Any(node => node is ISqlDdl);
    }
}
