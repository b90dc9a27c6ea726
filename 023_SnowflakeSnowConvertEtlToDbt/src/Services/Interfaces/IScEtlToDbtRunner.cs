using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Service for running the ETL to DBT conversion pipeline.
/// This provides a service-based alternative to the legacy RunETlConversionService helper.
/// ETL conversion always runs synchronously (Informatica + SSIS).
/// </summary>
public interface IScEtlToDbtRunner
{
    /// <summary>
    /// Runs the ETL to DBT conversion synchronously.
    /// </summary>
    /// <param name="source">The AST source to convert</param>
    /// <param name="outputDir">The output directory for converted files</param>
    void RunSync(AstSource source, string outputDir);
}
