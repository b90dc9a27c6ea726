/*
 * Declares a registry, keyed per worklet, that stores issue names with their format arguments and
 * returns them again.
 */
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

public interface IWorkletIssueRegistry
{
    void RegisterWorkletIssues(
        WorkletKey key,
        IReadOnlyList<(IssueName Issue, object[] Args)> issues);

    IReadOnlyList<(IssueName Issue, object[] Args)> GetWorkletIssues(WorkletKey key);

    bool HasIssues(WorkletKey key);
}
