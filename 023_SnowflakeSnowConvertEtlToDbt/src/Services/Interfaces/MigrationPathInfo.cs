// Written for this build from its callers (the DataStage and PowerCenter runners, InfPcMappingProcessor,
// InfPcRepositoryConverter, the DataStage job processing contexts); the first commit does not hold it.
namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Where a conversion reads (the ETL input folder) and writes (the output folder), the source file
/// being converted when there is one, and whether its output goes under a folder named after that file.
/// </summary>
public record MigrationPathInfo(string EtlInputPath, string OutputPath, string? CurrentFileName = null, bool UseFileNameAsSubfolder = false);
