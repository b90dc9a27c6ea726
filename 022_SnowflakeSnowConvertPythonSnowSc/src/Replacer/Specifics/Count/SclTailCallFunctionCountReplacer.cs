/*
 * Replaces calls that resolve to Spark's functions.count(scala.String) with a count call built by
 * SclReplacerUtil.GetCountFunction from the names "count" and "col". ShouldTransform matches only
 * that exact overload by full name, and Transform always reports success. GenerateArgument is a
 * static helper that rebuilds a parenthesized argument list around the same expressions.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Utils;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Count
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionCountReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        private const string CountFullName = "org.apache.spark.sql.functions.count(scala.String)";
        private const string Name = "count";
        private const string Col = "col";

        public override int Priority => 7;

        internal static SclParArgumentExprs GenerateArgument(SclArgumentExprs exprs)
        {
            // Argument lists of any other form give null instead of a new list.
            if (exprs is not SclParArgumentExprs par)
            {
                return null;
            }

            var newArg = par.Exprs.Value;
            // A new parenthesized list is created around the expression sequence taken from par.
            return Scl.ParArgumentExprs(newArg);
        }

        protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context)
        {
            return SclReplacerUtil.MatchFullName(node, context, CountFullName);
        }

        protected override bool Transform(SclTailCallFunction node, IPySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
        {
            // GetCountFunction decides how Name and Col are combined into the replacement call.
            result = SclReplacerUtil.GetCountFunction(node, Name, Col);
            return true;
        }
    }
}
