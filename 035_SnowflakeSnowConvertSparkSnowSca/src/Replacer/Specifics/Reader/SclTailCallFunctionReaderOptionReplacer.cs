using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnow.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Reader;

/// <summary>
/// Scala replacer for a SclTailCallFunction with a DataframeReader
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionReaderOptionReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
{
    /// <summary>
    /// Priority orders this replacer among the other Scala-&gt;Snow replacers; changing it can
    /// change which replacer sees the option call first.
    /// </summary>
    public override int Priority => 11;

    /// <summary>
    /// Written by ShouldTransform and read later by AddIssueNotSupportedParameterOption, so it
    /// carries state between the two calls on the same instance.
    /// </summary>
    private string FunctionOptionName = string.Empty;

    // Full name of org.apache.spark.sql.DataFrameReader.option() functions
    // https://spark.apache.org/docs/2.4.0/api/scala/index.html#org.apache.spark.sql.DataFrameReader
    private static readonly HashSet<string> OptionFunctionFullName = new()
    {
        "org.apache.spark.sql.DataFrameReader.option(scala.String,scala.String)",
        "org.apache.spark.sql.DataFrameReader.option(scala.String,scala.Double)",
        "org.apache.spark.sql.DataFrameReader.option(scala.String,scala.Long)",
        "org.apache.spark.sql.DataFrameReader.option(scala.String,scala.Boolean)"
    };

    /// <summary>
    /// Matches only option() calls whose resolved full name is one of the four overloads, then
    /// computes the reader flags on the context; returns true when any flag calls for an issue.
    /// </summary>
    protected override bool ShouldTransform(SclTailCallFunction node, PySclReplacerContext context)
    {
        if (context.Parent is not SclSimpleExprBase simpleExprBase)
        {
            return false;
        }

        // The symbol is resolved with the parent expression, since the tail call alone does not
        // carry the receiver type.
        ISclSymbol symbol = context.SclSymbolResolver.GetSymbolWithParent(node, simpleExprBase);

        if (symbol is null)
        {
            return false;
        }

        if (!OptionFunctionFullName.Contains(symbol.FullName))
        {
            return false;
        }

        // Saved here because Transform has no symbol; the not-supported issue message reports this
        // full overload name.
        FunctionOptionName = symbol.FullName;

        // Flags live on the shared context, so they are reset before each option call to keep one
        // call's result from leaking into the next.
        ResetFlags(context);

        SetUpFlags(node, context);

        // The same three conditions decide the issue in Transform, so these two checks must stay
        // in step.
        return context.ReaderReplacerFlags.IsFormatUndefined
            || !context.ReaderReplacerFlags.IsOptionParameterALiteral
            || !context.ReaderReplacerFlags.IsOptionParameterSupported;
    }

    /// <summary>
    /// Only one issue is raised per call, in the order format, literal, supported; the node itself
    /// is returned unchanged.
    /// </summary>
    protected override bool Transform(
        SclTailCallFunction node,
        PySclReplacerContext context,
        SclTailCallFunction originalNode,
        out SclTailCallFunction result)
    {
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
        result = originalNode;
        return true;
    }

    /// <summary>
    /// Reset flags for next check
    /// </summary>
    /// <param name="context">Context to reset</param>
    private void ResetFlags(IPySclReplacerContext context)
    {
        context.ReaderReplacerFlags.IsOptionParameterALiteral = true;
        context.ReaderReplacerFlags.IsOptionParameterSupported = true;
    }

    /// <summary>
    /// Set up flags for next check
    /// </summary>
    /// <param name="node">Current Node</param>
    /// <param name="context">Context to retrieve flags</param>
    private void SetUpFlags(SclTailCallFunction node, IPySclReplacerContext context)
    {
        // With no known format, support cannot be judged, so both flags are forced false and no
        // argument is examined.
        if (context.ReaderReplacerFlags.IsFormatUndefined)
        {
            context.ReaderReplacerFlags.IsOptionParameterALiteral = context.ReaderReplacerFlags.IsOptionParameterSupported = false;
            return;
        }
        // Only the first argument, the option key, is tested for being a literal.
        string? literal = SclArgsResolver.GetArgLiteral(node, 0);
        bool isAliteral = literal is not null;
        context.ReaderReplacerFlags.IsOptionParameterALiteral = isAliteral;
        if (!isAliteral)
        {
            // A non-literal key is also treated as unsupported so the flags stay consistent.
            context.ReaderReplacerFlags.IsOptionParameterSupported = false;
            return;
        }
        // ReadFormat is asserted non-null here because the undefined-format case already returned
        // above.
        context.ReaderReplacerFlags.IsOptionParameterSupported =
           ReaderParameterOptionSupportedResources.IsParameterSupportedOption(context.ReadFormat!, literal!);

    }

    /// <summary>
    /// Get the expr of the argument key
    /// </summary>
    /// <param name="node">Node to get the argument</param>
    /// <returns>the expr of the argument key</returns>
    private SclExpr GetKeyArgumentExpr(SclTailCallFunction node) =>
        SclReplacerUtils.GetTailCallFunctionArguments(node).First();

    /// <summary>
    /// Add issue of a DataFrameReader format builder is undefined
    /// </summary>
    /// <param name="node">Node to add the issue</param>
    /// <param name="context">Context to add the issue</param>
    private void AddIssueReaderFormatOnDataFrameReaderIsUndefined(SclTailCallFunction node, IPySclReplacerContext context)
    {
        string issueCode = SclIssueResources.GetInstance().ReaderFormatOnDataFrameReaderIsUndefinedIssueCode;
        string errorMessage = context.IssueManager.GetAndRegisterIssue(issueCode, context.ProjectId, node, context.ShouldAddEwiToInventory);
        context.CollectEwi(errorMessage);
    }

    /// <summary>
    /// Add issue of a DataFrameReader option with no literal key
    /// </summary>
    /// <param name="node">Node to add the issue</param>
    /// <param name="context">Context to add the issue</param>
    private void AddIssueElementIsNotALiteralValue(SclTailCallFunction node, IPySclReplacerContext context)
    {
        // The key expression is rendered as source text for the message, since it has no literal
        // value.
        string keyParameter = SclReplacerUtils.ToString(GetKeyArgumentExpr(node));
        string issueCode = SclIssueResources.GetInstance().IsNotALiteralValueIssueCode;
        string errorMessage = context.IssueManager.GetAndRegisterIssue(issueCode, context.ProjectId, node, context.ShouldAddEwiToInventory, keyParameter);
        context.CollectEwi(errorMessage);
    }

    /// <summary>
    /// Add issue for a not supported option
    /// </summary>
    /// <param name="node">Node to add the issue</param>
    /// <param name="context">Context to add the issue</param>
    private void AddIssueNotSupportedParameterOption(SclTailCallFunction node, IPySclReplacerContext context)
    {
        // Reaching this path implies the key is a literal; index 1 additionally assumes the value
        // argument resolves as a literal too.
        string[] parameters = SclArgsResolver.GetArgsLiteral(node);
        string readFormat = parameters[0];
        string parameterOption = parameters[1];
        // Key and value are joined with a comma, e.g. key "header" and value "true" give
        // "header,true".
        string parameterKeyValue = string.Join(",", readFormat, parameterOption);
        string issueCode = SclIssueResources.GetInstance().FunctionWithParameterIsNotSupportedIssueCode;
        string errorMessage = context.IssueManager.GetAndRegisterIssue(issueCode, context.ProjectId, node, context.ShouldAddEwiToInventory, FunctionOptionName, parameterKeyValue);
        context.CollectEwi(errorMessage);
    }
}
