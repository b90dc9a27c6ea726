/*
 * Stores the transformation issues of each mapping, keyed by relative file path ignoring case,
 * where each value maps a component name to its list of issue names and arguments. Registering a
 * path again replaces its whole previous dictionary. Blank or unknown paths get a shared empty
 * dictionary rather than null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export(typeof(IInfPcMappingTransformationIssueRegistry))]
public class InfPcMappingTransformationIssueRegistry : IInfPcMappingTransformationIssueRegistry
{
    /// <summary>
    /// One shared empty instance returned for every miss, so callers can enumerate the result
    /// without a null check.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, IReadOnlyList<(IssueName issueName, object[] parameters)>> Empty =
        new Dictionary<string, IReadOnlyList<(IssueName, object[])>>();

    private readonly ConcurrentDictionary<string, IReadOnlyDictionary<string, IReadOnlyList<(IssueName issueName, object[] parameters)>>>
        issuesByMapping = new(StringComparer.OrdinalIgnoreCase);

    public void RegisterMappingIssues(
        string relativeFilePath,
        IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> issuesByComponent)
    {
        if (string.IsNullOrWhiteSpace(relativeFilePath) || issuesByComponent == null)
        {
            return;
        }

        // The caller's dictionary is stored as given, so later changes to it are seen by readers.
        issuesByMapping[relativeFilePath] = issuesByComponent;
    }

    public IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> GetMappingIssues(
        string relativeFilePath)
    {
        if (string.IsNullOrWhiteSpace(relativeFilePath))
        {
            return Empty;
        }

        return issuesByMapping.TryGetValue(relativeFilePath, out var issues) ? issues : Empty;
    }
}
