using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.BQToSnow.PreProcess;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Renames select output aliases when the current select scope has ambiguous columns in aggregate
/// clauses, and records each new name against the original one.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQAmbiguousAliasReplacer : SingleReplaceAstDelegate<SqlExprAlias, SqlExprAlias, BQToSnowContext>
{
    protected override bool IsApplicable(SqlExprAlias node, BQToSnowContext context)
    {
        // Only aliases directly under a select body with an open scope qualify, so the Peek in
        // NewNode has a scope to read.
        if (context.Parent is SqlSelectBody && context.SelectScopes.TryPeek(out SelectScopeInfo? scope))
        {
            return scope?.HasAmbiguousColumnsInAggregateClauses() ?? false;
        }
        return false;
    }

    protected override SqlExprAlias NewNode(SqlExprAlias node, BQToSnowContext ctx)
    {
        var scopeInfo = ctx.SelectScopes.Peek();
        var originalName = node.GetAliasName();

        // This may not be exactly necessary. A column contained in the ambiguous list might not actually be ambiguous
        // since the same column can appear in many sources. The select columns in snow is not ambiguous because they
        // specifically state the table to come from (T1.col1, T2.col1) but it could still cause issues and we want to
        // keep the resultset the same. Since we don't have a good list of which aggregate clauses actually refer to
        // the select columns (outputs) and which refer to the input sources, we just rename all select outputs

        var name = originalName;
        if (scopeInfo.AmbiguousColumns.Contains(originalName))
        {
            name = $"{originalName}_TEMP";
        }

        // Every alias is mapped, renamed or not; for example col1 becomes col1_TEMP and maps back
        // to col1.
        scopeInfo.ColumnNameMappings[name] = originalName;

        return node.Copy(alias: Sql.AsClause(Sql.SimpleName(name), aas: true), trackerTokenSource: ctx);
    }
}
