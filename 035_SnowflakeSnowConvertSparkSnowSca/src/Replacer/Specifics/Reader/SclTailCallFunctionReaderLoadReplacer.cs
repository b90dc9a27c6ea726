/*
 * Rewrites a DataFrameReader.load call in any of its three listed overloads. It does so only when
 * the shared context marks the chain's format as supported and the call is load(String). In that
 * case the call is renamed to the lowercased format name and keeps its arguments. Every other
 * matched load call is left as is, and an unsupported-function issue naming its full signature is
 * recorded.
 */
using System.Linq;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;
using Snowflake.SnowConvert.SparkSnow.Assessment;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Reader
{
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionReaderLoadReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        private static readonly HashSet<string> LoadFunctionFullName = new HashSet<string>
        {
            "org.apache.spark.sql.DataFrameReader.load()",
            "org.apache.spark.sql.DataFrameReader.load(scala.String)",
            "org.apache.spark.sql.DataFrameReader.load(_Seq[scala.String])"
        };

        private const string SupportedParameter = "(scala.String)";

        public override int Priority => 5;

        protected override bool ShouldTransform(SclTailCallFunction node, PySclReplacerContext context)
        {

            // Unlike in the format replacer, the load call must be a direct child of a simple
            // expression.
            if (context.Parent is not SclSimpleExprBase parentSimpleExpr)
            {
                return false;
            }

            var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, parentSimpleExpr);
            if (symbol is null)
            {
                return false;
            }

            return LoadFunctionFullName.Contains(symbol.FullName);
        }

        protected override bool Transform(SclTailCallFunction node, PySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
        {
            result = originalNode;
            var parentSimpleExpr = context.Parent as SclSimpleExprBase;
            // The symbol is resolved again here. ShouldTransform already ensured it is not null
            // for this same parent.
            var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, parentSimpleExpr);

            // load() and load(Seq) never take this branch. Neither does load(String) while
            // IsFormatParameterSupported is false.
            if (context.ReaderReplacerFlags.IsFormatParameterSupported && symbol.FullName.EndsWith(SupportedParameter))
            {
                result = TransformLoadFunction(node, context);
            }
            else
            {

                CommentLoadFunction(node, context, symbol);
            }

            return true;
        }

        private void CommentLoadFunction(SclTailCallFunction node, IPySclReplacerContext context, ISclSymbol symbol)
        {
            var errorCode = SclIssueResources.GetInstance().NotSupportedIssueCode;
            var issue = context.IssueManager.GetAndRegisterIssue(errorCode, context.ProjectId, node, context.ShouldAddEwiToInventory, symbol.FullName);
            context.CollectEwi(issue);
        }

        private SclTailCallFunction TransformLoadFunction(SclTailCallFunction node, IPySclReplacerContext context)
        {
            // The new name is the context's ReadFormat text, lowercased. For example, if it prints
            // as Parquet, load(path) becomes parquet(path).
            var formatName = SclReplacerUtils.CreatePath1(context.ReadFormat.ToString().ToLower());
            return node.Copy(id: formatName);
        }
    }
}
