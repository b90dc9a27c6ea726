using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// The context-node XPath form: an attribute of the query context node compared for equality,
/// <c>@attribute[.='literal']</c> or <c>@attribute[.=sql:variable("@name")]</c>, with a plain attribute
/// name. Other shapes are not recognized.
/// </summary>
public sealed class TSqlXmlContextAttributeComparisonPath
{
    private const char AttributeAxis = '@';
    private const char ContextItem = '.';
    private const char EqualsOperator = '=';
    private const string NamespaceDeclarationAttribute = "xmlns";

    private TSqlXmlContextAttributeComparisonPath(string attributeName, string? literalValue, string? variableName)
    {
        AttributeName = attributeName;
        LiteralValue = literalValue;
        VariableName = variableName;
    }

    public string AttributeName { get; }

    /// <summary>The already-unescaped comparison literal; null when VariableName is set instead.</summary>
    public string? LiteralValue { get; }

    /// <summary>The <c>@name</c> of a <c>sql:variable("@name")</c> comparison operand.</summary>
    public string? VariableName { get; }

    /// <summary>
    /// Recognizes the shape from a call whose single argument is the path literal.
    /// </summary>
    public static bool TryParseFromCall(SqlFunctionExpr call, [NotNullWhen(true)] out TSqlXmlContextAttributeComparisonPath? path)
    {
        path = null;
        // Only a single literal argument is accepted; any other argument count fails without
        // parsing.
        return call.ArgumentList.Arguments.Count == 1
            && TSqlXmlFunctionHandler.TryGetLiteralArgument(call.ArgumentList.Arguments, 0) is { } literal
            && TryParse(literal.Literal.Text, out path);
    }

    /// <summary>
    /// Destructures the path literal: an attribute step whose single predicate tests the context item for
    /// equality with a string literal (<c>@attr[.='value']</c>) or with <c>sql:variable("@name")</c>.
    /// The attribute name must be a plain name and not the namespace declaration attribute.
    /// </summary>
    public static bool TryParse(string literalText, [NotNullWhen(true)] out TSqlXmlContextAttributeComparisonPath? path)
    {
        path = null;
        string unescaped = TSqlXmlPathParser.UnquotePath(literalText);
        // The path must start with the attribute axis and end with the closing bracket of the
        // predicate.
        if (unescaped.Length == 0 || unescaped[0] != AttributeAxis || !unescaped.EndsWith(']'))
        {
            return false;
        }

        int openBracket = unescaped.IndexOf('[');
        // Exactly one predicate is allowed; a second opening bracket rejects nested or chained
        // predicates.
        if (openBracket < 0 || unescaped.IndexOf('[', openBracket + 1) >= 0)
        {
            return false;
        }

        // The name lies between the '@' and the bracket, e.g. "@id[.='1']" yields "id".
        string attributeName = unescaped.Substring(1, openBracket - 1);
        // Namespace declarations are declined since they are not ordinary attributes.
        if (!TSqlXmlPathParser.IsElementName(attributeName)
            || attributeName.Equals(NamespaceDeclarationAttribute, StringComparison.Ordinal))
        {
            return false;
        }

        // The slice drops the outer brackets, e.g. "[.='1']" leaves ".='1'".
        string predicate = unescaped.Substring(openBracket + 1, unescaped.Length - openBracket - 2).Trim();
        if (predicate.Length == 0 || predicate[0] != ContextItem)
        {
            return false;
        }

        // Whitespace may appear between the context item and '='.
        string afterContextItem = predicate.Substring(1).TrimStart();
        if (afterContextItem.Length == 0 || afterContextItem[0] != EqualsOperator)
        {
            return false;
        }

        // Literal and variable reading is shared with the descendant form so both shapes accept
        // the same operands.
        if (!TSqlXmlDescendantAttributePath.TryReadComparedValue(
            afterContextItem.Substring(1).Trim(), out string? literalValue, out string? variableName))
        {
            return false;
        }

        path = new TSqlXmlContextAttributeComparisonPath(attributeName, literalValue, variableName);
        return true;
    }
}
