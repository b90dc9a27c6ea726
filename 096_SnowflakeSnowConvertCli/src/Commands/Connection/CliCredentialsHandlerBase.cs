using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Spectre.Console;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Spectre.Console.Cli;
using static Snowflake.SnowConvert.Results.Result;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Cli.Commands.Connection
{
    /// <summary>
    /// CLI-specific credentials handler base class.
    /// </summary>
    public abstract class CliCredentialsHandlerBase<TSettings> : ICliCredentialsHandler<TSettings>
        where TSettings : CommandSettings
    {
        protected readonly IAnsiConsole Console;

        protected readonly ITomlCredentialsManager CredentialsManager;

        protected readonly DbType DbType;

        /// <summary>
        /// The settings instance the active invocation works on. Set at the beginning of
        /// <see cref="ExecuteInteractiveAsync"/> / <see cref="ExecuteInlineAsync"/>, so
        /// <see cref="CreateCredentials"/> can build the model without being handed it.
        /// </summary>
        protected TSettings Settings = null!;

        /// <summary>
        /// The auth methods supported by this db, keyed by the lowercase flag value.
        /// </summary>
        protected abstract IReadOnlyDictionary<string, AuthDefinition<TSettings>> Auths { get; }

        /// <summary>
        /// Banner title shown before the interactive prompt.
        /// </summary>
        protected abstract string HeaderTitle { get; }

        protected abstract string? Get(TSettings settings, string name);

        protected abstract void Set(TSettings settings, string name, string? value);

        protected abstract string? GetConnectionName(TSettings settings);

        protected abstract void SetConnectionName(TSettings settings, string value);

        protected abstract string? GetAuthMethod(TSettings settings);

        protected CliCredentialsHandlerBase(IAnsiConsole console, ITomlCredentialsManager credentialsManager, DbType dbType)
        {
            Console = console;
            CredentialsManager = credentialsManager;
            DbType = dbType;
        }

        /// <summary>
        /// Non-numeric, zero and negative values all fall back, so "0" or "-5" yields the fallback
        /// rather than the parsed number.
        /// </summary>
        protected static int ParseIntOrDefault(string? value, int fallback) =>
            int.TryParse(value, out var parsed) && parsed > 0 ? parsed : fallback;

        protected static int ParseIntOrDefault(int value, int fallback) =>
            value > 0 ? value : fallback;

        /// <summary>
        /// Returns null rather than false for unparsable text, so callers can tell "not given" from
        /// an explicit false.
        /// </summary>
        protected static bool? ParseBool(string? value) =>
            bool.TryParse(value, out var parsed) ? parsed : null;

        /// <summary>
        /// Interactive prompt method for CLI commands.
        /// Fills the empty fields interactively; fields already provided keep their value.
        /// </summary>
        public async Task<Result> ExecuteInteractiveAsync(TSettings settings)
        {
            // Must be set before anything else: CreateCredentials, SaveAsync and the validation
            // hooks read Settings instead of taking the instance as a parameter.
            Settings = settings;
            Console.Header(HeaderTitle);

            var choice = Console.Prompt(new SelectionPrompt<string>()
                .Title("Select authentication method:")
                .PageSize(10)
                .AddChoices(Auths.Keys)
                .UseConverter(key => Auths[key].DisplayName));
            Console.Spacing(1);

            // Choices come from Auths.Keys, so this lookup cannot miss.
            var auth = Auths[choice];

            // Fields given on the command line are not asked again; an int option left out (the
            // connection timeout) reads as "0", which means not given.
            foreach (var field in auth.Fields.Where(f => ShouldPrompt(f) && Get(settings, f.Name) is null or "" or "0"))
            {
                var label = GetPromptLabel(field);
                var prompt = new TextPrompt<string>($"{label}:");
                if (!field.Required)
                {
                    prompt.AllowEmpty();
                }
                // A field with a default shows it on the same prompt, keeping the label and the
                // AllowEmpty set above.
                if (!string.IsNullOrEmpty(field.DefaultValue))
                {
                    prompt.DefaultValue(field.DefaultValue);
                    prompt.ShowDefaultValue();
                }
                // Required prompts never allow empty input, so this message appears when the user
                // submits nothing.
                if (field.Required)
                {
                    prompt.ValidationErrorMessage($"{label} is required");
                }
                if (field.Secret)
                {
                    prompt.Secret();
                }

                var value = Console.Prompt(prompt);
                // Every prompted field is written back into the settings; fields passed on the
                // command line are not prompted.
                Set(settings, field.Name, value);
            }

            // Validation runs on the settings after prompting; a failure returns before anything
            // is saved or any existing connection is checked.
            var validationResult = ValidateFields(auth);
            if (!validationResult.Ok)
            {
                return validationResult;
            }

            return await SaveThenWarnAsync(auth);
        }

        /// <summary>
        /// Inline execution for automation and CI scenarios.
        /// </summary>
        public async Task<Result> ExecuteInlineAsync(TSettings settings)
        {
            Settings = settings;
            // Inline runs need the connection name up front; SaveAsync would otherwise prompt for
            // it, which automation cannot answer.
            if (string.IsNullOrEmpty(GetConnectionName(settings)))
            {
                return Failure("CNX0001");
            }

            var method = GetAuthMethod(settings);
            if (string.IsNullOrEmpty(method))
            {
                return Failure("CNX0003");
            }

            // Auths is keyed by lowercase values, so the flag is matched case-insensitively; the
            // failure still reports the method as typed.
            var normalizedAuth = method.ToLowerInvariant();
            if (!Auths.TryGetValue(normalizedAuth, out var auth))
            {
                return Failure("CNX0004", ("AuthMethod", method));
            }

            // Required secret fields the caller left out get asked for when interactive
            // and discovered as missing otherwise.
            if (Console.Profile.Capabilities.Interactive)
            {
                foreach (var field in auth.Fields.Where(f => f.Required && f.Secret && IsNullOrEmpty(Get(settings, f.Name))))
                {
                    var label = GetPromptLabel(field);
                    var value = Console.Prompt(new TextPrompt<string>($"{label}:")
                        .Secret()
                        .ValidationErrorMessage($"{label} is required"));
                    Set(settings, field.Name, value);
                }
            }

            // Whitespace-only values count as missing. The error lists each missing field's flag
            // text, for example "--user <USER>, --password <PASSWORD>".
            var missing = auth.Fields
                .Where(f => f.Required && IsNullOrEmpty(Get(settings, f.Name)))
                .Select(f => f.Flag)
                .ToArray();
            if (missing.Any())
            {
                return Failure(
                    "CNX0005",
                    ("AuthMethod", auth.DisplayName),
                    ("Required", string.Join(", ", missing.Select(m => m))));
            }

            var validationResult = ValidateFields(auth);
            if (!validationResult.Ok)
            {
                return validationResult;
            }

            return await SaveThenWarnAsync(auth);
        }

        /// <summary>
        /// Whether an interactive prompt should ask for a field. By default every field
        /// is asked.
        /// </summary>
        protected virtual bool ShouldPrompt(FieldDescriptor field) => true;

        /// <summary>
        /// Check the finished model before saving. Called after all prompts/flags are
        /// applied. Return a failure result to abort with an error.
        /// </summary>
        protected virtual Result ValidateFields(AuthDefinition<TSettings> auth) => Result.Success();

        /// <summary>
        /// Display advisories after the credentials are saved.
        /// </summary>
        protected virtual void WarnAboutFields(AuthDefinition<TSettings> auth)
        {
        }

        /// <summary>
        /// Advisories are shown only after a successful save, never for a failed or refused one.
        /// </summary>
        private async Task<Result> SaveThenWarnAsync(AuthDefinition<TSettings> auth)
        {
            var result = await SaveAsync(auth);
            if (result.Ok)
            {
                WarnAboutFields(auth);
            }
            return result;
        }

        /// <summary>
        /// Returns null both for an unknown auth method and when no connection name is set yet.
        /// Settings must already be assigned by one of the Execute methods.
        /// </summary>
        public DbCredentialsToSave? CreateCredentials(string authMethod)
        {
            var normalizedAuth = authMethod.ToLowerInvariant();
            if (!Auths.TryGetValue(normalizedAuth, out var auth))
            {
                return null;
            }

            var name = GetConnectionName(Settings);
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return new DbCredentialsToSave
            {
                Id = name,
                Credentials = (DbCredentials)auth.CreateModel(Settings)
            };
        }

        /// <summary>
        /// Prompts for a connection name when the settings don't provide one, then
        /// checks the target name for an existing connection. The check runs for both
        /// flows, so inline usage of an existing name fails unless its Replace flag is set.
        /// </summary>
        private async Task<Result> SaveAsync(AuthDefinition<TSettings> auth)
        {
            DbCredentials? existing = null;
            var connectionName = GetConnectionName(Settings);
            // Only reached without a name in the interactive flow, because the inline flow rejects
            // an empty name before this point.
            if (string.IsNullOrEmpty(connectionName))
            {
                Console.Spacing(1);
                var name = Console.Prompt(new TextPrompt<string>("Connection name:")
                    .ValidationErrorMessage("Connection name is required"));
                SetConnectionName(Settings, name);
                connectionName = name;
            }

            // Existence is checked before the model is built, so refusing a replacement leaves the
            // stored connection untouched.
            var replacing = await ConnectionExistsAsync(connectionName);
            if (replacing)
            {
                // Settings types that don't implement IReplaceableConnectionSettings can never
                // replace an existing connection.
                var replace = Settings is IReplaceableConnectionSettings replaceable && replaceable.Replace;
                if (!replace)
                {
                    return Failure(
                        "CNX0002",
                        ("ConnectionName", connectionName));
                }
            }

            var replacement = (DbCredentials)auth.CreateModel(Settings);
            if (replacing)
            {
                // The existing entry is read a second time; if it is gone by now, the replacement
                // is saved without carried-over fields.
                existing = await LoadExistingAsync(connectionName);
                if (existing is not null)
                {
                    KeepFieldsWithoutFlags(existing, replacement);
                }
            }

            var credentialsToSave = new DbCredentialsToSave
            {
                Id = connectionName,
                Credentials = replacement
            };

            var persistResult = await PersistAsync(credentialsToSave);
            if (!persistResult.Ok)
            {
                // A blank error message is treated as no reason, so the failure is reported
                // without an empty detail.
                var reason = string.IsNullOrWhiteSpace(persistResult.Error)
                    ? null
                    : persistResult.Error;
                return reason is null
                    ? Failure("CNX0006")
                    : Failure("CNX0006", reason);
            }

            Console.Spacing(1);
            Console.Success(CliConstants.ConnectionCommands.SavedMessage(connectionName, replacing));

            // A null path skips the location line but still counts as success.
            var configPath = GetSavedPath(credentialsToSave);
            if (configPath is not null)
            {
                Console.InfoLine("Credentials saved at", configPath);
            }
            return Result.Success();
        }

        /// <summary>
        /// Whether a connection with this name already exists.
        /// </summary>
        protected virtual async Task<bool> ConnectionExistsAsync(string connectionName) =>
            (await CredentialsManager.ListCredentialsAsync(DbType)).ContainsKey(connectionName);

        /// <summary>
        /// The connection with this name, or null when it doesn't exist. Fields the
        /// command doesn't have flags for are carried over from it when replacing.
        /// </summary>
        protected virtual async Task<DbCredentials?> LoadExistingAsync(string connectionName) =>
            (await CredentialsManager.ListCredentialsAsync(DbType))
                .TryGetValue(connectionName, out var existing) ? existing : null;

        /// <summary>
        /// Carry over to <paramref name="replacement"/> whatever the command has no way
        /// to set itself, taking it from the connection being replaced. Run only when
        /// replacing after its Replace flag was accepted; defaults keep nothing.
        /// </summary>
        protected virtual void KeepFieldsWithoutFlags(DbCredentials existing, DbCredentials replacement)
        {
        }

        /// <summary>
        /// Writes the credentials. Overridable to target a different manager.
        /// </summary>
        protected virtual Task<MaybeError<string>> PersistAsync(DbCredentialsToSave toSave) =>
            CredentialsManager.CreateOrEditCredentials(toSave);

        /// <summary>
        /// Full path of the file the credentials were written to, shown after the
        /// confirmation message. Default is the per-db config path; override when the
        /// handler writes elsewhere or the path needs resolving first.
        /// </summary>
        protected virtual string? GetSavedPath(DbCredentialsToSave toSave) =>
            CredentialsManager.GetConfigPathForDbType(toSave.Credentials.DbType);

        /// <summary>
        /// Unlike string.IsNullOrEmpty used elsewhere, this also treats whitespace as empty; it
        /// decides only which fields count as missing.
        /// </summary>
        private static bool IsNullOrEmpty(string? value) =>
            string.IsNullOrWhiteSpace(value);

        /// <summary>
        /// Inserts a hyphen before every uppercase letter except the first and lowercases
        /// everything, for example "DatabaseName" becomes "database-name". Consecutive capitals
        /// each get a hyphen: "SSLMode" becomes "s-s-l-mode".
        /// </summary>
        private static string ToKebabCase(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var builder = new StringBuilder();
            for (var i = 0; i < value.Length; i++)
            {
                if (char.IsUpper(value[i]) && i > 0)
                {
                    builder.Append('-');
                }

                builder.Append(char.ToLowerInvariant(value[i]));
            }

            return builder.ToString();
        }

        private static string GetPromptLabel(FieldDescriptor field)
        {
            if (!string.IsNullOrWhiteSpace(field.PromptLabel))
            {
                return field.PromptLabel;
            }

            // "DatabaseName" becomes "database name" and then "Database Name". Title casing
            // depends on the current culture.
            var kebab = ToKebabCase(field.Name).Replace("-", " ");
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(kebab);
        }
    }
}
