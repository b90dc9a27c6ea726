/*
 * Contract that turns workload insights input into output, with failure reported through a Result.
 */
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

public interface IWorkloadInsightsService
{
    Result<WorkloadInsightsOutput> Generate(WorkloadInsightsInput input);
}
