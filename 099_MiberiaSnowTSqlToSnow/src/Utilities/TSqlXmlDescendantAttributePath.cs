using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// The SQL Server exist(⟨path⟩) comparison shape on the descendant axis: an element at any depth
/// (<c>//element</c>) whose attribute is compared for equality with a value. Only
/// <c>//element[@attr="value"]</c> and <c>//element[@attr=sql:variable("@name")]</c> are recognized,
/// with plain element and attribute names.
/// </summary>
public sealed class TSqlXmlDescendantAttributePath
{
    private const string DescendantPrefix = "//";
    private const string SqlVariablePrefix = "sql:variable(";
    private const string NamespaceDeclarationAttribute = "xmlns";

    private TSqlXmlDescendantAttributePath(string elementName, string attributeName, string? literalValue, string? variableName)
    {
        ElementName = elementName;
        AttributeName = attributeName;
        LiteralValue = literalValue;
        VariableName = variableName;
    }

    public string ElementName { get; }
    public string AttributeName { get; }

    /// <summary>The already-unescaped comparison literal; null when VariableName is set instead.</summary>
    public string? LiteralValue { get; }

    /// <summary>The <c>@name</c> of a <c>sql:variable("@name")</c> comparison operand.</summary>
    public string? VariableName { get; }

    /// <summary>
    /// Parses the unquoted XPath literal. Grammar: <c>//element[@attribute=value]</c>, where the value is
    /// a string literal in either quote character or a <c>sql:variable</c> operand, with optional
    /// whitespace around '='.
    /// </summary>
    public static bool TryParse(string literalText, [NotNullWhen(true)] out TSqlXmlDescendantAttributePath? path)
    {
        path = null;
        string unescaped = TSqlXmlPathParser.UnquotePath(literalText);

        // Only the descendant axis at the start is accepted; a single-slash or relative path
        // fails.
        if (!unescaped.StartsWith(DescendantPrefix, StringComparison.Ordinal) || !unescaped.EndsWith(']'))
        {
            return false;
        }

        int openBracket = unescaped.IndexOf('[');
        if (openBracket < 0 || unescaped.IndexOf('[', openBracket + 1) >= 0)
        {
            return false;
        }

        // The element name lies between "//" and the bracket, e.g. "//item[@id='1']" yields
        // "item".
        string elementName = unescaped.Substring(DescendantPrefix.Length, openBracket - DescendantPrefix.Length);
        string predicate = unescaped.Substring(openBracket + 1, unescaped.Length - openBracket - 2).Trim();
        // The first '=' splits the predicate, so an attribute name cannot contain one and any
        // later '=' belongs to the value.
        int equalsIndex = predicate.IndexOf('=');
        // The predicate must test an attribute and contain an equality; "//a[b]" fails here.
        if (!TSqlXmlPathParser.IsElementName(elementName) || !predicate.StartsWith('@') || equalsIndex < 0)
        {
            return false;
        }

        string attributeName = predicate.Substring(1, equalsIndex - 1).Trim();
        string comparedValue = predicate.Substring(equalsIndex + 1).Trim();

        // Only plain attribute names are accepted; the namespace declaration attribute is declined.
        if (!TSqlXmlPathParser.IsElementName(attributeName)
            || attributeName.Equals(NamespaceDeclarationAttribute, StringComparison.Ordinal))
        {
            return false;
        }

        if (!TryReadComparedValue(comparedValue, out string? literalValue, out string? variableName))
        {
            return false;
        }

        path = new TSqlXmlDescendantAttributePath(elementName, attributeName, literalValue, variableName);
        return true;
    }

    /// <summary>
    /// The comparison value is either a string literal in either quote character or a sql:variable
    /// wrapper around a string literal holding an @name.
    /// </summary>
    public static bool TryReadComparedValue(string value, out string? literalValue, out string? variableName)
    {
        variableName = null;
        // A literal is tried first, so exactly one of the two outputs is non-null on success.
        if (TryReadStringLiteral(value, out literalValue))
        {
            return true;
        }

        return TryReadSqlVariable(value, out variableName);
    }

    /// <summary>
    /// Reads a quoted string literal whose body holds no quote character of its own kind, no '&amp;'
    /// and no line breaks.
    /// </summary>
    private static bool TryReadStringLiteral(string value, [NotNullWhen(true)] out string? text)
    {
        text = null;
        // The closing quote must match the opening one, so 'x" is rejected; at least two
        // characters are needed for the quotes.
        if (value.Length < 2 || value[0] is not ('"' or '\'') || value[^1] != value[0])
        {
            return false;
        }

        string body = value[1..^1];
        // Quote doubling, entity references and line breaks are not unescaped here, so any value
        // that would need them is declined.
        if (body.Contains(value[0]) || body.Contains('&') || body.Contains('\n') || body.Contains('\r'))
        {
            return false;
        }

        text = body;
        return true;
    }

    private static bool TryReadSqlVariable(string value, [NotNullWhen(true)] out string? variableName)
    {
        variableName = null;
        if (!value.StartsWith(SqlVariablePrefix, StringComparison.Ordinal) || !value.EndsWith(')')
            || !TryReadStringLiteral(value[SqlVariablePrefix.Length..^1].Trim(), out string? inner)
            || inner.Length < 2 || inner[0] != '@' || !TSqlXmlPathParser.IsElementName(inner[1..]))
        {
            return false;
        }

        variableName = inner;
        return true;
    }
}
