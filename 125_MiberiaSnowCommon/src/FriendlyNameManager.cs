using System;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

public class FriendlyNameManager
{
    private static FriendlyNameManager instance = default!;
    /// <summary>
    /// Created on first access and then shared by every caller.
    /// </summary>
    public static FriendlyNameManager Instance
    {
        get
        {
            return instance ??= new FriendlyNameManager();
        }
    }

    public string GetFriendlyNodeName(ICompound node)
    {
        var prefix = node.Services.Prefix;
        var nodeName = node.GetType().Name;

        string shortenedName = TrimLanguagePrefix(
            nodeTypeName: nodeName,
            prefixToRemove: prefix);

        return GetAssociatedFriendlyName(shortenedName);
    }

    /// <summary>
    /// Only the prefix's length is removed; whether the name actually starts with it is never
    /// checked. Example: prefix "Sql" turns "SqlLiteralExpr" into "LiteralExpr". A prefix longer
    /// than the name throws ArgumentOutOfRangeException.
    /// </summary>
    private string TrimLanguagePrefix(string nodeTypeName, string prefixToRemove)
        => nodeTypeName.Remove(0, prefixToRemove.Length);

    /// <summary>
    /// An empty string means there is no mapping, and the caller then falls back to splitting the
    /// name. Overrides must follow the same rule.
    /// </summary>
    protected virtual string GetAssociatedName(string nodeName)
    {
        var displayedName = nodeName switch
        {
            "LiteralExpr" => "LITERAL EXPRESSION",
            _ => string.Empty,
        };
        return displayedName;
    }

    private string GetAssociatedFriendlyName(string nodeTypeName)
    {
        var displayedName = GetAssociatedName(nodeTypeName);

        // Names without a mapping are split at each capital, e.g. "BinaryExpr" gives "BINARY EXPR"
        // and "SQLNode" gives "S Q L NODE".
        if (string.IsNullOrEmpty(displayedName))
        {
            // Fallback that will split the node name into separated words
            displayedName = GetDefaultName(nodeTypeName);
        }

        return displayedName;
    }

    /// <summary>
    /// Metodo para reemplazar las mayúsculas dentro del string con espacios antes de la mayúscula y convertirlas en mayúsculas
    /// ejem: AdditiveNode -> ADDITIVE NODE
    /// </summary>
    private string GetDefaultName(string nodeTypeName)
    {
        //Regex for replacing uppercases
        nodeTypeName = Regex.Replace(nodeTypeName, "([A-Z])", " $1", RegexOptions.Compiled).TrimStart().ToUpper();
        return nodeTypeName;
    }
}

/// <summary>
/// Provides default implementation for getting friendly names based on their AST node name.
/// </summary>
public static class FriendlyNameManagerExtensions
{
    /// <summary>
    /// Returns a friendly name that represents the Node type used
    /// when reporting a node in the issues summary.
    /// </summary>
    public static string GetFriendlyName(this ICompound node) => FriendlyNameManager.Instance.GetFriendlyNodeName(node);
}
