/*
 * Checks each DataFrameReader.format(String) call in a chain and either reports why it cannot be
 * converted or swaps it for the null-node marker. ShouldTransform recomputes two flags on the
 * shared context from the call's first argument and from the format that the read replacer stored
 * earlier. Transform tests three conditions in a fixed order: a literal argument, a supported
 * value and a load call in the chain. It registers an issue only for the first condition that
 * fails. When all three hold, the call becomes the marker, which the read replacer removes from
 * the tail; the load replacer then renames load after the format.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Zenletia.Common.AST;
using System.Linq;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Reader;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionReaderFormatReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
{
    private const string FormatFunctionFullName = "org.apache.spark.sql.DataFrameReader.format(scala.String)";
    public override int Priority => 12;

    protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context)
    {
        // The first SclSimpleExprBase in Parents is used as the context for symbol resolution.
        // Without one, the call is not matched.
        var parent = context.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
        if (parent is null) return false;
        var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, parent);
        if (symbol is null) return false;
        if (!symbol.FullName.Equals(FormatFunctionFullName)) return false;
        
        ResetFlags(context);
        SetUpFlags(node, context);
        
        // Every format(String) call is accepted; Transform decides whether it is kept with an
        // issue or removed.
        return true;
    }

    protected override bool Transform(
        SclTailCallFunction node,
        IPySclReplacerContext context,
        SclTailCallFunction originalNode,
        out SclTailCallFunction result)
    {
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
            // The read replacer's Transform drops tails equal to this marker, so the format call
            // disappears from the converted chain.
            originalNode = SclNullNodeUtils.TailCallFunctionNullNode;
        }
        
        result = originalNode;
        return true;
    }

    private void ResetFlags(IPySclReplacerContext context)
    {
        // These are starting values for the current format call; SetUpFlags overwrites both of
        // them.
        context.ReaderReplacerFlags.IsFormatParameterALiteral = true;
        context.ReaderReplacerFlags.IsFormatParameterSupported = false;
    }

    private void SetUpFlags(SclTailCallFunction node, IPySclReplacerContext context)
    {
        var format = SclArgsResolver.GetArgLiteral(node, 0);
        var isFormatALiteral = format is not null;
        context.ReaderReplacerFlags.IsFormatParameterALiteral = isFormatALiteral;
        if (!isFormatALiteral) context.ReaderReplacerFlags.IsFormatParameterSupported = true;
        // If the read replacer found no known format, the raw literal is looked up. Otherwise the
        // name of the parsed format is looked up. For example, with ReadFormat UNKNOWN, the
        // literal text itself is searched in ReaderSupportedFormatValues.
        string formatParameter = context.ReaderReplacerFlags.IsFormatUndefined ? format : context.ReadFormat.ToString();
        context.ReaderReplacerFlags.IsFormatParameterSupported = SclReaderWriterConstants.ReaderSupportedFormatValues.Contains(formatParameter);
    }

    private SclExpr GetFormatArgumentExpr(SclTailCallFunction node)
    {
        return SclReplacerUtils.GetTailCallFunctionArguments(node).First();
    }

    private void AddIssueElementIsNotALiteralValue(SclTailCallFunction node, IPySclReplacerContext context)
    {
        // The argument is not a literal, so its source text is passed as the issue's message
        // parameter.
        var format = SclReplacerUtils.ToString(GetFormatArgumentExpr(node));
        var issueCode = SclIssueResources.GetInstance().IsNotALiteralValueIssueCode;
        var comment =  context.IssueManager.GetAndRegisterIssue(
            issueCode,
            context.ProjectId,
            node,
            context.ShouldAddEwiToInventory,
            format);
        context.CollectEwi(comment);
    }

    private void AddIssueNotSupportedParameterFormat(SclTailCallFunction node, IPySclReplacerContext context)
    {
        // The issue names the format function's full signature together with the unsupported
        // literal.
        var format = SclArgsResolver.GetArgLiteral(node, 0);
        var issueCode = SclIssueResources.GetInstance().FunctionWithParameterIsNotSupportedIssueCode;
        var comment =  context.IssueManager.GetAndRegisterIssue(
            issueCode,
            context.ProjectId,
            node,
            context.ShouldAddEwiToInventory,
            FormatFunctionFullName,
            format);
        context.CollectEwi(comment);
    }

    private void AddIssueLoadFunctionMissing(SclTailCallFunction node, IPySclReplacerContext context)
    {
        // The missing function is named without a signature, since any load overload would satisfy
        // the check.
        var issueCode = SclIssueResources.GetInstance().MissingFunctionMethodChainingIssueCode;
        var comment =  context.IssueManager.GetAndRegisterIssue(
            issueCode,
            context.ProjectId,
            node,
            context.ShouldAddEwiToInventory,
            "org.apache.spark.sql.DataFrameReader.load");
        context.CollectEwi(comment);
    }
    
}
