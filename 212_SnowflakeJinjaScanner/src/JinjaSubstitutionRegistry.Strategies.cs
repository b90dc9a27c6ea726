using System.Collections.Generic;

namespace Snowflake.Jinja.Scanner;

/// <summary>
/// Leaf strategy: returns the block's raw text unchanged and produces no
/// <see cref="JinjaMapEntry"/>. Suited to opaque-passthrough constructs such as
/// <c>{% raw %}</c> / <c>{% set %}</c> / <c>{% macro %}</c>.
/// </summary>
internal sealed class PassThroughStrategy : ISubstitutionStrategy
{
    /// <summary>
    /// Always claims the block, so a registry that tries strategies in turn stops at this one.
    /// </summary>
    public bool TryApply(
        JinjaBlock block,
        JinjaConstructKind kind,
        IReadOnlyList<JinjaToken> innerTokens,
        out string replacement,
        out JinjaMapEntry? entry)
    {
        // The raw text goes back unchanged and no map entry is made, so nothing in the output
        // points back to this block.
        replacement = block.RawText;
        entry = null;
        return true;
    }
}
