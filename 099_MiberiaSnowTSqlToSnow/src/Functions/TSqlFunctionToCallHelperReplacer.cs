/*
 * Handles calls to functions that the dependency graph marks as converted to procedures.
 * IsApplicable looks up the function's transformation pattern by symbol key. ReplaceNode first
 * rewrites arguments as named ones when the target procedure reorders them. The result then takes
 * one of three paths: it is returned unchanged when the original carries the don't-bind
 * decoration; it becomes a binding to a helper call inside a procedural helper; otherwise it gets
 * an ExpressionNotConverted issue and the original's migration status is set to Pending.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replacer for T-Sql function invocations whose function was converted to a procedure. Inside a
    /// procedural helper the invocation is replaced with a binding to a call emitted by
    /// <see cref="TSqlCallHelperGenerator"/>; otherwise it is marked as not converted.
    /// </summary>
    /// <inheritdoc/>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlFunctionToCallHelperReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlEmbeddedStatementContext>
    {
        /// <summary>
        /// Extra text passed to the ExpressionNotConverted issue message.
        /// </summary>
        private const string Queries = "CALLING PROCEDURES INSIDE QUERIES";

        private readonly TSqlToSnowNameTransformer nameTransformer;

        /// <summary>
        /// Creates a new instance of <see cref="TSqlFunctionToCallHelperReplacer"/>.
        /// </summary>
        [ImportingConstructor]
        public TSqlFunctionToCallHelperReplacer(TSqlToSnowNameTransformer nameTransformer)
        {
            this.nameTransformer = nameTransformer;
        }

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlEmbeddedStatementContext context)
        {
            var key = SqlSymbolKeyFactory.Instance.CreateKey(node);
            var graph = context.FunctionDependenciesGraph;
            // Without a dependency graph no function can be known as converted, so the call is
            // left for other replacers.
            if (graph == null)
                return false;

            var pattern = graph.GetPattern(key);
            return pattern == FunctionTargetTransformation.ConvertedToProcedure;
        }

        protected override bool ReplaceNode(SqlFunctionExpr node, TSqlEmbeddedStatementContext ctx, out SqlExpr result)
        {
            var originalNode = ctx.OriginalNode as SqlFunctionExpr;
            // When the original node is not a function call, the node is kept as it is but still
            // reported as replaced.
            if (originalNode == null)
            {
                result = node;
                return true;
            }

            var transformedCall = TSqlUdfCallerReplacer.UseNamedArgumentsForReorderedProcedure(
                originalNode, node, ctx, nameTransformer);

            // Decorations live on the original node, not on the transformed copy.
            if (Decorations.GetDecorationDontBindFunction(originalNode, ctx.ItemInstance))
            {
                result = transformedCall;
                return true;
            }

            if (ctx.ContainingHelpers.HasFlag(ContainingHelpers.Procedural))
                return ReplaceWithBindings(transformedCall, ctx, out result);

            return ReplaceAsEwi(transformedCall, ctx, out result);
        }

        private bool ReplaceAsEwi(SqlFunctionExpr node, TSqlEmbeddedStatementContext ctx, out SqlExpr result)
        {
            result = node;
            // The issue names the function as written, using NameFormat.AsIs, and adds the Queries
            // text.
            EwiProcessor.AddEwiDecoration(result, ctx, Snow.Issues.IssueName.ExpressionNotConverted, CommentPos.Above, FunctionArgumentUtils.GetFunctionName(node, NameFormat.AsIs), Queries);
            if (ctx.OriginalNode is SqlFunctionExpr original)
            {
                // The status is recorded on the original node, where the assessment reads
                // decorations.
                AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance, FunctionMigrationStatus.Pending);
            }
            return true;
        }

        private static bool ReplaceWithBindings(
            SqlFunctionExpr node,
            TSqlEmbeddedStatementContext ctx,
            out SqlExpr result)
        {
            var call = TSqlCallHelperGenerator.Instance.EmitCall(node, ctx);
            // This assigns a new list holding only the call, so earlier bindings are dropped; the
            // base class instead appends.
            ctx.Bindings = new List<JSExpr> { call };
            // The result is the bound expression emitted without a source node, so it refers only
            // to the binding just set.
            result = BindingTransformer.Instance.EmitBindedExpression(null);
            return true;
        }
    }
}
