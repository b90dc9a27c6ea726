/*
 * Collects parameter-set usage candidates for each top-level job in one DSX source, keyed by the
 * job's Identifier, and hands the whole map to the registry under the source's item name in a
 * single call. It skips jobs without an Identifier, repeats of an Identifier already seen (the
 * first wins), and jobs resolved as Sequence.
 */
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

public static class DsxJobParameterSetUsageRegistrar
{
    public static void Register(IDsxProjectParameterSetRegistry registry, DsxSource source)
    {
        var candidatesByName = new Dictionary<string, DsxJobParameterSetCandidateSet>(StringComparer.Ordinal);

        foreach (var job in source.Unit.TopLevelElements.OfType<DsxJob>())
        {
            var name = job.Property("Identifier");
            if (name == null || candidatesByName.ContainsKey(name))
            {
                continue;
            }

            var kind = DsxJobKindResolver.Resolve(job);
            if (kind == DataStageJobKind.Sequence)
            {
                continue;
            }

            candidatesByName[name] = DsxParameterSetUsageScanner.FindCandidates(job);
        }

        // The registration call happens once per source, even when no job produced an entry and
        // the map is empty.
        registry.RegisterJobCandidates(source.GetItemName(), candidatesByName);
    }
}
