/*
 * Describes how a SQL Server connection is added from the command line, using Windows, SQL Server
 * login, or service principal authentication. A table of auth definitions gives each method's
 * fields and a factory that builds the matching credential object from the settings, with Get and
 * Set moving values between prompts and settings by field name. When an existing Windows
 * credential is replaced, KeepFieldsWithoutFlags carries over its Kerberos principal if the
 * replacement does not set one.
 */
using System;
using System.Collections.Generic;
using Spectre.Console;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

/// <summary>
/// Credentials handler for SQL Server connections.
/// </summary>
public class SqlServerCredentialsHandler : CliCredentialsHandlerBase<AddSqlServerConnectionSettings>
{
    /// <summary>
    /// The "windows" method lists no User, Port or Password field, so its factory uses whatever
    /// Port and User are already on the settings and falls back to Environment.UserName for the
    /// user. The "service-principal" method reuses the User and Password fields, labelled "Client
    /// ID" and "Client Secret", and copies them into ClientId and ClientSecret. It is the only
    /// method whose Encrypt default is "true", both in the descriptor and in `s.Encrypt ?? true`.
    /// </summary>
    protected override IReadOnlyDictionary<string, AuthDefinition<AddSqlServerConnectionSettings>> Auths { get; } =
        new Dictionary<string, AuthDefinition<AddSqlServerConnectionSettings>>
        {
            ["windows"] = new AuthDefinition<AddSqlServerConnectionSettings>(
                "Windows Authentication",
                new[]
                {
                    new FieldDescriptor("ServerUrl", Required: true, "--server-url <SERVER_URL>"),
                    new FieldDescriptor("Database", Required: true, "--database <DATABASE>"),
                    new FieldDescriptor("TrustServerCertificate", Required: false, "--trust-server-certificate <TRUST_SERVER_CERTIFICATE>", DefaultValue: "false"),
                    new FieldDescriptor("Encrypt", Required: false, "--encrypt <ENCRYPT>", DefaultValue: "false"),
                    new FieldDescriptor("ConnectionTimeout", Required: false, "--connection-timeout <CONNECTION_TIMEOUT>", DefaultValue: "30"),
                },
                s => new WindowsSqlServerCredentials
                {
                    ServerUrl = s.ServerUrl,
                    Port = string.IsNullOrEmpty(s.Port) ? null : s.Port,
                    Database = s.Database,
                    Username = s.User ?? Environment.UserName,
                    TrustServerCertificate = s.TrustServerCertificate ?? false,
                    Encrypt = s.Encrypt ?? false,
                    ConnectionTimeout = ParseIntOrDefault(s.ConnectionTimeout, 30),
                }),

            ["standard"] = new AuthDefinition<AddSqlServerConnectionSettings>(
                "SQL Server Authentication",
                new[]
                {
                    new FieldDescriptor("ServerUrl", Required: true, "--server-url <SERVER_URL>"),
                    new FieldDescriptor("Port", Required: false, "--port <PORT>", DefaultValue: "1433"),
                    new FieldDescriptor("Database", Required: true, "--database <DATABASE>"),
                    new FieldDescriptor("User", Required: true, "--user <USER>"),
                    new FieldDescriptor("Password", Required: true, "--password <PASSWORD>", Secret: true),
                    new FieldDescriptor("TrustServerCertificate", Required: false, "--trust-server-certificate <TRUST_SERVER_CERTIFICATE>", DefaultValue: "false"),
                    new FieldDescriptor("Encrypt", Required: false, "--encrypt <ENCRYPT>", DefaultValue: "false"),
                    new FieldDescriptor("ConnectionTimeout", Required: false, "--connection-timeout <CONNECTION_TIMEOUT>", DefaultValue: "30"),
                },
                s => new StandardSqlServerCredentials
                {
                    ServerUrl = s.ServerUrl,
                    Port = string.IsNullOrEmpty(s.Port) ? null : s.Port,
                    Database = s.Database,
                    Username = s.User!,
                    Password = s.Password!,
                    TrustServerCertificate = s.TrustServerCertificate ?? false,
                    Encrypt = s.Encrypt ?? false,
                    ConnectionTimeout = ParseIntOrDefault(s.ConnectionTimeout, 30),
                }),

            ["service-principal"] = new AuthDefinition<AddSqlServerConnectionSettings>(
                "Service Principal Authentication",
                new[]
                {
                    new FieldDescriptor("ServerUrl", Required: true, "--server-url <SERVER_URL>"),
                    new FieldDescriptor("Port", Required: false, "--port <PORT>", DefaultValue: "1433"),
                    new FieldDescriptor("Database", Required: true, "--database <DATABASE>"),
                    new FieldDescriptor("User", Required: true, "--user <USER>", PromptLabel: "Client ID"),
                    new FieldDescriptor("Password", Required: true, "--password <PASSWORD>", Secret: true, PromptLabel: "Client Secret"),
                    new FieldDescriptor("TrustServerCertificate", Required: false, "--trust-server-certificate <TRUST_SERVER_CERTIFICATE>", DefaultValue: "false"),
                    new FieldDescriptor("Encrypt", Required: false, "--encrypt <ENCRYPT>", DefaultValue: "true"),
                    new FieldDescriptor("ConnectionTimeout", Required: false, "--connection-timeout <CONNECTION_TIMEOUT>", DefaultValue: "30"),
                },
                s => new ServicePrincipalSqlServerCredentials
                {
                    ServerUrl = s.ServerUrl,
                    Port = string.IsNullOrEmpty(s.Port) ? null : s.Port,
                    Database = s.Database,
                    Username = s.User ?? string.Empty,
                    ClientId = s.User,
                    ClientSecret = s.Password,
                    TrustServerCertificate = s.TrustServerCertificate ?? false,
                    Encrypt = s.Encrypt ?? true,
                    ConnectionTimeout = ParseIntOrDefault(s.ConnectionTimeout, 30),
                }),
        };

    /// <summary>
    /// Passing DbType.SqlServer ties this handler to SQL Server in the base class.
    /// </summary>
    public SqlServerCredentialsHandler(IAnsiConsole console, ITomlCredentialsManager credentialsManager)
        : base(console, credentialsManager, DbType.SqlServer)
    {
    }

    protected override string HeaderTitle => "Add SQL Server Connection";

    /// <summary>
    /// Booleans are rendered with ?.ToString(), giving "True" or "False", or null when unset.
    /// Unknown names give null.
    /// </summary>
    protected override string? Get(AddSqlServerConnectionSettings s, string name)
        => name switch
        {
            "User" => s.User,
            "ServerUrl" => s.ServerUrl,
            "Port" => s.Port,
            "Database" => s.Database,
            "Password" => s.Password,
            "TrustServerCertificate" => s.TrustServerCertificate?.ToString(),
            "Encrypt" => s.Encrypt?.ToString(),
            "ConnectionTimeout" => s.ConnectionTimeout.ToString(),
            _ => null,
        };

    /// <summary>
    /// Stores a prompt or option value into the named field; names without a case, including ones
    /// used only by other handlers, are ignored.
    /// </summary>
    protected override void Set(AddSqlServerConnectionSettings s, string name, string value)
    {
        switch (name)
        {
            case "User": s.User = value; break;
            case "ServerUrl": s.ServerUrl = value; break;
            // A blank port is stored as null. Unlike the Redshift handler, the factories here do
            // not substitute the descriptor default of "1433"; they pass null to the credential.
            case "Port": s.Port = string.IsNullOrEmpty(value) ? null : value; break;
            case "Database": s.Database = value; break;
            case "Password": s.Password = value; break;
            // The text goes through ParseBool so the field holds a boolean, which the factory
            // later defaults with `?? false`.
            case "TrustServerCertificate": s.TrustServerCertificate = ParseBool(value); break;
            case "Encrypt": s.Encrypt = ParseBool(value); break;
            // Parsed with 30 as the fallback, matching the descriptor default.
            case "ConnectionTimeout": s.ConnectionTimeout = ParseIntOrDefault(value, 30); break;
        }
    }

    protected override string GetConnectionName(AddSqlServerConnectionSettings settings) =>
        settings.ConnectionName;

    protected override void SetConnectionName(AddSqlServerConnectionSettings settings, string? value) =>
        settings.ConnectionName = value!;

    protected override string? GetAuthMethod(AddSqlServerConnectionSettings settings) =>
        settings.Auth;

    /// <summary>
    /// SqlServer-specific preservation: when the replacement is a Windows-based credential that
    /// doesn't set Kerberos, keep the prior Kerberos principal.
    /// </summary>
    protected override void KeepFieldsWithoutFlags(DbCredentials existing, DbCredentials replacement)
    {
        // Only applies when the stored credential is Windows-based and has a non-null Kerberos
        // principal. For example, if the existing principal is "svc@REALM" and the new Windows
        // credential has a blank principal, the new one receives "svc@REALM".
        if (existing is WindowsSqlServerCredentials existingWindows &&
            existingWindows.KerberosPrincipal is { } kerberos)
        {
            if (replacement is WindowsSqlServerCredentials w &&
                string.IsNullOrWhiteSpace(w.KerberosPrincipal))
            {
                // A principal that the replacement sets explicitly is kept, and a non-Windows
                // replacement is left unchanged.
                w.KerberosPrincipal = kerberos;
            }
        }
    }
}
