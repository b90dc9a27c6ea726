using System;
using Snowflake.SnowConvert.Databases.Abstractions;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>Inputs for one workload-insights pass.</summary>
public sealed record WorkloadInsightsInput
{
    /// <summary>Project root.</summary>
    public required string ProjectRoot { get; init; }

    /// <summary>Source platform the traces come from.</summary>
    public required SourceDialect SourceDialect { get; init; }

    /// <summary>Timestamp stamped into the output file name (UTC).</summary>
    public required DateTime GeneratedAtUtc { get; init; }

    /// <summary>SQL Server <c>.xel</c>, Teradata <c>.csv</c>, or Redshift <c>.csv</c> (SYS_QUERY_HISTORY) paths to analyze.</summary>
    public required IReadOnlyList<string> InputPaths { get; init; }
}

/// <summary>Outcome of one workload-insights pass.</summary>
public sealed record WorkloadInsightsOutput
{
    /// <summary>Path of the written JSON inventory.</summary>
    public required string OutputPath { get; init; }

    /// <summary>Non-fatal issues reported while reading the inputs.</summary>
    public required IReadOnlyList<string> Warnings { get; init; }
}
