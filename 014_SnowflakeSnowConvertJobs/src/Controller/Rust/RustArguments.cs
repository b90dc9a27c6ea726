/*
 * Builds the argument lists for the Rust child executable: a version query, a plan run and a full
 * execution. Each asks for JSON messages through MessageFormatOption. Extra parameters become
 * "--parameter key=value" pairs, with controller-only keys dropped and non-empty secret values
 * replaced by SecretStandIn. The execution start timestamp is passed only when it matches the
 * expected shape, and EngineLogFile reuses that same timestamp, so a valid one gives the log file
 * name the child is told to write.
 */
using Miberia.Common.Contracts.CodeProcessor;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Controller.Rust;

internal static partial class RustArguments
{
    /// <summary>
    /// Case-insensitive, so "licensekey" is hidden just like "LicenseKey".
    /// </summary>
    private static readonly HashSet<string> SecretKeys = new(StringComparer.OrdinalIgnoreCase)
    {
        "LicenseKey",
        "EfPostgresConnection",
        "AssessmentDatabaseConnection",
    };

    /// <summary>
    /// Keys here are never forwarded to the child, whatever their value.
    /// </summary>
    private static readonly HashSet<string> ControllerOnlyKeys = new(StringComparer.OrdinalIgnoreCase)
    {
        "trialModeValue",
        "TrialModeEnabled",
        "OutputEncryptionKey",
    };

    internal const string SecretStandIn = "redacted";

    internal const string MessageFormatOption = "--message-format";

    internal const string ProtocolFormat = "sc-run/1";

    /// <summary>
    /// Produces eight digits, a dot and six digits, the same shape ExecutionTimestampPattern
    /// accepts.
    /// </summary>
    private const string TimestampFormat = "yyyyMMdd.HHmmss";

    [GeneratedRegex(@"^\d{8}\.\d{6}$")]
    private static partial Regex ExecutionTimestampPattern();

    internal static List<string> Version() =>
        ["--version", MessageFormatOption, "json"];

    /// <summary>
    /// The plan run gets no output, reports or log directories, only the language, input and
    /// parameters.
    /// </summary>
    internal static List<string> Plan(
        string language,
        string inputPath,
        IReadOnlyDictionary<string, string>? parameters)
    {
        var arguments = new List<string>
        {
            "-l", language,
            "-i", inputPath,
            "--plan",
            MessageFormatOption, "json",
        };
        AddParameters(arguments, parameters);
        return arguments;
    }

    internal static List<string> Execute(
        string language,
        WorkerExecutionParameters parameters,
        string? logFilePath)
    {
        var arguments = new List<string>
        {
            "-l", language,
            "-i", parameters.InputPath,
            MessageFormatOption, "json",
        };
        // Each AddOption call omits its option entirely when the value is null or empty.
        AddOption(arguments, "--output-dir", parameters.OutputPath);
        AddOption(arguments, "--reports-dir", parameters.ReportsPath);
        AddOption(arguments, "--logs-dir", parameters.LogsPath);
        AddOption(arguments, "--log-file", logFilePath);
        // A malformed timestamp yields null here, so the option is left out.
        AddOption(arguments, "--execution-start-timestamp", ExecutionTimestampOf(parameters));
        AddParameters(arguments, parameters.AdditionalParameters);
        return arguments;
    }

    /// <summary>
    /// Returns null without a logs directory; otherwise the name is ConversionLog.{stamp}.log,
    /// using the local time when the given timestamp is missing or malformed.
    /// </summary>
    internal static string? EngineLogFile(WorkerExecutionParameters parameters)
    {
        if (string.IsNullOrEmpty(parameters.LogsPath))
        {
            return null;
        }
        var stamp = ExecutionTimestampOf(parameters)
            ?? DateTime.Now.ToString(TimestampFormat, CultureInfo.InvariantCulture);
        return Path.Combine(parameters.LogsPath, $"ConversionLog.{stamp}.log");
    }

    private static string? ExecutionTimestampOf(WorkerExecutionParameters parameters)
    {
        var timestamp = parameters.ExecutionMetadata?.ExecutionStartTimestamp;
        return timestamp is not null && ExecutionTimestampPattern().IsMatch(timestamp)
            ? timestamp
            : null;
    }

    private static void AddOption(List<string> arguments, string option, string? value)
    {
        if (!string.IsNullOrEmpty(value))
        {
            arguments.Add(option);
            arguments.Add(value);
        }
    }

    private static void AddParameters(
        List<string> arguments,
        IReadOnlyDictionary<string, string>? parameters)
    {
        if (parameters is null)
        {
            return;
        }
        foreach (var parameter in parameters)
        {
            // Skipped before ValueFor, so controller-only keys never appear even in redacted form.
            if (ControllerOnlyKeys.Contains(parameter.Key))
            {
                continue;
            }
            arguments.Add("--parameter");
            arguments.Add($"{parameter.Key}={ValueFor(parameter)}");
        }
    }

    /// <summary>
    /// An empty secret stays empty, giving e.g. "LicenseKey=", so the child still sees the key was
    /// set without a value.
    /// </summary>
    private static string ValueFor(KeyValuePair<string, string> parameter) =>
        SecretKeys.Contains(parameter.Key) && !string.IsNullOrEmpty(parameter.Value)
            ? SecretStandIn
            : parameter.Value;
}
