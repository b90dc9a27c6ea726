using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction.Models;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction;

/// <summary>
///     Server implementation for the Metadata extraction job.
/// </summary>
[ExcludeFromCodeCoverage]
public class MetadataExtractionServer :
    JobServerBase<MetadataExtractionOptions, MetadataExtractionResult, MetadataExtractionStateData>
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="MetadataExtractionServer" /> class.
    /// </summary>
    /// <param name="metadataExtractionOrchestrator">The Metadata extraction orchestrator instance.</param>
    public MetadataExtractionServer(
        IMetadataExtractionOrchestrator metadataExtractionOrchestrator) : base(
        metadataExtractionOrchestrator)
    {
    }

    /// <summary>
    /// Identifies this job's endpoints; changing it changes how clients address the job.
    /// </summary>
    public override string Prefix => "metadataExtraction";
}
