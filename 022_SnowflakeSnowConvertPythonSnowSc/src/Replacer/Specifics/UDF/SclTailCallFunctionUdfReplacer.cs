/*
 * Flags calls to `org.apache.spark.sql.functions.udf`. Matching resolves the call together with
 * its nearest `SclSimpleExprBase` ancestor and compares the cleaned full name. `Transform` counts
 * the arguments and registers a catalog issue for one argument or for two. Any other count records
 * nothing. The node itself is always returned unchanged, so this replacer only adds issues.
 */
using Zenletia.Common.Tools.Composition; 
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using SmaIssues = Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources.SmaIssues;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.UDF
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionUdfReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        private const string UdfFullName = "org.apache.spark.sql.functions.udf";

        public override int Priority => 16;

        protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context)
        {
            var sclSimpleExpr = context.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
            return SparkFullNameUtils.CleanFullName(context.SclSymbolResolver.GetSymbolWithParent(node, sclSimpleExpr)?.FullName) == UdfFullName;
        }

        protected override bool Transform(SclTailCallFunction node, IPySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
        {
            var argumentsQuantity = SclReplacerUtils.GetNumberOfArguments(node);
            // The two counts map to different issues: one argument may behave differently, and two
            // arguments are not supported.
            if (argumentsQuantity == 1)
            {
                SclReplacerUtils.RegisterAndCollectIssue(context.EwiCatalog.GetIssue(SmaIssues.Scala.UdfWithOneArgMayBehaveDifferently), context, node);
            }
            else if (argumentsQuantity == 2)
            {
                SclReplacerUtils.RegisterAndCollectIssue(context.EwiCatalog.GetIssue(SmaIssues.Scala.UdfWithTwoArgsIsNotSupported), context, node);
            }
            // The call is kept as written; `true` still reports the node as handled.
            result = node;
            return true;
        }
    }
}
