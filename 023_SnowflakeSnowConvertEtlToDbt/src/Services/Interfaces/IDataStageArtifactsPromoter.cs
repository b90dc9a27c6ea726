namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Promotes the <c>Artifacts</c> folder produced by CTE ETL conversion (containing
/// <c>DataStage</c>, <c>SharedContainers</c>, <c>distinctcount</c>, and other runnable
/// dbt packages) from <c>&lt;sessionFolder&gt;/&lt;input-basename&gt;/Artifacts</c> to
/// the top-level location <c>&lt;sessionFolder&gt;/Artifacts</c> and removes the
/// now-empty session folder.
/// </summary>
public interface IDataStageArtifactsPromoter
{
    /// <summary>
    /// Promotes Artifacts to the session folder and removes the empty session folder.
    /// </summary>
    /// <param name="etlOutputPath">The ETL output path (e.g., ".../ETL_output/&lt;session-ts&gt;/&lt;input-basename&gt;").</param>
    /// <param name="artifactsPath">The artifacts output path (e.g., ".../Artifacts/&lt;session-ts&gt;/&lt;input-basename&gt;").</param>
    /// <param name="sessionTimestamp">The session timestamp folder name found under ETL_output (e.g., "2026-05-12-11-46-15").</param>
    void Promote(string etlOutputPath, string artifactsPath, string sessionTimestamp);
}
