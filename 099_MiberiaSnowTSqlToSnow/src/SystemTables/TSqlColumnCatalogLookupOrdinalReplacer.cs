/*
 * Renames a qualified column reference that an earlier step marked with the OrdinalPosition role
 * to ORDINAL_POSITION, keeping its qualifier. For example, `c.colid` becomes `c.ORDINAL_POSITION`.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.TSqlToSnow.PreProcessRules;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    /// <summary>
    /// Replaces the column part of a marked qualified name with ORDINAL_POSITION, keeping its
    /// qualifier.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlColumnCatalogLookupOrdinalReplacer
        : TSqlSingleReplaceAstDelegate<TSqlQualifiedNameExpr, SqlExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override object SelectionKey => AnyKey;

        /// <summary>
        /// Other roles and unmarked names are left unchanged.
        /// </summary>
        protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
            => TSqlDecorations.GetColumnCatalogLookupRole(node, ctx.ItemInstance)
                == ColumnCatalogLookupRole.OrdinalPosition;

        protected override SqlExpr NewNode(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        {
            // Only the right-hand name part is supplied to the copy; the qualifier comes from the
            // original node.
            return node.Copy(
                null,
                null,
                TSql.SingleNameExpr(Sql.Ident("ORDINAL_POSITION")),
                ctx);
        }

        /// <summary>
        /// Passing false to SkipChildren lets the visitor go on into this node's children.
        /// </summary>
        protected override void BeforeChildren(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }
    }
}
