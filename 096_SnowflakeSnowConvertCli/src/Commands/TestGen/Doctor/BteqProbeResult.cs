namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

/// <summary>
/// Result of <see cref="IBteqBinaryProbe.Probe"/>. Tri-state is encoded as
/// <see cref="Found"/> + optional <see cref="Location"/> + optional
/// <see cref="Version"/>: <c>Found=true, Version=null</c> means installed but
/// the version subcommand timed out or failed (treated as Pass at the doctor
/// boundary — version output formats change across TTU releases and should
/// never fail the readiness check).
/// </summary>
public sealed record BteqProbeResult(bool Found, string? Location, string? Version);
