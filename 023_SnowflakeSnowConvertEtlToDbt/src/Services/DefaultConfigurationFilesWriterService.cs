using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Maintains the old files behaviour
/// </summary>
[Export("Default", typeof(IEtlConfigurationFilesWriterService))]
public class DefaultConfigurationFilesWriterService: EtlConfigurationFilesWriterService
{
    /// <summary>
    /// Initialization of configuration files writer service
    /// </summary>
    /// <param name="fileSystemService">inject file system service</param>
    [ImportingConstructor]
    public DefaultConfigurationFilesWriterService(IFileSystemService fileSystemService) : base(fileSystemService)
    {
    }
}
