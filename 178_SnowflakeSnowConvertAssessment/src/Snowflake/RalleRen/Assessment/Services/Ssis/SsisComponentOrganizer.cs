/*
 * Groups a flat set of SSIS components, keyed by file and full name, into one OrganizedSsisPackage
 * per file name, with file names compared case-insensitively. Each component goes into exactly one
 * bucket. Connection managers are checked first, then data-flow components are grouped by their
 * inner path, and everything else is treated as control flow.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.Ssis;

/// <inheritdoc cref="ISsisComponentOrganizer"/>
public sealed class SsisComponentOrganizer : ISsisComponentOrganizer
{
    private const string DataFlowCategory = "Data Flow";

    /// <inheritdoc/>
    public IReadOnlyDictionary<string, OrganizedSsisPackage> Organize(
        IReadOnlyDictionary<(string FileName, string FullName), SsisComponent> components)
    {
        ArgumentNullException.ThrowIfNull(components);

        var packagesByPath = new Dictionary<string, OrganizedSsisPackage>(StringComparer.OrdinalIgnoreCase);

        foreach (var (_, component) in components)
        {
            // The package is created on the first component of a file, and later components whose
            // file name differs only in case reuse it.
            if (!packagesByPath.TryGetValue(component.FileName, out var package))
            {
                package = new OrganizedSsisPackage { PackagePath = component.FileName };
                packagesByPath[component.FileName] = package;
            }

            // Because this test runs before the data-flow test, a connection manager whose
            // category is also Data Flow still lands in ConnectionManagers.
            if (string.Equals(component.SubType, "ConnectionManager", StringComparison.OrdinalIgnoreCase)
                || string.Equals(component.Category, "Connection Manager", StringComparison.OrdinalIgnoreCase))
            {
                package.ConnectionManagers.Add(component);
                continue;
            }

            if (string.Equals(component.Category, DataFlowCategory, StringComparison.OrdinalIgnoreCase))
            {
                var segments = component.FullName.Split('\\');
                // The first and last segments are dropped, so "Package\DFT Load\OLE DB Source"
                // groups under "DFT Load". Data-flow components with fewer than three segments
                // fall through to control flow.
                if (segments.Length >= 3)
                {
                    var key = string.Join("\\", segments[1..^1]);
                    if (!package.DataFlowComponentsByName.TryGetValue(key, out var group))
                    {
                        group = [];
                        package.DataFlowComponentsByName[key] = group;
                    }

                    group.Add(component);
                    continue;
                }
            }

            package.ControlFlowComponents.Add(component);
        }

        return packagesByPath;
    }
}
