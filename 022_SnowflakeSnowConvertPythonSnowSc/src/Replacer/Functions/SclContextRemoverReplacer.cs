/*
 * Removes calls to the listed broadcast and parallelize functions from Scala simple expressions
 * and splices the wrapped argument expression into their place. ShouldTransform checks whether any
 * direct child tail call resolves to a listed symbol. Transform then finds that call and takes the
 * first simple expression inside its first argument. It rebuilds that expression with its own tail
 * expressions followed by the tail expressions that came after the removed call. Anything before
 * the removed call is dropped. For example, `x.broadcast(df).filter(c)` becomes `df.filter(c)`.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Mappings;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Zenletia.Common.AST;
using CommentUtils = Snowflake.SnowConvert.SparkCommon.Assessment.Utils.CommentUtils;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions
{
    [Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SclContextRemoverReplacer : SclReplacer<SclSimpleExprBase, SclSimpleExprBase>
    {
        /// <summary>
        /// Matched exactly against the resolver's full symbol name, including the parameter
        /// signature text, with no cleaning step, so an entry must reproduce that text character
        /// for character.
        /// </summary>
        private static readonly ICollection<string> FunctionsToRemoveFullNames = new List<string>
        {
            "org.apache.spark.sql.functions.broadcast(org.apache.spark.sql.DataFrame)",
            "org.apache.spark.sql.functions.broadcast[T](df: org.apache.spark.sql.Dataset[T])",
            "org.apache.spark.SparkContext.parallelize(scala.Seq[scala.Any])",
            "org.apache.spark.SparkContext.parallelize(scala.Seq[scala.Any],scala.Int)"
        };

        public override int Priority => 2;

        protected override bool ShouldTransform(SclSimpleExprBase node, IPySclReplacerContext context) => 
            node.Children(false)
            .OfType<SclTailCallFunction>()
            .Any(child => HasToRemoveFunction(node, child, context));

        protected override bool Transform(SclSimpleExprBase node, IPySclReplacerContext context, SclSimpleExprBase originalNode, out SclSimpleExprBase result)
        {
            // Sets the out value first so that both false returns hand back the node unchanged.
            result = node;
            var descendents = node.Children(false).ToArray();
            var funcNodeToRemove = descendents.OfType<SclTailCallFunction>().FirstOrDefault(child => HasToRemoveFunction(node, child, context));

            if (funcNodeToRemove == null)
            {
                // If nothing resolves with the current node as parent, symbol resolution is
                // retried with the untransformed original node as parent.
                funcNodeToRemove = descendents.OfType<SclTailCallFunction>().FirstOrDefault(child => HasToRemoveFunction(originalNode, child, context));
                if (funcNodeToRemove == null)
                {
                    return false;
                }
            }

            // Index 0 selects the call's first argument, and a missing argument yields null here.
            var argInfo = SclArgsResolver.GetArgInfo(funcNodeToRemove, 0);
            var expr = argInfo?.Expr.DescendentCompounds().OfType<SclSimpleExprBase>().FirstOrDefault();

            if (expr == null)
            {
                return false;
            }

            // Skips up to and including the removed call, keeping only the tail expressions that
            // follow it.
            var tailExpressions = descendents.SkipWhile(x => !x.Equals(funcNodeToRemove))
                .Skip(1)
                .OfType<SclTailExpr>();

            // The argument's own tail expressions come first, so `df.select(a)` wrapped and
            // followed by `.show()` yields `df.select(a).show()`.
            var concatenated = expr.TailExpr.Concat(tailExpressions).ToArray();

            result = expr.Copy(concatenated);

            return true;
        }

        private static bool HasToRemoveFunction(SclSimpleExprBase parent, SclTailCallFunction child, IPySclReplacerContext context)
        {
            // The parent is passed along with the call so the resolver can find the call's symbol
            // in the context of the enclosing expression.
            var funcNameSymbol = context.SclSymbolResolver.GetSymbolWithParent(child, parent);
            return funcNameSymbol != null && FunctionsToRemoveFullNames.Contains(funcNameSymbol.FullName);
        }
    }
}
