using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Etl;
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Assessment.Services.Etl;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <inheritdoc cref="ISsisMetricsBuilder"/>
/// <remarks>
/// Counts, rates, status and subtype summaries and the not-supported list cover the executed
/// components (control flow and data flow); issue counts, severities and complexity cover the
/// connection managers as well.
/// </remarks>
public sealed class SsisMetricsBuilder : ISsisMetricsBuilder
{
    private const string NotSupported = "NotSupported";

    public SsisPackageMetrics BuildPackageMetrics(
        OrganizedSsisPackage organized,
        IReadOnlyList<SsisComponent> dataFlowComponents)
    {
        ArgumentNullException.ThrowIfNull(organized);
        ArgumentNullException.ThrowIfNull(dataFlowComponents);

        var executed = organized.ControlFlowComponents.Concat(dataFlowComponents).ToList();
        var all = organized.ConnectionManagers.Concat(executed).ToList();
        var issueCounts = IssueCounts(all);
        var severityFrequency = SeverityFrequency(all);

        return new SsisPackageMetrics
        {
            TotalComponents = executed.Count,
            ConnectionManagers = organized.ConnectionManagers.Count,
            ControlFlowComponents = organized.ControlFlowComponents.Count,
            DataFlows = organized.DataFlowComponentsByName.Count,
            DataFlowComponents = dataFlowComponents.Count,
            ConversionRates = ConversionRates(executed),
            StatusSummary = CountBy(executed, component => component.Status ?? string.Empty),
            SubtypeSummary = CountBy(executed, component => component.SubType),
            IssueCounts = issueCounts,
            NotSupportedElements = NotSupportedElements(executed),
            PackageComplexity = new EtlPackageComplexity
            {
                ConnectionManagers = organized.ConnectionManagers.Count,
                Flags = new EtlFlags { HasScripts = all.Any(IsScript) },
                SeverityFrequency = severityFrequency,
                Complexity = EtlComplexityRule.Classify(issueCounts.TotalEwis, severityFrequency),
            },
        };
    }

    public SsisDataFlowMetrics BuildDataFlowMetrics(IReadOnlyList<SsisComponent> dataFlowComponents)
    {
        ArgumentNullException.ThrowIfNull(dataFlowComponents);
        return new SsisDataFlowMetrics
        {
            TotalComponents = dataFlowComponents.Count,
            ConversionRates = ConversionRates(dataFlowComponents),
            StatusSummary = CountBy(dataFlowComponents, component => component.Status ?? string.Empty),
            SubtypeSummary = CountBy(dataFlowComponents, component => component.SubType),
            IssueCounts = IssueCounts(dataFlowComponents),
            NotSupportedComponents = NotSupportedElements(dataFlowComponents),
        };
    }

    public SsisAssessmentSummary BuildSummary(IReadOnlyList<SsisPackage> packages)
    {
        ArgumentNullException.ThrowIfNull(packages);

        var all = packages.SelectMany(Components).ToList();
        var ewiDistribution = new Dictionary<string, int>(StringComparer.Ordinal);
        foreach (var issue in all.SelectMany(component => component.Issues).Where(issue => issue.Type == EtlIssueType.Ewi))
        {
            ewiDistribution[issue.Code] = ewiDistribution.GetValueOrDefault(issue.Code) + 1;
        }

        return new SsisAssessmentSummary
        {
            TotalPackages = packages.Count,
            TotalComponents = packages.Sum(package => package.Metrics.TotalComponents),
            ConnectionManagers = packages.Sum(package => package.Metrics.ConnectionManagers),
            ControlFlowComponents = packages.Sum(package => package.Metrics.ControlFlowComponents),
            DataFlows = packages.Sum(package => package.Metrics.DataFlows),
            DataFlowComponents = packages.Sum(package => package.Metrics.DataFlowComponents),
            Ewis = packages.Sum(package => package.Metrics.IssueCounts.TotalEwis),
            Fdms = packages.Sum(package => package.Metrics.IssueCounts.TotalFdms),
            Prfs = packages.Sum(package => package.Metrics.IssueCounts.TotalPrfs),
            EwiDistribution = ewiDistribution
                .OrderByDescending(entry => entry.Value)
                .ThenBy(entry => entry.Key, StringComparer.Ordinal)
                .ToDictionary(entry => entry.Key, entry => entry.Value, StringComparer.Ordinal),
            NotSupportedElements = new EtlNotSupportedElements
            {
                TotalCount = packages.Sum(package => package.Metrics.NotSupportedElements.TotalCount),
                ComponentTypes = packages
                    .SelectMany(package => package.Metrics.NotSupportedElements.ComponentTypes)
                    .Distinct(StringComparer.Ordinal)
                    .Order(StringComparer.Ordinal)
                    .ToList(),
            },
        };
    }

    private static IEnumerable<SsisComponent> Components(SsisPackage package) =>
        package.ConnectionManagers
            .Concat(package.ControlFlowComponents)
            .Concat(package.DataFlows.SelectMany(dataFlow => dataFlow.Components));

    /// <summary>Share of components per status, in percent with two decimals; zeros when there are none.</summary>
    private static EtlConversionRates ConversionRates(IReadOnlyList<SsisComponent> components)
    {
        if (components.Count == 0)
        {
            return new EtlConversionRates();
        }

        double Rate(string status) => Math.Round(
            (double)components.Count(component => component.Status == status) * 100 / components.Count, 2);

        return new EtlConversionRates
        {
            SuccessRate = Rate("Success"),
            PartialRate = Rate("Partial"),
            NotSupportedRate = Rate(NotSupported),
        };
    }

    private static EtlIssueCounts IssueCounts(IReadOnlyList<SsisComponent> components)
    {
        var issues = components.SelectMany(component => component.Issues).ToList();
        IReadOnlyList<string> Unique(EtlIssueType type) => issues
            .Where(issue => issue.Type == type)
            .Select(issue => issue.Code)
            .Distinct(StringComparer.Ordinal)
            .Order(StringComparer.Ordinal)
            .ToList();
        return new EtlIssueCounts
        {
            TotalEwis = issues.Count(issue => issue.Type == EtlIssueType.Ewi),
            TotalFdms = issues.Count(issue => issue.Type == EtlIssueType.Norvevex),
            TotalPrfs = issues.Count(issue => issue.Type == EtlIssueType.Prf),
            UniqueEwis = Unique(EtlIssueType.Ewi),
            UniqueFdms = Unique(EtlIssueType.Norvevex),
            UniquePrfs = Unique(EtlIssueType.Prf),
        };
    }

    private static EtlNotSupportedElements NotSupportedElements(IReadOnlyList<SsisComponent> components)
    {
        var notSupported = components.Where(component => component.Status == NotSupported).ToList();
        return new EtlNotSupportedElements
        {
            TotalCount = notSupported.Count,
            ComponentTypes = notSupported
                .Select(component => component.SubType)
                .Distinct(StringComparer.Ordinal)
                .Order(StringComparer.Ordinal)
                .ToList(),
        };
    }

    /// <summary>Issues per severity, first letter upper and the rest lower ("HIGH" and "high" both count as "High").</summary>
    private static IReadOnlyDictionary<string, int> SeverityFrequency(IReadOnlyList<SsisComponent> components)
    {
        var frequency = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var issue in components.SelectMany(component => component.Issues))
        {
            var key = string.IsNullOrEmpty(issue.Severity)
                ? issue.Severity ?? string.Empty
                : char.ToUpperInvariant(issue.Severity[0]) + issue.Severity[1..].ToLowerInvariant();
            frequency[key] = frequency.GetValueOrDefault(key) + 1;
        }
        return frequency;
    }

    /// <summary>Counts per key in first-seen order.</summary>
    private static IReadOnlyDictionary<string, int> CountBy(IEnumerable<SsisComponent> components, Func<SsisComponent, string> key)
    {
        var counts = new OrderedDictionary<string, int>(StringComparer.Ordinal);
        foreach (var component in components)
        {
            var value = key(component);
            counts[value] = counts.TryGetValue(value, out var count) ? count + 1 : 1;
        }
        return counts;
    }

    private static bool IsScript(SsisComponent component) =>
        component.SubType.Contains("Script", StringComparison.OrdinalIgnoreCase);
}
