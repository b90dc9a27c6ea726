namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Operator-tunable inputs to the effort estimate. All properties are
    /// `init`-only; the caller constructs the config and passes the instance
    /// to the pure computation function.
    /// </summary>
    public sealed record EffortEstimateConfig
    {
        /// <summary>
        /// Upper bound of the small workload size; read together with WorkloadMediumMax, which is
        /// expected to be the larger of the two.
        /// </summary>
        public int WorkloadSmallMax { get; init; }

        public int WorkloadMediumMax { get; init; }

        /// <summary>Phase-budget rows.</summary>
        public IReadOnlyList<PhaseBudgetTemplate> PhaseBudgets { get; init; } = Array.Empty<PhaseBudgetTemplate>();

        /// <summary>Calculator-side appendix rows.</summary>
        public IReadOnlyList<CalculatorRowTemplate> CalculatorRows { get; init; } = Array.Empty<CalculatorRowTemplate>();

        /// <summary>
        /// Defaults to a factor of 1.0, a count of 1 and an empty set compared with ordinal,
        /// case-sensitive string matching, so a config built without Repetition still carries
        /// usable values.
        /// </summary>
        public RepetitionParameters Repetition { get; init; } = new(1.0, 1, new HashSet<string>(StringComparer.Ordinal));
    }

    /// <summary>
    /// Report artifact: the computation fields plus the project, dialect, model and generation
    /// details, all required at construction.
    /// </summary>
    public sealed record EffortEstimateAnalysisResult
    {
        public required string SchemaVersion { get; init; }

        /// <summary>
        /// Held as a string rather than a DateTime, so its format is fixed by whoever builds the
        /// artifact.
        /// </summary>
        public required string GeneratedAt { get; init; }

        public required string ProjectName { get; init; }

        public required string SourceDialect { get; init; }

        public required string EffortModel { get; init; }

        public required RepetitionParametersArtifact Repetition { get; init; }

        public required EffortSummary Summary { get; init; }

        public required IReadOnlyList<TopIssue> TopIssues { get; init; }

        public required IReadOnlyList<CalculatorRow> CalculatorRows { get; init; }

        /// <summary>
        /// Kept alongside CalculatorRows as a separate value; nothing here ties it to the sum of
        /// those rows.
        /// </summary>
        public required double TotalEstimatedHours { get; init; }
    }

    /// <summary>Pure-computation result. Carries only domain data; the
    /// artifact wrapper adds schema_version / generated_at / project_name /
    /// source_dialect / effort_model.</summary>
    public sealed record EffortEstimateComputation
    {
        public required EffortSummary Summary { get; init; }

        public required IReadOnlyList<CalculatorRow> CalculatorRows { get; init; }

        public required IReadOnlyList<TopIssue> TopIssues { get; init; }

        public required double TotalEstimatedHours { get; init; }

        public required RepetitionParametersArtifact Repetition { get; init; }
    }

    /// <summary>Per-(Key, Component, ObjectType) row template + per-tier hour
    /// map, keyed by tier.</summary>
    public sealed record PhaseBudgetTemplate(
        string Key,
        string Component,
        string ObjectType,
        IReadOnlyDictionary<string, double> HoursByTier,
        string Comments = "");
}
