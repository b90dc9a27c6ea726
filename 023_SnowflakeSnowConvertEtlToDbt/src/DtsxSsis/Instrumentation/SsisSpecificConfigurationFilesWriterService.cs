// Written from its callers (120 EtlTransformationTask looks up the "SSIS" writer; 206 names the class); no file of the
// first commit holds it. It writes the default run-time scripts.
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;

/// <summary>
/// Writes the run-time configuration scripts beside the instrumented SSIS packages
/// (ETL/etl_instrumentation), so the instrumented project can be set up on its own.
/// </summary>
[Export("SSIS", typeof(IEtlConfigurationFilesWriterService))]
public class SsisSpecificConfigurationFilesWriterService : EtlConfigurationFilesWriterService
{
    [ImportingConstructor]
    public SsisSpecificConfigurationFilesWriterService(IFileSystemService fileSystemService) : base(fileSystemService)
    {
    }
}
