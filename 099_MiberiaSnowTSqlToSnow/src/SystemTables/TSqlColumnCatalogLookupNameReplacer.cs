using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.Snow.TSqlToSnow.PreProcessRules;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    /// <summary>
    /// Rewrites the marked name comparison of a column catalog lookup to compare the catalog's
    /// TABLE_NAME column, upper-casing both sides.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlColumnCatalogLookupNameReplacer
        : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override object SelectionKey => AnyKey;

        protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
            => !string.IsNullOrEmpty(TSqlDecorations.GetColumnCatalogLookupNameAlias(node, ctx.ItemInstance));

        protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
        {
            var unreplacedEql = node;
            // Earlier replacements may already have rewritten this node, so the roles are read
            // from the node as first seen, whose children still carry the marks.
            if (ctx.OriginalNode is SqlEql originalEql)
            {
                unreplacedEql = originalEql;
            }

            // Commuted predicates are valid Transact forms. The role is stored on the stable
            // unreplaced value, while `other` identifies the expression being replaced now.
            var other = node.Right;
            // When the right side is the one marked Replaced, the left side is kept as the value
            // compared against TABLE_NAME.
            if (TSqlDecorations.GetColumnCatalogLookupRole(
                    unreplacedEql.Right,
                    ctx.ItemInstance) == ColumnCatalogLookupRole.Replaced)
            {
                other = node.Left;
            }

            var columnAlias = TSqlDecorations.GetColumnCatalogLookupNameAlias(node, ctx.ItemInstance);
            // The alias mark may be only on the unreplaced node, so it is read there when the
            // current copy lacks it.
            if (string.IsNullOrEmpty(columnAlias))
            {
                columnAlias = TSqlDecorations.GetColumnCatalogLookupNameAlias(unreplacedEql, ctx.ItemInstance);
            }

            // For the alias `c` this builds `c.TABLE_NAME`.
            var catalogName = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(Sql.Ident(columnAlias)),
                Sql.SingleNameExpr(Sql.Ident("TABLE_NAME")));

            // Both sides are upper-cased so the comparison keeps its case-insensitive meaning.
            return node.Copy(
                CaseSensitivityUtils.ApplyUpper(catalogName),
                null,
                CaseSensitivityUtils.ApplyUpper(other),
                ctx);
        }
    }
}
