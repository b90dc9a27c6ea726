using System.Collections.Generic;

namespace Snowflake.Jinja.Scanner;

/// <summary>
/// Any parse-time strategy that converts a single Jinja block into its
/// Snowflake-SQL-parseable replacement text.
/// </summary>
internal interface ISubstitutionStrategy
{
    /// <summary>
    /// Inspect <paramref name="block"/> (along with its optional pre-computed
    /// inner tokens — used by block-level <c>{% ... %}</c> strategies) and
    /// optionally rewrite it into a blob of SQL the downstream Snowflake parser
    /// can consume.
    /// </summary>
    /// <returns><c>true</c> if the strategy claimed the block.</returns>
    bool TryApply(
        JinjaBlock block,
        JinjaConstructKind kind,
        IReadOnlyList<JinjaToken> innerTokens,
        out string replacement,
        out JinjaMapEntry? entry);
}
