using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Etl
{
    /// <summary>
    /// Contract for the combined ETL assessment output.
    /// </summary>
    public interface IEtlGenerateService
    {
        /// <summary>
        /// Generates (or reuses) the combined <c>EtlUnits</c> assessment for a project folder.
        /// </summary>
        /// <param name="projectRoot">Project folder that owns the assessment output.</param>
        /// <param name="reviewMode">
        /// Reviewer's <c>--reviewMode</c>; unknown/absent values resolve to
        /// <c>aiAssisted</c> (the contract default).
        /// </param>
        Result<string> Generate(string projectRoot, string reviewMode = null);
    }
}
