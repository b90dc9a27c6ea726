using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Resolves the parallelism of a job's concurrent deployments. MFA sessions
/// support one browser-authenticated login at once, so batches serialize
/// there; the result is capped by the machine's processors and the batch size.
/// </summary>
public static class CodeDeploymentParallelism
{
    /// <summary>Default concurrency cap when none is requested.</summary>
    public const int DefaultMaxParallelism = 10;

    /// <summary>
    /// Default parallelism for a deployment's login: 1 when logging in prompts
    /// for MFA (sessions support one concurrent caller and the prompts would
    /// clash), <see cref="DefaultMaxParallelism"/> otherwise.
    /// </summary>
    public static int DefaultParallelismFor(SnowflakeAuthMethod? snowflakeAuthMethod) =>
        snowflakeAuthMethod?.PromptsForMfaOnEveryLogin() == true ? 1 : DefaultMaxParallelism;

    /// <summary>
    /// Concurrent deployments of the next batch: at least 1, at most
    /// <see cref="DefaultMaxParallelism"/>, the processors and the batch size.
    /// Slots above 1 require an explicit request.
    /// </summary>
    public static int ResolveEffectiveParallelism(int? configuredParallelism, int batchSize)
    {
        // An empty batch needs a single slot.
        if (batchSize <= 0)
        {
            // Returns before validation, so an empty batch with a non-positive request does not
            // throw.
            return 1;
        }

        if (configuredParallelism is null)
        {
            // Without an explicit request a batch runs one deployment at a time, not at
            // DefaultMaxParallelism.
            return 1;
        }

        if (configuredParallelism <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(configuredParallelism), configuredParallelism, "Parallelism must be at least 1.");
        }

        // Example: a request of 16 on 8 processors with a batch of 5 gives min(16, 10, 8, 5) = 5.
        var limit = Math.Min(configuredParallelism.Value, DefaultMaxParallelism);
        limit = Math.Min(limit, Environment.ProcessorCount);
        limit = Math.Min(limit, batchSize);

        // Every term is already at least 1 here, so this floor only guards the result.
        return Math.Max(1, limit);
    }
}
