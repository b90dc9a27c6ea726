/*
 * Collects the settings for an Oracle username/password connection, checks them and turns them
 * into an OracleStandardCredentials model. Field names tie the parts together. Each
 * FieldDescriptor in Auths is read and written by name through the Getters and Setters maps, and
 * ShouldPrompt decides from the values already in Settings whether to ask for a field.
 * ValidateFields and WarnAboutFields then check the combination, and CreateModel builds the model.
 * ModeOf picks one of three ways to name the database: a connect descriptor, a TNS alias, or host,
 * port and service name. That mode decides which fields are prompted, which are rejected, and
 * whether port and protocol reach the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

/// <summary>
/// Only the standard auth method exists here.
/// </summary>
public class OracleCredentialsHandler : CliCredentialsHandlerBase<AddOracleConnectionSettings>
{
    /// <summary>
    /// The TCP protocol name, in Oracle's own vocabulary.
    /// </summary>
    private static readonly string TcpName = EnumMemberParser.GetEnumMemberValue(OracleProtocol.Tcp);

    /// <summary>
    /// The TCPS protocol name, the only value that unlocks the wallet.
    /// </summary>
    private static readonly string TcpsName = EnumMemberParser.GetEnumMemberValue(OracleProtocol.Tcps);

    /// <summary>
    /// This port is the prompt default, and CreateModel falls back to it when the database is named
    /// by host and no port is given.
    /// </summary>
    private const string DefaultPort = "1521";

    /// <summary>
    /// Reads a field by the name used in the FieldDescriptors below. ConnectionTimeout is turned
    /// into text so every field can be handled as a string.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, Func<AddOracleConnectionSettings, string?>> Getters =
        new Dictionary<string, Func<AddOracleConnectionSettings, string?>>
        {
            ["User"] = settings => settings.User,
            ["Host"] = settings => settings.Host,
            ["ServiceName"] = settings => settings.ServiceName,
            ["Port"] = settings => settings.Port,
            ["Protocol"] = settings => settings.Protocol,
            ["TnsAlias"] = settings => settings.TnsAlias,
            ["TnsAdmin"] = settings => settings.TnsAdmin,
            ["ConnectDescriptor"] = settings => settings.ConnectDescriptor,
            ["WalletDirectory"] = settings => settings.WalletDirectory,
            ["WalletPassword"] = settings => settings.WalletPassword,
            ["Password"] = settings => settings.Password,
            ["ConnectionTimeout"] = settings => settings.ConnectionTimeout.ToString()
        };

    /// <summary>
    /// Writes a prompted or flag value back by field name. Most fields go through NullIfBlank, so '
    /// orcl ' is stored as 'orcl' and an all-space answer as null. User and Password are stored
    /// exactly as given. Port and WalletPassword become null only when empty, so spaces in them
    /// survive. ConnectionTimeout goes through ParseIntOrDefault with 30 as the fallback.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, Action<AddOracleConnectionSettings, string>> Setters =
        new Dictionary<string, Action<AddOracleConnectionSettings, string>>
        {
            ["User"] = (settings, value) => settings.User = value,
            ["Host"] = (settings, value) => settings.Host = NullIfBlank(value),
            ["ServiceName"] = (settings, value) => settings.ServiceName = NullIfBlank(value),
            ["Port"] = (settings, value) => settings.Port = string.IsNullOrEmpty(value) ? null : value,
            ["Protocol"] = (settings, value) => settings.Protocol = NullIfBlank(value),
            ["TnsAlias"] = (settings, value) => settings.TnsAlias = NullIfBlank(value),
            ["TnsAdmin"] = (settings, value) => settings.TnsAdmin = NullIfBlank(value),
            ["ConnectDescriptor"] = (settings, value) => settings.ConnectDescriptor = NullIfBlank(value),
            ["WalletDirectory"] = (settings, value) => settings.WalletDirectory = NullIfBlank(value),
            ["WalletPassword"] = (settings, value) => settings.WalletPassword = string.IsNullOrEmpty(value) ? null : value,
            ["Password"] = (settings, value) => settings.Password = value,
            ["ConnectionTimeout"] = (settings, value) => settings.ConnectionTimeout = ParseIntOrDefault(value, 30)
        };

    /// <summary>
    /// Host is listed first and is optional, since a TNS alias or connect descriptor can name the
    /// database instead. ShouldPrompt reads Host to decide on the fields listed after it.
    /// </summary>
    protected override IReadOnlyDictionary<string, AuthDefinition<AddOracleConnectionSettings>> Auths { get; } =
        new Dictionary<string, AuthDefinition<AddOracleConnectionSettings>>
        {
            ["standard"] = new(
                DisplayName: "Standard (Username/Password)",
                Fields: new[]
                {
                    new FieldDescriptor("Host", Required: false, Flag: "--host <HOST>",
                        PromptLabel: "Host (leave empty to use a TNS alias or connect descriptor)"),
                    new FieldDescriptor("User", Required: true, Flag: "--user <USER>"),
                    new FieldDescriptor("ServiceName", Required: false, Flag: "--service-name <SERVICE_NAME>"),
                    new FieldDescriptor("Port", Required: false, Flag: "--port <PORT>", DefaultValue: DefaultPort),
                    new FieldDescriptor("Protocol", Required: false, Flag: "--protocol <PROTOCOL>",
                        DefaultValue: TcpName),
                    new FieldDescriptor("TnsAlias", Required: false, Flag: "--tns-alias <TNS_ALIAS>",
                        PromptLabel: "TNS alias (leave empty to enter a connect descriptor)"),
                    new FieldDescriptor("TnsAdmin", Required: false, Flag: "--tns-admin <TNS_ADMIN>",
                        PromptLabel: "TNS admin directory (holds tnsnames.ora)"),
                    new FieldDescriptor("ConnectDescriptor", Required: false,
                        Flag: "--connect-descriptor <CONNECT_DESCRIPTOR>"),
                    new FieldDescriptor("WalletDirectory", Required: false, Flag: "--wallet-dir <WALLET_DIR>",
                        PromptLabel: "Wallet directory (leave empty for none)"),
                    new FieldDescriptor("WalletPassword", Required: false, Flag: "--wallet-password <WALLET_PASSWORD>",
                        Secret: true, PromptLabel: "Wallet password (leave empty for an auto-login wallet)"),
                    new FieldDescriptor("Password", Required: true, Flag: "--password <PASSWORD>", Secret: true),
                    new FieldDescriptor("ConnectionTimeout", Required: false,
                        Flag: "--connection-timeout <CONNECTION_TIMEOUT>", DefaultValue: "30")
                },
                CreateModel: settings =>
                {
                    // Port and protocol only matter when the database is named by host. In the
                    // other modes the alias or descriptor carries them.
                    var networkService = ModeOf(settings) == OracleNetServiceMode.Basic;

                    // Example: Host 'db', ServiceName 'orcl', no port and a protocol parsing as
                    // TCPS give Port '1521' and Protocol Tcps. TnsAlias 'prod' with Port ' ' gives
                    // Port null and Protocol null, whatever the protocol text is. A protocol
                    // parsing as TCP also yields null. A null User or Password throws
                    // ArgumentNullException, while Host and ServiceName fall back to empty
                    // strings.
                    return new OracleStandardCredentials
                    {
                        Host = settings.Host?.Trim() ?? string.Empty,
                        Username = settings.User ?? throw new ArgumentNullException(nameof(AddOracleConnectionSettings.User)),
                        ServiceName = settings.ServiceName?.Trim() ?? string.Empty,
                        Port = networkService ? settings.Port ?? DefaultPort : NullIfBlank(settings.Port),
                        Password = settings.Password ?? throw new ArgumentNullException(nameof(AddOracleConnectionSettings.Password)),
                        ConnectionTimeout = ParseIntOrDefault(settings.ConnectionTimeout, 30),
                        // Only the network service has an address to put it in.
                        Protocol = networkService && IsTcps(settings.Protocol) ? OracleProtocol.Tcps : null,
                        TnsAlias = NullIfBlank(settings.TnsAlias),
                        TnsAdmin = NullIfBlank(settings.TnsAdmin),
                        ConnectDescriptor = NullIfBlank(settings.ConnectDescriptor),
                        WalletDirectory = NullIfBlank(settings.WalletDirectory),
                        WalletPassword = string.IsNullOrEmpty(settings.WalletPassword) ? null : settings.WalletPassword
                    };
                })
        };

    /// <summary>
    /// Passes DbType.Oracle to the base handler along with the console and the credentials manager.
    /// </summary>
    public OracleCredentialsHandler(IAnsiConsole console, ITomlCredentialsManager credentialsManager)
        : base(console, credentialsManager, DbType.Oracle)
    {
    }

    protected override string HeaderTitle => "Add Oracle Connection";

    /// <summary>
    /// An unknown field name gives null rather than throwing.
    /// </summary>
    protected override string? Get(AddOracleConnectionSettings settings, string name)
        => Getters.TryGetValue(name, out var get) ? get(settings) : null;

    protected override void Set(AddOracleConnectionSettings settings, string name, string value)
    {
        // A name without a setter is ignored, so that field keeps its value.
        if (Setters.TryGetValue(name, out var set)) set(settings, value);
    }

    protected override string? GetConnectionName(AddOracleConnectionSettings settings) => settings.ConnectionName;

    protected override void SetConnectionName(AddOracleConnectionSettings settings, string value) => settings.ConnectionName = value;

    protected override string? GetAuthMethod(AddOracleConnectionSettings settings) => settings.Auth;

    /// <summary>
    /// The three ways a database can be named. The host/port/service
    /// fields only make sense with <see cref="OracleNetServiceMode.Basic"/>.
    /// </summary>
    private static OracleNetServiceMode ModeOf(AddOracleConnectionSettings s)
    {
        // The checks run in this order, so a descriptor outranks an alias and either one outranks
        // a host. ValidateFields separately rejects an alias and a descriptor given together.
        if (HasValue(s.ConnectDescriptor)) return OracleNetServiceMode.ConnectDescriptor;
        if (HasValue(s.TnsAlias)) return OracleNetServiceMode.TnsaliasInTnsnames;
        return OracleNetServiceMode.Basic;
    }

    protected override bool ShouldPrompt(FieldDescriptor field)
    {
        // Host alone decides between the address fields and the alias/descriptor fields. A host of
        // only spaces counts as none.
        var networkService = HasValue(Settings.Host);

        // Example: with Host 'db', the prompts cover ServiceName, Port and Protocol but not
        // TnsAlias or ConnectDescriptor. WalletDirectory is asked only if Protocol already parses
        // as TCPS. With Host empty and TnsAlias 'prod', TnsAdmin is asked but ConnectDescriptor is
        // not.
        return field.Name switch
        {
            "ServiceName" or "Port" or "Protocol" => networkService,
            "TnsAlias" => !networkService,
            "TnsAdmin" => HasValue(Settings.TnsAlias),
            "ConnectDescriptor" => !networkService && !HasValue(Settings.TnsAlias),
            // Where the wallet can apply: always with an alias or descriptor, which may
            // name TCPS itself, and with a host only once TCPS has been chosen.
            "WalletDirectory" => !networkService || IsTcps(Settings.Protocol),
            // A password only signs the wallet, which only exists with a wallet directory.
            "WalletPassword" => HasValue(Settings.WalletDirectory),
            _ => true
        };
    }

    /// <summary>
    /// Checks run in a fixed order and the first failure is returned. The order is: protocol text,
    /// the alias/descriptor clash, the mode-specific fields, the wallet password needing a
    /// directory, then quote characters.
    /// </summary>
    protected override Result ValidateFields(AuthDefinition<AddOracleConnectionSettings> auth)
    {
        var s = Settings;

        // A blank protocol passes here; anything else must parse as an OracleProtocol.
        if (!IsValidProtocol(s.Protocol))
            return Invalid($"{Flag("--protocol <PROTOCOL>")} must be {TcpName} or {TcpsName}, not '{s.Protocol?.Trim()}'");

        if (HasValue(s.TnsAlias) && HasValue(s.ConnectDescriptor))
            return Invalid($"{Flag("--tns-alias <TNS_ALIAS>")} and {Flag("--connect-descriptor <CONNECT_DESCRIPTOR>")} " +
                           "each name the database; give one");

        var mode = ModeOf(s);

        // Host, port and service name name an address, so they mean nothing when the
        // database is named some other way.
        if (mode == OracleNetServiceMode.Basic)
        {
            // Collects the raw flag templates of the missing fields. Example: Host '  ' and
            // ServiceName null give Required '--host <HOST>, --service-name <SERVICE_NAME>' under
            // code CNX0005. Port may be missing because CreateModel supplies 1521.
            var missingNames = new[]
                {
                    (value: s.Host, flag: "--host <HOST>"),
                    (value: s.ServiceName, flag: "--service-name <SERVICE_NAME>")
                }
                .Where(f => !HasValue(f.value)).Select(f => f.flag).ToArray();
            if (missingNames.Length > 0)
                return Result.Failure("CNX0005", ("AuthMethod", auth.DisplayName),
                    ("Required", string.Join(", ", missingNames)));
        }
        else
        {
            // Names the flag that chose the mode, so the messages below point at it.
            var naming = mode == OracleNetServiceMode.TnsaliasInTnsnames ? "--tns-alias <TNS_ALIAS>" : "--connect-descriptor <CONNECT_DESCRIPTOR>";

            // Any host, service name or port fails here, even one that CreateModel would ignore.
            if (HasValue(s.Host) || HasValue(s.ServiceName) || HasValue(s.Port))
                return Invalid($"{Flag("--host <HOST>")}, {Flag("--service-name <SERVICE_NAME>")} and {Flag("--port <PORT>")} " +
                               $"do not apply with {Flag(naming)}, which names the address itself");

            // Only an explicit TCPS fails. A protocol parsing as TCP is let through, and
            // CreateModel drops it.
            if (IsTcps(s.Protocol))
                return Invalid($"{Flag("--protocol <PROTOCOL>")} does not apply with {Flag(naming)}: " +
                               "set PROTOCOL=TCPS in the alias or descriptor");
        }

        // This check uses IsNullOrEmpty, so a wallet password of spaces still counts as given and
        // needs a directory.
        if (!string.IsNullOrEmpty(s.WalletPassword) && !HasValue(s.WalletDirectory))
            return Invalid($"{Flag("--wallet-password <WALLET_PASSWORD>")} needs {Flag("--wallet-dir <WALLET_DIR>")}");

        foreach (var (value, flag) in new[]
                 {
                     (s.WalletDirectory, "--wallet-dir <WALLET_DIR>"),
                     (s.WalletPassword, "--wallet-password <WALLET_PASSWORD>"),
                     (s.TnsAdmin, "--tns-admin <TNS_ADMIN>")
                 })
        {
            // The quote check covers only the wallet directory, the wallet password and the TNS
            // admin directory.
            if (BaseOracleCredentials.HasBothQuoteKinds(value))
                return Invalid($"{Flag(flag)} cannot hold both a single and a double quote");
        }

        return Result.Success();
    }

    /// <summary>
    /// This only warns and never fails. With a host-named database, a wallet directory is accepted
    /// but unused unless the protocol parses as TCPS.
    /// </summary>
    protected override void WarnAboutFields(AuthDefinition<AddOracleConnectionSettings> auth)
    {
        var s = Settings;

        if (ModeOf(s) == OracleNetServiceMode.Basic && HasValue(s.WalletDirectory) && !IsTcps(s.Protocol))
            Console.Warning($"{Flag("--wallet-dir <WALLET_DIR>")} is only used over TLS. " +
                            $"Add {Flag("--protocol <PROTOCOL>")} {TcpsName} to connect with it.");
    }

    private static string Flag(string optionTemplate)
        => CommandOptionTemplate.FlagName(optionTemplate);

    /// <summary>
    /// Every rule broken in ValidateFields, except missing Basic-mode fields, is reported with code
    /// CNX0048 and a detail text.
    /// </summary>
    private static Result Invalid(string detail)
        => Result.Failure("CNX0048", ("Detail", detail));

    /// <summary>
    /// Blank values give false without being parsed.
    /// </summary>
    private static bool IsTcps(string? value)
        => HasValue(value)
           && BaseOracleCredentials.TryParseProtocol(value!, out var protocol)
           && protocol == OracleProtocol.Tcps;

    /// <summary>
    /// A blank protocol counts as valid, so leaving it unset is allowed.
    /// </summary>
    private static bool IsValidProtocol(string? value)
        => !HasValue(value) || BaseOracleCredentials.TryParseProtocol(value!, out _);

    /// <summary>
    /// A value of only spaces counts as no value.
    /// </summary>
    private static bool HasValue(string? value) => !string.IsNullOrWhiteSpace(value);

    private static string? NullIfBlank(string? value)
    {
        var trimmed = value?.Trim();
        // Example: ' prod ' becomes 'prod', while '   ' and null become null.
        return string.IsNullOrEmpty(trimmed) ? null : trimmed;
    }
}
