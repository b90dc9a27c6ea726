/*
 * Comments out Oracle hierarchical pseudocolumn references, with an issue marker, when they appear
 * in a select that has a hierarchical query clause but in a shape the conversion does not handle.
 * IsApplicable decides from the name and from position checks on the node. IssueToApply picks
 * between a row-generator issue and a generic one, and EwiArguments builds its text from that same
 * choice.
 */
namespace Miberia.Snow.OraToSnow
{
    using AnsiSql.AST;
    using Common;
    using Zenletia.Common.Tools.Composition;
    using System.ComponentModel.Composition;
    using System.Linq;
    using static Miberia.Snow.Issues.IssueName;
    /// <summary>
    /// Replacer for Oracle hierarchical pseudocolumns in unsupported
    /// hierarchical shapes.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraHierarchicalPseudocolumnsReplacer : BaseCommentOutEwiReplacer<SqlSingleNameExpr, OraToSnowContext>
    {
        private const string HierarchicalPseudocolumn = "Hierarchical Pseudocolumn";

        protected override bool IsApplicable(SqlSingleNameExpr node, OraToSnowContext context)
        {
            // Names outside any select, or in a select without a hierarchical clause, are never
            // touched.
            if (context.CurrentSelect.Count == 0)
            {
                return false;
            }
            var select = context.CurrentSelect.Peek();
            if (!select.SelectBodyClauses.OfType<SqlHierarchicalQueryClause>().Any())
            {
                return false;
            }

            var name = node.GetName(NameFormat.Identifiers);
            // Pseudocolumns listed as unsupported are commented out wherever they appear; of the
            // rest, only LEVEL goes on to the position checks.
            if (OraHierarchicalPseudocolumns.IsUnsupported(name))
            {
                return true;
            }
            if (!OraHierarchicalPseudocolumns.IsLevel(name))
            {
                return false;
            }
            if (OraDecorations.IsLevelInsidePriorlessRowGenerator(node, context.ItemInstance))
            {
                // Either the row-generator rewrite applies, or the
                // pseudocolumn is commented out.
                return !OraDecorations.IsLevelInsideRewritableRowGenerator(node, context.ItemInstance)
                    || select.IsRowGeneratorRewriteDeclinedByLift(context);
            }

            // Outside a priorless row generator, LEVEL is commented out inside a row-collapsing
            // aggregate, inside a windowed expression or outside the projection; anywhere else it
            // is kept.
            if (OraDecorations.IsLevelInsideRowCollapsingAggregate(node, context.ItemInstance)
                || OraDecorations.IsLevelInsideWindowedExpression(node, context.ItemInstance)
                || OraDecorations.IsLevelOutsideProjection(node, context.ItemInstance))
            {
                return true;
            }
            return false;
        }

        protected override Issues.IssueName IssueToApply(SqlSingleNameExpr node, OraToSnowContext ctx)
        {
            return OraHierarchicalPseudocolumns.IsLevel(node.GetName(NameFormat.Identifiers))
                && OraDecorations.IsLevelInsidePriorlessRowGenerator(node, ctx.ItemInstance)
                ? HierarchicalRowGeneratorNotSupported
                : NodeNotSupported;
        }

        /// <summary>
        /// For the row-generator issue the argument is the bare name; otherwise the words
        /// Hierarchical Pseudocolumn follow it, so LEVEL outside the projection gives LEVEL
        /// Hierarchical Pseudocolumn.
        /// </summary>
        protected override string[] EwiArguments(SqlSingleNameExpr node, OraToSnowContext ctx)
        {
            return IssueToApply(node, ctx) == HierarchicalRowGeneratorNotSupported
                ? new[] { node.GetName(NameFormat.Identifiers) }
                : new[] { node.GetName(NameFormat.Identifiers) + " " + HierarchicalPseudocolumn };
        }
    }
}
