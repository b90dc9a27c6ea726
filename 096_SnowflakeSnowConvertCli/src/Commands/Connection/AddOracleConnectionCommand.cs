/*
 * Adds an Oracle source connection profile. Before dispatching, it may fill the wallet password
 * from an environment variable named by --wallet-password-env. If that step fails, the command
 * returns the failure without calling the handler. Otherwise the usual --auth test sends the
 * settings to the credentials handler's interactive or inline flow. Telemetry records only which
 * of the two paths was taken.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;
using static Snowflake.SnowConvert.Cli.Infrastructure.CommandOptionTemplate;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public class AddOracleConnectionCommand : SimpleCommandBase<AddOracleConnectionSettings>
{
    protected override string CommandName => "connection-add-oracle";
    protected override bool RequiresProject => false;
    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;
    private readonly OracleCredentialsHandler _handler;

    // Warning code for supplying both a wallet password on the command line and the
    // environment variable it should otherwise come from.
    internal const string WalletPasswordAndEnvWarningCode =
        "WALLET_PASSWORD_AND_WALLET_PASSWORD_ENV";

    public AddOracleConnectionCommand(
        CommandDependencies dependencies,
        OracleCredentialsHandler handler)
        : base(dependencies)
    {
        _handler = handler;
    }

    protected override async Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        AddOracleConnectionSettings settings,
        CancellationToken cancellationToken)
    {
        // The flag is computed once and used twice: to reject the environment option in
        // interactive mode and to pick the handler flow.
        var isInteractive = string.IsNullOrEmpty(settings.Auth);

        // This has to run before the handler, so the inline flow sees WalletPassword already
        // filled from the environment.
        var environmentResult = ReadWalletPasswordFromEnvironment(settings, isInteractive);
        if (!environmentResult.Ok)
        {
            return environmentResult;
        }

        if (isInteractive)
        {
            return await _handler.ExecuteInteractiveAsync(settings);
        }

        return await _handler.ExecuteInlineAsync(settings);
    }

    private Results.Result ReadWalletPasswordFromEnvironment(
        AddOracleConnectionSettings settings,
        bool isInteractive)
    {
        // This resolves the wallet password from an environment variable; it returns success when
        // there is nothing to read, and a failure result otherwise stops the command.
        var variableName = settings.WalletPasswordEnvironmentVariable;
        // A null, empty or whitespace-only variable name counts as not given, so the step is a
        // no-op success.
        if (string.IsNullOrWhiteSpace(variableName))
        {
            return Results.Result.Success();
        }

        // For example, --wallet-password-env ORACLE_WALLET_PW without --auth fails here with
        // CNX0048, naming both flags in the detail.
        if (isInteractive)
        {
            return Invalid(FlagName("--wallet-password-env <WALLET_PASSWORD_ENV>")
                + " needs "
                + FlagName("--auth <AUTH>"));
        }

        // The current --wallet-password value and both flag templates go along with the warning
        // code, and the lambda is the only way the read secret is written back into
        // settings.WalletPassword.
        return ReadSecretFromEnvironment(
            variableName,
            settings.WalletPassword,
            "--wallet-password <WALLET_PASSWORD>",
            "--wallet-password-env <WALLET_PASSWORD_ENV>",
            WalletPasswordAndEnvWarningCode,
            value => settings.WalletPassword = value);
    }

    private static Results.Result Invalid(string detail)
    {
        // Every CNX0048 failure from this command carries its message under the single key
        // "Detail".
        return Results.Result.Failure("CNX0048", ("Detail", detail));
    }

    protected override object GetTelemetryPayloadForStartedEvent(
        AddOracleConnectionSettings settings)
    {
        // This repeats the dispatch test, so telemetry reflects the path taken and includes no
        // wallet or password data.
        var isInteractive = string.IsNullOrEmpty(settings.Auth);
        return new
        {
            isInteractive
        };
    }
}
