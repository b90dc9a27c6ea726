/*
 * Supplies the DB2 pieces that the shared credentials handler base needs. It defines one
 * "standard" auth method, reads and writes its fields on the settings by name through two lookup
 * tables, and provides a factory that turns the filled settings into DB2 username/password
 * credentials. The base prompts for or checks each field by name through Get and Set, then calls
 * CreateModel when saving.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Connection
{
    /// <summary>
    /// DB2-specific CLI credentials handler. DB2 has a single auth method (username
    /// and password).
    /// </summary>
    public class Db2CredentialsHandler : CliCredentialsHandlerBase<AddDb2ConnectionSettings>
    {
        /// <summary>
        /// Keys must match the field names declared in Auths. A name missing here reads as null, so
        /// the base treats that field as not given.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, Func<AddDb2ConnectionSettings, string?>>
            Getters = new Dictionary<string, Func<AddDb2ConnectionSettings, string?>>
            {
                ["User"] = s => s.User,
                ["Host"] = s => s.Host,
                ["Database"] = s => s.Database,
                ["Port"] = s => s.Port,
                ["Password"] = s => s.Password
            };

        /// <summary>
        /// The Port setter stores null for an empty answer, so skipping the optional port prompt
        /// leaves Port unset and CreateModel falls back to DefaultPort.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, Action<AddDb2ConnectionSettings, string?>>
            Setters = new Dictionary<string, Action<AddDb2ConnectionSettings, string?>>
            {
                ["User"] = (s, v) => s.User = v,
                ["Host"] = (s, v) => s.Host = v,
                ["Database"] = (s, v) => s.Database = v,
                ["Port"] = (s, v) => s.Port = string.IsNullOrEmpty(v) ? null : v,
                ["Password"] = (s, v) => s.Password = v
            };

        /// <summary>
        /// Serves both as the default shown at the port prompt and as the fallback in CreateModel
        /// when Port is blank or whitespace.
        /// </summary>
        private const string DefaultPort = "50000";

        /// <summary>
        /// The key is lowercase because the base lowercases the auth flag before looking it up, so
        /// "Standard" finds this entry. CreateModel throws ArgumentNullException for a null host,
        /// user, database or password.
        /// </summary>
        protected override IReadOnlyDictionary<string, AuthDefinition<AddDb2ConnectionSettings>> Auths { get; } =
            new Dictionary<string, AuthDefinition<AddDb2ConnectionSettings>>
            {
                ["standard"] = new(
                    DisplayName: "Standard (Username/Password)",
                    Fields:
                    [
                        new FieldDescriptor("Host", true, "--host <HOST>"),
                        new FieldDescriptor("User", true, "--user <USER>"),
                        new FieldDescriptor("Database", true, "--database <DATABASE>"),
                        new FieldDescriptor("Port", false, "--port <PORT>", DefaultValue: DefaultPort),
                        new FieldDescriptor("Password", true, "--password <PASSWORD>", Secret: true)
                    ],
                    CreateModel: s => new Db2StandardCredentials
                        {
                            Host = s.Host
                                ?? throw new ArgumentNullException(nameof(s.Host)),
                            Username = s.User
                                ?? throw new ArgumentNullException(nameof(s.User)),
                            Database = s.Database
                                ?? throw new ArgumentNullException(nameof(s.Database)),
                            Port = string.IsNullOrWhiteSpace(s.Port) ? DefaultPort : s.Port,
                            Password = s.Password
                                ?? throw new ArgumentNullException(nameof(s.Password))
                        })
            };

        public Db2CredentialsHandler(IAnsiConsole console, ITomlCredentialsManager credentialsManager)
            : base(console, credentialsManager, DbType.Db2)
        {
        }

        protected override string HeaderTitle => "Add DB2 Connection";

        /// <summary>
        /// Returns null for an unknown name, the same as an empty field.
        /// </summary>
        protected override string? Get(AddDb2ConnectionSettings settings, string name) =>
            Getters.TryGetValue(name, out var getter) ? getter(settings) : null;

        protected override void Set(AddDb2ConnectionSettings settings, string name, string? value)
        {
            // A name with no setter is ignored, leaving the settings unchanged.
            if (Setters.TryGetValue(name, out var setter))
            {
                setter(settings, value);
            }
        }

        protected override string? GetConnectionName(AddDb2ConnectionSettings settings) =>
            settings.ConnectionName;

        protected override void SetConnectionName(AddDb2ConnectionSettings settings, string value) =>
            settings.ConnectionName = value;

        /// <summary>
        /// Returned as given; the base handles the lowercasing.
        /// </summary>
        protected override string? GetAuthMethod(AddDb2ConnectionSettings settings) => settings.Auth;
    }
}
