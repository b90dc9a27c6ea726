using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Aggregate stats for the SSIS pipeline.
/// </summary>
/// <param name="TotalPackages">Total number of packages.</param>
/// <param name="Pending">Packages that still need to be processed.</param>
/// <param name="Done">Packages that have already been processed.</param>
/// <param name="WithScripts">Packages that contain scripts.</param>
/// <param name="Classifications">
/// Count per script classification.
/// </param>
public sealed record SsisStats(
    int TotalPackages,
    int Pending,
    int Done,
    int WithScripts,
    IReadOnlyDictionary<string, int> Classifications);
