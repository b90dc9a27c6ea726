/*
 * Replaces each TdAtNameExpr with a host parameter name built from its identifier, and casts that
 * identifier to SqlSingleNameExpr when doing so.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdAtNameExprReplacer : TdSingleReplaceAstDelegate<TdAtNameExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Passing false keeps the visitor descending into this node's children.
        /// </summary>
        protected override void BeforeChildren(TdAtNameExpr node, T12ToSnowReplacerContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override SqlExpr NewNode(TdAtNameExpr node, T12ToSnowReplacerContext ctx)
        {
            return Sql.HostParameterName((SqlSingleNameExpr)node.Identifier);
        }
    }
}
