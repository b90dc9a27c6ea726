/*
 * Extension helpers on the visitor context for reporting: they turn a node into a file id, a line
 * and column, a package name and the text of its statement. PerformCatchLogic combines these into
 * one log entry when visiting a node throws. Every location getter recomputes through
 * CalculateLocation, which prefers a notebook-cell location stored on the context and otherwise
 * asks the node through the current file locator. PerformCatchLogic also tells the visitor to skip
 * the failing node or its whole scope, so it changes traversal as well as reporting.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;

public static class ContextExt
{
    /// <summary>
    /// Matches 'SMA_ConvertedNotebooks_' or 'snowconvert_temp_' followed by a dddd-dd-dd_dd-dd-dd
    /// date and time and then any single character, because the dot is unescaped, so a trailing
    /// separator is removed along with it.
    /// </summary>
    private static readonly Regex Regex = new Regex(
        @"(SMA_ConvertedNotebooks_\d\d\d\d-\d\d-\d\d_\d\d-\d\d-\d\d.|snowconvert_temp_\d\d\d\d-\d\d-\d\d_\d\d-\d\d-\d\d.)"
        , RegexOptions.Compiled);

    public static string GetStatement(this IContext ctx, IAst node)
    {
        return node.GetStatement(ctx.Parents);
    }

    public static string GetCurrentFileId(this IContext ctx, bool cutOutDbcWorkingFolder = false)
    {
        var unit = PathsHelper.TrimStartPath(ctx.CurrentFileName, ctx.InputPath);

        // Normalizes separators to backslashes: where the separator is '/', a trimmed 'a/b.py'
        // becomes 'a\b.py'; on Windows nothing changes.
        unit = unit.Replace(Path.DirectorySeparatorChar, '\\');

        return cutOutDbcWorkingFolder ? PathUtils.CutOutDbcWorkingFolderPath(unit) : unit;
    }

    public static string GetColumn(this IContext ctx, IAst node)
    {
        var location = CalculateLocation(ctx, node);
        return location.Column.ToString();
    }

    public static int GetColumnNumber(this IContext ctx, IAst node)
    {
        var location = CalculateLocation(ctx, node);
        return location.Column;
    }

    /// <summary>
    /// Returns 0 unless the node has a notebook-cell location on the context, since
    /// CalculateLocation otherwise leaves EndLine and EndColumn at 0.
    /// </summary>
    public static int GetLastColumnNumber(this IContext ctx, IAst node)
    {
        var location = CalculateLocation(ctx, node);
        return location.EndColumn;
    }

    public static string GetLine(this IContext ctx, IAst node)
    {
        var location = CalculateLocation(ctx, node);
        return location.Line.ToString();
    }

    public static int GetLineNumber(this IContext ctx, IAst node)
    {
        var location = CalculateLocation(ctx, node);
        return location.Line;
    }

    /// <summary>
    /// Same rule as GetLastColumnNumber: 0 without a notebook-cell location.
    /// </summary>
    public static int GetLastLineNumber(this IContext ctx, IAst node)
    {
        var location = CalculateLocation(ctx, node);
        return location.EndLine;
    }

    public static string GetCurrentPackageName(this IPySclContext ctx, bool cutOutDbcWorkingFolder = false)
    {
        // Replace removes every match anywhere in the name, not only a leading one.
        return cutOutDbcWorkingFolder
            ? Regex.Replace(ctx.PythonCurrentPackageName, string.Empty)
            : ctx.PythonCurrentPackageName;
    }

    public static void PerformCatchLogic(this IContext ctx, string funcName, ICompound node, bool isScope,
        Exception ex)
    {
        var builder = new StringBuilder();
        var nameNode = node.GetName();
        builder.AppendLine(
            $"An error occurred at '{funcName}' for node with name '{nameNode}' of type '{node.GetType().FullName}'.");
        // Runs before the rest of the message is built and whether or not a logger exists, so the
        // skip takes effect even when nothing is logged.
        var performedAction = ctx.GetPerformSkipAction(isScope);
        builder.AppendLine(performedAction);

        var fileName = ctx.CurrentFileName;
        var fileId = FileIdStorage.GetInstance().Get(fileName);
        var line = ctx.GetLine(node);
        builder.AppendLine($"File: '{fileId}' Line number: '{line}'");

        var statement = ctx.GetStatement(node);
        builder.AppendLine($"Statement: '{statement}'");
        builder.Append($"Detail: {ex.Message}");
        var exceptionDetail = builder.ToString();

        // Regex timeouts become warnings carrying the plain detail; every other exception is
        // logged as an error whose message starts with the file id and '₡'.
        if(ex is RegexMatchTimeoutException)
        {
            ctx.Logger?.LogWarning(ex,exceptionDetail);
            return;
        }

        var logId = $"{fileId}₡{exceptionDetail}";
        ctx.Logger?.LogError(ex, logId);
    }

    private static string GetPerformSkipAction(this IContext ctx, bool isScope)
    {
        // Direct cast: a context that is not a SearchState throws InvalidCastException here.
        var state = (SearchState)ctx;
        var builder = "The node will be skipped.";
        if (isScope)
        {
            state.Visitor.SkipChildren(true); // In scope, the scope is skipped.
            builder = "The node and its children will be skipped.";
            return builder; // Avoid the Visitor.Skip call.
        }
        state.Visitor.SkipCurrent();
        return builder;
    }
    
    private static (int Line, int Column, int EndLine, int EndColumn) CalculateLocation(this IContext ctx, IAst node)
    {
        (int Line, int Column, int EndLine, int EndColumn) location = (0, 0, 0, 0);

        if (node is not ICompound compound)
        {
            return location;
        }

        // Create this logic because after completing notebook visitors. If ipynb cell and pyScl completions are not run, node.location returns a value 0.
        if (!ctx.NotebookCellLocationDecoration.TryGetValue(compound, out location))
        {
            var locationResult = node.GetLocation(ctx.CurrentFileLocator);
            location = (locationResult.Line, locationResult.Column, /* EndLine not yet calculated on location */ 0, /* EndColumn not yet calculated on location */ 0);
        }

        return location;
    }
}
