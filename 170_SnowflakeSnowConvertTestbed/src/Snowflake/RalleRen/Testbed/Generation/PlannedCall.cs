namespace Snowflake.SnowConvert.Testbed.Generation;

using Snowflake.SnowConvert.Testbed.Emit;

/// <summary>A planned call: the statement to execute, paired with the curated witness row it came from.</summary>
internal sealed record PlannedCall(ExecStatement Statement, WitnessRow Source);
