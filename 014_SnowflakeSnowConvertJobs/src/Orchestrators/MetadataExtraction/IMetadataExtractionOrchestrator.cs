using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction;

/// <summary>
/// Reads the catalogue (databases, schemas, objects) of a source database.
/// </summary>
public interface IMetadataExtractionOrchestrator
    : IJobOrchestrator<MetadataExtractionOptions, MetadataExtractionResult, MetadataExtractionStateData>
{
}
