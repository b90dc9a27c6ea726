/*
 * Adds a SQL Server source connection profile through SqlServerCredentialsHandler, using its
 * interactive flow when --auth is empty and its inline flow otherwise. Before that dispatch, a
 * --password-env name is checked against the mode and the auth method. It is then resolved into
 * settings.Password, so the handler sees an ordinary password.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public class AddSqlServerConnectionCommand : SimpleCommandBase<AddSqlServerConnectionSettings>
{
    private readonly SqlServerCredentialsHandler _handler;
    internal const string PasswordAndPasswordEnvWarningCode = "PASSWORD_AND_PASSWORD_ENV";

    protected override string CommandName => "connection-add-sql-server";
    protected override bool RequiresProject => false;

    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;

    protected override object GetTelemetryPayloadForStartedEvent(AddSqlServerConnectionSettings settings)
    {
        // Uses the same empty-Auth test as ExecuteCommandAsync, so the reported mode matches the
        // flow actually taken.
        return new { WasRunInInteractiveMode = string.IsNullOrEmpty(settings.Auth) };
    }

    public AddSqlServerConnectionCommand(CommandDependencies dependencies, SqlServerCredentialsHandler handler)
        : base(dependencies)
    {
        _handler = handler;
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        AddSqlServerConnectionSettings settings,
        CancellationToken cancellationToken
    )
    {
        var interactive = string.IsNullOrEmpty(settings.Auth);

        // A whitespace-only variable name counts as not given. Interactive mode rejects the
        // option, and so do auth methods that take no password, such as "windows".
        if (!string.IsNullOrWhiteSpace(settings.PasswordEnvironmentVariable))
        {
            if (interactive)
            {
                return Result.Failure("CNX0046");
            }
            if (!AuthAcceptsPassword(settings.Auth))
            {
                return Result.Failure("CNX0009");
            }
            var resolved = ReadSecretFromEnvironment(
                settings.PasswordEnvironmentVariable,
                settings.Password,
                "--password <PASSWORD>",
                "--password-env <PASSWORD_ENV>",
                PasswordAndPasswordEnvWarningCode,
                value => settings.Password = value
            );
            if (!resolved.Ok)
            {
                return resolved;
            }
        }

        if (interactive)
        {
            return await _handler.ExecuteInteractiveAsync(settings);
        }

        return await _handler.ExecuteInlineAsync(settings);
    }

    /// <summary>
    /// Matching is case-insensitive, so "STANDARD" passes while null or "windows" does not.
    /// </summary>
    private static bool AuthAcceptsPassword(string? auth)
    {
        return string.Equals(auth, "standard", System.StringComparison.OrdinalIgnoreCase)
            || string.Equals(auth, "service-principal", System.StringComparison.OrdinalIgnoreCase);
    }
}
