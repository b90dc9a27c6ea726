using Snowflake.SnowConvert.Assessment.Models.PowerBi;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

/// <summary>
/// Extracts structured metadata from PowerBI files (.pbix, .pbit, PBIP folders)
/// </summary>
public interface IPowerBiExtractionService
{
    /// <summary>
    /// Extracts metadata from a PowerBI file or PBIP folder
    /// </summary>
    Result<PowerBiExtractionOutput> Extract(PowerBiExtractionInput input);
}
