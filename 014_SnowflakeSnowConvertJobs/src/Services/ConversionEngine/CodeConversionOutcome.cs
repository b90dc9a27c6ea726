/*
 * Bundles a controller execution result with ETL, Power BI and Seldavex summaries, per-target
 * request flags, output paths and optional counts.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Output paths may be null, and the three counts stay null unless passed.
/// </summary>
public sealed record CodeConversionOutcome(
    Miberia.Common.Contracts.Controller.ControllerExecutionResult Result,
    EngineEtlSummary Etl,
    EnginePowerBiSummary PowerBi,
    EngineSeldavexSummary Seldavex,
    bool EtlRequested,
    bool PowerBiRequested,
    bool SeldavexRequested,
    string? EtlOutputPath,
    string? PowerBiOutputPath,
    string? SeldavexOutputPath,
    int? ObjectsWritten = null,
    int? ObjectsKept = null,
    int? CodeUnitsConverted = null);
