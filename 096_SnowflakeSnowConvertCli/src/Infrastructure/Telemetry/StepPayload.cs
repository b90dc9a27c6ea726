namespace Snowflake.SnowConvert.Cli.Infrastructure.Telemetry;

/// <summary>
/// Telemetry payload of a command event that records a single step value.
/// </summary>
public sealed record StepPayload<TStep>(TStep Step);

/// <summary>
/// Telemetry payload of a command event that records a step value and its outcome.
/// </summary>
public sealed record StepPayload<TStep, TOutcome>(TStep Step, TOutcome Outcome);
