using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes;

/// <summary>
/// Builds CSnakes inputs; failures come back as Results so callers can report them without
/// exceptions.
/// </summary>
public interface ICSnakesTestingInputBuilder
{
    /// <summary>
    /// Builds the typed <see cref="CSnakesTestingInput"/> for test generation.
    /// </summary>
    Task<Result<CSnakesTestingInput>> BuildInputAsync(TestGenerationOptions options);

    /// <summary>Builds the reduced isolation-doctor input.</summary>
    Task<Result<CSnakesTestingInput>> BuildIsolationDoctorInputAsync(
        string projectRoot,
        QualifiedCredentialsId target);
}
