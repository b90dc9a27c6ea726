namespace Snowflake.RalleRen.Testbed.Generation;

using Snowflake.RalleRen.Testbed.Emit;

/// <summary>A planned call: the statement to execute, paired with the curated witness row it came from.</summary>
internal sealed record PlannedCall(ExecStatement Statement, WitnessRow Source);
