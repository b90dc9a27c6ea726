using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// ETL platforms the analysis/validation commands support.
/// </summary>
public enum EtlPlatform
{
    Ssis,
    Informatica
}

/// <summary>
/// Path of embedded Assessment Package JSON issue-catalog resource.
/// </summary>
/// <remarks>
/// Default path aims to environment root located at ~/.Snowflake/SnowConvert/issue-catalog,
/// but it should be overwritten when executing within Assessment.
/// </remarks>
public interface IIssueResourcesPathProvider
{
    /// <summary>
    /// The default lies under the user's home folder; Assessment runs are expected to supply their
    /// own path.
    /// </summary>
    public string Path { get; }
}
