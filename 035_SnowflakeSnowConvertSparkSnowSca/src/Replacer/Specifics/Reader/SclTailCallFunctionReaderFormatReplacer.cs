/*
 * Checks each DataFrameReader.format(String) call in a read chain and decides whether it can be
 * dropped. ShouldTransform resolves the call against the nearest simple expression among the
 * parents. On a match, it records in the shared context whether the format argument is a literal
 * and whether the resulting format value is in the supported set. Transform then either records
 * one issue for the call, or replaces the call with the null placeholder that the
 * simple-expression reader replacer filters out of the tail list. It chooses the placeholder only
 * when the argument is a literal, the format is supported and the chain has a load call. The load
 * replacer also reads the supported flag when deciding how to rewrite load.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnow.Assessment;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Reader
{
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionReaderFormatReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        private const string FormatFunctionFullName = "org.apache.spark.sql.DataFrameReader.format(scala.String)";

        public override int Priority => 12;

        protected override bool ShouldTransform(SclTailCallFunction node, PySclReplacerContext context)
        {
            // The search takes the first simple expression found in Parents, so the format call
            // need not be a direct child of that expression.
            var parentSimpleExpr = context.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();

            if (parentSimpleExpr is null)
            {
                return false;
            }

            var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, parentSimpleExpr);

            if (symbol is null)
            {
                return false;
            }

            // The full name includes the (scala.String) signature, so only that overload of format
            // is handled.
            if (!symbol.FullName.Equals(FormatFunctionFullName))
            {
                return false;
            }

            ResetFlags(context);
            SetUpFlags(node, context);

            return true;
        }

        protected override bool Transform(SclTailCallFunction node, PySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
        {
            // The checks run in a fixed order and record at most one issue per call. A non-literal
            // argument hides an unsupported format, which in turn hides a missing load.
            if (!context.ReaderReplacerFlags.IsFormatParameterALiteral)
            {
                AddIssueElementIsNotALiteralValue(originalNode, context);
            }

            else if (!context.ReaderReplacerFlags.IsFormatParameterSupported)
            {
                AddIssueNotSupportedParameterFormat(originalNode, context);
            }

            else if (!context.ReaderReplacerFlags.HasLoadFunction)
            {
                AddIssueLoadFunctionMissing(originalNode, context);
            }

            else
            {
                // This placeholder is the node that the simple-expression reader replacer filters
                // out, so a fully handled format call disappears from the output chain.
                originalNode = SclNullNodeUtils.TailCallFunctionNullNode;
            }

            // In every issue branch the call is returned unchanged, and its issue is collected.
            result = originalNode;

            return true;
        }

        private void ResetFlags(IPySclReplacerContext context)
        {
            // The defaults assume a literal and an unsupported format until SetUpFlags inspects
            // this call.
            context.ReaderReplacerFlags.IsFormatParameterALiteral = true;
            context.ReaderReplacerFlags.IsFormatParameterSupported = false;
        }

        private void SetUpFlags(SclTailCallFunction node, IPySclReplacerContext context)
        {
            string formatLiteral = SclArgsResolver.GetArgLiteral(node, 0);

            var isFormatALiteral = formatLiteral is not null;
            context.ReaderReplacerFlags.IsFormatParameterALiteral = isFormatALiteral;

            if (isFormatALiteral is false)
            {
                context.ReaderReplacerFlags.IsFormatParameterSupported = true;
            }

            // When the chain scan found a format, that parsed value is checked. Only when the scan
            // left the format Unknown is this call's raw literal checked instead.
            string formatValue = context.ReaderReplacerFlags.IsFormatUndefined ? formatLiteral : context.ReadFormat.ToString();
            context.ReaderReplacerFlags.IsFormatParameterSupported = SclReaderWriterConstants.ReaderSupportedFormatValues.Contains(formatValue);
        }

        private SclExpr GetFormatArgumentExpr(SclTailCallFunction node)
        {
            return SclReplacerUtils.GetTailCallFunctionArguments(node).First();
        }

        private void AddIssueElementIsNotALiteralValue(SclTailCallFunction node, IPySclReplacerContext context)
        {
            // Because no literal is available, the issue names the text of the first argument
            // expression.
            var element = SclReplacerUtils.ToString(GetFormatArgumentExpr(node));
            var errorCode = SclIssueResources.GetInstance().IsNotALiteralValueIssueCode;
            var issue = context.IssueManager.GetAndRegisterIssue(errorCode, context.ProjectId, node, context.ShouldAddEwiToInventory, element);
            context.CollectEwi(issue);
        }

        private void AddIssueNotSupportedParameterFormat(SclTailCallFunction node, IPySclReplacerContext context)
        {
            var unsupportedElement = SclArgsResolver.GetArgLiteral(node, 0);
            var errorCode = SclIssueResources.GetInstance().FunctionWithParameterIsNotSupportedIssueCode;

            // The issue receives both the format function's full name and the literal that was
            // rejected.
            var issue = context.IssueManager.GetAndRegisterIssue(
                errorCode,
                context.ProjectId,
                node,
                context.ShouldAddEwiToInventory,
                FormatFunctionFullName,
                unsupportedElement);
            context.CollectEwi(issue);
        }

        private void AddIssueLoadFunctionMissing(SclTailCallFunction node, IPySclReplacerContext context)
        {
            var errorCode = SclIssueResources.GetInstance().MissingFunctionMethodChainingIssueCode;

            // The issue names load as the call missing from the method chain.
            var issue = context.IssueManager.GetAndRegisterIssue(
                errorCode,
                context.ProjectId,
                node,
                context.ShouldAddEwiToInventory,
                "org.apache.spark.sql.DataFrameReader.load");
            context.CollectEwi(issue);
        }
    }
}
