/*
 * Node helpers used for reporting. GetLocation falls back to a compound's first token when the
 * node has no location of its own. GetName picks a display name by language. GetStatement finds
 * the statement around a node and prints it on one line with the Python pretty printer, with
 * comments pruned and line breaks turned into spaces.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;

public static class NodeExt
{
    public static Location GetLocation(this IAst node, AstLocatorToken locator)
    {
        if (node is null)
            return default;
        // A compound the parser built without a location of its own stands where its first token does.
        if (!node.GetLocation(locator, out Location location) && node is ICompound compound && compound.GetStart() is { } start)
            start.GetLocation(locator, out location);
        return location;
    }

    public static string GetName(this ICompound node)
    {
        // Error nodes short-circuit to 'ErrorNode'; a node that is neither Python nor JSON gets
        // 'NoNodeName'.
        if (node.IsError)
            return "ErrorNode";
        return node switch
        {
            // Python
            IPy py when py is not IPyCompound pyCompound || !pyCompound.IsError => py.GetName(),
            // Json
            IJson json => json.GetName(),
            // Default
            _ => "NoNodeName"
        };
    }

    public static IEnumerable<TResult> DescendentCompounds<TResult>(this Compound node)
        where TResult: Compound
    {
        return node.DescendentCompounds().OfType<TResult>();
    }
    
    public static string GetStatement(this IAst node, IEnumerable<ICompound> parents)
    {
        var statement = GetParentReference(node, parents)
            .PrintNode(removeComments: true, lineEndingsReplacement: " ");
        return statement;
    }
    
    public static string PrintNode(this ICompound node, bool removeComments = false, string lineEndingsReplacement = null)
    {
        return Print(removeComments
            ? PruneComments(node)
            : node, lineEndingsReplacement);
    }
    
    public static ICompound PruneComments(this ICompound node)
    {
        // Only concrete Compound nodes are pruned; any other ICompound comes back unchanged.
        if(node is not Compound castedNode)
        {
            return node;
        }
        var prunnedNode = CommentsManager.PruneComments(castedNode);
        return prunnedNode;
    }
    
    private static ICompound GetParentReference(IAst node, IEnumerable<ICompound> parents)
    {
        ICompound targetParent = null;

        // A node that is itself a PyPrimary is printed as it is; otherwise the first PyPrimary in
        // the parents' enumeration order is used, and when none is found the node itself is
        // printed.
        if (parents.Any() && !IsParentReference(node))
        {
            targetParent = parents.FirstOrDefault(IsParentReference);
        }
        
        return targetParent ?? node as ICompound;
    }
    
    private static bool IsParentReference(IAst node)
    {
        if (node is PyPrimary)
        {
            return true;
        }

        return false;
    }
    
    private static string Print(ICompound node, string lineEndingsReplacement = null)
    {
        var prettyPrintCode = PrettyPrintUtils.PyPrettyPrint(node);

        if (!string.IsNullOrEmpty(lineEndingsReplacement))
        {
            // '\r\n' is replaced before the lone characters so a Windows line ending counts once:
            // with ' ', 'a\r\nb' gives 'a b', not 'a  b'.
            prettyPrintCode = prettyPrintCode.Replace("\r\n", lineEndingsReplacement)
                .Replace("\n", lineEndingsReplacement)
                .Replace("\r", lineEndingsReplacement);
        }

        return prettyPrintCode;
    }
}
