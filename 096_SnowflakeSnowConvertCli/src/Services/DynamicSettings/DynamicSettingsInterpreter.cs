/*
 * Builds tables of per-kind handlers from a settings schema and uses them to turn parsed
 * command-line arguments into a dictionary keyed by engine name. The constructor fills a long-name
 * table and a short-name table once; all later calls only read them.
 * TranslateToAdditionalParameters validates and applies each argument, AddDefaultValues fills
 * optional settings that are still unset, and HasAllRequiredOptions checks that every required
 * engine name is present. ApplyStoredSettings layers saved values in by CLI name,
 * ToPersistableByLongName maps engine names back to long names, and the same tables drive the
 * grouped help panels.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;
using Spectre.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;

namespace Snowflake.SnowConvert.Cli.Services.DynamicSettings;

/// <summary>
/// Interprets settings schema and parses CLI arguments into additional parameters
/// </summary>
public class DynamicSettingsInterpreter
{
    /// <summary>
    /// These are options the CLI handles itself. TryApplyArgument accepts them before any handler
    /// lookup, so they never fail as unrecognized and never reach the parameters dictionary. The
    /// comparison ignores case, so '--INPUT' is skipped as well.
    /// </summary>
    private static readonly HashSet<string> ReservedArguments = new(StringComparer.OrdinalIgnoreCase)
    {
        "-i", "--input",
        "-o", "--output",
        "-l", "--list-settings",
        "-h", "--help"
    };

    private readonly string _sourceDialect;

    /// <summary>
    /// Lists each registered handler exactly once, because each setting is stored under one long
    /// key and duplicates throw. The short-name table holds the same handler instances a second
    /// time.
    /// </summary>
    private IEnumerable<SettingHandler> AllHandlers => _handlersByLongName.Values;

    /// <summary>
    /// Keys include the leading '--' and are compared without case, so '--Name' and '--name' find
    /// the same handler.
    /// </summary>
    private readonly Dictionary<string, SettingHandler> _handlersByLongName =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Keys include a single leading '-'. The table is kept separate so that FindHandler can choose
    /// which table to search from the dash prefix alone.
    /// </summary>
    private readonly Dictionary<string, SettingHandler> _handlersByShortName =
        new(StringComparer.OrdinalIgnoreCase);

    public DynamicSettingsInterpreter(SettingsSchema schema, string sourceDialect)
    {
        _sourceDialect = sourceDialect;
        // Any schema problem throws during construction, before any argument is parsed. That
        // covers a missing long name, an alias clash and an unknown setting kind.
        LoadSettingsFromSchema(schema);
    }

    private void LoadSettingsFromSchema(SettingsSchema schema)
    {
        foreach (var setting in schema)
        {
            // Custom settings get no handler unless they are CLI-only. Passing one on the command
            // line therefore reports an unrecognized option.
            if (setting is { IsCustom: true, IsOnlyCLI: false })
            {
                continue;
            }
            // Ignored settings are left out of both tables, of defaults, of required checks and of
            // help.
            if (setting.Ignore)
            {
                continue;
            }

            var longNameRaw = setting.CliLongName?.Trim();
            // A long name that is only whitespace trims to empty and is rejected here too.
            if (string.IsNullOrEmpty(longNameRaw))
            {
                throw new InvalidOperationException($"Setting '{setting.EngineName}' must have a CLI long name.");
            }

            // SettingHandler.Create throws NotSupportedException for a kind it has no handler for.
            var handler = SettingHandler.Create(setting);

            var longKey = "--" + longNameRaw;
            // Two settings whose long names differ only in case collide here, because the table
            // ignores case.
            RegisterHandler(_handlersByLongName, longKey, handler, setting.EngineName);

            var longKeyShortAlias = setting.CliShortName?.Trim();
            if (!string.IsNullOrEmpty(longKeyShortAlias))
            {
                var shortKey = "-" + longKeyShortAlias;
                // A short name written as '-x' becomes the key '--x'. FindHandler would send '--x'
                // to the long table, so such an alias could never be reached; when it equals an
                // already registered long key, this throws instead.
                if (_handlersByLongName.ContainsKey(shortKey))
                {
                    throw new InvalidOperationException($"Short alias '{shortKey}' for '{setting.EngineName}' collides with an existing long name.");
                }
                RegisterHandler(_handlersByShortName, shortKey, handler, setting.EngineName);
            }
        }
    }

    private static void RegisterHandler(
        Dictionary<string, SettingHandler> handlers,
        string key,
        SettingHandler handler,
        string settingName)
    {
        // This is the per-table duplicate check, so two settings that share a short alias also
        // throw here.
        if (handlers.ContainsKey(key))
        {
            throw new InvalidOperationException($"Duplicate CLI alias '{key}' detected for setting '{settingName}'.");
        }

        handlers[key] = handler;
    }

    /// <summary>
    /// Translates arguments to additional parameters and returns true
    /// if all arguments are valid, false otherwise.
    /// </summary>
    public bool TranslateToAdditionalParameters(
        List<CliArgument> arguments,
        out Dictionary<string, string> additionalParameters,
        [NotNullWhen(false)] out string? error)
    {
        // A fresh dictionary is made on every call. On failure it still holds the values applied
        // by the arguments before the failing one.
        additionalParameters = new Dictionary<string, string>();

        // Arguments are applied in order, and Apply overwrites by engine name. A repeated option
        // therefore keeps only its last occurrence, and for list settings that means only the last
        // occurrence's values.
        foreach (var argument in arguments)
        {
            if (!TryApplyArgument(argument, additionalParameters, out error))
            {
                return false;
            }
        }

        error = null;
        return true;
    }

    private bool TryApplyArgument(
        CliArgument argument,
        Dictionary<string, string> additionalParameters,
        [NotNullWhen(false)] out string? error)
    {
        // A null name becomes null here and is reported by the empty-name check below.
        var argName = argument.Name?.Trim();

        if (string.IsNullOrEmpty(argName))
        {
            error = "Empty argument name encountered.";
            return false;
        }

        // The reserved check runs before the dash lookup, so names like '-i' are never looked up
        // among the schema settings.
        if (ReservedArguments.Contains(argName))
        {
            error = null;
            return true;
        }

        if (!FindHandler(argName, out var handler, out error))
        {
            return false;
        }

        // Validate always runs before Apply. This is what lets the handlers' Apply index values[0]
        // without checking the count.
        if (!handler.Validate(argument.Values, out error))
        {
            return false;
        }

        handler.Apply(argument.Values, additionalParameters);
        error = null;
        return true;
    }

    private bool FindHandler(string argName, out SettingHandler handler, [NotNullWhen(false)] out string? error)
    {
        // A name starting with '--' is treated only as long, and one starting with a single '-'
        // only as short. A name with no leading dash leaves searchDictionary null and gets the
        // unrecognized-option error, unlike TryResolveByName, which also accepts bare names.
        var isLongArg = argName.StartsWith("--", StringComparison.Ordinal);
        var isShortArg = !isLongArg && argName.StartsWith("-", StringComparison.Ordinal);

        var searchDictionary = isLongArg
            ? _handlersByLongName
            : isShortArg
                ? _handlersByShortName
                : null;

        if (searchDictionary is not null && searchDictionary.TryGetValue(argName, out handler!))
        {
            error = null;
            return true;
        }

        error = $"Unrecognized option: '{argName}'. Use '--help' to see available options.";
        handler = null!;
        return false;
    }

    /// <summary>
    /// Adds default values from settings to the parameters dictionary
    /// </summary>
    public void AddDefaultValues(Dictionary<string, string> additionalParameters)
    {
        // Only optional settings receive defaults. A required setting's default is never applied
        // here, so HasAllRequiredOptions fails for it unless the user supplied a value.
        var handlers = AllHandlers.Where(h => h.Schema.Optional);

        foreach (var handler in handlers)
        {
            // Values already present, whether from arguments or stored settings, are kept. A
            // handler whose schema default is null adds nothing.
            handler.ApplyDefaultIfMissing(additionalParameters);
        }
    }

    /// <summary>
    /// Validates that all non-optional settings have been provided by the user or have default values.
    /// Returns false if any required setting is missing.
    /// </summary>
    public bool HasAllRequiredOptions(Dictionary<string, string> additionalParameters, [NotNullWhen(false)] out string? error)
    {
        var requiredHandlers = AllHandlers.Where(h => !h.Schema.Optional);

        foreach (var handler in requiredHandlers)
        {
            // Presence is checked by engine name, the key every Apply writes under. Any value
            // counts as provided, including an empty string.
            if (!additionalParameters.ContainsKey(handler.Schema.EngineName))
            {
                error = $"Required option '--{handler.Schema.CliLongName}' is missing.";
                return false;
            }
        }

        error = null;
        return true;
    }

    /// <summary>
    /// Attempts to resolve a handler by its CLI long or short name, with or without leading dashes.
    /// </summary>
    public bool TryResolveByName(string name, [NotNullWhen(true)] out SettingHandler? handler)
    {
        handler = null;
        // Null, empty and whitespace-only names resolve to nothing.
        if (string.IsNullOrWhiteSpace(name))
        {
            return false;
        }

        var trimmed = name.Trim();
        // A name with dashes is searched only in the table its prefix selects, so '--x' never
        // matches a short alias.
        if (trimmed.StartsWith("--", StringComparison.Ordinal))
        {
            return _handlersByLongName.TryGetValue(trimmed, out handler);
        }
        if (trimmed.StartsWith("-", StringComparison.Ordinal))
        {
            return _handlersByShortName.TryGetValue(trimmed, out handler);
        }

        // A bare name tries the long table first. For 'abc', '--abc' wins over '-abc' when both
        // exist.
        var longKey = "--" + trimmed;
        var shortKey = "-" + trimmed;
        return _handlersByLongName.TryGetValue(longKey, out handler)
               || _handlersByShortName.TryGetValue(shortKey, out handler);
    }

    /// <summary>
    /// Applies <paramref name="storedSettings"/> onto <paramref name="additionalParameters"/>,
    /// validating each entry against the live schema. Keys are CLI names. <paramref name="applied"/>
    /// receives the applied entries keyed by engine name.
    /// </summary>
    /// <returns><c>false</c> if any entry does not resolve to a current schema setting.</returns>
    public bool ApplyStoredSettings(
        IReadOnlyDictionary<string, string> storedSettings,
        Dictionary<string, string> additionalParameters,
        out IReadOnlyDictionary<string, string> applied,
        [NotNullWhen(false)] out string? error)
    {
        // The result uses ordinal keys while the name lookup ignores case. This is safe because
        // the keys are engine names taken from the schema, not the user's spelling.
        var applyMap = new Dictionary<string, string>(StringComparer.Ordinal);
        applied = applyMap;

        // Only the name is resolved; each value is stored as given. On the first unknown name the
        // method returns false, and entries written before it remain in both dictionaries.
        foreach (var (name, value) in storedSettings)
        {
            if (!TryResolveByName(name, out var handler))
            {
                error =
                    $"Unrecognized conversion setting '{name}'. Remove it from .scai/config/code-conversion-config.yaml (settings map) or run 'scai code convert --help' to see valid settings.";
                return false;
            }

            // Stored values overwrite anything already present for the same engine name. Calling
            // this after TranslateToAdditionalParameters therefore lets saved settings replace
            // command-line values.
            additionalParameters[handler.Schema.EngineName] = value;
            applyMap[handler.Schema.EngineName] = value;
        }

        error = null;
        return true;
    }

    /// <summary>
    /// Maps options keyed by option engine names to a dictionary keyed by CLI long names, the format used for
    /// <c>code-conversion-config.yaml</c>'s <c>settings</c> block. Engine names that do not match any known
    /// schema setting are dropped.
    /// </summary>
    public IReadOnlyDictionary<string, string> ToPersistableByLongName(
        IReadOnlyDictionary<string, string> engineSettings)
    {
        var result = new Dictionary<string, string>(StringComparer.Ordinal);
        // Iterating the handlers rather than engineSettings drops unknown engine names and writes
        // each known setting at most once, under its long name without dashes.
        foreach (var handler in AllHandlers)
        {
            if (engineSettings.TryGetValue(handler.Schema.EngineName, out var value))
            {
                result[handler.Schema.CliLongName] = value;
            }
        }

        return result;
    }

    /// <summary>
    /// Get all visible settings (not hidden)
    /// </summary>
    public IReadOnlyList<Setting> GetVisibleSettings()
    {
        // Returns the schema objects themselves, not copies, with hidden settings left out.
        return
            AllHandlers
                .Where(h => !h.Schema.Hidden)
                .Select(h => h.Schema)
                .ToList();
    }

    /// <summary>
    /// Add options to Spectre Grid with groups
    /// </summary>
    public void AddOptionsToGrid(Grid grid)
    {
        var visibleHandlers = AllHandlers.Where(h => !h.Schema.Hidden);
        // Settings without a group fall under 'General'. Groups are sorted by the default string
        // ordering, and each group becomes one panel row.
        var grouped = visibleHandlers
            .GroupBy(h => h.Schema.Group ?? "General")
            .OrderBy(g => g.Key);

        foreach (var group in grouped)
        {
            var groupContent = BuildGroupContent(group);
            grid.AddRow(ConsoleFormatters.CreatePanel(group.Key, groupContent));
        }
    }

    /// <summary>
    /// Builds the Spectre markup for one panel. For each setting, sorted by long name, it writes a
    /// highlighted name line, optional help text, lines specific to the kind, and a blank separator
    /// line. A missing short alias is padded to four spaces so that names line up, e.g. '-x
    /// --name' and '    --name'.
    /// </summary>
    private static string BuildGroupContent(IGrouping<string, SettingHandler> group)
    {
        var lines = new List<string>();

        foreach (var handler in group.OrderBy(h => h.Schema.CliLongName))
        {
            var setting = handler.Schema;
            var shortPart = !string.IsNullOrEmpty(setting.CliShortName) ? $"-{setting.CliShortName}  " : "    ";
            var requiredLabel = setting.Optional ? "" : " [yellow](Required)[/]";

            lines.Add(ConsoleFormatters.Highlight($"{shortPart}--{setting.CliLongName}", AnsiColor.Teal) + requiredLabel);

            if (!string.IsNullOrEmpty(setting.HelpText))
            {
                // The help text is escaped because Spectre reads square brackets as markup.
                lines.Add($"    [default]{Markup.Escape(setting.HelpText)}[/]");
            }

            AppendTypeSpecificHelp(lines, setting);

            lines.Add(string.Empty);
        }

        // Remove last empty line
        if (lines.Count > 0 && string.IsNullOrEmpty(lines[^1]))
        {
            // Drops the separator after the last setting so the panel does not end on a blank
            // line.
            lines.RemoveAt(lines.Count - 1);
        }

        return string.Join("\n", lines);
    }

    /// <summary>
    /// Appends type-specific help information (Options, Range, Default) to the lines
    /// </summary>
    private static void AppendTypeSpecificHelp(List<string> lines, Setting setting)
    {
        switch (setting.Kind)
        {
            case SettingKind.Choice:
                if (setting.Options is { Count: > 0 })
                {
                    // A null AllowsMultipleChoices is treated as false, so the '(multiple
                    // allowed)' note appears only when it is explicitly true.
                    var allowsMultiple = setting.AllowsMultipleChoices ?? false;
                    var optionsDisplay = string.Join(", ", setting.Options.Select(Markup.Escape));
                    lines.Add($"    [dim]Options:[/] [default]{optionsDisplay}[/]" +
                              (allowsMultiple ? " [dim](multiple allowed)[/]" : ""));
                }
                break;
            case SettingKind.Int:
            case SettingKind.Float:
                // A missing bound shows as '...'. For example, MinValue 1 with no MaxValue
                // displays 'Range: 1 to ...'.
                if (setting.MinValue is not null || setting.MaxValue is not null)
                {
                    var minStr = (setting.MinValue?.ToString()) ?? "...";
                    var maxStr = (setting.MaxValue?.ToString()) ?? "...";
                    lines.Add($"    [dim]Range:[/] [default]{minStr} to {maxStr}[/]");
                }
                break;
        }

        // The default line is added for every kind, after any Options or Range line.
        var defaultValueStr = FormatDefaultValue(setting.DefaultValue);
        if (defaultValueStr is not null)
        {
            lines.Add($"    [dim]Default:[/] [default]{defaultValueStr}[/]");
        }
    }

    /// <summary>
    /// Formats a default value for display, handling collections (JArray) and simple values
    /// </summary>
    private static string? FormatDefaultValue(object? defaultValue)
    {
        if (defaultValue is null)
        {
            return null;
        }

        // JSON array defaults are shown as their elements escaped and joined with ', '. Any other
        // value is shown through ToString.
        return defaultValue switch
        {
            Newtonsoft.Json.Linq.JArray jArray => string.Join(", ", jArray.Select(x => Markup.Escape(x.ToString()))),
            _ => Markup.Escape(defaultValue.ToString() ?? string.Empty)
        };
    }
}
