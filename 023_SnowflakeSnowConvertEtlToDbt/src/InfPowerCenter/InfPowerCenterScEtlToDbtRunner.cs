/*
 * Converts one parsed PowerCenter source. It rejects non-PowerCenter sources. When the root
 * records a parse failure, it registers a file-level issue instead of converting. Otherwise it
 * hands the source, its root, the output directory and a builder to the repository converter.
 * Cancellation and other exceptions are logged and rethrown to the caller.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Common;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

/// <summary>
/// Informatica PowerCenter implementation of the scEtlToDbt runner.
/// Reports sources that failed to parse and converts the repositories of the others.
/// </summary>
[Export("INFORMATICA_POWER_CENTER", typeof(IScEtlToDbtRunner))]
public class InfPowerCenterScEtlToDbtRunner : BaseRunner, IScEtlToDbtRunner
{
    private readonly ILogger logger;
    private readonly IEtlEwiService ewiService;
    private readonly IInfPcRepositoryConverter repositoryConverter;

    [ImportingConstructor]
    public InfPowerCenterScEtlToDbtRunner(
        IMigrationDataService migrationDataService,
        ILogger logger,
        IFileSystemService fileSystemService,
        IEtlEwiService ewiService,
        IInfPcRepositoryConverter repositoryConverter)
        : base(migrationDataService.EtlInputPath, fileSystemService)
    {
        this.logger = logger;
        this.ewiService = ewiService;
        this.repositoryConverter = repositoryConverter;
    }

    public void RunSync(AstSource source, string outputDir)
    {
        if (source is not InfPcSource infPcSource)
        {
            // Thrown before the try block, so a wrong source type is neither logged nor converted.
            throw new ArgumentException("The source must be an Informatica PowerCenter source.", nameof(source));
        }

        var sourcePath = source.GetItemName();
        var sourceBuilder = source.ToBuilder();

        try
        {
            logger.LogInformation("Starting ETL to DBT conversion process");
            logger.LogInformation("Processing element");
            // The root is cast through object; a root of another type throws InvalidCastException,
            // which the general catch logs and rethrows.
            var infPcPowermart = (InfPcPowrmart)(object)source.Root;

            // Handle parse failures
            if (infPcPowermart.ParseFailureReason.HasValue)
            {
                // The source's file name fills both name arguments of the issue, and the failure
                // reason's name is passed last.
                var repositoryName = FileSystemService.GetFileName(sourcePath);
                ewiService.RegisterConversionLevelIssue(
                    IssueName.InformaticaPcFileParseError,
                    repositoryName,
                    repositoryName,
                    infPcPowermart.ParseFailureReason.Value.GetName());
                // Returns without converting, so a file that failed to parse produces only the
                // registered issue.
                return;
            }

            // Convert repositories
            if (repositoryConverter.ConvertRepositories(infPcSource, infPcPowermart, outputDir, sourceBuilder))
            {
                // Logged only when the converter returns true; a false result ends the run without
                // a message.
                logger.LogInformation("ETL to DBT conversion process completed successfully");
            }
        }
        catch (OperationCanceledException)
        {
            // This catch must come before the general one, or cancellation would be logged as an
            // error.
            logger.LogWarning("ETL to DBT conversion process was cancelled");
            throw;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error occurred during ETL to DBT conversion process");
            // Rethrown after logging, so failures still reach the caller with their original
            // stack.
            throw;
        }
    }
}
