using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment
{
    /// <summary>
    /// Reports batch-internal contradictions into ctx.Errors and never throws; an empty batch adds
    /// no errors.
    /// </summary>
    internal static class EnrichmentConflictDetector
    {
        internal static void Detect(
            Snowflake.SnowConvert.Testbed.Spec.Models.EnrichmentEnvelope envelope, EnrichmentContext ctx
        )
        {
            var seen = new Dictionary<string, string>(StringComparer.Ordinal);

            foreach (
                var claim in envelope.ConflictSources().SelectMany(source => source.ConflictClaims())
            )
            {
                // The first claim for a key sets the reference signature; later claims are
                // compared against that first one only, so three differing claims yield two
                // errors.
                if (!seen.TryGetValue(claim.Key, out var priorSignature))
                {
                    seen[claim.Key] = claim.Signature;
                    continue;
                }

                // Repeats with an identical signature are accepted silently; only differing values
                // count as a conflict.
                if (!string.Equals(priorSignature, claim.Signature, StringComparison.Ordinal))
                {
                    ctx.Errors.Add(
                        $"intra-batch conflict: {claim.Label} appears more than once with different values."
                    );
                }
            }

            DetectContradictoryGates(envelope, ctx);
        }

        private static void DetectContradictoryGates(
            Snowflake.SnowConvert.Testbed.Spec.Models.EnrichmentEnvelope envelope, EnrichmentContext ctx
        )
        {
            var filled = new Dictionary<string, string>(StringComparer.Ordinal);
            var declared = new Dictionary<string, string>(StringComparer.Ordinal);

            foreach (
                var fill in envelope.PredicateFills
                    ?? Array.Empty<Snowflake.SnowConvert.Testbed.Spec.Models.PredicateFillEntry>()
            )
            {
                // Branch and table are normalized before joining, so spellings that Norm maps to
                // the same form collide on one key.
                var key =
                    $"{ConflictSignature.Norm(fill.BranchId)}|{ConflictSignature.Norm(fill.Table)}";
                var reason = fill.NonCoverableReason;

                // A non-empty reason marks the branch unreachable and wins over any column in the
                // same entry, so one entry never conflicts with itself.
                if (reason != null && reason.Length > 0)
                {
                    declared[key] = $"branch '{fill.BranchId}' on {fill.Table}";
                    continue;
                }

                if (fill.Column != null && fill.Column.Length > 0)
                {
                    filled[key] = $"branch '{fill.BranchId}' on {fill.Table}";
                }
            }

            // Sorting keys ordinally keeps the error order stable from run to run, whatever order
            // the dictionaries hold.
            foreach (var key in declared.Keys.Where(filled.ContainsKey).OrderBy(key => key, StringComparer.Ordinal))
            {
                ctx.Errors.Add(
                    $"intra-batch conflict: {declared[key]} is declared non_coverable and is also given a predicate fill value; a gate cannot be both unreachable and reached. Drop whichever claim is stale — a fill that validates is direct evidence the branch IS coverable."
                );
            }
        }
    }
}
