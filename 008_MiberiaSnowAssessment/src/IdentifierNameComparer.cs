using System;
using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Snowflake identifier-name policy for symbol table lookups.
/// </summary>
public sealed class IdentifierNameComparer : IEqualityComparer<string>
{
    private readonly SqlSymbolKeyFactory factory;

    /// <summary>
    /// Initializes a new instance of the <see cref="IdentifierNameComparer"/> class.
    /// </summary>
    /// <param name="factory">Snowflake identifier-key factory.</param>
    public IdentifierNameComparer(SqlSymbolKeyFactory factory)
    {
        this.factory = factory ?? throw new ArgumentNullException(nameof(factory));
    }

    /// <summary>
    /// Gets a value indicating whether Snowflake folds identifier case.
    /// </summary>
    public bool FoldsIdentifierCase => factory.FoldsIdentifierCase;

    /// <summary>
    /// Determines whether a dependency token is one of SnowConvert's environment
    /// binding markers (<c>${name}</c> or <c>&lt;%name%&gt;</c>) rather than an
    /// actual SQL code unit.
    /// </summary>
    /// <param name="value">Dependency token.</param>
    public bool IsBindingToken(string value)
    {
        // An unwrapping change means the token was wrapped: a binding marker.
        return !string.IsNullOrEmpty(value) &&
               !string.Equals(UnwrapBindingToken(value), value, StringComparison.Ordinal);
    }

    /// <summary>
    /// Canonicalizes a symbol name using Snowflake identifier semantics.
    /// </summary>
    public string Canonicalize(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }

        // A value the factory cannot turn into a key canonicalizes to empty, so all such values
        // equal each other and equal null or empty input.
        return factory.CreateKey(UnwrapBindingToken(value))?.Key ?? string.Empty;
    }

    /// <summary>
    /// Splits a two-part symbol name into canonical qualifier and name components.
    /// </summary>
    /// <param name="value">Dependency token to split into two parts.</param>
    /// <param name="qualifier">Canonical qualifier segment (empty on failure).</param>
    /// <param name="name">Canonical name segment (empty on failure).</param>
    public bool TrySplitTwoPart(string value, out string qualifier, out string name)
    {
        // Succeeds only for exactly two parts, both non-empty after canonicalizing: "db.tbl"
        // splits, while a one- or three-part name returns false with both outputs empty.
        if (!string.IsNullOrEmpty(value) &&
            factory.CreateKey(UnwrapBindingToken(value)) is Miberia.Common.SymbolTable.Interfaces.IQualifiedSymbolKey
                { KeyCount: 2 } qualified &&
            qualified.ParentKey is { Key: { Length: > 0 } parent } &&
            qualified.ChildKey is { Key: { Length: > 0 } child })
        {
            qualifier = parent;
            name = child;
            return true;
        }
        qualifier = string.Empty;
        name = string.Empty;
        return false;
    }

    // Deconstruct binding-token wrappers to plain names:
    //   ${varname}   → varname
    //   <%varname%>  → varname
    private static string UnwrapBindingToken(string value)
    {
        // Wrapper lengths: "${" + "}" and "<%" + "%>".
        static string Inner(string token, string open, string close)
            => token.Substring(open.Length, token.Length - open.Length - close.Length).Trim();

        var trimmed = value.Trim();
        // The length minimums require at least one inner character: "${}" has length 3 and is left
        // unchanged, as is "<%%>".
        if (trimmed.Length > 3 && trimmed.StartsWith("${", StringComparison.Ordinal) &&
            trimmed.EndsWith("}", StringComparison.Ordinal))
        {
            // Inner content is trimmed, so "${ x }" becomes "x".
            return Inner(trimmed, "${", "}");
        }

        if (trimmed.Length > 4 && trimmed.StartsWith("<%", StringComparison.Ordinal) &&
            trimmed.EndsWith("%>", StringComparison.Ordinal))
        {
            return Inner(trimmed, "<%", "%>");
        }

        // Returns the untrimmed original, so IsBindingToken sees no change for a plain name with
        // surrounding spaces.
        return value;
    }

    /// <summary>
    /// Compares two symbol names for equality using canonical forms.
    /// </summary>
    public bool Equals(string x, string y)
    {
        // Both sides are canonicalized on every call; equality and hashing use the same form,
        // which keeps them consistent for dictionary and set lookups.
        return string.Equals(Canonicalize(x), Canonicalize(y), StringComparison.Ordinal);
    }

    /// <summary>
    /// Computes a hash code for a canonical symbol name.
    /// </summary>
    public int GetHashCode(string obj)
    {
        return Canonicalize(obj).GetHashCode(StringComparison.Ordinal);
    }
}
