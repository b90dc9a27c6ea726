// Added: the per-type issue trackers and the ISqlCodeUnitIssueTrackerFactory export that the code unit
// calculators import; the first commit holds only the interfaces (012) and CodeUnitIssueTracker.
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Counts the issues of one code type (prefix, e.g. "SSC-EWI") in one code unit: occurrences per code,
/// the codes in the order first seen, the highest severity and the summed manual effort.
/// </summary>
public class IssueTypeTracker : IIssueTypeTracker
{
    private const string Separator = " | ";

    protected readonly IEwiInformationService ewiInformationService;
    private readonly Dictionary<string, int> countsByCode = new(System.StringComparer.OrdinalIgnoreCase);
    private readonly List<string> codes = new();
    private double effort;
    private string highestSeverity = string.Empty;

    public IssueTypeTracker(string prefixKey, IEwiInformationService ewiInformationService)
    {
        PrefixKey = prefixKey;
        this.ewiInformationService = ewiInformationService;
    }

    public string PrefixKey { get; }

    public int TotalIssueCount { get; private set; }

    public string IssueCodes => string.Join(Separator, codes);

    public string HighestSeverity => highestSeverity;

    public virtual void AddIssue(IssueName kind)
    {
        var code = ewiInformationService.GetCode(kind);
        TotalIssueCount++;
        if (countsByCode.TryGetValue(code, out var count))
            countsByCode[code] = count + 1;
        else
        {
            countsByCode[code] = 1;
            codes.Add(code);
        }

        effort += ewiInformationService.GetManualEffort(kind);
        var severity = ewiInformationService.GetSeverity(kind);
        // The complexity ranks the most severe first, so a lower rank is a higher severity.
        if (highestSeverity.Length == 0 || ewiInformationService.GetComplexity(severity) < ewiInformationService.GetComplexity(highestSeverity))
            highestSeverity = severity;
    }

    public int GetIssueCount(string issueCode) => countsByCode.TryGetValue(issueCode, out var count) ? count : 0;

    public IDictionary<string, int> GetIssueCountsByCode() => new Dictionary<string, int>(countsByCode, System.StringComparer.OrdinalIgnoreCase);

    public double GetIssueEffort() => effort;
}

/// <summary>
/// The "SSC-EWI" tracker, which also counts its issues by sub-type: "Parsing" for parsing issues and the
/// <see cref="IssueType"/> name of the others (<see cref="IssueTypesInformation.GetIssueType"/>).
/// </summary>
public class IssueTypeWithSubTypesTracker : IssueTypeTracker, IIssueTypeWithSubTypesTracker
{
    private readonly Dictionary<string, int> countsBySubType = new();

    public IssueTypeWithSubTypesTracker(string prefixKey, IEwiInformationService ewiInformationService)
        : base(prefixKey, ewiInformationService)
    {
    }

    public override void AddIssue(IssueName kind)
    {
        base.AddIssue(kind);
        var subType = IssueTypesInformation.GetIssueType(ewiInformationService.GetCode(kind)).ToString();
        countsBySubType[subType] = countsBySubType.TryGetValue(subType, out var count) ? count + 1 : 1;
    }

    public int GetSubTypeCount(string subCategoryName) => countsBySubType.TryGetValue(subCategoryName, out var count) ? count : 0;
}

/// <summary>
/// Makes a <see cref="CodeUnitIssueTracker"/> per code unit, with one tracker per issue type prefix
/// (<see cref="IssueTypePrefix"/>).
/// </summary>
[Export(typeof(ISqlCodeUnitIssueTrackerFactory))]
public class SqlCodeUnitIssueTrackerFactory : ISqlCodeUnitIssueTrackerFactory
{
    private readonly IEwiInformationService ewiInformationService;

    [ImportingConstructor]
    public SqlCodeUnitIssueTrackerFactory(IEwiInformationService ewiInformationService)
    {
        this.ewiInformationService = ewiInformationService;
    }

    public ISqlCodeUnitIssueTracker CreateCodeUnitIssueTracker() =>
        new CodeUnitIssueTracker(
            [
                new IssueTypeWithSubTypesTracker(IssueTypePrefix.EwiIssuePrefix, ewiInformationService),
                new IssueTypeTracker(IssueTypePrefix.NorvevexIssuePrefix, ewiInformationService),
                new IssueTypeTracker(IssueTypePrefix.PrfIssuePrefix, ewiInformationService),
                new IssueTypeTracker(IssueTypePrefix.OosIssuePrefix, ewiInformationService),
            ],
            ewiInformationService);
}
