/*
 * Supplies the Teradata-specific parts of a connection-adding handler: two auth definitions,
 * "standard" and "ldap", plus name-keyed getter and setter tables for
 * AddTeradataConnectionSettings. Get and Set look fields up by the same name strings the
 * FieldDescriptors use. A field must appear in both tables and in the descriptors to be read and
 * written. CreateModel then turns the filled settings into TeradataStandardCredentials or
 * TeradataLdapCredentials, depending on the chosen definition.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

/// <summary>
/// Handles platform-specific logic for Teradata connection management.
/// </summary>
/// <remarks>
/// Initializes a new instance of the <see cref="TeradataCredentialsHandler"/> class.
/// </remarks>
/// <param name="console">The console instance for UI interactions.</param>
/// <param name="credentialsManager">The credentials manager for database operations.</param>
public class TeradataCredentialsHandler(
    IAnsiConsole console,
    ITomlCredentialsManager credentialsManager)
    : CliCredentialsHandlerBase<AddTeradataConnectionSettings>(console, credentialsManager, DbType.Teradata)
{
    /// <summary>
    /// Used both as the Port descriptor's DefaultValue and as the fallback in each CreateModel when
    /// Port is null, so the advertised and applied defaults stay identical.
    /// </summary>
    private const string DefaultPort = "1025";

    /// <summary>
    /// Each entry returns text, so ConnectionTimeout goes through ToString while the other fields
    /// are returned as stored.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, Func<AddTeradataConnectionSettings, string?>> Getters =
        new Dictionary<string, Func<AddTeradataConnectionSettings, string?>>
        {
            ["User"] = s => s.User,
            ["Host"] = s => s.Host,
            ["Database"] = s => s.Database,
            ["Port"] = s => s.Port,
            ["Password"] = s => s.Password,
            ["ConnectionTimeout"] = s => s.ConnectionTimeout.ToString()
        };

    /// <summary>
    /// Port maps an empty string to null so CreateModel falls back to DefaultPort; for example, ""
    /// becomes null and then "1025". ConnectionTimeout goes through ParseIntOrDefault with 30 as
    /// the default, matching the descriptor's DefaultValue.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, Action<AddTeradataConnectionSettings, string>> Setters =
        new Dictionary<string, Action<AddTeradataConnectionSettings, string>>
        {
            ["User"] = (s, v) => s.User = v,
            ["Host"] = (s, v) => s.Host = v,
            ["Database"] = (s, v) => s.Database = v,
            ["Port"] = (s, v) => s.Port = string.IsNullOrEmpty(v) ? null : v,
            ["Password"] = (s, v) => s.Password = v,
            ["ConnectionTimeout"] = (s, v) => s.ConnectionTimeout = ParseIntOrDefault(v, 30)
        };

    /// <summary>
    /// Both definitions list the same six fields and differ only in display name and the
    /// credentials type CreateModel builds. Host, User, Database and Password throw
    /// ArgumentNullException when still null at model creation. Port falls back to DefaultPort, and
    /// ConnectionTimeout is parsed with 30 as the default. Only Password is marked Secret.
    /// </summary>
    protected override IReadOnlyDictionary<string, AuthDefinition<AddTeradataConnectionSettings>> Auths { get; } =
        new Dictionary<string, AuthDefinition<AddTeradataConnectionSettings>>
        {
            ["standard"] = new AuthDefinition<AddTeradataConnectionSettings>(
                DisplayName: "Standard (Username/Password)",
                Fields:
                [
                    new FieldDescriptor(
                        "Host", Required: true,
                        Flag: "--host <HOST>"),
                    new FieldDescriptor(
                        "User", Required: true,
                        Flag: "--user <USER>"),
                    new FieldDescriptor(
                        "Database", Required: true,
                        Flag: "--database <DATABASE>"),
                    new FieldDescriptor(
                        "Port", Required: false,
                        Flag: "--port <PORT>",
                        DefaultValue: DefaultPort),
                    new FieldDescriptor(
                        "Password", Required: true,
                        Flag: "--password <PASSWORD>",
                        Secret: true),
                    new FieldDescriptor(
                        "ConnectionTimeout", Required: false,
                        Flag: "--connection-timeout <CONNECTION_TIMEOUT>",
                        DefaultValue: "30")
                ],
                CreateModel: s => new TeradataStandardCredentials
                {
                    Host = s.Host ?? throw new ArgumentNullException(nameof(s.Host)),
                    Username = s.User ?? throw new ArgumentNullException(nameof(s.User)),
                    Database = s.Database ?? throw new ArgumentNullException(nameof(s.Database)),
                    Port = s.Port ?? DefaultPort,
                    Password = s.Password ?? throw new ArgumentNullException(nameof(s.Password)),
                    ConnectionTimeout = ParseIntOrDefault(s.ConnectionTimeout, 30)
                }),

            ["ldap"] = new AuthDefinition<AddTeradataConnectionSettings>(
                DisplayName: "LDAP Authentication",
                Fields:
                [
                    new FieldDescriptor(
                        "Host", Required: true,
                        Flag: "--host <HOST>"),
                    new FieldDescriptor(
                        "User", Required: true,
                        Flag: "--user <USER>"),
                    new FieldDescriptor(
                        "Database", Required: true,
                        Flag: "--database <DATABASE>"),
                    new FieldDescriptor(
                        "Port", Required: false,
                        Flag: "--port <PORT>",
                        DefaultValue: DefaultPort),
                    new FieldDescriptor(
                        "Password", Required: true,
                        Flag: "--password <PASSWORD>",
                        Secret: true),
                    new FieldDescriptor(
                        "ConnectionTimeout", Required: false,
                        Flag: "--connection-timeout <CONNECTION_TIMEOUT>",
                        DefaultValue: "30")
                ],
                CreateModel: s => new TeradataLdapCredentials
                {
                    Host = s.Host ?? throw new ArgumentNullException(nameof(s.Host)),
                    Username = s.User ?? throw new ArgumentNullException(nameof(s.User)),
                    Database = s.Database ?? throw new ArgumentNullException(nameof(s.Database)),
                    Port = s.Port ?? DefaultPort,
                    Password = s.Password ?? throw new ArgumentNullException(nameof(s.Password)),
                    ConnectionTimeout = ParseIntOrDefault(s.ConnectionTimeout, 30)
                })
        };

    protected override string HeaderTitle => "Add Teradata Connection";

    /// <summary>
    /// An unknown field name yields null instead of throwing, so a name missing from Getters reads
    /// as "no value".
    /// </summary>
    protected override string? Get(AddTeradataConnectionSettings settings, string name)
        => Getters.TryGetValue(name, out var getter) ? getter(settings) : null;

    protected override void Set(AddTeradataConnectionSettings settings, string name, string value)
    {
        // An unknown field name is ignored silently, so a typo in a descriptor name means the
        // value is never stored.
        if (Setters.TryGetValue(name, out var setter))
            setter(settings, value);
    }

    protected override string? GetConnectionName(AddTeradataConnectionSettings settings)
        => settings.ConnectionName;

    protected override void SetConnectionName(AddTeradataConnectionSettings settings, string value)
        => settings.ConnectionName = value;

    /// <summary>
    /// The returned string is the auth method chosen in the settings, and the keys in Auths are the
    /// values it can match.
    /// </summary>
    protected override string GetAuthMethod(AddTeradataConnectionSettings settings)
        => settings.Auth;

}
