/*
 * Renames bare column references that the current select scope lists as ambiguous by appending
 * _TEMP. The rename applies only where the reference sits inside a select-body clause other than
 * WHERE. IsApplicable decides this from the top of context.SelectScopes and the parent chain, and
 * NewNode builds the renamed copy.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.BQToSnow.PreProcess;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQAmbiguousColumnInAggregateClauseReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, BQToSnowContext>
    {
        protected override bool IsApplicable(SqlSingleNameExpr node, BQToSnowContext context)
        {
            SelectScopeInfo info;
            // An empty scope stack or a null top entry means no rewrite, and a name under a
            // qualified name, such as t.total, is left alone.
            if (context.SelectScopes.TryPeek(out info) && info != null && info.AmbiguousColumns.Contains(node.GetName(NameFormat.Simple))
                && !(context.Parent is SqlQualifiedNameExpr))
            {
                return CommonUtils.GetParentsInsideSelectScope(context).Any(parent =>
                {
                    var clause = parent as SqlSelectBodyClause;
                    return clause != null && !(clause is SqlWhereClause);
                });
            }
            return false;
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node, BQToSnowContext ctx)
        {
            // Example: total becomes total_TEMP.
            return node.Copy(node.GetName(NameFormat.Simple) + "_TEMP", ctx);
        }
    }
}
