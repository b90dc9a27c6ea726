using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// <para>
/// Internal normalization and spelling helpers shared by the UDF parameter admission and
/// call site argument unification steps.
/// </para>
/// <para>
/// Visibility lookups compare the written source spelling of a reference with the declared
/// parameter name after removing a leading <c>@</c> and bracket or quote delimiters and
/// case folding, so all provider supported spellings compare equal. No wire format change:
/// only the identifier name extraction values are normalized.
/// </para>
/// </summary>
internal static class TSqlParameterNameUtils
{
    /// <summary>
    /// Normalizes a wire identifier value for a visible parameter lookup.
    /// </summary>
    /// <param name="name">The wire identifier name value</param>
    internal static string Normalize(ISqlName name)
    {
        return Normalize(name.GetName(NameFormat.GIdentifier));
    }

    /// <summary>
    /// Normalizes raw identifier text for a visible parameter lookup.
    /// </summary>
    /// <param name="name">The raw identifier text</param>
    internal static string Normalize(string name)
    {
        // Every leading at sign is removed, so "@@x" and "@x" both normalize to "X".
        return StripIdentifierDelimiters(name.TrimStart('@')).ToUpperInvariant();
    }

    /// <summary>
    /// Normalizes a declared parameter name for a visible parameter lookup. Unlike a written
    /// reference, a declaration may carry its own <c>@</c> spelling, which is retained in the
    /// normalized value so a double <c>@</c> spelling can be distinguished from a single one.
    /// </summary>
    /// <param name="name">The wire identifier name value</param>
    internal static string NormalizeDeclaration(ISqlName name)
    {
        return NormalizeDeclaration(name.GetName(NameFormat.GIdentifier));
    }

    /// <summary>
    /// Normalizes raw declared parameter identifier text. Unlike a written reference, a
    /// declaration may carry its own <c>@</c> spelling, which is retained in the normalized
    /// value so a double <c>@</c> spelling can be distinguished from a single one.
    /// </summary>
    /// <param name="name">The raw identifier text</param>
    internal static string NormalizeDeclaration(string name)
    {
        int atCount = 0;
        // Counts leading at signs so they can be put back; "@@[x]" becomes "@@X" while "@x"
        // becomes "@X".
        while (atCount < name.Length && name[atCount] == '@')
        {
            atCount++;
        }

        string strippedName = StripIdentifierDelimiters(name[atCount..]);
        return new string('@', atCount) + strippedName.ToUpperInvariant();
    }

    /// <summary>
    /// Ensures a reference spelling starts with the <c>@</c> prefix that SQL Server reads
    /// a parameter or variable reference with; a spelling that already starts with <c>@</c>
    /// is returned unchanged.
    /// </summary>
    /// <param name="sourceName">The source spelled reference name</param>
    internal static string SpellWithAtSign(string sourceName)
    {
        return sourceName.StartsWith('@') ? sourceName : "@" + sourceName;
    }

    /// <summary>
    /// Whether the resolved callee pattern declares a UDF parameter with the supplied spelling.
    /// </summary>
    /// <param name="sourceName">The source spelled reference, normalized internally</param>
    /// <param name="pattern">The function pattern</param>
    internal static bool IsDeclaredParameter(string sourceName, FunctionPatternInfo? pattern)
    {
        List<string>? parameterNames = pattern?.ParameterNames;
        if (parameterNames == null)
        {
            return false;
        }

        // Both sides go through declaration normalization, so a reference matches a parameter only
        // with the same number of at signs.
        string normalized = NormalizeDeclaration(sourceName);
        foreach (string parameterName in parameterNames)
        {
            if (string.Equals(NormalizeDeclaration(parameterName), normalized, StringComparison.Ordinal))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Adds an <c>ELSE</c> arm resolving a batch variable name that coincides with a declared
    /// UDF parameter, mirroring SQL Server per statement shadowing.
    /// </summary>
    internal static bool TryAddParameterFallbackElse(
        SqlCaseExpr.Builder caseBuilder,
        string? sourceVariableName,
        ITSqlProcedureVariableTransformationProvider names,
        TSqlFunctionToSqlContext ctx)
    {
        if (sourceVariableName == null || names == null)
        {
            return false;
        }

        // A bare variable name is given an at sign first, so "x" is looked up as "@x".
        string sourceName = SpellWithAtSign(sourceVariableName);
        if (!IsDeclaredParameter(sourceName, ctx.FunctionPattern))
        {
            return false;
        }

        string parameterName = names.TransformSqlUdfParameterName(
            SqlEmit.Instance.SimpleName(sourceName),
            ctx.FunctionPattern);
        var parameterFallback = SqlEmit.Instance.CaseElse(
            SqlEmit.Instance.SingleNameExpr(parameterName));
        // Inserting at Count appends, so the ELSE arm always follows every existing WHEN arm.
        caseBuilder.CaseOptionBuilder.Insert(caseBuilder.CaseOptionBuilder.Count, parameterFallback);
        return true;
    }

    private static string StripIdentifierDelimiters(string name)
    {
        // Nested delimiters are stripped repeatedly: "[\"x\"]" becomes "x". A lone "[" or
        // mismatched pair is kept as is.
        while (name.Length >= 2)
        {
            bool bracketed = name[0] == '[' && name[^1] == ']';
            bool quoted = name[0] == '"' && name[^1] == '"';
            if (!bracketed && !quoted)
            {
                break;
            }

            name = name[1..^1];
        }

        return name;
    }
}
