/*
 * Formats the error texts logged when collecting, opening or closing the scope of a Scala AST node
 * fails. Each template is concatenated once with Environment.NewLine and filled by string.Format.
 * The values come from the node's type and name, the package, the file id, the line and the
 * statement taken from the context.
 */
using System;

using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

public static class ErrorMessageUtils
{
    /// <summary>
    /// Chosen by isScope in GetCollectErrorMessage to fill placeholder {2} of the collect template.
    /// </summary>
    internal const string ScopeErrorMessage = "The node and its children will be skipped.";
    internal const string NoScopeErrorMessage = "The node will be skipped.";

    /// <summary>
    /// Placeholders are {0} node type, {1} package, {2} skip message, {3} file id, {4} line and {5}
    /// statement; the argument order at the Format call must match.
    /// </summary>
    private static readonly string CollectGeneralErrorMessage = string.Concat([
        "An error occurred at collect for node of type '{0}' in '{1}' package.", Environment.NewLine,
        "{2}", Environment.NewLine,
        "Location: '{3}'", Environment.NewLine,
        "Line number: '{4}'", Environment.NewLine,
        "Statement: '{5}'", Environment.NewLine
    ]);

    /// <summary>
    /// Filled from the array built by GetScopeErrorMessagesValues, whose element order maps to {0}
    /// name through {6} detail; the close-scope template uses the same order.
    /// </summary>
    private static readonly string OpenScopeErrorMessage = string.Concat([
        "An error occurred at 'OpenScope for node with name '{0}' of type '{1}' in '{2}' package.", Environment.NewLine,
        "The node and its children will be skipped.", Environment.NewLine,
        "Location: '{3}'", Environment.NewLine,
        "Line number: '{4}'", Environment.NewLine,
        "Statement: '{5}'", Environment.NewLine,
        "Detail: '{6}'",
    ]);

    /// <summary>
    /// The doubled braces survive interpolation as a literal {0}, which string.Format later
    /// replaces with the name.
    /// </summary>
    private static readonly string ExceptionOpenScopeErrorMessage =
        $"Can't OpenScope for symbol named: '{{0}}'";

    private static readonly string CloseScopeErrorMessage = string.Concat([
        "An error ocurred at 'CloseScope for node with name '{0}' of type '{1}' in '{2}' package.", Environment.NewLine,
        "The node and its children will be skipped.", Environment.NewLine,
        "Location: '{3}'", Environment.NewLine,
        "Line number: '{4}'", Environment.NewLine,
        "Statement: '{5}'", Environment.NewLine,
        "Detail: '{6}'"
    ]);

    private static readonly string ExceptionCloseScopeErrorMessage =
        $"Can't CloseScope for node named: '{{0}}'";

    public static string GetCollectErrorMessage(bool isScope, IPySclCollectorContext ctx, ISclAst node)
    {
        var message = isScope ? ErrorMessageUtils.ScopeErrorMessage : ErrorMessageUtils.NoScopeErrorMessage;
        // A null FullName becomes empty text.
        var nodeType = node.GetType().FullName ?? string.Empty;
        var lineNumber = NodeUtils.GetLine(ctx.CurrentItem.Source.GetLocatorToken(), node);
        var statement = NodeUtils.GetStatement(ctx, node);
        // The file id is looked up by the current file name here, while the scope messages look it
        // up by ctx.FileId.
        var id = FileIdStorage.GetInstance().Get(ctx.CurrentFileName);
        return string.Format(CollectGeneralErrorMessage, nodeType, ctx.ScalaCurrentPackageName, message, id, lineNumber, statement);
    }

    public static string GetOpenScopeErrorMessage(IPySclContext ctx, ISclAst node, string exceptionMessage)
    {
        var messagesValues = GetScopeErrorMessagesValues(ctx, node, exceptionMessage);
        return string.Format(OpenScopeErrorMessage, messagesValues);
    }

    public static string GetCloseScopeErrorMessage(
        IPySclContext ctx,
        ISclAst node,
        string exceptionMessage)
    {
        var messagesValues = GetScopeErrorMessagesValues(ctx, node, exceptionMessage);
        return string.Format(CloseScopeErrorMessage, messagesValues);
    }

    public static string GetExceptionOpenScopeErrorMessage(string name) => string.Format(ExceptionOpenScopeErrorMessage, name);
    public static string GetExceptionCloseScopeErrorMessage(string name) => string.Format(ExceptionCloseScopeErrorMessage, name);

    /// <summary>
    /// Returning object[] lets string.Format take the array as its params arguments rather than as
    /// a single value.
    /// </summary>
    private static object[] GetScopeErrorMessagesValues(IPySclContext ctx, ISclAst node, string exceptionMessage)
    {
        var fileId = FileIdStorage.GetInstance().Get(ctx.FileId);
        return [node.GetName(), node.GetType().FullName ?? "", ctx.ScalaCurrentPackageName, fileId, NodeUtils.GetLine(ctx.CurrentItem.Source.GetLocatorToken(), node), NodeUtils.GetStatement(ctx, node), exceptionMessage];
    }
}
