using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;

/// <summary>
/// Reads files that were already converted, so it has to run after the converted output exists in
/// outputDir.
/// </summary>
public interface ISourcePlatformInstrumentationService
{
    /// <summary>
    /// Injects instrumentation by reading converted output files.
    /// </summary>
    /// <param name="source">The AST source to instrument</param>
    /// <param name="etlReplatformPath">Current working directory of the application</param>
    /// <param name="outputDir">Path of the output directory</param>
    void DoInstrumentation(AstSource source, string etlReplatformPath, string outputDir);
}
