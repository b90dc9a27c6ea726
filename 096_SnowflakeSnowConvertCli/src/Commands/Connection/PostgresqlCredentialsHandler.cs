/*
 * Collects the settings for a PostgreSQL username/password connection and turns them into
 * PostgresqlStandardCredentials. Each FieldDescriptor in Auths is read and written by name through
 * the Getters and Setters maps. CreateModel fills in the port, SSL mode and timeout defaults when
 * those were left blank. Unlike the Oracle handler it overrides no prompting, validation or
 * warning steps, so each field is handled the same way whatever the others hold.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public class PostgresqlCredentialsHandler : CliCredentialsHandlerBase<AddPostgresqlConnectionSettings>
{
    /// <summary>
    /// These are shown as prompt defaults, and CreateModel also falls back to DefaultPort and
    /// DefaultSslMode when those fields are blank.
    /// </summary>
    private const string DefaultPort = "5432";
    private const string DefaultSslMode = "Require";
    /// <summary>
    /// This value is only a prompt default; the setter and CreateModel pass the literal 30 to
    /// ParseIntOrDefault instead.
    /// </summary>
    private const string DefaultConnectionTimeout = "30";

    /// <summary>
    /// Reads a field by the names used in Auths. ConnectionTimeout is returned as text like the
    /// other fields.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, Func<AddPostgresqlConnectionSettings, string?>> Getters =
        new Dictionary<string, Func<AddPostgresqlConnectionSettings, string?>>
        {
            ["User"] = settings => settings.User,
            ["Host"] = settings => settings.Host,
            ["Database"] = settings => settings.Database,
            ["Port"] = settings => settings.Port,
            ["Password"] = settings => settings.Password,
            ["SslMode"] = settings => settings.SslMode,
            ["ConnectionTimeout"] = settings => settings.ConnectionTimeout.ToString()
        };

    /// <summary>
    /// Host and Database are stored without trimming. Port and SslMode become null only when empty,
    /// so a port of ' ' survives here and is replaced by 5432 only in CreateModel.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, Action<AddPostgresqlConnectionSettings, string>> Setters =
        new Dictionary<string, Action<AddPostgresqlConnectionSettings, string>>
        {
            ["User"] = (settings, value) => settings.User = value,
            ["Host"] = (settings, value) => settings.Host = value,
            ["Database"] = (settings, value) => settings.Database = value,
            ["Port"] = (settings, value) => settings.Port = string.IsNullOrEmpty(value) ? null : value,
            ["Password"] = (settings, value) => settings.Password = value,
            ["SslMode"] = (settings, value) => settings.SslMode = string.IsNullOrEmpty(value) ? null : value,
            ["ConnectionTimeout"] = (settings, value) => settings.ConnectionTimeout = ParseIntOrDefault(value, 30)
        };

    /// <summary>
    /// Host, User, Database and Password are required; the rest have defaults. Example: Port null
    /// and SslMode '' yield Port '5432' and SslMode 'Require'. A null Host, User, Database or
    /// Password throws ArgumentNullException, while an empty one passes through unchanged.
    /// </summary>
    protected override IReadOnlyDictionary<string, AuthDefinition<AddPostgresqlConnectionSettings>> Auths { get; } =
        new Dictionary<string, AuthDefinition<AddPostgresqlConnectionSettings>>
        {
            ["standard"] = new(
                DisplayName: "Standard (Username/Password)",
                Fields: new[]
                {
                    new FieldDescriptor("Host", Required: true, Flag: "--host <HOST>"),
                    new FieldDescriptor("User", Required: true, Flag: "--user <USER>"),
                    new FieldDescriptor("Database", Required: true, Flag: "--database <DATABASE>"),
                    new FieldDescriptor("Port", Required: false, Flag: "--port <PORT>", DefaultValue: DefaultPort),
                    new FieldDescriptor("Password", Required: true, Flag: "--password <PASSWORD>", Secret: true),
                    new FieldDescriptor("SslMode", Required: false, Flag: "--ssl-mode <SSL_MODE>",
                        DefaultValue: DefaultSslMode),
                    new FieldDescriptor("ConnectionTimeout", Required: false,
                        Flag: "--connection-timeout <CONNECTION_TIMEOUT>", DefaultValue: DefaultConnectionTimeout)
                },
                CreateModel: settings => new PostgresqlStandardCredentials
                {
                    Host = settings.Host ?? throw new ArgumentNullException(nameof(AddPostgresqlConnectionSettings.Host)),
                    Username = settings.User ?? throw new ArgumentNullException(nameof(AddPostgresqlConnectionSettings.User)),
                    Database = settings.Database ?? throw new ArgumentNullException(nameof(AddPostgresqlConnectionSettings.Database)),
                    Port = string.IsNullOrWhiteSpace(settings.Port) ? DefaultPort : settings.Port!,
                    Password = settings.Password ?? throw new ArgumentNullException(nameof(AddPostgresqlConnectionSettings.Password)),
                    SslMode = string.IsNullOrWhiteSpace(settings.SslMode) ? DefaultSslMode : settings.SslMode!,
                    ConnectionTimeout = ParseIntOrDefault(settings.ConnectionTimeout, 30)
                })
        };

    /// <summary>
    /// Passes DbType.Postgresql to the base handler along with the console and the credentials
    /// manager.
    /// </summary>
    public PostgresqlCredentialsHandler(IAnsiConsole console, ITomlCredentialsManager credentialsManager)
        : base(console, credentialsManager, DbType.Postgresql)
    {
    }

    protected override string HeaderTitle => "Add PostgreSQL Connection";

    /// <summary>
    /// An unknown field name gives null rather than throwing.
    /// </summary>
    protected override string? Get(AddPostgresqlConnectionSettings settings, string name)
        => Getters.TryGetValue(name, out var get) ? get(settings) : null;

    protected override void Set(AddPostgresqlConnectionSettings settings, string name, string value)
    {
        // A name without a setter is ignored, so that field keeps its value.
        if (Setters.TryGetValue(name, out var set)) set(settings, value);
    }

    protected override string? GetConnectionName(AddPostgresqlConnectionSettings settings) => settings.ConnectionName;

    protected override void SetConnectionName(AddPostgresqlConnectionSettings settings, string value) => settings.ConnectionName = value;

    protected override string? GetAuthMethod(AddPostgresqlConnectionSettings settings) => settings.Auth;
}
