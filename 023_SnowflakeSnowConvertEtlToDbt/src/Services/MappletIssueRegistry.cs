/*
 * Keeps, for each folder and mapplet pair, the list of issues with their format arguments, so they
 * can be looked up later by the same pair. Keys compare ordinal ignore-case through MappletKey's
 * comparer. The string overloads pass both names through GetFormattedFullNameForDdl before
 * building the key, so queries must build keys from names formatted the same way. Each
 * registration replaces any earlier list for that key instead of merging with it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export(typeof(IMappletIssueRegistry))]
public class MappletIssueRegistry : IMappletIssueRegistry
{
    private readonly ConcurrentDictionary<MappletKey, IReadOnlyList<(IssueName Issue, object[] Args)>> issuesByMapplet;

    public MappletIssueRegistry()
    {
        issuesByMapplet = new ConcurrentDictionary<MappletKey, IReadOnlyList<(IssueName, object[])>>(
            MappletKey.OrdinalIgnoreCaseComparer);
    }

    public void RegisterMappletIssues(
        MappletKey key,
        IReadOnlyList<(IssueName Name, object[] Args)> issues)
    {
        // A later registration for the same key overwrites the earlier list. Null is stored as an
        // empty array, so stored values and lookups are never null.
        issuesByMapplet[key] = issues ?? Array.Empty<(IssueName, object[])>();
    }

    public void RegisterMappletIssues(
        string folderName,
        string mappletName,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder)
    {
        var key = new MappletKey(
            InfPcNameUtilities.GetFormattedFullNameForDdl(folderName),
            InfPcNameUtilities.GetFormattedFullNameForDdl(mappletName));
        RegisterMappletIssues(key, assessmentBuilder.GetCollectedIssuesWithArgs());
    }

    public void RegisterMappletIssues(
        string folderName,
        string mappletName,
        IssueName issueName,
        object[] args,
        IReadOnlyList<(IssueName Name, object[] Args)>? collected = null)
    {
        // The caller's collected list is copied rather than appended to, so adding the extra issue
        // leaves it unchanged. The combined list then replaces whatever the key held.
        var issues = collected is null
            ? new List<(IssueName, object[])>()
            : [.. collected];
        issues.Add((issueName, args));
        var key = new MappletKey(
            InfPcNameUtilities.GetFormattedFullNameForDdl(folderName),
            InfPcNameUtilities.GetFormattedFullNameForDdl(mappletName));
        RegisterMappletIssues(key, issues);
    }

    public IReadOnlyList<(IssueName Name, object[] Args)> GetMappletIssues(MappletKey key)
    {
        return issuesByMapplet.TryGetValue(key, out var issues) ? issues : Array.Empty<(IssueName, object[])>();
    }

    public bool HasIssues(MappletKey key)
    {
        // False both for an unknown key and for a key registered with an empty or null list.
        return issuesByMapplet.TryGetValue(key, out var issues) && issues.Count > 0;
    }
}
