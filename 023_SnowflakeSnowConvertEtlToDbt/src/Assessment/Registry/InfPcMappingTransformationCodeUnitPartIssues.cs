/*
 * Attaches a mapping's per-transformation issues to the matching non-mapplet parts of a code unit.
 * It looks them up first by the file's relative path and then by each part's name. The raw issues
 * are collapsed with the mapplet helper's grouping.
 */
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

public static class InfPcMappingTransformationCodeUnitPartIssues
{
    public static void Apply(
        CodeUnit entry,
        string? relativeFilePath,
        IInfPcMappingTransformationIssueRegistry issueRegistry,
        IEwiInformationService ewiInformationService)
    {
        ArgumentNullException.ThrowIfNull(entry);
        ArgumentNullException.ThrowIfNull(issueRegistry);
        ArgumentNullException.ThrowIfNull(ewiInformationService);

        // A missing path returns quietly instead of throwing, because the issue lookup is keyed by
        // that path.
        if (entry.Parts is null || entry.Parts.Count == 0 || string.IsNullOrEmpty(relativeFilePath))
        {
            return;
        }

        var mappingIssues = issueRegistry.GetMappingIssues(relativeFilePath);
        if (mappingIssues.Count == 0)
        {
            return;
        }

        foreach (var part in entry.Parts)
        {
            // Mapplet parts are skipped here; InfPcMappletCodeUnitPartIssues.Apply fills those
            // from its own registry.
            if (string.Equals(part.PartType, "Mapplet", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            if (string.IsNullOrEmpty(part.Name))
            {
                continue;
            }

            // Parts with no entry for their name keep whatever Issues they already had.
            if (!mappingIssues.TryGetValue(part.Name, out var raw))
            {
                continue;
            }

            var issues = InfPcMappletCodeUnitPartIssues.ToCodeUnitIssues(raw, ewiInformationService);
            // An empty result leaves any earlier Issues on the part untouched rather than clearing
            // them.
            if (issues.Count > 0)
            {
                part.Issues = issues;
            }
        }
    }
}
