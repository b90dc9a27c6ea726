/*
 * Fills the mapplet parts of a code unit with issues. Each part named "folder.mapplet" is split
 * into a MappletKey, and its raw issues are fetched from the registry. Those issues are then
 * collapsed into one Issue per code, with a count. ToCodeUnitIssues is also used by the
 * transformation path for non-mapplet parts.
 */
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Registry.Providers;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

public static class InfPcMappletCodeUnitPartIssues
{
    public static void Apply(
        CodeUnit entry,
        IMappletIssueRegistry mappletIssueRegistry,
        IEwiInformationService ewiInformationService)
    {
        ArgumentNullException.ThrowIfNull(entry);
        ArgumentNullException.ThrowIfNull(mappletIssueRegistry);
        ArgumentNullException.ThrowIfNull(ewiInformationService);

        if (entry.Parts is null || entry.Parts.Count == 0)
        {
            return;
        }

        foreach (var part in entry.Parts)
        {
            if (!string.Equals(part.PartType, "Mapplet", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            if (string.IsNullOrEmpty(part.Name))
            {
                continue;
            }

            if (!TryParseMappletPartName(part.Name, out var folderName, out var mappletName))
            {
                continue;
            }

            var raw = mappletIssueRegistry.GetMappletIssues(new MappletKey(folderName, mappletName));
            var issues = ToCodeUnitIssues(raw, ewiInformationService);

            if (issues.Count > 0)
            {
                part.Issues = issues;
            }
        }
    }

    /// <summary>
    /// Groups raw issues by the code the EWI service returns for each name, and drops groups whose
    /// code is null or empty. Each group's severity is taken from its first issue. Example: three
    /// raw issues mapping to codes A, A and B yield A with Count 2 and B with Count 1. A null or
    /// empty input returns a new empty list.
    /// </summary>
    public static List<Issue> ToCodeUnitIssues(
        IReadOnlyList<(IssueName Name, object[] Properties)> raw,
        IEwiInformationService ewiInformationService)
    {
        ArgumentNullException.ThrowIfNull(ewiInformationService);

        if (raw is null || raw.Count == 0)
        {
            return [];
        }

        return raw
            .GroupBy(issue => ewiInformationService.GetCode(issue.Name))
            .Where(group => !string.IsNullOrEmpty(group.Key))
            .Select(group => new Issue
            {
                Code = group.Key,
                Severity = EtlCodeUnitIssueSeverity.Parse(ewiInformationService.GetSeverity(group.First().Name)),
                Count = group.Count(),
            })
            .ToList();
    }

    /// <summary>
    /// Splits at the first dot. For example, "Shared.mp_Lookup.v2" gives folder "Shared" and
    /// mapplet "mp_Lookup.v2". Names like ".x", "x." or ones with no dot fail, because one side
    /// would be empty.
    /// </summary>
    private static bool TryParseMappletPartName(string partName, out string folderName, out string mappletName)
    {
        var separatorIndex = partName.IndexOf('.');
        if (separatorIndex <= 0 || separatorIndex >= partName.Length - 1)
        {
            folderName = string.Empty;
            mappletName = string.Empty;
            return false;
        }

        folderName = partName[..separatorIndex];
        mappletName = partName[(separatorIndex + 1)..];
        return true;
    }
}
