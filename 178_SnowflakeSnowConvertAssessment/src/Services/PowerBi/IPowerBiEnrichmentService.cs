using Snowflake.SnowConvert.Assessment.Models.PowerBi;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

/// <summary>
/// Transforms extracted Power BI semantic models into flat semantic models.
/// </summary>
public interface IPowerBiEnrichmentService
{
    /// <summary>
    /// Returns a Result instead of throwing. A flat model has zero or one relationship.
    /// </summary>
    Result<PowerBiEnrichmentOutput> Enrich(PowerBiEnrichmentInput input);
}
