/*
 * Adds an Informatica pmcmd connection from CLI settings and saves it to the ETL connection store.
 * The Auths table defines two methods: pmcmd runs on this machine, or on a remote host over SSH.
 * Each method has its own field descriptors and its own converter into EtlPlatformCredentials. The
 * Getters and Setters tables let the base class read and write settings properties by descriptor
 * name. ValidateFields and WarnAboutFields read the handler's Settings, not their argument, so
 * Settings must already hold the user's values when they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Spectre.Console;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

/// <summary>
/// Handles Informatica PowerCenter (pmcmd) connections. pmcmd runs either on
/// this machine or on a remote host reached over SSH.
/// </summary>
public class InformaticaPmcmdCredentialsHandler(
    IAnsiConsole console,
    ITomlCredentialsManager credentialsManager,
    IEtlConnectionStore connectionStore)
    : CliCredentialsHandlerBase<AddInformaticaPmcmdConnectionSettings>(console, credentialsManager, DbType.EtlPlatform)
{
    /// <summary>
    /// Used as the store key in ConnectionExistsAsync and GetSavedPath, and written as the Platform
    /// of every credentials object built here.
    /// </summary>
    public const string Platform = "informatica";

    /// <summary>
    /// Keys into Auths. The chosen value is also written to the saved "auth_method" field and
    /// quoted in warning text.
    /// </summary>
    private const string PmcmdAuthMethod = "pmcmd";
    private const string PmcmdSshAuthMethod = "pmcmd-ssh";

    /// <summary>
    /// Keys must match the FieldDescriptor names exactly, because the default string comparer is
    /// case-sensitive. Get returns null for any name not listed here.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, Func<AddInformaticaPmcmdConnectionSettings, string?>> Getters
        = new Dictionary<string, Func<AddInformaticaPmcmdConnectionSettings, string?>>
        {
            ["PmcmdPath"] = s => s.PmcmdPath,
            ["User"] = s => s.User,
            ["Password"] = s => s.Password,
            ["Service"] = s => s.Service,
            ["Domain"] = s => s.Domain,
            ["InfaDomainsFile"] = s => s.InfaDomainsFile,
            ["PmrepPath"] = s => s.PmrepPath,
            ["Repository"] = s => s.Repository,
            ["SecurityDomain"] = s => s.SecurityDomain,
            ["SshHost"] = s => s.SshHost,
            ["SshPort"] = s => s.SshPort,
            ["SshUser"] = s => s.SshUser,
            ["SshPassword"] = s => s.SshPassword,
            ["SshKeyPath"] = s => s.SshKeyPath,
            ["SshKeyPassphrase"] = s => s.SshKeyPassphrase,
            ["SshKnownHostsFile"] = s => s.SshKnownHostsFile,
            ["SshEnvFile"] = s => s.SshEnvFile
        };

    /// <summary>
    /// Required fields are stored as given. Optional fields turn an empty string into null, so an
    /// empty prompt answer leaves them unset; for example SshPort "" becomes null. Whitespace-only
    /// values are not nulled here and are filtered later by AddIfSet and SetFlagNames.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, Action<AddInformaticaPmcmdConnectionSettings, string?>> Setters
        = new Dictionary<string, Action<AddInformaticaPmcmdConnectionSettings, string?>>
        {
            ["PmcmdPath"] = (s, v) => s.PmcmdPath = v,
            ["User"] = (s, v) => s.User = v,
            ["Password"] = (s, v) => s.Password = v,
            ["Service"] = (s, v) => s.Service = v,
            ["Domain"] = (s, v) => s.Domain = v,
            ["InfaDomainsFile"] = (s, v) => s.InfaDomainsFile = string.IsNullOrEmpty(v) ? null : v,
            ["PmrepPath"] = (s, v) => s.PmrepPath = string.IsNullOrEmpty(v) ? null : v,
            ["Repository"] = (s, v) => s.Repository = string.IsNullOrEmpty(v) ? null : v,
            ["SecurityDomain"] = (s, v) => s.SecurityDomain = string.IsNullOrEmpty(v) ? null : v,
            ["SshHost"] = (s, v) => s.SshHost = v,
            ["SshPort"] = (s, v) => s.SshPort = string.IsNullOrEmpty(v) ? null : v,
            ["SshUser"] = (s, v) => s.SshUser = v,
            ["SshPassword"] = (s, v) => s.SshPassword = string.IsNullOrEmpty(v) ? null : v,
            ["SshKeyPath"] = (s, v) => s.SshKeyPath = string.IsNullOrEmpty(v) ? null : v,
            ["SshKeyPassphrase"] = (s, v) => s.SshKeyPassphrase = string.IsNullOrEmpty(v) ? null : v,
            ["SshKnownHostsFile"] = (s, v) => s.SshKnownHostsFile = string.IsNullOrEmpty(v) ? null : v,
            ["SshEnvFile"] = (s, v) => s.SshEnvFile = string.IsNullOrEmpty(v) ? null : v
        };

    protected override string HeaderTitle => "Add Informatica PowerCenter (pmcmd) Connection";

    /// <summary>
    /// Two ways to reach pmcmd: run it on this machine, or run it on a remote
    /// host over SSH. Each one carries a different set of fields.
    /// </summary>
    protected override IReadOnlyDictionary<string, AuthDefinition<AddInformaticaPmcmdConnectionSettings>> Auths { get; }
        = new Dictionary<string, AuthDefinition<AddInformaticaPmcmdConnectionSettings>>
        {
            [PmcmdAuthMethod] = new(
                "pmcmd (repository credentials)",
                [
                    .. PmcmdFieldDescriptors("Path to the pmcmd executable", "Path to domains.infa (optional)"),
                    new FieldDescriptor("PmrepPath", Required: false, Flag: "--pmrep-path <PMREP_PATH>", PromptLabel: "Path to the pmrep executable (optional, for --deploy-units)"),
                    new FieldDescriptor("Repository", Required: false, Flag: "--repository <REPOSITORY>", PromptLabel: "PowerCenter repository name (optional, for --deploy-units)"),
                    new FieldDescriptor("SecurityDomain", Required: false, Flag: "--security-domain <SECURITY_DOMAIN>", PromptLabel: "Repository security domain (optional, default Native)")
                ],
                ToCredentials),
            [PmcmdSshAuthMethod] = new(
                "pmcmd over SSH (pmcmd runs on a remote host)",
                [
                    new FieldDescriptor("SshHost", Required: true, Flag: "--ssh-host <SSH_HOST>", PromptLabel: "SSH host where pmcmd runs"),
                    new FieldDescriptor("SshPort", Required: false, Flag: "--ssh-port <SSH_PORT>", PromptLabel: "SSH port (optional, default 22)"),
                    new FieldDescriptor("SshUser", Required: true, Flag: "--ssh-user <SSH_USER>", PromptLabel: "SSH user"),
                    new FieldDescriptor("SshPassword", Required: false, Flag: "--ssh-password <SSH_PASSWORD>", Secret: true, PromptLabel: "SSH password (leave empty to use a private key)"),
                    new FieldDescriptor("SshKeyPath", Required: false, Flag: "--ssh-key-path <SSH_KEY_PATH>", PromptLabel: "Path to the SSH private key (optional)"),
                    new FieldDescriptor("SshKeyPassphrase", Required: false, Flag: "--ssh-key-passphrase <SSH_KEY_PASSPHRASE>", Secret: true, PromptLabel: "Private key passphrase (optional)"),
                    new FieldDescriptor("SshKnownHostsFile", Required: false, Flag: "--ssh-known-hosts-file <SSH_KNOWN_HOSTS_FILE>", PromptLabel: "known_hosts file to trust (optional)"),
                    new FieldDescriptor("SshEnvFile", Required: false, Flag: "--ssh-env-file <SSH_ENV_FILE>", PromptLabel: "Script to source on the SSH host before pmcmd (optional)"),
                    .. PmcmdFieldDescriptors("Path to pmcmd on the SSH host", "Path to domains.infa on the SSH host (optional)")
                ],
                ToSshCredentials)
        };

    /// <summary>
    /// Builds the six shared pmcmd descriptors used by both auth methods. Only the path labels
    /// differ, because on SSH the paths refer to the remote host. Password gets no PromptLabel and
    /// is marked Secret.
    /// </summary>
    private static FieldDescriptor[] PmcmdFieldDescriptors(string pmcmdPathLabel, string domainsFileLabel) =>
    [
        new FieldDescriptor("PmcmdPath", Required: true, Flag: "--pmcmd-path <PMCMD_PATH>", PromptLabel: pmcmdPathLabel),
        new FieldDescriptor("User", Required: true, Flag: "--user <USER>", PromptLabel: "Informatica repository user"),
        new FieldDescriptor("Password", Required: true, Flag: "--password <PASSWORD>", Secret: true),
        new FieldDescriptor("Service", Required: true, Flag: "--service <SERVICE>", PromptLabel: "Integration Service name"),
        new FieldDescriptor("Domain", Required: true, Flag: "--domain <DOMAIN>", PromptLabel: "Informatica domain"),
        new FieldDescriptor("InfaDomainsFile", Required: false, Flag: "--infa-domains-file <INFA_DOMAINS_FILE>", PromptLabel: domainsFileLabel)
    ];

    /// <summary>
    /// Writes only the local pmcmd and pmrep keys. SSH settings are never copied here even when
    /// given, which WarnAboutSshFieldsWithoutSsh reports to the user.
    /// </summary>
    private static EtlPlatformCredentials ToCredentials(AddInformaticaPmcmdConnectionSettings s)
    {
        var fields = PmcmdFields(s, PmcmdAuthMethod);
        AddIfSet(fields, "infa_domains_file", s.InfaDomainsFile);
        AddIfSet(fields, "pmrep_path", s.PmrepPath);
        AddIfSet(fields, "repository", s.Repository);
        AddIfSet(fields, "security_domain", s.SecurityDomain);
        return Credentials(s, fields);
    }

    /// <summary>
    /// Writes the SSH keys but never the pmrep keys, matching the WarnAboutPmrepFieldsOverSsh
    /// message that they were not saved.
    /// </summary>
    private static EtlPlatformCredentials ToSshCredentials(AddInformaticaPmcmdConnectionSettings s)
    {
        var fields = PmcmdFields(s, PmcmdSshAuthMethod);
        AddIfSet(fields, "infa_domains_file", s.InfaDomainsFile);
        // SshHost and SshUser are Required descriptors, so null here means the settings were not
        // filled through them. An empty string still passes, because Setters keeps required values
        // as given.
        fields["ssh_host"] = s.SshHost ?? throw new ArgumentNullException(nameof(s.SshHost));
        if (!string.IsNullOrWhiteSpace(s.SshPort))
        {
            // A port that parses as a long is stored as a number, otherwise as the raw string. For
            // example, " 2222 " becomes 2222L, while "ssh" stays "ssh". This method does no range
            // check of its own.
            fields["ssh_port"] = long.TryParse(s.SshPort.Trim(), out var port) ? port : s.SshPort;
        }
        fields["ssh_user"] = s.SshUser ?? throw new ArgumentNullException(nameof(s.SshUser));
        AddIfSet(fields, "ssh_password", s.SshPassword);
        AddIfSet(fields, "ssh_key_path", s.SshKeyPath);
        AddIfSet(fields, "ssh_key_passphrase", s.SshKeyPassphrase);
        AddIfSet(fields, "ssh_known_hosts_file", s.SshKnownHostsFile);
        AddIfSet(fields, "ssh_env_file", s.SshEnvFile);
        return Credentials(s, fields);
    }

    /// <summary>
    /// The ordered dictionary fixes the saved key order: user, auth_method, pmcmd_path, password,
    /// service, domain, followed by any keys the callers append. Each required value throws
    /// ArgumentNullException when null.
    /// </summary>
    private static OrderedDictionary<string, object> PmcmdFields(AddInformaticaPmcmdConnectionSettings s, string authMethod)
        => new(StringComparer.Ordinal)
        {
            ["user"] = s.User ?? throw new ArgumentNullException(nameof(s.User)),
            ["auth_method"] = authMethod,
            ["pmcmd_path"] = s.PmcmdPath ?? throw new ArgumentNullException(nameof(s.PmcmdPath)),
            ["password"] = s.Password ?? throw new ArgumentNullException(nameof(s.Password)),
            ["service"] = s.Service ?? throw new ArgumentNullException(nameof(s.Service)),
            ["domain"] = s.Domain ?? throw new ArgumentNullException(nameof(s.Domain))
        };

    /// <summary>
    /// Id is taken from ConnectionName here, but PersistAsync overwrites it with toSave.Id before
    /// saving. Username repeats the "user" field.
    /// </summary>
    private static EtlPlatformCredentials Credentials(AddInformaticaPmcmdConnectionSettings s, OrderedDictionary<string, object> fields) => new()
    {
        Id = s.ConnectionName,
        Platform = Platform,
        Username = s.User,
        Fields = fields
    };

    /// <summary>
    /// Skips null, empty and whitespace-only values, so a value of "  " kept in settings is not
    /// written out.
    /// </summary>
    private static void AddIfSet(OrderedDictionary<string, object> fields, string key, string? value)
    {
        if (!string.IsNullOrWhiteSpace(value))
        {
            fields[key] = value;
        }
    }

    /// <summary>
    /// Called with descriptor names. An unknown name yields null rather than an error.
    /// </summary>
    protected override string? Get(AddInformaticaPmcmdConnectionSettings settings, string name)
        => Getters.TryGetValue(name, out var getter) ? getter(settings) : null;

    /// <summary>
    /// Unknown names are ignored silently, so a misspelled descriptor name would drop its value
    /// without notice.
    /// </summary>
    protected override void Set(AddInformaticaPmcmdConnectionSettings settings, string name, string? value)
    {
        if (Setters.TryGetValue(name, out var setter))
        {
            setter(settings, value);
        }
    }

    protected override string GetConnectionName(AddInformaticaPmcmdConnectionSettings settings)
        => settings.ConnectionName;

    protected override void SetConnectionName(AddInformaticaPmcmdConnectionSettings settings, string value)
        => settings.ConnectionName = value;

    protected override string GetAuthMethod(AddInformaticaPmcmdConnectionSettings settings)
        => settings.Auth;

    /// <summary>
    /// Only the SSH method has extra rules, so the local method always succeeds here.
    /// </summary>
    protected override Result ValidateFields(AuthDefinition<AddInformaticaPmcmdConnectionSettings> auth)
    {
        if (auth != Auths[PmcmdSshAuthMethod])
        {
            return Result.Success();
        }

        // SSH needs at least one way to authenticate: a password or a private key path. A key
        // passphrase alone does not satisfy this check.
        if (string.IsNullOrWhiteSpace(Settings.SshPassword) && string.IsNullOrWhiteSpace(Settings.SshKeyPath))
        {
            return Result.Failure("CNX0005",
                ("AuthMethod", auth.DisplayName),
                ("Required", $"{CommandOptionTemplate.FlagName("--ssh-password <SSH_PASSWORD>")} or {CommandOptionTemplate.FlagName("--ssh-key-path <SSH_KEY_PATH>")}"));
        }

        var port = Settings.SshPort?.Trim();
        // A blank port is allowed, because the SSH default applies. Otherwise the value must parse
        // as an int in the range 1–65535. For example, "0", "70000" and "22a" all fail with
        // CNX0029, while "2222" passes.
        if (!string.IsNullOrEmpty(port) && (!int.TryParse(port, out var portValue) || portValue is < 1 or > 65535))
        {
            return Result.Failure("CNX0029",
                ("Port", port));
        }

        return Result.Success();
    }

    /// <summary>
    /// Only prints warnings and never blocks the save. Each auth method warns about the flags that
    /// the other method uses.
    /// </summary>
    protected override void WarnAboutFields(AuthDefinition<AddInformaticaPmcmdConnectionSettings> auth)
    {
        if (auth == Auths[PmcmdSshAuthMethod])
        {
            WarnAboutPmrepFieldsOverSsh();
            return;
        }

        WarnAboutSshFieldsWithoutSsh();

        // PmrepPath and SecurityDomain only describe the repository connection
        // --deploy-units opens; without a repository they are saved but unused.
        if (!string.IsNullOrWhiteSpace(Settings.Repository))
        {
            return;
        }

        // Lists only the flags that carry a value. For example, with just PmrepPath set the array
        // has one entry, and the message uses "applies".
        var repoFields = SetFlagNames(
            ("--pmrep-path <PMREP_PATH>", Settings.PmrepPath),
            ("--security-domain <SECURITY_DOMAIN>", Settings.SecurityDomain));
        if (repoFields.Length > 0)
        {
            Console.Warning(
                $"{string.Join(" and ", repoFields)} only {(repoFields.Length == 1 ? "applies" : "apply")} with {CommandOptionTemplate.FlagName("--repository <REPOSITORY>")}: " +
                "without a repository they are saved but never used, and --deploy-units cannot deploy through this connection.");
        }
    }

    /// <summary>
    /// --ssh-* switches only apply with the pmcmd-ssh auth method; with the
    /// plain one they are not saved and pmcmd runs on this machine.
    /// </summary>
    private void WarnAboutSshFieldsWithoutSsh()
    {
        // These values are checked only on the local path, because ToCredentials ignores them.
        var sshFields = SetFlagNames(
            ("--ssh-host <SSH_HOST>", Settings.SshHost),
            ("--ssh-port <SSH_PORT>", Settings.SshPort),
            ("--ssh-user <SSH_USER>", Settings.SshUser),
            ("--ssh-password <SSH_PASSWORD>", Settings.SshPassword),
            ("--ssh-key-path <SSH_KEY_PATH>", Settings.SshKeyPath),
            ("--ssh-key-passphrase <SSH_KEY_PASSPHRASE>", Settings.SshKeyPassphrase),
            ("--ssh-known-hosts-file <SSH_KNOWN_HOSTS_FILE>", Settings.SshKnownHostsFile),
            ("--ssh-env-file <SSH_ENV_FILE>", Settings.SshEnvFile));
        if (sshFields.Length > 0)
        {
            Console.Warning(
                $"{string.Join(", ", sshFields)} only apply with --auth {PmcmdSshAuthMethod}: " +
                $"they were not saved, and pmcmd runs on this machine.");
        }
    }

    /// <summary>
    /// --deploy-units is not supported over SSH, so the pmrep fields are
    /// ignored with the pmcmd-ssh auth method.
    /// </summary>
    private void WarnAboutPmrepFieldsOverSsh()
    {
        // Repository counts here too, because ToSshCredentials saves none of the three pmrep
        // values.
        var pmrepFields = SetFlagNames(
            ("--pmrep-path <PMREP_PATH>", Settings.PmrepPath),
            ("--repository <REPOSITORY>", Settings.Repository),
            ("--security-domain <SECURITY_DOMAIN>", Settings.SecurityDomain));
        if (pmrepFields.Length > 0)
        {
            Console.Warning(
                $"{string.Join(" and ", pmrepFields)} {(pmrepFields.Length == 1 ? "is" : "are")} ignored with --auth {PmcmdSshAuthMethod}: " +
                "--deploy-units is not supported over SSH, so they were not saved.");
        }
    }

    /// <summary>
    /// Returns the formatted flag names whose values are not blank, in argument order. An empty
    /// array tells the callers to skip their warning.
    /// </summary>
    private static string[] SetFlagNames(params (string FlagName, string? Value)[] flags)
        => flags
            .Where(f => !string.IsNullOrWhiteSpace(f.Value))
            .Select(f => CommandOptionTemplate.FlagName(f.FlagName))
            .ToArray();

    /// <summary>
    /// A connection exists when the store's Get for this platform succeeds. The reason for any
    /// failure is not inspected.
    /// </summary>
    protected override Task<bool> ConnectionExistsAsync(string connectionName)
        => Task.FromResult(connectionStore.Get(Platform, connectionName).Ok);

    /// <summary>
    /// Always returns null, so no earlier credentials are loaded to prefill or merge.
    /// </summary>
    protected override Task<DbCredentials?> LoadExistingAsync(string connectionName)
        => Task.FromResult<DbCredentials?>(null);

    protected override Task<MaybeError<string>> PersistAsync(DbCredentialsToSave toSave)
    {
        // The cast relies on the credentials coming from ToCredentials or ToSshCredentials. Any
        // other credentials type throws InvalidCastException. Id is then set from toSave.Id, which
        // replaces the ConnectionName value set by Credentials.
        var creds = (EtlPlatformCredentials)toSave.Credentials;
        creds.Id = toSave.Id;
        var result = connectionStore.Save(creds);
        // Converts the store's result into the base class's error type, keeping only the error
        // message.
        return Task.FromResult(result.Ok
            ? MaybeError<string>.NoError()
            : MaybeError<string>.Failure(result.Error.Message));
    }

    /// <summary>
    /// The path depends only on the platform, so every Informatica connection reports the same
    /// file.
    /// </summary>
    protected override string GetSavedPath(DbCredentialsToSave toSave) => connectionStore.GetFilePath(Platform);
}
