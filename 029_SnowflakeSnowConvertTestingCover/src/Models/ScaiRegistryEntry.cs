using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// Represents a stored procedure entry in the SCAI registry.
/// </summary>
/// <param name="Id">The unique identifier for the stored procedure.</param>
/// <param name="CanonicalName">The canonical name used for linking.</param>
/// <param name="SourceFilePath">Path to the source SQL file when available.</param>
/// <param name="SourceChecksum">Checksum of the source SQL file when available.</param>
/// <param name="ConvertedFilePath">Path to the converted SQL file when available.</param>
/// <param name="ArtifactsPath">Path to the artifacts folder.</param>
/// <param name="TargetCanonicalName">Optional target canonical name if different from source.</param>
/// <param name="CalleeIds">Direct callee procedure ids discovered by SCAI (empty when none discovered).</param>
internal sealed record ScaiRegistryEntry(
	string Id,
	string CanonicalName,
	string SourceFilePath,
	string SourceChecksum,
	string ConvertedFilePath,
	string ArtifactsPath,
	string? TargetCanonicalName = null,
	IReadOnlyList<string>? CalleeIds = null)
{
	/// <summary>Path to the coverage_analysis.json file when available.</summary>
	public string? CoverageAnalysis { get; init; }

	/// <summary>Path to the coverage_baseline.json file when available.</summary>
	public string? CoverageBaseline { get; init; }

	/// <summary>Path to the coverage_final.json file when available.</summary>
	public string? CoverageFinal { get; init; }

	/// <summary>Path to source mapping file when available.</summary>
	public string? SourceMappingPath { get; init; }

	/// <summary>Direct callee procedure ids (empty when discovery found none).</summary>
	public IReadOnlyList<string> CalleeIds { get; init; } = CalleeIds ?? System.Array.Empty<string>();

	/// <summary>Canonical procedure bindings from SCAI.</summary>
	public LiveCodeDefinition? ExecutionBindings { get; init; }
}
