using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Services;

/// <summary>
/// Resolves the target-database names recorded in project and source-connection YAML.
/// </summary>
/// <remarks>
/// A project stores a target database either literally or as a token: <c>&lt;%NAME%&gt;</c> for a
/// Snowflake database, <c>${NAME}</c> for a source-migration database. Where the user has bound the
/// token, the bound value is the name to show and to use.
///
/// A literal value, or a token the user has not bound, is returned unchanged.
/// </remarks>
public static class TargetDatabaseBindingResolver
{
    /// <summary>
    /// Matches the whole value only, e.g. "&lt;%TARGET_DB%&gt;" gives TARGET_DB; text around the
    /// token means it is a literal.
    /// </summary>
    private static readonly Regex SnowflakeToken = new(
        @"^<%([^%>]+)%>$",
        RegexOptions.Compiled
    );

    /// <summary>
    /// For example "${SQLSERVER}" gives SQLSERVER; a "}" inside the name stops the match.
    /// </summary>
    private static readonly Regex SourceToken = new(
        @"^\$\{([^}]+)\}$",
        RegexOptions.Compiled
    );

    /// <summary>
    /// Returns the name to use for a recorded target-database value: the bound value for a
    /// user-specified token, otherwise the value itself.
    /// </summary>
    public static string Resolve(
        string value,
        System.Collections.Generic.IReadOnlyDictionary<string, string>? bindings
    )
    {
        // With no bindings every value is returned as is, even a token, so nothing can be
        // resolved.
        if (bindings == null || bindings.Count == 0 || string.IsNullOrWhiteSpace(value))
        {
            return value;
        }

        var matchesCanonical = TryGetCanonical(value, out var canonical);
        // A literal that is not a token is still looked up by its raw text, so a binding named
        // exactly like the value replaces it.
        var key = matchesCanonical ? canonical : value;

        if (!TryLookup(bindings, key, out var bound))
        {
            return value;
        }

        return bound;
    }

    /// <summary>
    /// Returns the bound value for a token name (<c>TARGET_DB</c>, <c>SQLSERVER</c>) by that name,
    /// rather than through a token string that has to be built around it.
    /// </summary>
    public static string? FindBinding(
        string? name,
        System.Collections.Generic.IReadOnlyDictionary<string, string>? bindings
    )
    {
        // A null name never matches any key, so it returns null.
        return bindings != null
            && bindings.Count > 0
            && TryLookup(bindings, name, out var bound)
            ? bound
            : null;
    }

    /// <summary>
    /// The user-specified tokens among the given values that have no binding, each named once.
    /// </summary>
    public static IReadOnlyList<string> FindUnboundTokens(
        IEnumerable<string> values,
        System.Collections.Generic.IReadOnlyDictionary<string, string>? bindings
    )
    {
        // Without any bindings no token is reported as unbound; callers get an empty list, not
        // every token.
        if (bindings == null || bindings.Count == 0)
        {
            return System.Array.Empty<string>();
        }

        var unbound = new System.Collections.Generic.HashSet<string>(
            System.StringComparer.OrdinalIgnoreCase
        );
        var found = new System.Collections.Generic.List<string>();
        foreach (var value in values)
        {
            if (
                string.IsNullOrWhiteSpace(value)
                || !TryGetCanonical(value, out var canonical)
                || TryLookup(bindings, canonical, out _)
            )
            {
                continue;
            }

            // Names are kept once in any casing, and in the order they are first seen, e.g.
            // TARGET_DB then target_db gives only TARGET_DB.
            if (unbound.Add(canonical))
            {
                found.Add(canonical);
            }
        }

        return found;
    }

    /// <summary>
    /// Whether <paramref name="value"/> is a user-specified token, and the canonical binding name it
    /// names.
    /// </summary>
    public static bool TryGetCanonical(string value, out string canonical)
    {
        foreach (var pattern in new[] { SnowflakeToken, SourceToken })
        {
            // Spaces around the token and around the name are both ignored, so "<% X %>" names X.
            var match = pattern.Match(value.Trim());
            if (match.Success)
            {
                canonical = match.Groups[1].Value.Trim();
                return true;
            }
        }

        canonical = string.Empty;
        return false;
    }

    // Bindings are YAML strings, so a hand-edited file may case them differently from how they are
    // recorded; the lookup is case-insensitive, and returns the value exactly as the file stores it.
    private static bool TryLookup(
        System.Collections.Generic.IReadOnlyDictionary<string, string> bindings,
        string? key,
        out string? bound
    )
    {
        // A linear scan, not a dictionary lookup, so that a case-sensitive dictionary still
        // matches; if two keys differ only by case, whichever enumerates first wins.
        foreach (var (name, value) in bindings)
        {
            if (string.Equals(name, key, StringComparison.OrdinalIgnoreCase))
            {
                bound = value;
                return true;
            }
        }

        bound = null;
        return false;
    }
}
