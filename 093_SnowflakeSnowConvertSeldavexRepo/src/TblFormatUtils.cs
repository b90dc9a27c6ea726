using System;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Xml.AST;

namespace Snowflake.SnowConvert.SeldavexRepointing;

public static class TblFormatUtils
{
    /// <summary>
    /// Assumes the attribute value is an Atom; any other node type makes the cast throw.
    /// </summary>
    internal static string GetUnquotedAttributeValue(XmAttribute attribute)
    {
        var value = (Atom)attribute.Value.Value;

        return GetFormatedAttributeValue(value.Text.Length, value.Text);
    }

    /// <summary>
    /// Strips one pair of matching outer quotes only. For example 'abc' gives abc, "x' is returned
    /// as is, and a value shorter than two characters is never changed.
    /// </summary>
    internal static string GetFormatedAttributeValue(int valueLength, string originalCode)
    {
        if (valueLength >= 2)
        {
            var firstChar = originalCode[0];
            var lastChar = originalCode[^1];

            // Remove quotes
            if ((firstChar == '\'' && lastChar == '\'') || (firstChar == '\"' && lastChar == '\"'))
            {
                originalCode = originalCode.Substring(1, valueLength - 2);
            }
        }

        return originalCode;
    }

    /// <summary>
    ///     Rewrite an unquoted <c>oracle.<i>rest</i></c> name prefix to
    ///     <c>snowflake.<i>rest</i></c>. The check is a case-sensitive literal prefix check.
    ///     Returns the input unchanged when it carries no such prefix.
    /// </summary>
    internal static string RewriteOracleNamePrefix(string unquotedName)
        => RewriteSourceNamePrefix(unquotedName, TblNameConstants.OracleStringName);

    /// <summary>
    ///     Rewrite an unquoted <c>&lt;sourceClass&gt;.<i>rest</i></c> name prefix to
    ///     <c>snowflake.<i>rest</i></c>. Returns the input unchanged when it carries no
    ///     <c>&lt;sourceClass&gt;.</c> prefix.
    /// </summary>
    internal static string RewriteSourceNamePrefix(string unquotedName, string sourceClass)
    {
        var prefix = sourceClass + ".";

        // Ordinal compare, so "Oracle.x" is not rewritten. The dot is part of the prefix, so
        // "oracleX.y" does not match either.
        if (!unquotedName.StartsWith(prefix, StringComparison.Ordinal))
        {
            return unquotedName;
        }

        // Keeps everything from the dot onward: "sqlserver.abc" becomes "snowflake" + ".abc" =
        // "snowflake.abc".
        return TblNameConstants.SnowflakeStringName + unquotedName.Substring(sourceClass.Length);
    }

    /// <summary>
    ///     True when the given unquoted class attribute value names a live source class:
    ///     Oracle (<c>oracle</c>) or SQL Server (<c>sqlserver</c>). Other classes are not
    ///     treated as live sources.
    /// </summary>
    internal static bool IsLiveSourceClass(string unquotedClass)
        => unquotedClass == TblNameConstants.OracleStringName
            || unquotedClass == TblNameConstants.SqlServerStringName;

    /// <summary>
    ///     True when the unquoted name carries an <c>oracle.*</c> or <c>sqlserver.*</c> prefix.
    /// </summary>
    internal static bool HasLiveSourceNamePrefix(string unquotedName)
        => unquotedName.StartsWith(TblNameConstants.OracleStringName + ".", StringComparison.Ordinal)
            || unquotedName.StartsWith(TblNameConstants.SqlServerStringName + ".", StringComparison.Ordinal);

    /// <summary>
    ///     Rewrite an unquoted live-source prefix (<c>oracle.*</c> or <c>sqlserver.*</c>) to
    ///     a matching <c>snowflake.*</c> prefix. Returns the input unchanged when it carries
    ///     no live-source prefix.
    /// </summary>
    internal static string RewriteLiveSourceNamePrefix(string unquotedName)
    {
        // SQL Server is checked first; anything else goes through the Oracle rewrite, which
        // returns the input unchanged when there is no oracle prefix.
        if (unquotedName.StartsWith(TblNameConstants.SqlServerStringName + ".", StringComparison.Ordinal))
        {
            return RewriteSourceNamePrefix(unquotedName, TblNameConstants.SqlServerStringName);
        }

        return RewriteOracleNamePrefix(unquotedName);
    }

    /// <summary>
    /// A connection counts as an extract when schema is exactly "Extract", or when dbname ends in
    /// .tde or .hyper in any letter case.
    /// </summary>
    internal static bool IsExtractConnection(XmElement node)
    {
        return node.Attributes.Any(att =>
            (att.Name.Text == TblNameConstants.SchemaAttribute && (GetUnquotedAttributeValue(att) == TblNameConstants.ExtractSchemaValue)) ||
            (att.Name.Text == "dbname" &&
             (GetUnquotedAttributeValue(att).EndsWith(TblNameConstants.TdeExtension, StringComparison.OrdinalIgnoreCase) ||
              GetUnquotedAttributeValue(att).EndsWith(TblNameConstants.HyperExtension, StringComparison.OrdinalIgnoreCase))));
    }

    /// <summary>
    ///     Reports whether an element wraps an extract connection. The extract
    ///     <c>&lt;connection&gt;</c> may be nested one or more levels below the
    ///     element, so all descendants are searched.
    /// </summary>
    internal static bool WrapsExtractConnection(XmElement namedConnection)
    {
        // Recursive: depth is bounded only by the nesting of the element tree.
        foreach (var content in namedConnection.Contents)
        {
            if (content is not XmElement child)
            {
                continue;
            }

            if (child.Name.Text == TblNameConstants.ConnectionStringName && IsExtractConnection(child))
            {
                return true;
            }

            if (WrapsExtractConnection(child))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    ///     Reports whether a relation, through its <c>connection</c> attribute, binds to a
    ///     <c>&lt;named-connection&gt;</c> among its ancestors (or their descendants) that
    ///     wraps an extract connection.
    /// </summary>
    internal static bool BindsToExtractNamedConnection(XmElement relation, SeldavexRepointContext ctx)
    {
        // Only the first connection attribute is used; a missing or empty name means no binding.
        string? connectionName = null;
        foreach (var att in relation.Attributes)
        {
            if (att.Name.Text == TblNameConstants.ConnectionStringName)
            {
                connectionName = GetUnquotedAttributeValue(att);
                break;
            }
        }

        if (string.IsNullOrEmpty(connectionName))
        {
            return false;
        }

        foreach (var parent in ctx.GetParents())
        {
            if (parent is XmElement element && NamedConnectionWrapsExtract(element, connectionName))
            {
                return true;
            }
        }

        // The immediate parent is checked as well as the ancestors, because it may not be among
        // the nodes GetParents returns.
        return ctx.Parent is XmElement immediateParent && NamedConnectionWrapsExtract(immediateParent, connectionName);
    }

    /// <summary>
    /// Searches this node and all of its descendants for a named-connection whose name matches and
    /// which wraps an extract.
    /// </summary>
    private static bool NamedConnectionWrapsExtract(XmElement node, string connectionName)
    {
        if (node.Name.Text == TblNameConstants.NameConnectionElement
            && node.Attributes.Any(att =>
                att.Name.Text == TblNameConstants.NameAttribute &&
                GetUnquotedAttributeValue(att) == connectionName)
            && WrapsExtractConnection(node))
        {
            return true;
        }

        foreach (var child in node.Contents)
        {
            if (child is XmElement element && NamedConnectionWrapsExtract(element, connectionName))
            {
                return true;
            }
        }

        return false;
    }
}
