/*
 * Exposes the result of resolving an ingestion configuration: whether one exists, the
 * configuration, any validation error, and the file path that was tried.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public interface IDatabaseIngestionConfigurationResolver
{
    bool HasConfiguration { get; }

    DatabaseIngestionConfiguration Configuration { get; }

    DatabaseIngestionConfigurationValidationError ValidationError { get; }

    string AttemptedFilePath { get; }
}
