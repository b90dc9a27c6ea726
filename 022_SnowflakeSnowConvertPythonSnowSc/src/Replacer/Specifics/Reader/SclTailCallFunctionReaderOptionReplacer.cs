/*
 * Reports conversion issues for DataFrameReader.option(key, value) calls instead of rewriting
 * them. ShouldTransform resolves the call, stores its signature, and recomputes the shared reader
 * flags in the context. It selects the call only when the reader format is undefined, the key is
 * not a literal, or the key is not supported for the current read format. Transform then registers
 * exactly one issue, chosen in that order, and returns the node unchanged.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Reader
{
    [Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SclTailCallFunctionReaderOptionReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        /// <summary>
        /// Holds the signature of the last call that ShouldTransform matched. Transform reads it
        /// when reporting an unsupported option, so the two calls must run in that order for the
        /// same node.
        /// </summary>
        private string FunctionOptionName = string.Empty;
        private static readonly HashSet<string> OptionFunctionFullName = new()
        {
            "org.apache.spark.sql.DataFrameReader.option(scala.String,scala.String)",
            "org.apache.spark.sql.DataFrameReader.option(scala.String,scala.Double)",
            "org.apache.spark.sql.DataFrameReader.option(scala.String,scala.Long)",
            "org.apache.spark.sql.DataFrameReader.option(scala.String,scala.Boolean)"
        };

        public override int Priority => 11;

        protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context)
        {
            // The resolver needs the enclosing simple expression as the call's parent, so a call
            // with any other parent is skipped.
            if (context.ReplaceContext.Parent is not SclSimpleExprBase scn)
            {
                return false;
            }

            var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, scn);
            if (symbol == null)
            {
                return false;
            }

            if (!OptionFunctionFullName.Contains(symbol.FullName))
            {
                return false;
            }

            FunctionOptionName = symbol.FullName;

            // Both flags start at true, and SetUpFlags then sets each of them on every path.
            // IsFormatUndefined is only read in this class, never written.
            ResetFlags(context);
            SetUpFlags(node, context);

            return context.ReaderReplacerFlags.IsFormatUndefined || !context.ReaderReplacerFlags.IsOptionParameterALiteral || !context.ReaderReplacerFlags.IsOptionParameterSupported;
        }

        protected override bool Transform(
            SclTailCallFunction node,
            IPySclReplacerContext context,
            SclTailCallFunction originalNode,
            out SclTailCallFunction result)
        {
            // The checks follow the order in which the flags are derived. An undefined format
            // hides the other two problems, and a non-literal key hides the support check.
            if (context.ReaderReplacerFlags.IsFormatUndefined)
            {
                AddIssueReaderFormatOnDataFrameReaderIsUndefined(node, context);
            }
            else if (!context.ReaderReplacerFlags.IsOptionParameterALiteral)
            {
                AddIssueElementIsNotALiteralValue(node, context);
            }
            else
            {
                AddIssueNotSupportedParameterOption(node, context);
            }

            // The original node is returned unchanged; the only effect is the issue collected
            // through context.CollectEwi.
            result = originalNode;

            return true;
        }

        private void ResetFlags(IPySclReplacerContext context)
        {
            context.ReaderReplacerFlags.IsOptionParameterALiteral = true;
            context.ReaderReplacerFlags.IsOptionParameterSupported = true;
        }

        private void SetUpFlags(SclTailCallFunction node, IPySclReplacerContext context)
        {
            if (context.ReaderReplacerFlags.IsFormatUndefined)
            {
                // With no known format nothing more can be checked, so both flags are cleared
                // without reading the arguments.
                context.ReaderReplacerFlags.IsOptionParameterALiteral = context.ReaderReplacerFlags.IsOptionParameterSupported = false;
                return;
            }

            var parameterName = SclArgsResolver.GetArgLiteral(node, 0);
            // A null from GetArgLiteral for the first argument marks the key as both non-literal
            // and unsupported, and the support lookup is skipped.
            var wasNotALiteral = parameterName == null;
            context.ReaderReplacerFlags.IsOptionParameterALiteral = !wasNotALiteral;
            if (wasNotALiteral)
            {
                context.ReaderReplacerFlags.IsOptionParameterSupported = false;
                return;
            }

            context.ReaderReplacerFlags.IsOptionParameterSupported = ReaderParameterOptionSupportedResources.IsParameterSupportedOption(context.ReadFormat, parameterName);
        }

        private SclExpr GetKeyArgumentExpr(SclTailCallFunction node)
        {
            return SclReplacerUtils.GetTailCallFunctionArguments(node).First();
        }

        private void AddIssueReaderFormatOnDataFrameReaderIsUndefined(SclTailCallFunction node, IPySclReplacerContext context)
        {
            var readerFormatOnDataFrameReaderIsUndefinedIssueCode = SclIssueResources.GetInstance().ReaderFormatOnDataFrameReaderIsUndefinedIssueCode;
            var ewi = context.IssueManager.GetAndRegisterIssue(readerFormatOnDataFrameReaderIsUndefinedIssueCode, context.ProjectId, node, context.ShouldAddEwiToInventory);
            context.CollectEwi(ewi);
        }

        private void AddIssueElementIsNotALiteralValue(SclTailCallFunction node, IPySclReplacerContext context)
        {
            var keyArgumentNode = SclReplacerUtils.ToString(GetKeyArgumentExpr(node));
            var isNotALiteralValueIssue = SclIssueResources.GetInstance().IsNotALiteralValueIssueCode;
            var ewi = context.IssueManager.GetAndRegisterIssue(isNotALiteralValueIssue, context.ProjectId, node, context.ShouldAddEwiToInventory, keyArgumentNode);
            context.CollectEwi(ewi);
        }

        private void AddIssueNotSupportedParameterOption(SclTailCallFunction node, IPySclReplacerContext context)
        {
            var argsLiteral = SclArgsResolver.GetArgsLiteral(node);
            // Indexes 0 and 1 rely on both arguments yielding literals. Every signature in
            // OptionFunctionFullName takes exactly two parameters.
            var functionOptionName = argsLiteral[0];
            var keyValue = argsLiteral[1];
            var args = string.Join(",", new[] { functionOptionName, keyValue });
            var notRecognizedParamIssue = SclIssueResources.GetInstance().FunctionWithParameterIsNotSupportedIssueCode;
            // The issue receives two values: the full option signature captured by
            // ShouldTransform, and the key and value literals joined by a comma.
            var ewi = context.IssueManager.GetAndRegisterIssue(notRecognizedParamIssue, context.ProjectId, node, context.ShouldAddEwiToInventory, this.FunctionOptionName, args);
            context.CollectEwi(ewi);
        }
    }
}
