/*
 * Runs the create flow unchanged under its own command name, and adds internal hooks that set test
 * credentials and call ExecuteCommandAsync directly.
 */
using Snowflake.SnowConvert.Cli.Services.Sandbox;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Sandbox;

/// <summary>
/// Starts a sandbox instance. Behaviour and output are identical to
/// <c>instance create</c>.
/// </summary>
public sealed class SandboxInstanceStartCommand(
    CommandDependencies dependencies,
    ISandboxInstanceService sandboxService)
    : SandboxInstanceCreateCommand(dependencies, sandboxService)
{
    protected override string CommandName => "SandboxInstanceStart";

    /// <summary>
    /// Sets a resolved connection so that ResolvedSnowflakeCredentials is non-null and the
    /// credentials check in ExecuteCommandAsync passes.
    /// </summary>
    internal void UseCredentialsForTest(BaseSnowflakeCredentials credentials)
        => SetResolvedSnowflakeConnection("test-connection", true, credentials);

    internal Task<Result> ExecuteForTestAsync(
        CommandContext context,
        SandboxInstanceCreateSettings settings,
        CancellationToken cancellationToken)
        => ExecuteCommandAsync(context, settings, cancellationToken);
}
