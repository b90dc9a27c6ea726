/*
 * Registers a named ETL platform connection. Execute picks a platform (from the setting or, when
 * interactive, a picker) and looks up its manifest and connection schema. It then reads `--field
 * key=value` pairs against the declared fields and prompts for any required ones still missing.
 * Finally it gets a connection name, refuses to overwrite an existing one unless asked to, and
 * saves the built credentials. Each failure returns a Result.Failure code with arguments instead
 * of throwing. ParseFields and Prompt both convert through TryConvert, so flag and prompted values
 * end up with the same typed values.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Connection;

using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cli.Console.Formatting;
using Jobs.Services.Credentials;
using Jobs.Services.Credentials.Models;
using Jobs.Services.Etl.Platforms;
using Infrastructure.Constants;
using Results;
using Spectre.Console;

/// <summary>
/// Registers an ETL platform connection from field flags or interactive prompts and saves
/// it to the connection store.
/// </summary>
public class EtlConnectionHandler
{
    private IAnsiConsole _console;

    private IEtlPlatformCatalog _catalog;

    private IEtlConnectionStore _connectionStore;

    public EtlConnectionHandler(
        IAnsiConsole console,
        IEtlPlatformCatalog catalog,
        IEtlConnectionStore connectionStore)
    {
        _console = console;
        _catalog = catalog;
        _connectionStore = connectionStore;
    }

    public Result Execute(AddEtlConnectionSettings settings)
    {
        var interactive = _console.Profile.Capabilities.Interactive;
        var platforms = _catalog.WithConnection;

        // Interactive mode offers a platform picker; CI must name one explicitly.
        var platformName = settings.Platform;
        // The picker appears only when no platform was given, the console is interactive and the
        // catalog has connectable platforms; otherwise a blank name reaches TryGet and ends in
        // CNX0041.
        if (string.IsNullOrWhiteSpace(platformName) && interactive && platforms.Count > 0)
        {
            platformName = _console.Prompt(
                new SelectionPrompt<string>()
                    .Title("Select ETL platform:")
                    .PageSize(10)
                    .AddChoices(platforms.Select(p => p.Name))
                    .UseConverter(name => platforms.First(p => p.Name == name).DisplayName.EscapeMarkup()));
        }

        // Fails for an unknown platform and for a manifest with no connection schema or an empty
        // field list; on success the pattern binds the schema to `connection`.
        if (!_catalog.TryGet(platformName, out var manifest) || manifest.Connection is not { Fields.Count: > 0 } connection)
        {
            return Result.Failure(
                "CNX0041",
                ("Platform", platformName ?? string.Empty),
                ("Platforms", EtlPlatformManifest.JoinNames(platforms)));
        }

        var fields = connection.Fields;

        // ParseFields stops at the first bad entry, and its partial dictionary is dropped because
        // the error is returned here.
        var given = ParseFields(settings.Fields, manifest, connection, out var fieldError);
        if (fieldError is not null)
        {
            return fieldError;
        }

        if (interactive)
        {
            _console.Header($"Add {manifest.DisplayName} Connection");

            // Prompt only for required fields the flags did not supply.
            foreach (var field in fields.Where(f => f.Required && !given.ContainsKey(f.Key)))
            {
                given[field.Key] = Prompt(field);
            }
        }

        // Checked after prompting because in non-interactive mode nothing was prompted. For
        // example, with `host` and `user` required and only `host=x` given, the message lists
        // `--field user=...`.
        var missing = fields.Where(f => f.Required && !given.ContainsKey(f.Key)).Select(f => f.Key).ToList();
        if (missing.Count > 0)
        {
            return Result.Failure(
                "CNX0005",
                ("AuthMethod", manifest.DisplayName),
                ("Required", string.Join(", ", missing.Select(key => $"--field {key}=..."))));
        }

        var connectionName = settings.ConnectionName;
        if (string.IsNullOrEmpty(connectionName) && interactive)
        {
            _console.Spacing();
            connectionName = _console.Prompt(
                new TextPrompt<string>("Connection name:")
                    .ValidationErrorMessage("Connection name is required"));
        }

        if (string.IsNullOrEmpty(connectionName))
        {
            return Result.Failure("CNX0001");
        }

        // A successful lookup means the name is already taken for this platform; the flag also
        // changes the wording of the saved message.
        var replacedExisting = _connectionStore.Get(manifest.Name, connectionName).Ok;
        if (replacedExisting && !settings.Replace)
        {
            return Result.Failure("CNX0002", ("ConnectionName", connectionName));
        }

        var save = _connectionStore.Save(Build(manifest, connection, connectionName, given));
        if (!save.Ok)
        {
            return Result.Failure("CNX0006", save.Error.Message);
        }

        _console.Spacing();
        _console.Success(CliConstants.ConnectionCommands.SavedMessage(connectionName, replacedExisting));

        // The path line is skipped when the store reports no file location.
        var location = _connectionStore.GetFilePath(manifest.Name);
        if (location is not null)
        {
            _console.InfoLine("Credentials saved at", location);
        }

        return Result.Success();
    }

    /// <summary>
    /// Parses key=value pairs, rejecting key names the manifest does not declare.
    /// </summary>
    private static Dictionary<string, object> ParseFields(
        IEnumerable<string> pairs,
        EtlPlatformManifest manifest,
        EtlConnectionSchema connection,
        out Result? error)
    {
        error = null;
        // Keys are matched ordinally, so `Port=1` does not match a declared `port`.
        var byKey = connection.Fields.ToDictionary(f => f.Key, StringComparer.Ordinal);
        var result = new Dictionary<string, object>(StringComparer.Ordinal);

        foreach (var entry in pairs)
        {
            var separator = entry.IndexOf('=');
            // Only the text before the first '=' is the key, trimmed. An entry with no '=' or
            // starting with '=' gets an empty key, which is reported as "(no key)" when the lookup
            // fails.
            var key = separator > 0 ? entry[..separator].Trim() : string.Empty;

            if (!byKey.TryGetValue(key, out var field))
            {
                error = InvalidField(key.Length > 0 ? key : "(no key)", manifest.Name, connection);
                return result;
            }

            // The value is not trimmed and may itself contain '=': `url=a=b` yields `a=b`.
            var raw = entry[(separator + 1)..];
            // A blank value drops any earlier value for the key, so `user=x` then `user=` leaves
            // `user` unset; a later non-blank duplicate overwrites.
            if (string.IsNullOrWhiteSpace(raw))
            {
                result.Remove(key);
                continue;
            }

            if (!TryConvert(field, raw, out var converted))
            {
                error = InvalidField(key, manifest.Name, connection);
                return result;
            }

            result[key] = converted;
        }

        return result;
    }

    /// <summary>
    /// Prompts for a required field in its typed form, masking and validating as declared.
    /// </summary>
    private object Prompt(EtlConnectionField field)
    {
        // A missing or whitespace-only description falls back to the field key as the label.
        var label = field.Description is { } description && !string.IsNullOrWhiteSpace(description) ? description : field.Key;
        var prompt = new TextPrompt<string>($"{label.EscapeMarkup()}:")
            .ValidationErrorMessage($"{label.EscapeMarkup()} is required");

        if (field.Secret)
        {
            prompt.Secret();
        }

        if (field.Type != EtlConnectionFieldType.String)
        {
            // Any non-string, non-integer type is described as boolean in the error text.
            var expected = field.Type == EtlConnectionFieldType.Integer ? "a whole number" : "true or false";

            prompt.Validate(value => TryConvert(field, value, out _)
                ? ValidationResult.Success()
                : ValidationResult.Error($"{label.EscapeMarkup()} must be {expected}"));
        }

        // The validator has already ensured conversion succeeds, and strings always convert, so
        // the result is ignored.
        TryConvert(field, _console.Prompt(prompt), out var value);

        return value!;
    }

    /// <summary>
    /// Converts raw text to the field's declared type. False when the text does not parse.
    /// </summary>
    private static bool TryConvert(EtlConnectionField field, string raw, out object? value)
    {
        switch (field.Type)
        {
            // Invariant culture with NumberStyles.Integer: "42" gives 42L and " -7 " gives -7L,
            // while "1,000" and "4.0" fail.
            case EtlConnectionFieldType.Integer when long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer):
                value = integer;
                return true;
            // bool.TryParse accepts "true" or "false" in any letter case.
            case EtlConnectionFieldType.Boolean when bool.TryParse(raw, out var boolean):
                value = boolean;
                return true;
            case EtlConnectionFieldType.String:
                value = raw;
                return true;
            // Reached when parsing fails or for any other type. It leaves the raw text in `value`
            // but reports failure.
            default:
                value = raw;
                return false;
        }
    }

    private static EtlPlatformCredentials Build(
        EtlPlatformManifest manifest,
        EtlConnectionSchema connection,
        string connectionName,
        Dictionary<string, object> given)
    {
        // Walking the schema rather than `given` stores fields in manifest order, whatever order
        // the flags came in.
        var fields = new OrderedDictionary<string, object>(StringComparer.Ordinal);

        foreach (var field in connection.Fields)
        {
            if (given.TryGetValue(field.Key, out var value))
            {
                fields[field.Key] = value;
            }
        }

        return new EtlPlatformCredentials
        {
            Id = connectionName,
            Platform = manifest.Name,
            Username = given.GetValueOrDefault("user")?.ToString() ?? string.Empty,
            Fields = fields,
            SecretKeys = connection.SecretKeys,
        };
    }

    /// <summary>
    /// A field name the manifest does not declare, or a value that will not convert to its type.
    /// </summary>
    private static Result InvalidField(string key, string platform, EtlConnectionSchema connection)
    {
        // Non-string fields are listed with their lowercased type, for example `port (integer)`,
        // so the user sees what each value must parse as.
        return Result.Failure(
            "CNX0042",
            ("Field", key),
            ("Platform", platform),
            ("Fields", string.Join(", ", connection.Fields.Select(f =>
                f.Type != EtlConnectionFieldType.String ? $"{f.Key} ({f.Type.ToString().ToLowerInvariant()})" : f.Key))));
    }
}
