using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.AntiPatterns;

/// <summary>
/// Generates the anti-patterns analysis report directly in C#.
/// Reads per-unit ML results, NORVEVEX/EWI issue CSVs and the per-dialect catalogs from
/// assessment-resources, then writes an <c>antiPatterns.json</c> report to
/// <c>{projectFolder}/Reports/Assessment/Analysis/AntiPatterns/antiPatterns.json</c>.
/// </summary>
/// <remarks>
/// AI-enrichment is currently out of scope, so <c>ReportEnrichedWithAI</c> is always
/// false and dependencies are not wired up.
/// </remarks>
public interface IAntiPatternsService
{
    /// <summary>
    /// Analyzes the project folder and writes the anti-patterns report.
    /// </summary>
    /// <param name="input">
    /// Input parameters: project folder, source dialect, optional output path and optional
    /// per-unit ML prediction map (skips re-scanning the extraction folder when provided).
    /// </param>
    /// <returns>
    /// <see cref="Result.Ok"/> with the absolute path of the report on success. Returns
    /// <see cref="Result.Fail"/> with an <see cref="ArgumentException"/> when the project
    /// folder is missing or the source dialect has no anti-patterns analysis.
    /// </returns>
    Result<string> Generate(AntiPatternsAnalysisInput input);
}
