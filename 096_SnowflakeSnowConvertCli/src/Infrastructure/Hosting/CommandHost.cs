/*
 * Strips the tool's global flags out of the raw command line before command binding, then merges
 * them with environment variables into an immutable GlobalOptions record.
 * GlobalOptionsPreParser.Parse walks the arguments through a queue. It hands each recognized
 * flag's value to a setter on a RawGlobalFlags instance and keeps every other token, in order, as
 * the effective arguments. RawGlobalFlags.Resolve then applies per-setting precedence and appends
 * its own problems to the warnings list the parser filled. Both kinds of warning come back
 * together in GlobalOptionsParseResult.
 */
using Serilog.Events;
using Snowflake.SnowConvert.Jobs.Controller;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Hosting;

/// <summary>
/// Raw strongly typed values for global flags.
/// </summary>
internal sealed class RawGlobalFlags
{
    public bool IsJsonMode { get; set; }

    public bool LogDebugRequested { get; set; }

    public string? ProfileValue { get; set; }

    public string? CallerValue { get; set; }
    public string? PluginVersionValue { get; set; }
    public bool NoAutoUpdate { get; set; }
    public string? EngineValue { get; set; }
    /// <summary>
    /// Lookup is case-insensitive, and several aliases share a level: "trace" and "verbose" both
    /// give Verbose, and "warn" and "warning" both give Warning.
    /// </summary>
    private static readonly Dictionary<string, LogEventLevel> LogLevelMap = new(StringComparer.OrdinalIgnoreCase)
    {
        ["verbose"] = LogEventLevel.Verbose,
        ["trace"] = LogEventLevel.Verbose,
        ["debug"] = LogEventLevel.Debug,
        ["info"] = LogEventLevel.Information,
        ["information"] = LogEventLevel.Information,
        ["warn"] = LogEventLevel.Warning,
        ["warning"] = LogEventLevel.Warning,
        ["error"] = LogEventLevel.Error,
        ["fatal"] = LogEventLevel.Fatal,
    };

    /// <summary>
    /// The out values from EngineSelection.TryResolve go straight into the record whatever it
    /// returns. Callers therefore find an engine problem in EngineError rather than through an
    /// exception here.
    /// </summary>
    public GlobalOptions Resolve(string[] effectiveArgs, List<string> warnings)
    {
        EngineSelection.TryResolve(EngineValue, ReadEnvVar("SCAI_ENGINE"), out var engine, out var engineError);
        return new GlobalOptions(
            EffectiveArgs: effectiveArgs,
            LogLevelOverride: ResolveLogLevel(warnings),
            IsJsonMode: IsJsonMode,
            ProfileName: ResolveProfileName(),
            Caller: ResolveCaller(),
            CortexSessionId: ResolveCortexSessionId(),
            PluginVersion: ResolvePluginVersion(),
            NoAutoUpdate: NoAutoUpdate,
            ParentScaiPid: ResolveParentScaiPid(),
            Engine: engine,
            EngineError: engineError);
    }

    /// <summary>
    /// --log-debug beats SCAI_LOG_LEVEL. A blank variable gives null, meaning no override. An
    /// unknown value such as "loud" adds a warning and also gives null.
    /// </summary>
    private LogEventLevel? ResolveLogLevel(List<string> warnings)
    {
        if (LogDebugRequested)
        {
            return LogEventLevel.Debug;
        }

        var logLevelRaw = ReadEnvVar("SCAI_LOG_LEVEL");
        if (string.IsNullOrWhiteSpace(logLevelRaw))
        {
            return null;
        }

        if (LogLevelMap.TryGetValue(logLevelRaw, out var level))
        {
            return level;
        }

        warnings.Add(
            $"Ignoring invalid SCAI_LOG_LEVEL value '{logLevelRaw}'. " +
            $"Valid values: verbose, debug, information, warning, error, fatal. " +
            $"Falling back to default log level.");
        return null;
    }

    /// <summary>
    /// Any non-null flag value wins, even a blank one. Otherwise a non-blank SCAI_CALLER is used,
    /// and failing both the result is "unspecified", so Caller is never null.
    /// </summary>
    private string ResolveCaller()
    {
        if (CallerValue != null)
        {
            return CallerValue;
        }

        var fromEnv = ReadEnvVar("SCAI_CALLER");
        if (!string.IsNullOrWhiteSpace(fromEnv))
        {
            return fromEnv;
        }

        return "unspecified";
    }

    private string? ResolveProfileName()
    {
        if (ProfileValue == null)
        {
            return null;
        }

        // Whitespace is trimmed first, then any run of leading or trailing quote characters. For
        // example, " 'dev' " becomes dev. A value made only of quotes ends up as null.
        var trimmed = ProfileValue.Trim().Trim('"', '\'');
        return string.IsNullOrWhiteSpace(trimmed) ? null : trimmed;
    }

    private static string? ResolveCortexSessionId()
    {
        var fromEnv = ReadEnvVar("CORTEX_SESSION_ID");
        return string.IsNullOrWhiteSpace(fromEnv) ? null : fromEnv;
    }

    /// <summary>
    /// The flag wins only if something remains after trimming whitespace and quotes. A blank flag
    /// falls through to SCAI_PLUGIN_VERSION.
    /// </summary>
    private string? ResolvePluginVersion()
    {
        if (PluginVersionValue != null)
        {
            var trimmedPluginVersion = PluginVersionValue.Trim().Trim('"', '\'');
            if (!string.IsNullOrWhiteSpace(trimmedPluginVersion))
            {
                return trimmedPluginVersion;
            }
        }

        var fromEnv = ReadEnvVar("SCAI_PLUGIN_VERSION");
        return string.IsNullOrWhiteSpace(fromEnv) ? null : fromEnv;
    }

    private static int? ResolveParentScaiPid()
    {
        // NumberStyles.None rejects signs, separators and whitespace, so "1234" gives 1234 while
        // "-5" and "+5" give null. An unset variable makes TryParse fail, and zero is also mapped
        // to null.
        if (!int.TryParse(
                ReadEnvVar("SCAI_PARENT_PID"),
                System.Globalization.NumberStyles.None,
                System.Globalization.CultureInfo.InvariantCulture,
                out var pid) ||
            pid <= 0)
        {
            return null;
        }

        return pid;
    }

    private static string? ReadEnvVar(string name)
    {
        // Removing surrounding quotes lets a value set as "debug", quotes included, still match
        // LogLevelMap.
        var raw = Environment.GetEnvironmentVariable(name);
        return raw?.Trim().Trim('"', '\'');
    }
}

/// <summary>
/// For Boolean flags the parser passes null to Apply, so those setters ignore their value argument.
/// </summary>
internal sealed record GlobalFlagDefinition(
    string Token,
    GlobalFlagType Type,
    Action<RawGlobalFlags, string?> Apply);

/// <summary>
/// Global options resolved from command-line flags and environment variables.
/// </summary>
public sealed record GlobalOptions(
    string[] EffectiveArgs,
    LogEventLevel? LogLevelOverride,
    bool IsJsonMode,
    string? ProfileName,
    string Caller,
    string? CortexSessionId,
    string? PluginVersion,
    bool NoAutoUpdate,
    int? ParentScaiPid = null,
    EngineSelection? Engine = null,
    string? EngineError = null)
{
    /// <summary>Resolved engine, falling back to the default engine when none was resolved.</summary>
    public EngineSelection EngineChoice => Engine ?? EngineSelection.Default;
}

/// <summary>
/// Output from the global-options pre-parser step.
/// Contains resolved global options and warnings about invalid flag/env combinations.
/// </summary>
internal sealed record GlobalOptionsParseResult(
    GlobalOptions Options,
    IReadOnlyList<string> Warnings);

internal static class GlobalOptionsPreParser
{
    private static readonly GlobalFlagDefinition[] FlagDefinitions =
    [
        new("--json", GlobalFlagType.Boolean, static (f, _) => f.IsJsonMode = true),
        new("--log-debug", GlobalFlagType.Boolean, static (f, _) => f.LogDebugRequested = true),
        new("--profile", GlobalFlagType.Value, static (f, v) => f.ProfileValue = v),
        new("--caller", GlobalFlagType.Value, static (f, v) => f.CallerValue = v),
        new("--plugin-version", GlobalFlagType.Value, static (f, v) => f.PluginVersionValue = v),
        new("--no-auto-update", GlobalFlagType.Boolean, static (f, _) => f.NoAutoUpdate = true),
        new("--engine", GlobalFlagType.Value, static (f, v) => f.EngineValue = v),
    ];

    /// <summary>
    /// Exact-token lookup is case-insensitive, so --JSON is treated like --json.
    /// </summary>
    private static readonly Dictionary<string, GlobalFlagDefinition> FlagLookup =
        FlagDefinitions.ToDictionary(d => d.Token, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Parses global flags from args, removing them from the arguments passed on
    /// to command binding.
    /// </summary>
    public static GlobalOptionsParseResult Parse(string[] args)
    {
        // A queue lets a Value flag consume the following token as its value, so that token is
        // never seen as an argument.
        var queue = new Queue<string>(args);
        var flags = new RawGlobalFlags();
        var effectiveArgs = new List<string>();
        var warnings = new List<string>();

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            if (!TryResolveFlag(current, out var definition, out var inlineValue))
            {
                effectiveArgs.Add(current);
                continue;
            }

            // TryResolveFlag sets definition whenever it returns true, which makes the
            // null-forgiving operator hold here.
            switch (definition!.Type)
            {
                case GlobalFlagType.Boolean:
                    definition.Apply(flags, null);
                    break;
                case GlobalFlagType.Value:
                    if (inlineValue != null)
                    {
                        // "--profile=" produces an empty inline value. That case warns and leaves
                        // the flag unset instead of applying an empty string.
                        if (string.IsNullOrWhiteSpace(inlineValue))
                        {
                            warnings.Add(
                                $"{definition.Token} requires a value but none was provided. The flag will be ignored.");
                        }
                        else
                        {
                            definition.Apply(flags, inlineValue);
                        }
                    }
                    else if (queue.Count == 0)
                    {
                        // A value flag given as the last argument has nothing to consume.
                        warnings.Add($"{current} requires a value but none was provided. The flag will be ignored.");
                    }
                    else
                    {
                        var nextValue = queue.Peek();
                        // In "--profile --json", the next token is left in the queue, so --json is
                        // still processed on the next iteration. A value starting with '-' can
                        // only be given in the --flag=value form.
                        if (LooksLikeFlagToken(nextValue))
                        {
                            warnings.Add($"{current} requires a value but received another flag '{nextValue}'. The flag will be ignored.");
                        }
                        else
                        {
                            definition.Apply(flags, queue.Dequeue());
                        }
                    }

                    break;
            }
        }

        // Resolve appends its environment warnings to the same list after the parsing warnings.
        var options = flags.Resolve(effectiveArgs.ToArray(), warnings);
        return new GlobalOptionsParseResult(options, warnings);
    }

    private static bool TryResolveFlag(
        string arg,
        out GlobalFlagDefinition? definition,
        out string? inlineValue)
    {
        // Exact tokens are checked first. Only then is the "token=" prefix form tried, and only
        // for Value flags, so "--json=true" is not recognized and passes through to effective
        // arguments.
        if (FlagLookup.TryGetValue(arg, out definition))
        {
            inlineValue = null;
            return true;
        }

        foreach (var valueDefinition in FlagDefinitions.Where(d => d.Type == GlobalFlagType.Value))
        {
            var assignmentPrefix = valueDefinition.Token + "=";
            if (arg.StartsWith(assignmentPrefix, StringComparison.OrdinalIgnoreCase))
            {
                definition = valueDefinition;
                // Everything after the first "=" is the value. For example, "--caller=a=b" gives
                // "a=b".
                inlineValue = arg[assignmentPrefix.Length..];
                return true;
            }
        }

        definition = null;
        inlineValue = null;
        return false;
    }

    private static bool LooksLikeFlagToken(string token)
    {
        // A blank token is not treated as a flag, so a whitespace-only argument can be consumed as
        // a flag's value.
        return !string.IsNullOrWhiteSpace(token) && token[0] == '-';
    }
}
