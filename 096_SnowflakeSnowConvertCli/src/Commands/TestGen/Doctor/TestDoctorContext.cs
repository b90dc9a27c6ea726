namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Per-run input passed to every <see cref="ITestDoctorCheck"/>. Carries
/// everything the check needs without each one re-resolving the connection.
/// </summary>
public sealed record TestDoctorContext(
    string? ProjectRoot,
    QualifiedCredentialsId? SnowflakeConnection
);
