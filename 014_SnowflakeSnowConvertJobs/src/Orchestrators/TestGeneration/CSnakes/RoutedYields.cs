using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes.Models;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes;

/// <summary>
/// Carrier for the two function-level yields emitted by the CSnakes testing orchestrator project.
/// </summary>
internal sealed record RoutedYields(
    CSnakesTestingResult Result,
    CoveragePayload Coverage);
