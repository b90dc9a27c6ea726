namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Diagnoses the <c>analysisResult.json</c> artifact produced by an ETL component scan.
/// </summary>
/// <remarks>
/// A component scan can exit with code 0 while still emitting defective analysis output:
/// model conformance failures during serialization are logged and the corrupt object is
/// silently omitted from the result JSON. Before such output is persisted onto a unit as
/// <c>conversionAttempts[*].analysisJson</c> (and from there read as
/// <c>aiEnrichment.conversionIssues</c>), it has to be diagnosed so the degradation is
/// visible to the reviewer and never presented as a clean conversion.
/// </remarks>
public interface IEtlAnalysisValidator
{
    /// <summary>
    /// Classifies the analysis result. When issues are found, the affected objects are
    /// recovered from the raw serializer message — the structural objects (package,
    /// connection managers, transformations, execute-SQL tasks) are still intact, so
    /// only the omitted conversion issues are lost.
    /// </summary>
    EtlAnalysisValidationResult Validate(string analysisText, string packagePath);
}
