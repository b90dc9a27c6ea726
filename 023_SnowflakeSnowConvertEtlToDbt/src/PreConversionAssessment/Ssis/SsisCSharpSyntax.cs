using System;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Shared C# syntax-shape helpers: literal string values, the terminal name
/// of an expression, and the name a value is bound to (assignment left side
/// or initializer). Syntactic only.
/// </summary>
public static class SsisCSharpSyntax
{
    public static string? StringValue(ExpressionSyntax? expression) => expression is LiteralExpressionSyntax
    {
        // Raw, interpolated and UTF-8 strings do not carry the StringLiteralToken kind and yield
        // null.
        Token: { Text: var text } literal,
    }
     && literal.IsKind(SyntaxKind.StringLiteralToken)
            ? text.StartsWith(VerbatimOpening, StringComparison.Ordinal)
                ? text[2..^1].Replace("\"\"", "\"", StringComparison.Ordinal)
                : Regex.Unescape(text[1..^1])
            : null;

    /// <summary>
    /// Named or ref, out and in arguments give no value, so only plain positional literals count.
    /// </summary>
    public static string? StringValue(ArgumentSyntax argument) => argument.NameColon is null
                                                                  && argument.RefKindKeyword.IsKind(SyntaxKind.None)
        ? StringValue(argument.Expression)
        : null;

    public static string? RightmostName(ExpressionSyntax expression) => expression switch
    {
        SimpleNameSyntax name => name.Identifier.Text,
        MemberAccessExpressionSyntax access => access.Name.Identifier.Text,
        QualifiedNameSyntax qualified => qualified.Right.Identifier.Text,
        AliasQualifiedNameSyntax alias => alias.Name.Identifier.Text,
        _ => null,
    };

    /// <summary>
    /// The construction is of the named type: 'new HttpClient(…)' and
    /// 'new System.Net.Http.HttpClient(…)' both name HttpClient.
    /// </summary>
    public static bool Named(ObjectCreationExpressionSyntax creation, string type) =>
        RightmostName(creation.Type) == type;

    /// <summary>
    /// Only a declarator initializer or a simple-name assignment target counts; compound
    /// assignments also match, while member-access targets such as "x.Y = v" give null.
    /// </summary>
    public static string? AssignedTo(ExpressionSyntax value) => value.Parent switch
    {
        EqualsValueClauseSyntax { Parent: VariableDeclaratorSyntax declarator } => declarator.Identifier.ValueText,
        AssignmentExpressionSyntax
        {
            Left: IdentifierNameSyntax target,
            Right: var right,
        } when ReferenceEquals(right, value) => target.Identifier.ValueText,
        _ => null,
    };

    private const string VerbatimOpening = "@\"";
}
