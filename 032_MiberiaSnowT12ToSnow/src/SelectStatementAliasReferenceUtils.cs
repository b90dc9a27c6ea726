/*
 * Rewrites a SELECT body through a named replacer visitor that deals with column alias references,
 * then decides which column order the result keeps. The public rewrite builds a fresh alias
 * context for each call and runs the replacer on a copy that carries the collection's column list.
 * It then reads the flags the visit left in that context to pick the final column order. The
 * second entry point only runs a pre-order collector over a subquery and returns nothing.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;


namespace Miberia.Snow.T12ToSnow
{
    internal static class SelectStatementAliasReferenceUtils
    {
        /// <summary>
        /// Returns either the replacer's rewritten copy, carrying the input node's decorations, or
        /// the input node itself; both then pass through the column-order restore step.
        /// </summary>
        public static SqlSelectBody ExecuteAliasReferenceReplacer(SqlSelectBody node,
               QueryColumnCollection columnCollection,
               T12ToSnowReplacerContext ctx)
        {
            AliasReferenceContext aliasCtx = GetAliasReferenceContext(ctx, columnCollection);
            // The replacer works on a copy whose columns come from the collection, so the input
            // node stays untouched when the visit reports no change.
            SqlSelectBody aliasReferenceSelectBody = node.Copy(null, columnCollection.GetQueryColumnExpressioList().ToSeq<SqlExpr, SqlComma>(), null, ctx);
            Replacer<AliasReferenceContext> visitor = ctx.TransformationVisitors.GetReplacer<AliasReferenceContext>("AliasReferenceContract", Traversal.Default);
            IAst aliasReferenceAst = aliasReferenceSelectBody;
            var result = visitor.Execute(ref aliasReferenceAst, aliasCtx, ctx);

            SqlSelectBody changedAST;
            if (result)
            {
                changedAST = (SqlSelectBody)aliasReferenceAst;
                // The rewritten tree is new, so the input node's decorations are copied onto it
                // for later steps to find.
                ctx.CurrentItem.SourceBuilder.CopyDecorations(changedAST, node, true);
            }
            else
            {
                changedAST = node;
            }
             
            // This must run after the visit, because it reads
            // SomeColumnAliasReferenceMustBeReplaced, which starts false here and is only read
            // after the visit.
            return RestoreOriginalOrderIfIsApplicable(changedAST, aliasCtx);
        }

        public static void DecoratePotentialAliasReferences(SqlSelectBody subQuery, T12ToSnowReplacerContext ctx)
        {
            PotentialAliasReferenceContext aliasCtx = new PotentialAliasReferenceContext(ctx.ExceptionHandler) { TransformationContext = ctx };
            ExecuteAliasReferenceReplacer(subQuery, aliasCtx, ctx);
        }
        private static SqlSelectBody RestoreOriginalOrderIfIsApplicable(SqlSelectBody node, AliasReferenceContext aliasContext)
        {
            var columnCollection = aliasContext.ColumnCollection;
            // The condition reduces to "not must-replace, or should-replace". For example,
            // must-replace true with should-replace false returns the node as it is, and every
            // other case gets the collection's original column order.
            if (aliasContext != null &&  (( aliasContext.SomeColumnAliasReferenceMustBeReplaced && aliasContext.ShouldReplacePotentialReplacement)
                || !aliasContext.SomeColumnAliasReferenceMustBeReplaced))
            {
                return node.Copy(null, columnCollection.GetQueryColumnExpressioListByItsOriginalOrder().ToSeq<SqlExpr, SqlComma>(), null, aliasContext);
            }
            return node;
        }
        private static AliasReferenceContext GetAliasReferenceContext(T12ToSnowReplacerContext ctx, QueryColumnCollection columnCollection)
        {
            return new AliasReferenceContext(ctx.ExceptionHandler)
            {
                ColumnCollection = columnCollection,
                ShouldReplacePotentialReplacement = SelectBodyColumnOrderAffectsFunctionality(ctx),
                SomeColumnAliasReferenceMustBeReplaced = false,
                TransformationContext = ctx,
                AliasCollection = new System.Collections.Generic.Dictionary<string, Tuple<SqlExpr, int>>(StringComparer.OrdinalIgnoreCase),
                ColumnIndex = 0,
                AssessmentState = ctx.AssessmentState,
                ItemInstance = ctx.ItemInstance,
                TopLevelsInformation = ctx.TopLevelsInformation,
                CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy,
            };
        }
        private static bool SelectBodyColumnOrderAffectsFunctionality(T12ToSnowReplacerContext ctx)
        {
            var parents = ctx.GetParents();
            int thressholdForNoClosePlantheses = 3;

            // A parent count of exactly three returns false before the derived-table scan; two or
            // four parents go on to the scan.
            if (parents.Count == thressholdForNoClosePlantheses)
            {
                return false;
            }

            foreach (var item in parents)
            {
                // The first parent that is a derived table without a column name list gives false;
                // with no such parent the result is true.
                if (item is SqlDerivedTableFactor derivedTable
                    && !derivedTable.HasOptionType<SqlColumnNameList>())
                {
                    return false;
                }
            }
            return true;

        }
        private static void ExecuteAliasReferenceReplacer(SqlSelectBody node,
               PotentialAliasReferenceContext aliasCtx,
               T12ToSnowReplacerContext ctx)
        {
            // The collector's result is not kept, so any effect is whatever its pre-order visits
            // leave on the nodes or the context.
            Collector<PotentialAliasReferenceContext> collectorVisitor = ctx.TransformationVisitors.GetCollector<PotentialAliasReferenceContext>("VisitPotentialAliasReference", Traversal.PreOrder);
            collectorVisitor.Execute(node, aliasCtx, ctx);

        }
    }
}
