using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SparkCommon.MappingLoader.Delegate;
using Snowflake.SparkCommon.MappingLoader.Model;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow
{
    /// <summary>
    /// A mapping replacer.
    /// </summary>
    /// <typeparam name="TInput">The input node of the replacer.</typeparam>
    /// <typeparam name="TResult">The result type of the replacer.</typeparam>
    public abstract class SclMappingReplacer<TInput, TResult>
        : SclReplacer<TInput, TResult>, IMapDelegateRule
        where TInput : class, ISclCompound
        where TResult : class, ISclCompound
    {
        /// <inheritdoc cref="IMapDelegateRule.RuleMappings" />
        public IMappings RuleMappings { get; set; } = new Mappings();

        /// <inheritdoc cref="ReplaceAstDelegate{TRootAst, TInput, TResult, TContext}.Priority" />
        public override int Priority => 3;

        public Type Delegator => typeof(TInput);

        /// <inheritdoc cref="SclReplacer{TInput, TResult}.ShouldTransform" />
        protected override bool ShouldTransform(TInput node, PySclReplacerContext context)
        {
            // The lookup runs before the error check, so resolving the symbol happens even for
            // error nodes; both conditions must hold to transform.
            var mappingRules = GetMatchingMappings(node, context);
            // A null array makes the comparison false, so a node with no rule is never applicable.
            return !node.IsError && mappingRules?.Length > 0;
        }

        /// <inheritdoc cref="SclReplacer{TInput, TResult}.Transform" />
        protected override bool Transform(
            TInput node,
            PySclReplacerContext context,
            TInput originalNode,
            out TResult result
        )
        {
            // Rules are looked up on the original node rather than the current one, because the
            // current node may already have been rewritten and no longer resolve to the mapped
            // symbol.
            var mappingRules = GetMatchingMappings(originalNode, context);
            return Transform(mappingRules, node, context, out result);
        }

        /// <summary>
        /// Transforms the specified node with the specified mappings.
        /// </summary>
        /// <param name="matchingMappings">The mapping rule.</param>
        /// <param name="node">The node to transform.</param>
        /// <param name="context">The current context.</param>
        /// <param name="result">The result.</param>
        /// <returns>The task with a value indicating if the node was transformed succesfully.</returns>
        protected abstract bool Transform(
            IMapping[] matchingMappings,
            TInput node,
            PySclReplacerContext context,
            out TResult result
        );

        /// <summary>
        /// Gets a matching mapping values.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The context.</param>
        protected virtual IMapping GetMatchingMapping(TInput node, PySclReplacerContext ctx)
        {
            // An unresolved symbol gives a null full name, and the lookup is then made with null.
            var symbol = ctx.SclSymbolResolver.GetSymbol(node);
            return RuleMappings.GetMappingValue(symbol?.FullName);
        }

        /// <summary>
        /// Gets a matching mapping values.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The context.</param>
        protected virtual IMapping[] GetMatchingMappings(TInput node, PySclReplacerContext ctx)
        {
            var mapping = GetMatchingMapping(node, ctx);
            // Wraps the single rule as a one-element array, or returns null when nothing matches,
            // which ShouldTransform treats as not applicable.
            return mapping == null ? null : new[] { mapping };
        }
    }
}
