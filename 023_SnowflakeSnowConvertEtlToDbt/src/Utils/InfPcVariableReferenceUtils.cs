using System.Text.RegularExpressions;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Utilities for Informatica PowerCenter (InfPc) variable reference handling.
/// Unlike SsisVariableReferenceUtils which only handles read-only variables,
/// this utility handles both read-only and read-write workflow variables.
/// </summary>
public static class InfPcVariableReferenceUtils
{
    /// <summary>
    /// The lookbehind skips a dollar sign that follows a word character, so "a$b" yields nothing.
    /// Both $Name and $$Name match, and group 1 is the name without the prefix.
    /// </summary>
    private static readonly Regex VariableReferenceRegex =
        new(@"(?<!\w)\$\$?(\w+)", RegexOptions.Compiled);

    public static IEnumerable<string> ExtractVariableReferencesFromExpression(this string expression)
    {
        if (string.IsNullOrWhiteSpace(expression))
            return [];

        var parser = new InfExprParser();
        var ast = parser.ParseExpr(expression, CancellationToken.None);
        if (ast is null)
        {
            // When the parser returns no tree, the regex fallback still finds the references. Its
            // names go through Distinct with its default comparer, so case-variant duplicates can
            // remain, unlike the case-insensitive set below.
            return ExtractVariableReferencesUsingRegex(expression);
        }

        // Names are deduplicated case-insensitively, so $$Count and $$COUNT produce one entry.
        var references = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        ExtractVariablesFromAst(ast, references);
        return references;
    }

    private const string DoubleDollarPrefix = "$$";
    private const string SingleDollarPrefix = "$";

    /// <summary>
    /// Checks if a trimmed value is a direct variable reference (either $$VarName or $VarName).
    /// </summary>
    public static bool IsDirectVariableReference(string trimmedValue, string variableName)
    {
        // The match is a whole-string comparison that ignores case. Surrounding text or spaces
        // make it false, which is why the caller trims first.
        return string.Equals(trimmedValue, $"{DoubleDollarPrefix}{variableName}", StringComparison.OrdinalIgnoreCase)
               || string.Equals(trimmedValue, $"{SingleDollarPrefix}{variableName}", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Finds all variable tokens ($VarName or $$VarName) in a text string.
    /// Returns tokens with their positions for substitution/transformation.
    /// </summary>
    public static IReadOnlyList<VariableTokenMatch> FindVariableTokens(this string? text)
    {
        if (string.IsNullOrEmpty(text))
            return Array.Empty<VariableTokenMatch>();

        // Each match keeps the index and length of the full token, prefix included. Replacing from
        // the last token back keeps the earlier indexes valid.
        return VariableReferenceRegex.Matches(text)
            .Select(m => new VariableTokenMatch(m.Index, m.Length, m.Groups[1].Value))
            .ToList();
    }

    private static IEnumerable<string> ExtractVariableReferencesUsingRegex(string expression)
    {
        return VariableReferenceRegex.Matches(expression)
            .Select(m => m.Groups[1].Value)
            .Distinct();
    }

    private static void ExtractVariablesFromAst(InfExprExpression expr, HashSet<string> references)
    {
        if (expr is null)
            return;

        var varRefAccesses = expr.DescendentCompounds(false)
            .OfType<InfExprVarRefAccess>();

        foreach (var varRefAccess in varRefAccesses)
        {
            // The AST token text still carries its $ or $$ prefix, and it is stripped here so
            // names match those from the regex path.
            var variableName = InfPcNameUtilities.StripVariablePrefix(varRefAccess.VarRef.Text);
            references.Add(variableName);
        }
    }
}

