using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// The predecessor bookkeeping of one orchestrator run over migrated ETL: the tasks each package
/// deploys, the tasks each waits for, and which of those waits are already available.
/// A package whose waits are not all available is blocked with DEP0041.
/// </summary>
internal sealed class EtlLinkedPredecessors
{
    /// <summary>
    /// Keyed ordinally by code unit id; repeated Add calls for one unit append to its waits and
    /// task keys rather than replacing them.
    /// </summary>
    private readonly Dictionary<string, List<Wait>> waitsByPackage = new(StringComparer.Ordinal);
    private readonly Dictionary<string, IReadOnlyList<string>> taskKeysByPackage = new(StringComparer.Ordinal);
    /// <summary>
    /// Task keys are compared without regard to case here, unlike the ordinal package dictionaries.
    /// </summary>
    private readonly HashSet<string> available = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Only the first reason recorded for an owner path is kept.
    /// </summary>
    private readonly Dictionary<string, string> unavailableReasons = new(StringComparer.Ordinal);

    /// <summary>
    /// One predecessor a package waits for: the task as spelled, its identity key, and its owner.
    /// </summary>
    internal sealed record Wait(string Task, string Key, string OwnerName, string OwnerPath);

    public void Add(string codeUnitId, IEnumerable<Wait> waits, IEnumerable<string> ownTaskKeys)
    {
        if (!waitsByPackage.TryGetValue(codeUnitId, out var waitList))
        {
            waitList = [];
            waitsByPackage[codeUnitId] = waitList;
        }

        waitList.AddRange(waits);
        taskKeysByPackage[codeUnitId] = taskKeysByPackage.TryGetValue(codeUnitId, out var own)
            ? own.Concat(ownTaskKeys).ToList()
            : ownTaskKeys.ToList();
    }

    /// <summary>
    /// Marks task identities as already available.
    /// </summary>
    public void Exist(IEnumerable<string> taskKeys) => available.UnionWith(taskKeys);

    /// <summary>
    /// Records why an owner's tasks are unavailable. A blocker over a wait owned by that owner
    /// reports the reason.
    /// </summary>
    public void Unavailable(string ownerPath, string reason) => unavailableReasons.TryAdd(ownerPath, reason);

    /// <summary>
    /// A package never added contributes nothing, so waits on its tasks stay missing.
    /// </summary>
    public void Deployed(EtlDeploymentObject etl)
    {
        if (taskKeysByPackage.TryGetValue(etl.CodeUnitId, out var keys))
        {
            available.UnionWith(keys);
        }
    }

    /// <summary>
    /// Returns null when the package has no recorded waits or all of them are available; otherwise
    /// one error lists each missing key once.
    /// </summary>
    public Error? Blocker(EtlDeploymentObject etl)
    {
        if (!waitsByPackage.TryGetValue(etl.CodeUnitId, out var waits))
        {
            return null;
        }

        var missing = waits
            .Where(wait => !available.Contains(wait.Key))
            .DistinctBy(wait => wait.Key, StringComparer.OrdinalIgnoreCase)
            .ToList();
        if (missing.Count == 0)
        {
            return null;
        }

        var owners = missing.Select(wait => wait.OwnerName).Distinct(StringComparer.Ordinal).ToList();
        var reasons = missing.Select(wait => wait.OwnerPath)
            .Distinct(StringComparer.Ordinal)
            .Select(path => unavailableReasons.GetValueOrDefault(path))
            .OfType<string>()
            .Distinct(StringComparer.Ordinal)
            .ToList();
        return Result.CreateError("DEP0041",
            ("PackageName", etl.Name),
            ("Tasks", string.Join(", ", missing.Select(wait => wait.Task))),
            ("Owners", string.Join(", ", owners)),
            ("Reason", reasons.Count > 0 ? string.Join("; ", reasons) : "they are not deployed"));
    }
}
