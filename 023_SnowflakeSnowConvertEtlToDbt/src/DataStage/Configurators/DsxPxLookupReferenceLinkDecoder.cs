using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Decodes the reference-link facts of a <c>PxLookup</c> stage: the lookup-failure and
/// condition-not-met actions, the reference condition, the upstream stage, deduplication
/// and the decoded reference equality-key predicates.
/// </summary>
public static class DsxPxLookupReferenceLinkDecoder
{
    /// <summary>
    /// Decodes one <c>PxLookup</c> reference pin.
    /// </summary>
    /// <returns>
    /// The decoded link, or <see langword="null"/> if either action is <c>reject</c>, the
    /// reference reads a file set, or its condition is not a supported filter.
    /// </returns>
    public static DsxLookupReferenceLink? DecodeReferenceLink(DsxRecord pin, string linkName, IReadOnlyList<DsxLookupKeyPredicate> keys)
    {
        // A missing action reads as empty, which is neither reject nor drop and so keeps a left
        // join.
        var lookupFail = (pin.Property("LookupFail") ?? string.Empty).Trim();
        var conditionNotMet = (pin.Property("ConditionNotMet") ?? string.Empty).Trim();

        // Rows routed to a reject link cannot be expressed by the query join.
        if (IsRejectAction(lookupFail) || IsRejectAction(conditionNotMet))
        {
            return null;
        }

        // A file-set reference reads the named file instead of the upstream stage.
        if (DsxPxLookupStageDecoder.ExtractPinPropertyValue(pin, "LookupOptions").Contains("-fileset", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        // The reference condition, if any, must be a supported filter.
        var filter = pin.Property("Condition")
                     ?? pin.Property("ParsedCondition")
                     ?? DsxPxLookupStageDecoder.ExtractPinPropertyValue(pin, "Condition");

        // A missing condition is tested as an empty string, so the filter check decides whether an
        // absent condition is acceptable.
        if (!DsxFilterPredicate.IsSupported(filter ?? string.Empty))
        {
            return null;
        }

        // A dropped lookup failure makes the join an inner join.
        var joinType = JoinType.LeftJoin;
        if (string.Equals(lookupFail, "drop", StringComparison.OrdinalIgnoreCase))
        {
            joinType = JoinType.InnerJoin;
        }

        return new DsxLookupReferenceLink(
            linkName,
            DsxPxLookupStageDecoder.UpstreamStageIdOf(pin),
            joinType,
            IsDeduplicated(pin),
            keys,
            filter ?? string.Empty,
            string.Equals(conditionNotMet, "drop", StringComparison.OrdinalIgnoreCase),
            string.Equals(lookupFail, "fail", StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Whether the reference link matches at most one row per key: its sort options ask for
    /// <c>-unique</c>, or duplicates are not allowed.
    /// </summary>
    public static bool IsDeduplicated(DsxRecord pin)
    {
        if (DsxPxLookupStageDecoder.ExtractPinPropertyValue(pin, "SortAdv").Contains("-unique", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        var allowDups = DsxPxLookupStageDecoder.ExtractPinPropertyValue(pin, "allow_dups").Trim();

        // A missing or empty allow_dups counts as not allowing duplicates, so the link is
        // deduplicated by default.
        if (string.IsNullOrEmpty(allowDups)
            || string.Equals(allowDups, "0", StringComparison.Ordinal)
            || string.Equals(allowDups, bool.FalseString, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // Any other value, for instance "1" or "True", allows several matching rows per key.
        return false;
    }

    /// <summary>
    /// Whether <paramref name="action"/> is the DataStage reject action.
    /// </summary>
    private static bool IsRejectAction(string action)
    {
        return string.Equals(action, "reject", StringComparison.OrdinalIgnoreCase);
    }
}
