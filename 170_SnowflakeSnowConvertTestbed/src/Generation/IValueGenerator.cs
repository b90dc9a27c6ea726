namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Produces leaf values for a generation demand.
/// </summary>
public interface IValueGenerator
{
    IReadOnlyList<object> Generate(ValueDemand demand);

    /// <summary>
    /// Every demand the run holds, results in input order. Batch-capable targets
    /// override this; a per-demand target gets the loop.
    /// </summary>
    IReadOnlyList<IReadOnlyList<object>> GenerateBatch(IReadOnlyList<ValueDemand> demands) =>
        demands.Select(Generate).ToArray();

    /// <summary>
    /// The streamed path: one value set per run of consecutive demands that share an
    /// owner, each yielded in turn.
    /// </summary>
    IEnumerable<IReadOnlyList<IReadOnlyList<object>>> GenerateStreaming(
        IReadOnlyList<ValueDemand> demands)
    {
        // The whole batch is generated on the first MoveNext, before any group is yielded.
        var all = GenerateBatch(demands);
        int start = 0;
        // Running to Count inclusive flushes the last group. Empty demands yield nothing.
        for (int i = 1; i <= demands.Count; i++)
        {
            // Only adjacent demands group together: owners A,A,B,A give groups [0,1], [2], [3].
            if (i == demands.Count
                || !string.Equals(demands[i].Owner, demands[start].Owner, StringComparison.Ordinal))
            {
                // Each group copies slots start..i-1. For start=2 and i=5, it holds all[2..4].
                var group = new IReadOnlyList<object>[i - start];
                for (int j = start; j < i; j++)
                {
                    group[j - start] = all[j];
                }

                yield return group;
                start = i;
            }
        }
    }

    /// <summary>
    /// Diagnostics raised during generation itself; none by default.
    /// </summary>
    IReadOnlyList<string> GenerationDiagnostics => [];
}
