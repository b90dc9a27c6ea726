/*
 * Turns the per-file Informatica analyses into one assessment result: a run-wide summary plus one
 * workflow entry per file, both built from the files sorted ordinally by path. Workflow metrics
 * come from each file's execution components, while flags, issues and complexity come from all of
 * its components. CountBy, ConversionRates and IssueCounts are shared by the summary, workflow and
 * mapping levels, so changing one changes all three outputs. Complexity adds points for size,
 * issue severity, custom transforms and SQL overrides, then maps the total onto five labels.
 */
using Snowflake.SnowConvert.Assessment.Models.Etl;
using Snowflake.SnowConvert.Assessment.Models.Informatica;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica;

/// <summary>Builds the final assessment object from the per-file parse results.</summary>
internal static class InformaticaJsonAssembler
{
    /// <summary>Subtypes that lift the complexity score.</summary>
    private static readonly IReadOnlySet<string> CustomTransformSubTypes = new HashSet<string>(StringComparer.Ordinal)
    {
        "Custom Transformation",
        "Java Transformation",
    };

    /// <summary>
    /// CountBy skips keys equal to this text, compared ignoring case, just as it skips null or
    /// empty keys.
    /// </summary>
    private const string NotApplicable = "N/A";

    /// <summary>
    /// Complexity labels, from highest score band to lowest. Medium is also the severity key looked
    /// up in Complexity, so it must match what Capitalize makes of "medium".
    /// </summary>
    private const string VeryComplex = "Very Complex";
    private const string Complex = "Complex";
    private const string Medium = "Medium";
    private const string Easy = "Easy";
    private const string VeryEasy = "Very Easy";

    public static InformaticaAssessmentResult Assemble(
        IReadOnlyDictionary<string, InformaticaFileAnalysis> files,
        string conversionMode,
        string generatedAt)
    {
        ArgumentNullException.ThrowIfNull(files);
        // Sorting by path makes the summary and the workflow list independent of the dictionary's
        // enumeration order.
        var ordered = files.Values.OrderBy(f => f.Path, StringComparer.Ordinal).ToList();
        return new InformaticaAssessmentResult
        {
            Summary = BuildSummary(ordered, conversionMode, generatedAt),
            Workflows = ordered.Select(BuildWorkflow).ToList(),
        };
    }

    private static InformaticaAssessmentSummary BuildSummary(
        IReadOnlyList<InformaticaFileAnalysis> files,
        string conversionMode,
        string generatedAt)
    {
        // mappingPaths dedupes mappings by FullPath across files, so a mapping seen in several
        // files adds its components only once. Each file of kind "mapping" with no parsed mappings
        // counts as one extra mapping. For example, two files both holding mapping /a plus one
        // empty mapping file give TotalMappings = 1 + 1 = 2.
        var mappingPaths = new HashSet<string>(StringComparer.Ordinal);
        var nestedCount = 0;
        var allComponents = new List<InformaticaComponent>();
        var definitionComponents = new List<InformaticaComponent>();

        foreach (var file in files)
        {
            if (file.Kind == "mapping" && file.Mappings.Count == 0)
            {
                nestedCount++;
            }

            // Workflow tasks are added for every file with no deduplication.
            allComponents.AddRange(file.WorkflowTasks);
            // Definitions are kept apart from allComponents, so they feed the issue totals through
            // combined but not TotalComponents, StatusTotals or SubtypeTotals.
            definitionComponents.AddRange(file.SourceDefinitions);
            definitionComponents.AddRange(file.TargetDefinitions);
            foreach (var mapping in file.Mappings.Values)
            {
                if (mappingPaths.Add(mapping.FullPath))
                {
                    allComponents.AddRange(mapping.Components);
                }
            }
        }

        var combined = allComponents.Concat(definitionComponents).ToList();
        return new InformaticaAssessmentSummary
        {
            GeneratedAt = generatedAt,
            Technology = "InformaticaPowerCenter",
            ConversionMode = conversionMode,
            TotalFiles = files.Count,
            TotalWorkflows = files.Count(f => f.Kind == "workflow"),
            TotalMappings = mappingPaths.Count + nestedCount,
            TotalComponents = allComponents.Count,
            TotalEwis = combined.Sum(c => c.IssueCounts.Ewis),
            TotalFdms = combined.Sum(c => c.IssueCounts.Fdms),
            TotalPrfs = combined.Sum(c => c.IssueCounts.Prfs),
            StatusTotals = CountBy(allComponents, c => c.Status),
            SubtypeTotals = CountBy(allComponents, c => c.SubType),
        };
    }

    private static InformaticaWorkflow BuildWorkflow(InformaticaFileAnalysis file)
    {
        // Execution components drive the component counts, rates, status and subtype summaries,
        // and the not-supported list. All components drive flags, issue counts, issue details and
        // the severity part of complexity.
        var executionComponents = file.ExecutionComponents.ToList();
        var allComponents = file.AllComponents.ToList();
        var flags = CalculateFlags(allComponents);
        var notSupported = executionComponents.Where(IsNotSupported).ToList();

        // Mappings: counted ones and display-only ones (not counted), ordered by path.
        var mappingItems = file.Mappings.Values.Select(m => (Item: m, Counted: true))
            .Concat(file.DisplayMappings.Values.Select(m => (Item: m, Counted: false)))
            .OrderBy(item => item.Item.FullPath, StringComparer.Ordinal)
            .Select(item => BuildMapping(item.Item, file.Path, item.Counted))
            .ToList();

        // TotalMappingComponents sums only counted mappings, while TotalMappings also includes
        // display-only ones. Definitions get their Category set through record with-expressions.
        // WorkflowDagFile is null when the file has no workflow tasks.
        return new InformaticaWorkflow
        {
            Name = file.Name,
            Path = file.Path,
            Technology = "InformaticaPowerCenter",
            Kind = file.Kind,
            Flags = flags,
            Metrics = new InformaticaWorkflowMetrics
            {
                TotalComponents = executionComponents.Count,
                TotalSourceDefinitions = file.SourceDefinitions.Count,
                TotalTargetDefinitions = file.TargetDefinitions.Count,
                TotalWorkflowTasks = file.WorkflowTasks.Count,
                TotalMappingComponents = file.Mappings.Values.Sum(m => m.Components.Count),
                TotalMappings = file.Mappings.Count + file.DisplayMappings.Count,
                ConversionRates = ConversionRates(executionComponents),
                StatusSummary = CountBy(executionComponents, c => c.Status),
                SubtypeSummary = CountBy(executionComponents, c => c.SubType),
                IssueCounts = IssueCounts(allComponents),
                NotSupportedElements = new EtlNotSupportedElements
                {
                    TotalCount = notSupported.Count,
                    ComponentTypes = notSupported.Select(c => c.SubType).Distinct(StringComparer.Ordinal).Order(StringComparer.Ordinal).ToList(),
                },
                WorkflowComplexity = Complexity(file, allComponents, executionComponents.Count, flags),
            },
            IssueDetails = UniqueIssues(allComponents),
            SourceDefinitions = file.SourceDefinitions.Select(c => c with { Category = "Source Definition" }).ToList(),
            TargetDefinitions = file.TargetDefinitions.Select(c => c with { Category = "Target Definition" }).ToList(),
            WorkflowTasks = file.WorkflowTasks,
            Mappings = mappingItems,
            WorkflowDagFile = file.WorkflowTasks.Count > 0 ? InformaticaDagFiles.WorkflowDagFile(file.Path) : null,
        };
    }

    /// <summary>
    /// Metrics are computed from this mapping's own components. CountComponents is null for counted
    /// mappings and false for display-only ones.
    /// </summary>
    private static InformaticaMapping BuildMapping(InformaticaMappingAnalysis mapping, string workflowPath, bool counted)
    {
        var notSupported = mapping.Components.Where(IsNotSupported).ToList();
        return new InformaticaMapping
        {
            Name = mapping.Name,
            FullPath = mapping.FullPath,
            Metrics = new InformaticaMappingMetrics
            {
                TotalComponents = mapping.Components.Count,
                ConversionRates = ConversionRates(mapping.Components),
                StatusSummary = CountBy(mapping.Components, c => c.Status),
                SubtypeSummary = CountBy(mapping.Components, c => c.SubType),
                IssueCounts = IssueCounts(mapping.Components),
                NotSupportedComponents = new EtlNotSupportedElements
                {
                    TotalCount = notSupported.Count,
                    ComponentTypes = notSupported.Select(c => c.SubType).Distinct(StringComparer.Ordinal).Order(StringComparer.Ordinal).ToList(),
                },
            },
            Components = mapping.Components,
            DagFile = InformaticaDagFiles.MappingDagFile(workflowPath, mapping.Name),
            CountComponents = counted ? null : false,
        };
    }

    /// <summary>
    /// Each of the two if-chains adds at most one step, the first that matches. For example, 25
    /// execution components with 3 mappings add 2, one Critical issue adds 2, and a custom
    /// transform adds 2, giving 6, which is Complex.
    /// </summary>
    internal static EtlPackageComplexity Complexity(
        InformaticaFileAnalysis file,
        IReadOnlyList<InformaticaComponent> all,
        int executionCount,
        InformaticaFlags flags)
    {
        // Severities are keyed after Capitalize, so "CRITICAL" and "critical" both count under
        // "Critical".
        var severityFrequency = new Dictionary<string, int>(StringComparer.Ordinal);
        foreach (var issue in all.SelectMany(c => c.Issues))
        {
            var key = Capitalize(issue.Severity);
            severityFrequency[key] = severityFrequency.GetValueOrDefault(key) + 1;
        }

        var score = 0;
        // Only counted mappings take part; display-only mappings do not raise the score.
        var mappingCount = file.Mappings.Count;
        if (executionCount > 50 || mappingCount > 10)
        {
            score += 3;
        }
        else if (executionCount > 20 || mappingCount > 5)
        {
            score += 2;
        }
        else if (executionCount > 5 || mappingCount > 2)
        {
            score += 1;
        }

        // Ten or more critical issues add 3. Any critical issue, or at least five high ones, adds
        // 2. Any high issue, or more than five medium ones, adds 1.
        var critical = severityFrequency.GetValueOrDefault("Critical");
        var high = severityFrequency.GetValueOrDefault("High");
        if (critical >= 10)
        {
            score += 3;
        }
        else if (critical > 0 || high >= 5)
        {
            score += 2;
        }
        else if (high > 0 || severityFrequency.GetValueOrDefault(Medium) > 5)
        {
            score += 1;
        }

        if (flags.HasCustomTransforms)
        {
            score += 2;
        }

        if (flags.HasSqlOverride)
        {
            score += 1;
        }

        // The highest possible score is 3 + 3 + 2 + 1 = 9. A score of 0, meaning small, issue-free
        // and with no flags, gives Very Easy.
        var complexity =
            score >= 7 ? VeryComplex
            : score >= 5 ? Complex
            : score >= 3 ? Medium
            : score >= 1 ? Easy
            : VeryEasy;

        return new EtlPackageComplexity { SeverityFrequency = severityFrequency, Complexity = complexity };
    }

    /// <summary>
    /// HasSqlOverride is an ordinal substring search of AdditionalInfo, so it matches only that
    /// exact text, with no whitespace around the colon.
    /// </summary>
    internal static InformaticaFlags CalculateFlags(IReadOnlyList<InformaticaComponent> all) => new()
    {
        HasCustomTransforms = all.Any(c => CustomTransformSubTypes.Contains(c.SubType)),
        HasSqlOverride = all.Any(c => c.AdditionalInfo.Contains("\"sqlOverride\":true", StringComparison.Ordinal)),
    };

    private static EtlConversionRates ConversionRates(IReadOnlyList<InformaticaComponent> components)
    {
        // An empty list returns default rates, which also avoids dividing by zero.
        if (components.Count == 0)
        {
            return new EtlConversionRates();
        }

        // Each rate is a percentage rounded to two places. For example, 3 Success out of 7
        // components gives 300 / 7 = 42.857…, which becomes 42.86. The three rates need not add up
        // to 100, since other statuses are not counted.
        double Rate(string status) => Math.Round(
            (double)components.Count(c => c.Status == status) * 100 / components.Count, 2);

        return new EtlConversionRates
        {
            SuccessRate = Rate("Success"),
            PartialRate = Rate("Partial"),
            NotSupportedRate = Rate("NotSupported"),
        };
    }

    private static EtlIssueCounts IssueCounts(IReadOnlyList<InformaticaComponent> components)
    {
        // Issues of type Norvevex are reported as FDMs in both the totals and the unique lists.
        var issues = components.SelectMany(c => c.Issues).ToList();
        // Distinct codes of one type, sorted ordinally.
        IReadOnlyList<string> Unique(EtlIssueType type) => issues
            .Where(i => i.Type == type)
            .Select(i => i.Code)
            .Distinct(StringComparer.Ordinal)
            .Order(StringComparer.Ordinal)
            .ToList();
        return new EtlIssueCounts
        {
            TotalEwis = issues.Count(i => i.Type == EtlIssueType.Ewi),
            TotalFdms = issues.Count(i => i.Type == EtlIssueType.Norvevex),
            TotalPrfs = issues.Count(i => i.Type == EtlIssueType.Prf),
            UniqueEwis = Unique(EtlIssueType.Ewi),
            UniqueFdms = Unique(EtlIssueType.Norvevex),
            UniquePrfs = Unique(EtlIssueType.Prf),
        };
    }

    private static IReadOnlyDictionary<EtlIssueType, IReadOnlyList<EtlIssueDetail>> UniqueIssues(
        IReadOnlyList<InformaticaComponent> all)
    {
        // Deduplication is on (Code, Description) only, so the first occurrence wins. A later
        // issue with the same pair but a different type or severity is dropped. Each list keeps
        // the order in which issues were first met.
        var seen = new HashSet<(string Code, string Description)>();
        var grouped = new Dictionary<EtlIssueType, List<EtlIssueDetail>>();
        foreach (var issue in all.SelectMany(c => c.Issues))
        {
            if (!seen.Add((issue.Code, issue.Description)))
            {
                continue;
            }

            if (!grouped.TryGetValue(issue.Type, out var list))
            {
                list = [];
                grouped[issue.Type] = list;
            }

            list.Add(new EtlIssueDetail
            {
                Code = issue.Code,
                Description = issue.Description,
                Severity = issue.Severity,
            });
        }

        return grouped.ToDictionary(kv => kv.Key, kv => (IReadOnlyList<EtlIssueDetail>)kv.Value);
    }

    /// <summary>
    /// The comparison is ordinal and case-sensitive, so only the exact status "NotSupported"
    /// counts.
    /// </summary>
    private static bool IsNotSupported(InformaticaComponent component)
        => string.Equals(component.Status, "NotSupported", StringComparison.Ordinal);

    private static IReadOnlyDictionary<string, int> CountBy(IEnumerable<InformaticaComponent> components, Func<InformaticaComponent, string> key)
    {
        // OrderedDictionary keeps keys in first-seen order, so summaries follow component order
        // rather than sorted order.
        var counts = new OrderedDictionary<string, int>(StringComparer.Ordinal);
        foreach (var component in components)
        {
            var value = key(component);
            if (string.IsNullOrEmpty(value) || string.Equals(value, NotApplicable, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            counts[value] = counts.GetValueOrDefault(value) + 1;
        }

        return counts;
    }

    /// <summary>
    /// Uppercases the first character and lowercases the rest, so "hIGH" becomes "High". Null or
    /// empty input is returned unchanged.
    /// </summary>
    private static string Capitalize(string value)
        => string.IsNullOrEmpty(value) ? value : char.ToUpperInvariant(value[0]) + value[1..].ToLowerInvariant();
}
