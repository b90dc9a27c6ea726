/*
 * Turns a code unit's source reference into a comparable identity. TryIdentity canonicalises the
 * database, schema and name through Canonical, and DatabasesCompatible then compares databases,
 * treating a missing one as matching anything.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
internal sealed class CodeUnitSourceIdentity
{
    /// <summary>
    /// On a false return, schema and name stay empty, while platform and the canonical database are
    /// still assigned.
    /// </summary>
    public bool TryIdentity(
        CodeUnit unit,
        out SourcePlatform? platform,
        out string schema,
        out string name,
        out string? database)
    {
        platform = unit.Source?.Platform;
        schema = string.Empty;
        name = string.Empty;
        database = Canonical(unit.Source?.Database, platform);
        var unitSchema = Canonical(unit.Source?.Schema, platform);
        var unitName = Canonical(unit.Source?.Name, platform);
        // A database that was given but cannot be canonicalised fails the identity; an absent or
        // blank database is allowed and yields null.
        if (unitSchema is null || unitName is null ||
            (!string.IsNullOrWhiteSpace(unit.Source?.Database) && database is null))
        {
            return false;
        }
        schema = unitSchema;
        name = unitName;
        return true;
    }

    /// <summary>
    /// Null on either side counts as compatible; otherwise the match is exact and case-sensitive,
    /// so "SALES" and "sales" are incompatible.
    /// </summary>
    public bool DatabasesCompatible(string? left, string? right) =>
        left is null || right is null || string.Equals(
            left,
            right,
            StringComparison.Ordinal);

    /// <summary>
    /// For Snowflake, Postgres and Redshift, a null token from UnwrapBindingToken gives null. A
    /// double-quoted name keeps its case with "" collapsed, so "a""b" becomes a"b; Redshift
    /// likewise turns [x]]y] into x]y. Any other quote or bracket gives null, and other unquoted
    /// Redshift names pass through unchanged. Otherwise the name must start with an ASCII letter
    /// (or _ on Postgres) and use only letters, digits, $ and _ (plus # on Snowflake). It is then
    /// uppercased, so my_tab becomes MY_TAB, while 1abc gives null. Other platforms are trimmed,
    /// with blank values becoming null.
    /// </summary>
    internal static string? Canonical(
        string? value,
        SourcePlatform? platform) =>
        platform
            is SourcePlatform.Snowflake
            or SourcePlatform.Postgres
            or SourcePlatform.Redshift
                ? SnowflakeIdentifierFolding.UnwrapBindingToken(value)
                    is not { } bindingToken
                    ? null
                    : bindingToken is ['"', .. var body, '"']
                      && body.Length > 0
                      && !body.Replace("\"\"", string.Empty)
                          .Contains('"')
                        ? body.Replace("\"\"", "\"")
                        : platform is SourcePlatform.Redshift
                          && bindingToken is ['[', .. var brackets, ']']
                          && brackets.Length > 0
                          && !brackets.Replace("]]", string.Empty)
                              .Contains(']')
                            ? brackets.Replace("]]", "]")
                        : bindingToken.Contains('"')
                          || bindingToken.Contains('[')
                          || bindingToken.Contains(']')
                            ? null
                        : platform is SourcePlatform.Redshift
                            ? bindingToken
                        : char.IsAsciiLetter(bindingToken[0])
                          || platform is SourcePlatform.Postgres && bindingToken[0] is '_'
                          ? bindingToken.All(
                              character => char.IsAsciiLetterOrDigit(character)
                                  || character is '$' or '_'
                                  || platform is SourcePlatform.Snowflake
                                      && character is '#') &&
                            bindingToken.ToUpperInvariant() is var folded
                                ? folded
                                : null
                            : null
                : string.IsNullOrWhiteSpace(value) ? null : value.Trim();
}
