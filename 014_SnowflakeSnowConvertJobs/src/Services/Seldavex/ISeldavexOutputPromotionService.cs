/*
 * Two-step contract over a project's Seldavex output: InspectOutput builds an
 * EngineSeldavexSummary from the project paths, and PromoteOutput takes a summary of that type
 * back together with the same paths.
 */
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Seldavex;

public interface ISeldavexOutputPromotionService
{
    Result<EngineSeldavexSummary> InspectOutput(CurrentProjectPaths projectPaths);
    Result PromoteOutput(CurrentProjectPaths projectPaths, EngineSeldavexSummary summary);
}
