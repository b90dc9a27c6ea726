using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Etl;
using Snowflake.SnowConvert.Assessment.Models.Informatica;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica;

/// <summary>
/// Attaches the EWI / NORVEVEX / PRF issues read from an Informatica issue inventory onto
/// the already-parsed component inventory.
///
/// A component is joined by its source file name and fully-qualified component name;
/// when that fails, the name is retried without a trailing bracketed suffix.
/// Issue codes are classified with the same rule the other ETL families use, and
/// severity comes from <see cref="IIssueSeverityLookupService"/>.
/// </summary>
internal sealed partial class InformaticaIssueAttacher
{
    private readonly IIssueSeverityLookupService _lookup;
    private readonly ILogger _logger;

    public InformaticaIssueAttacher(IIssueSeverityLookupService lookup, ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(lookup);
        ArgumentNullException.ThrowIfNull(logger);
        this._lookup = lookup;
        this._logger = logger;
    }

    /// <summary>
    /// Returns a new component list in which every component matched by the issue rows
    /// carries the corresponding <see cref="EtlIssue"/> records and the corresponding
    /// <see cref="EtlComponentIssueCounts"/> tallies. Components with no matching rows
    /// are returned unchanged.
    /// </summary>
    public Result<IReadOnlyList<InformaticaComponent>> Attach(
        IReadOnlyList<InformaticaComponent> components,
        IReadOnlyList<InformaticaIssueRow> issues)
    {
        ArgumentNullException.ThrowIfNull(components);
        ArgumentNullException.ThrowIfNull(issues);

        // File names match case-insensitively and component names match case-sensitively; the hash
        // must use the same two comparers, or keys that are equal would land in different buckets.
        Dictionary<(string FileName, string FullName), int> componentIndex =
            new(KeyComparer.Instance);
        for (int i = 0; i < components.Count; i++)
        {
            InformaticaComponent component = components[i];
            // Later components with the same file and full name overwrite earlier entries, so all
            // matching rows go to the last such component.
            componentIndex[(component.FileName, component.FullName)] = i;
        }

        Dictionary<int, List<EtlIssue>> attached = [];
        int matched = 0;
        int unmatched = 0;
        int unnamed = 0;

        foreach (InformaticaIssueRow row in issues)
        {
            // Rows with a blank component name are counted and skipped before the file name is
            // read, so they never reach the lookup.
            if (string.IsNullOrWhiteSpace(row.ComponentFullName))
            {
                unnamed++;
                continue;
            }

            string fullName = row.ComponentFullName.Trim();
            string fileName = row.ParentFileName.Trim();
            // The exact name is tried first. Only then is one trailing bracketed suffix stripped,
            // so "Src[Reader]" falls back to "Src". An empty bracket "[]" is not stripped.
            if (!componentIndex.TryGetValue((fileName, fullName), out int componentIdx) &&
                !componentIndex.TryGetValue(
                    (fileName, RoleSuffix().Replace(fullName, string.Empty)),
                    out componentIdx))
            {
                unmatched++;
                continue;
            }

            // The trimmed code is used both for the severity lookup and for classification, so
            // surrounding spaces cannot change either result.
            string code = row.Code.Trim();
            // One unknown code fails the whole call, and no partial list is returned.
            if (!_lookup.Lookup(code).TryRead(out EtlIssueLookup severity, out Error? error))
            {
                return Result<IReadOnlyList<InformaticaComponent>>.Failure(error);
            }

            if (!attached.TryGetValue(componentIdx, out List<EtlIssue>? componentIssues))
            {
                componentIssues = [];
                attached[componentIdx] = componentIssues;
            }

            // The description is preferred; the name is used only when the description is blank.
            string? message = row.Description?.Trim();
            componentIssues.Add(new EtlIssue
            {
                Code = code,
                Type = ClassifyCode(code),
                Description = string.IsNullOrEmpty(message)
                    ? row.Name?.Trim() ?? string.Empty
                    : message,
                Severity = severity.Severity,
            });
            matched++;
        }

        _logger.LogInformation(
            "Informatica issues matched: {Matched}, not matched: {Unmatched}, naming no component: {Unnamed}",
            matched, unmatched, unnamed);

        return Result<IReadOnlyList<InformaticaComponent>>.Success(
            [
                .. components.Select((component, i) =>
                {
                    // Components with no matched rows keep their existing Issues and IssueCounts.
                    // Matched components get both replaced rather than merged.
                    if (!attached.TryGetValue(i, out List<EtlIssue>? componentIssues))
                    {
                        return component;
                    }

                    return component with
                    {
                        Issues = componentIssues,
                        IssueCounts = new EtlComponentIssueCounts
                        {
                            Ewis = componentIssues.Count(issue => issue.Type == EtlIssueType.Ewi),
                            Fdms = componentIssues.Count(issue => issue.Type == EtlIssueType.Norvevex),
                            Prfs = componentIssues.Count(issue => issue.Type == EtlIssueType.Prf),
                        },
                    };
                }),
            ]);
    }

    /// <summary>
    /// Classifies an issue code the same way the other ETL families do:
    /// by the first of EWI, NORVEVEX or PRF that the code contains.
    /// </summary>
    internal static EtlIssueType ClassifyCode(string code)
    {
        // The checks run in a fixed order, so a code containing both "EWI" and "NORVEVEX" is classified
        // as Ewi. The match is case-sensitive, so "ewi" is Unknown.
        if (code.Contains("EWI", StringComparison.Ordinal))
        {
            return EtlIssueType.Ewi;
        }

        if (code.Contains("NORVEVEX", StringComparison.Ordinal))
        {
            return EtlIssueType.Norvevex;
        }

        if (code.Contains("PRF", StringComparison.Ordinal))
        {
            return EtlIssueType.Prf;
        }

        return EtlIssueType.Unknown;
    }

    /// <summary>
    /// The pattern is anchored at the end, so it removes only a final bracketed group with at least
    /// one character inside.
    /// </summary>
    [GeneratedRegex(@"\[[^\]]+\]$")]
    private static partial Regex RoleSuffix();

    internal sealed class KeyComparer : IEqualityComparer<(string FileName, string FullName)>
    {
        public static readonly KeyComparer Instance = new();

        public bool Equals((string FileName, string FullName) x, (string FileName, string FullName) y)
        {
            return StringComparer.OrdinalIgnoreCase.Equals(x.FileName, y.FileName)
                && StringComparer.Ordinal.Equals(x.FullName, y.FullName);
        }

        public int GetHashCode((string FileName, string FullName) obj)
        {
            return HashCode.Combine(
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.FileName),
                StringComparer.Ordinal.GetHashCode(obj.FullName));
        }
    }
}
