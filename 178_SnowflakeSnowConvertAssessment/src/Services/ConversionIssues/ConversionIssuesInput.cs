using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
/// Locates the project and parameterizes the run. <see cref="UpdatesPath"/> /
/// <see cref="EngineVersion"/> are optional.
/// </summary>
public sealed class ConversionIssuesInput
{
    /// <summary>Path to the project folder.</summary>
    public required string ProjectRoot { get; init; }

    /// <summary>Customer name.</summary>
    public required string Customer { get; init; }

    /// <summary>The project's source language.</summary>
    public required string SourceLanguage { get; init; }

    /// <summary>Generation timestamp (UTC).</summary>
    public DateTime GeneratedAtUtc { get; init; }

    /// <summary>
    /// Directory holding <c>UpdatesResources.*.json</c>.
    /// </summary>
    public string? UpdatesPath { get; init; }

    /// <summary>
    /// Engine version keying <see cref="UpdatesPath"/> (e.g. <c>v2.13.2</c>).
    /// </summary>
    public string? EngineVersion { get; init; }

    /// <summary>
    /// ETL target alias; null falls back to the default.
    /// </summary>
    public string? EtlTarget { get; init; }

    /// <summary>
    /// ETL scripting platforms for the run.
    /// </summary>
    public IReadOnlyList<string>? EtlScriptingPlatforms { get; init; }
}
