/*
 * Holds the options for adding an Informatica pmcmd connection, bound by Spectre.Console.Cli from
 * the attributes. There are three groups: the pmcmd call itself (executable path, repository user,
 * service, domain), optional pmrep settings, and an SSH group used only when --auth is pmcmd-ssh.
 * All values are nullable strings with no initializers, so every omitted option is null. Deciding
 * which options the chosen auth method requires is left to the handler. The command reads only
 * Auth.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

[ExcludeFromCodeCoverage(Justification = "Settings classes contain only property definitions with no logic to test")]
public class AddInformaticaPmcmdConnectionSettings : SnowflakeConnectionSettings, IReplaceableConnectionSettings
{
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name for this source connection profile")]
    public string? ConnectionName { get; set; }

    /// <summary>
    /// A missing or empty value makes the command take the interactive flow; any other value goes
    /// inline to the handler.
    /// </summary>
    [CommandOption("--auth <AUTH>")]
    [Description("Authentication method (pmcmd or pmcmd-ssh)")]
    public string? Auth { get; set; }

    /// <summary>
    /// Under pmcmd-ssh, this path is resolved on the remote host, not on this machine.
    /// </summary>
    [CommandOption("--pmcmd-path <PMCMD_PATH>")]
    [Description("Full path to the pmcmd executable (PowerCenter server bin directory). With --auth pmcmd-ssh, the path on the SSH host.")]
    public string? PmcmdPath { get; set; }

    /// <summary>
    /// This is the repository login for pmcmd; it is separate from the SSH account given by
    /// --ssh-user.
    /// </summary>
    [CommandOption("--user <USER>")]
    [Description("Informatica repository user name used by pmcmd.")]
    public string? User { get; set; }

    /// <summary>
    /// This is kept as given, with no masking or encoding in this class.
    /// </summary>
    [CommandOption("--password <PASSWORD>")]
    [Description("Password for the Informatica repository user. Stored in plain text in informatica.toml, like every other scai connection.")]
    public string? Password { get; set; }

    [CommandOption("--service <SERVICE>")]
    [Description("Integration Service name passed to pmcmd as -sv.")]
    public string? Service { get; set; }

    [CommandOption("--domain <DOMAIN>")]
    [Description("Informatica domain name passed to pmcmd as -d.")]
    public string? Domain { get; set; }

    /// <summary>
    /// This is optional; when left null, no INFA_DOMAINS_FILE value is set from this option.
    /// </summary>
    [CommandOption("--infa-domains-file <INFA_DOMAINS_FILE>")]
    [Description("Optional path to domains.infa. Exported to pmcmd as the INFA_DOMAINS_FILE environment variable when set. With --auth pmcmd-ssh, the path on the SSH host.")]
    public string? InfaDomainsFile { get; set; }

    /// <summary>
    /// When this is null, the help text says pmrep is found next to --pmcmd-path first and then on
    /// PATH.
    /// </summary>
    [CommandOption("--pmrep-path <PMREP_PATH>")]
    [Description("Optional path to the pmrep executable, used by 'scai test etl-validate --deploy-units' to import workflow exports. When omitted, pmrep is looked up next to --pmcmd-path, then on PATH.")]
    public string? PmrepPath { get; set; }

    /// <summary>
    /// This matters only to the pmrep-based features; pmcmd use itself does not need it.
    /// </summary>
    [CommandOption("--repository <REPOSITORY>")]
    [Description("Optional PowerCenter repository name passed to pmrep connect as -r. Required only for 'scai test etl-validate --deploy-units'; when set, 'scai connection test' also checks pmrep can connect to it.")]
    public string? Repository { get; set; }

    /// <summary>
    /// The Native default in the help text is not set on this property, so an omitted value stays
    /// null and the default is applied elsewhere.
    /// </summary>
    [CommandOption("--security-domain <SECURITY_DOMAIN>")]
    [Description("Optional security domain of the repository user, passed to pmrep connect as -s. Defaults to Native when omitted.")]
    public string? SecurityDomain { get; set; }

    // Connecting to the pmcmd server over SSH instead of running pmcmd locally.

    [CommandOption("--ssh-host <SSH_HOST>")]
    [Description("pmcmd-ssh only: the host pmcmd runs on, reached over SSH. Its host key must already be in known_hosts (the system file or --ssh-known-hosts-file).")]
    public string? SshHost { get; set; }

    /// <summary>
    /// The port is text, not a number, and has no initializer: an omitted --ssh-port is null, not
    /// 22.
    /// </summary>
    [CommandOption("--ssh-port <SSH_PORT>")]
    [Description("pmcmd-ssh only: the SSH port. Defaults to 22.")]
    public string? SshPort { get; set; }

    /// <summary>
    /// This has an effect only under pmcmd-ssh; for local pmcmd it is bound but ignored by the help
    /// text's terms.
    /// </summary>
    [CommandOption("--ssh-user <SSH_USER>")]
    [Description("pmcmd-ssh only: the account to log in to the SSH host as.")]
    public string? SshUser { get; set; }

    /// <summary>
    /// This is one of two ways to log in over SSH; the other is --ssh-key-path.
    /// </summary>
    [CommandOption("--ssh-password <SSH_PASSWORD>")]
    [Description("pmcmd-ssh only: the SSH account's password; give it or --ssh-key-path. Stored in plain text in informatica.toml, like --password.")]
    public string? SshPassword { get; set; }

    /// <summary>
    /// Unlike the pmcmd and pmrep paths, this path points to a file on the local machine.
    /// </summary>
    [CommandOption("--ssh-key-path <SSH_KEY_PATH>")]
    [Description("pmcmd-ssh only: path on this machine to the SSH private key; give it or --ssh-password.")]
    public string? SshKeyPath { get; set; }

    /// <summary>
    /// This is needed only when the key at --ssh-key-path is encrypted.
    /// </summary>
    [CommandOption("--ssh-key-passphrase <SSH_KEY_PASSPHRASE>")]
    [Description("pmcmd-ssh only: passphrase of an encrypted private key. Stored in plain text in informatica.toml, like --password.")]
    public string? SshKeyPassphrase { get; set; }

    /// <summary>
    /// This file is trusted in addition to the system known_hosts; a host found in neither file is
    /// refused.
    /// </summary>
    [CommandOption("--ssh-known-hosts-file <SSH_KNOWN_HOSTS_FILE>")]
    [Description("pmcmd-ssh only: a known_hosts file to trust besides the system one. An SSH host in neither is refused.")]
    public string? SshKnownHostsFile { get; set; }

    /// <summary>
    /// The script runs on the remote host before pmcmd, to supply environment that a
    /// non-interactive SSH session lacks.
    /// </summary>
    [CommandOption("--ssh-env-file <SSH_ENV_FILE>")]
    [Description("pmcmd-ssh only: a script on the SSH host sourced before pmcmd runs (for INFA_HOME, PATH or library paths a non-interactive SSH session does not load).")]
    public string? SshEnvFile { get; set; }

    /// <summary>
    /// This selects the Snowflake connection, not the Informatica one named by -s.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>
    /// This is false by default, so adding a profile whose name already exists is not an in-place
    /// update unless --replace is given.
    /// </summary>
    [CommandOption("--replace")]
    [Description("Update the connection profile in place when one with this name already exists")]
    public bool Replace { get; set; }
}
