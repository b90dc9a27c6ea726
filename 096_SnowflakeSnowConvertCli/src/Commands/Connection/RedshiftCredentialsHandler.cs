/*
 * Describes how a Redshift connection is added from the command line, for three authentication
 * methods: IAM serverless, IAM provisioned cluster, and standard username/password. Each method is
 * described by a table entry that lists its fields and holds a factory that turns the filled
 * settings into the matching Redshift credential object. Get and Set read and write those fields
 * by name on the settings. ValidateFields rejects an SSL mode that the resolver cannot parse
 * before any credentials are built. The Redshift database type is passed to the base class.
 */
using System.Collections.Generic;
using Spectre.Console;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

/// <summary>
/// Credentials handler for Redshift connections.
/// </summary>
public class RedshiftCredentialsHandler : CliCredentialsHandlerBase<AddRedshiftConnectionSettings>
{
    /// <summary>
    /// Each entry pairs a display label with its field list and a factory that builds the
    /// credential from the filled settings. The first argument of every FieldDescriptor is the name
    /// that Get and Set switch on, so a new field needs a matching case in both, or it will read as
    /// null and its writes will be dropped. Every factory passes ConnectionTimeout through
    /// ParseIntOrDefault with 30 as the fallback, matching the descriptor default.
    /// </summary>
    protected override IReadOnlyDictionary<string, AuthDefinition<AddRedshiftConnectionSettings>> Auths { get; } =
        new Dictionary<string, AuthDefinition<AddRedshiftConnectionSettings>>
        {
            ["iam-serverless"] = new AuthDefinition<AddRedshiftConnectionSettings>(
                "IAM Serverless",
                new[]
                {
                    new FieldDescriptor("User", Required: true, "--user <USER>"),
                    new FieldDescriptor("Workgroup", Required: true, "--workgroup <WORKGROUP>"),
                    new FieldDescriptor("Database", Required: true, "--database <DATABASE>"),
                    new FieldDescriptor("Region", Required: true, "--region <REGION>"),
                    new FieldDescriptor("AccessKeyId", Required: true, "--access-key-id <ACCESS_KEY_ID>", Secret: true),
                    new FieldDescriptor("SecretAccessKey", Required: true, "--secret-access-key <SECRET_ACCESS_KEY>", Secret: true),
                    new FieldDescriptor("ConnectionTimeout", Required: false, "--connection-timeout <CONNECTION_TIMEOUT>", DefaultValue: "30"),
                },
                s => new RedshiftIamServerlessCredentials
                {
                    Username = s.User,
                    Workgroup = s.Workgroup,
                    Database = s.Database,
                    Region = s.Region,
                    AccessKeyId = s.AccessKeyId,
                    SecretAccessKey = s.SecretAccessKey,
                    ConnectionTimeout = ParseIntOrDefault(s.ConnectionTimeout, 30),
                }),

            ["iam-provisioned-cluster"] = new AuthDefinition<AddRedshiftConnectionSettings>(
                "IAM Provisioned Cluster",
                new[]
                {
                    new FieldDescriptor("User", Required: true, "--user <USER>"),
                    new FieldDescriptor("ClusterId", Required: true, "--cluster-id <CLUSTER_ID>"),
                    new FieldDescriptor("Database", Required: true, "--database <DATABASE>"),
                    new FieldDescriptor("Region", Required: true, "--region"),
                    new FieldDescriptor("AccessKeyId", Required: true, "--access-key-id <ACCESS_KEY_ID>", Secret: true),
                    new FieldDescriptor("SecretAccessKey", Required: true, "--secret-access-key <SECRET_ACCESS_KEY>", Secret: true),
                    new FieldDescriptor("ConnectionTimeout", Required: false, "--connection-timeout <CONNECTION_TIMEOUT>", DefaultValue: "30"),
                },
                s => new RedshiftIamProvisionedClusterCredentials
                {
                    Username = s.User,
                    ClusterId = s.ClusterId,
                    Database = s.Database,
                    Region = s.Region,
                    AccessKeyId = s.AccessKeyId,
                    SecretAccessKey = s.SecretAccessKey,
                    ConnectionTimeout = ParseIntOrDefault(s.ConnectionTimeout, 30),
                }),

            ["standard"] = new AuthDefinition<AddRedshiftConnectionSettings>(
                "Standard (Username/Password)",
                new[]
                {
                    new FieldDescriptor("User", Required: true, "--user <USER>"),
                    new FieldDescriptor("Host", Required: true, "--host <HOST>"),
                    new FieldDescriptor("Port", Required: false, "--port <PORT>", DefaultValue: "5439"),
                    new FieldDescriptor("Database", Required: true, "--database <DATABASE>"),
                    new FieldDescriptor("Password", Required: true, "--password <PASSWORD>", Secret: true),
                    new FieldDescriptor("SslMode", Required: false, "--ssl-mode <SSL_MODE>", DefaultValue: "Require"),
                    new FieldDescriptor("ConnectionTimeout", Required: false, "--connection-timeout <CONNECTION_TIMEOUT>", DefaultValue: "30"),
                },
                s => new RedshiftStandardCredentials
                {
                    Username = s.User,
                    Host = s.Host,
                    Port = s.Port ?? "5439",
                    Database = s.Database,
                    Password = s.Password,
                    SslMode = string.IsNullOrWhiteSpace(s.SslMode) ? "Require" : s.SslMode,
                    ConnectionTimeout = ParseIntOrDefault(s.ConnectionTimeout, 30),
                }),
        };

    /// <summary>
    /// Passing DbType.Redshift ties this handler to Redshift in the base class; the console and
    /// credentials manager are handed straight through.
    /// </summary>
    public RedshiftCredentialsHandler(IAnsiConsole console, ITomlCredentialsManager credentialsManager)
        : base(console, credentialsManager, DbType.Redshift)
    {
    }

    protected override string HeaderTitle => "Add Redshift Connection";

    /// <summary>
    /// Maps a field name to its current value as a string. An unknown name and an unset field both
    /// give null. ConnectionTimeout is turned into text with ToString, so the caller always sees a
    /// string.
    /// </summary>
    protected override string? Get(AddRedshiftConnectionSettings s, string name)
        => name switch
        {
            "User" => s.User,
            "Workgroup" => s.Workgroup,
            "Database" => s.Database,
            "Region" => s.Region,
            "AccessKeyId" => s.AccessKeyId,
            "SecretAccessKey" => s.SecretAccessKey,
            "ConnectionTimeout" => s.ConnectionTimeout.ToString(),
            "ClusterId" => s.ClusterId,
            "Host" => s.Host,
            "Port" => s.Port,
            "Password" => s.Password,
            "SslMode" => s.SslMode,
            _ => null,
        };

    /// <summary>
    /// Writes a string value into the field it names; a name with no case is ignored without error.
    /// </summary>
    protected override void Set(AddRedshiftConnectionSettings s, string name, string value)
    {
        switch (name)
        {
            case "User": s.User = value; break;
            case "Workgroup": s.Workgroup = value; break;
            case "Database": s.Database = value; break;
            case "Region": s.Region = value; break;
            case "AccessKeyId": s.AccessKeyId = value; break;
            case "SecretAccessKey": s.SecretAccessKey = value; break;
            // The text is parsed back to a number here, with 30 as the fallback, so a value that
            // fails to parse does not reach the settings as raw text.
            case "ConnectionTimeout": s.ConnectionTimeout = ParseIntOrDefault(value, 30); break;
            case "ClusterId": s.ClusterId = value; break;
            case "Host": s.Host = value; break;
            // A blank port becomes null so that the standard factory's `s.Port ?? "5439"` applies;
            // for example, an empty prompt answer "" is stored as null and ends up as port "5439".
            case "Port": s.Port = string.IsNullOrEmpty(value) ? null : value; break;
            case "Password": s.Password = value; break;
            // Blank becomes null, and the standard factory then substitutes "Require" for any null
            // or whitespace SSL mode.
            case "SslMode": s.SslMode = string.IsNullOrEmpty(value) ? null : value; break;
        }
    }

    protected override string GetConnectionName(AddRedshiftConnectionSettings settings) =>
        settings.ConnectionName;

    /// <summary>
    /// The value is stored with the null-forgiving operator, so a null argument is assigned as is.
    /// </summary>
    protected override void SetConnectionName(AddRedshiftConnectionSettings settings, string? value) =>
        settings.ConnectionName = value!;

    protected override string? GetAuthMethod(AddRedshiftConnectionSettings settings) =>
        settings.Auth;

    /// <summary>
    /// Only the SSL mode is checked, and it is read from the handler's Settings rather than from
    /// the auth definition passed in.
    /// </summary>
    protected override Result ValidateFields(AuthDefinition<AddRedshiftConnectionSettings> auth)
    {
        var sslModeRaw = Settings.SslMode;
        // A blank SSL mode passes, because the factory replaces it with "Require"; any other text
        // must be a mode name that NpgsqlSslModeResolver.TryParseNamed accepts.
        if (!string.IsNullOrWhiteSpace(sslModeRaw) &&
            !NpgsqlSslModeResolver.TryParseNamed(sslModeRaw, out _))
        {
            // Fails with code CNX0039 and carries the rejected text under the key "SslMode" for
            // the message.
            return Result.Failure("CNX0039", ("SslMode", sslModeRaw));
        }
        return Result.Success();
    }
}
