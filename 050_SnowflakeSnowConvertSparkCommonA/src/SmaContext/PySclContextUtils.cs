/*
 * Extension helpers for a tree walk whose visit has thrown. PerformCatchLogic tells the visitor to
 * skip the failing node, or the node and its children when isScope is true. It then builds a log
 * message from the function name, node name and type, and, for Scala nodes, the package, file id,
 * line and printed statement. The context must also be a Zenletia SearchState, since the visitor
 * is reached through that cast. Regex match timeouts are logged as warnings; other Scala errors
 * are logged as errors, with the file id and a "₡" separator prefixed to the message.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using IJson = Snowflake.SnowConvert.Json.AST.IJson;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using System.Text;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
public static class PySclContextUtils
{
    public static void PerformCatchLogic(this IPySclContext ctx, string funcName, ISclAst node, bool isScope, Exception ex)
    {
        var log = new StringBuilder();
        var nodeName = GetNodeName(node);
        log.AppendLine($"An error occurred at '{funcName}' for node with name '{nodeName}' of type '{node.GetType().FullName}'" +
                $" in '{ctx.ScalaCurrentPackageName}' package.");

        // This call both applies the skip to the visitor and returns the sentence describing it.
        // The skip therefore happens before any of the lookups below run.
        var performed = GetPerformSkipAction(ctx, isScope);
        log.AppendLine(performed);

        var filename = ctx.CurrentFileName;
        // The file id comes from the FileIdStorage singleton, keyed by the current file name, not
        // from the context's own FileId.
        var fileId = FileIdStorage.GetInstance().Get(filename);
        var lineNumber = ctx.GetLine(node);
        log.AppendLine($"File: '{fileId}' Line number: '{lineNumber}'");

        var statement = ctx.GetStatement(node);
        log.AppendLine($"Statement: '{statement}'");

        log.Append($"Detail: {ex.Message}");
        var str = log.ToString();
        // Regex timeouts get a warning without the file-id prefix. Every other exception type
        // takes the error branch.
        if (ex is System.Text.RegularExpressions.RegexMatchTimeoutException)
        {
            ctx.Logger?.LogWarning(ex, str);
        }
        else
        {
            var prefixedMessaged = fileId + "₡" + str;
            ctx.Logger?.LogError(ex, prefixedMessaged);
        }
    }

    /// <summary>
    /// Same skip behaviour for JSON nodes; the message built here is logged as an error.
    /// </summary>
    public static void PerformCatchLogic(this IPySclContext ctx, string funcName, IJson node, bool isScope, Exception ex)
    {
        var log = new StringBuilder();
        var nodeName = GetNodeName(node);
        // Unlike the Scala overload, this message carries no package, file, line or statement
        // details.
        log.Append($"An error occurred at '{funcName}' for node with name '{nodeName}' of type '{node.GetType().FullName}'.");
        var search = (ctx as Zenletia.Common.Tools.SearchState);

        if (isScope)
        {
            search.Visitor.SkipChildren(true);
            log.AppendLine().Append("The node and its children will be skipped.");
        }
        else
        {
            search.Visitor.SkipCurrent();
            log.AppendLine().Append("The node will be skipped.");
        }

        ctx.Logger?.LogError(ex, log.ToString());
    }

    /// <summary>
    /// Chooses SkipChildren(true) for scope nodes and SkipCurrent otherwise. It returns the
    /// matching sentence so the log states exactly what the visitor was told.
    /// </summary>
    private static string GetPerformSkipAction(this IPySclContext ctx, bool isScope)
    {
        var search = (ctx as Zenletia.Common.Tools.SearchState);
        var action = "The node will be skipped.";

        if (isScope)
        {
            search.Visitor.SkipChildren(true);
            action = "The node and its children will be skipped.";
            return action;
        }

        search.Visitor.SkipCurrent();
        return action;
    }

    /// <summary>
    /// Tries Scala nodes first, then JSON nodes, and falls back to "NoNodeName". Any exception
    /// thrown while reading a name becomes "NoNodeNameDetected", so building the error message
    /// cannot itself throw here.
    /// </summary>
    private static string GetNodeName(IAst node)
    {
        try
        {
            var sclAst = node as ISclAst;
            return sclAst switch
            {
                not null => sclAst.GetName(),
                _ => node is IJson jsonAst ? jsonAst.GetName() : "NoNodeName"
            };
        }
        catch (Exception)
        {
            return "NoNodeNameDetected";
        }
    }

    /// <summary>
    /// Get the node statement
    /// </summary>
    /// <param name="ctx">Context with the current node info</param>
    /// <param name="node">Node to find the statement</param>
    /// <returns>String with the found statement</returns>
    public static string GetStatement(this IPySclContext ctx, ISclAst node)
    {
        var reference = GetParentReference(ctx, node);
        return ctx.PrintNode(reference);
    }

    /// <summary>
    /// When the node is not an SclSimpleExprBase and parents exist, this picks the first such
    /// parent in Parents order. Otherwise the node itself is used, and that is null when it is not
    /// an ICompound.
    /// </summary>
    private static ICompound GetParentReference(IPySclContext ctx, IAst node)
    {
        ICompound reference = null;
        if (ctx.Parents.Any() && !node.IsParentReference())
        {
            reference = ctx.Parents.FirstOrDefault(p => p.IsParentReference());
        }

        return reference ?? node as ICompound;
    }

    private static string PrintNode(this IPySclContext ctx, ICompound node)
    {
        // Expressions, imports and packages are printed through Copy(null) with comments pruned,
        // so comments stay out of the logged statement. All other node kinds print as they are.
        node = node switch
        {
            SclSimpleExprBase expr => expr.Copy(null).PruneComments(),
            SclImport import => import.Copy(null).PruneComments(),
            SclPackage package => package.Copy(null).PruneComments(),
            _ => node
        };
        return node.Print();
    }

    private static string Print(this ICompound node, bool force = false)
    {
        var statement = node.SclPrettyPrint();

        // Turns every line break into a space so the statement fits on one line of the log
        // message. For example, "a\r\nb" prints as "a b".
        return statement.Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
    }

    private static bool IsParentReference(this IAst node) =>
        node is SclSimpleExprBase;
}
