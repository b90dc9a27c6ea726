/*
 * Matching method codes whose values differ from the constant names, for example Exact gives
 * engine_exact and Unique gives heuristic_unique.
 */
using Snowflake.SnowConvert.Testing.Coverage.History;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

public static class MatchingMethod
{
    public const string Exact = "engine_exact";
    public const string Canonical = "engine_canonical";
    public const string Coarse = "coarse_order";
    public const string Prefix = "identifier_prefix";
    /// <summary>
    /// Unique and Ordered values share the heuristic_ prefix, and Exact and Canonical share the
    /// engine_ prefix.
    /// </summary>
    public const string Unique = "heuristic_unique";
    public const string Ordered = "heuristic_order";
    public const string Deterministic = "deterministic_history";
    public const string SourceFingerprint = "source_fingerprint";
    public const string DirectInventory = "direct_inventory";
}
