using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller.Model;

namespace Snowflake.SnowConvert.Jobs.Controller.Rust;

/// <summary>
/// Turns how a Rust run ended into the execution result the controller reports.
/// </summary>
internal static class RustRunResult
{
    private const string ProcessorName = "SnowConvert";

    /// <summary>
    /// A child scai killed never ran to its end; neither did one that crashed (an exit other than
    /// 0, success, or 1, a failure the engine reported itself).
    /// </summary>
    internal static bool RanToItsOwnEnd(RustChildExit exit) => !exit.KilledByScai && exit.ExitCode is 0 or 1;

    internal static CodeProcessorExecutionResult Create(RustChildExit exit, RustSummary? summary, RustError? error)
    {
        if (exit.KilledByScai)
        {
            return Result(FinalResult.Cancelled, "The Rust engine run was cancelled.");
        }

        if (exit.ExitCode == 0 && summary is not null)
        {
            var details = new Dictionary<string, string>
            {
                ["Files"] = summary.Files.ToString(System.Globalization.CultureInfo.InvariantCulture),
                ["Converted"] = summary.Converted.ToString(System.Globalization.CultureInfo.InvariantCulture),
                ["Failed"] = summary.Failed.ToString(System.Globalization.CultureInfo.InvariantCulture),
            };
            var finalResult = summary.Failed > 0 ? FinalResult.WithIssues : FinalResult.Success;
            return new CodeProcessorExecutionResult(ProcessorName, new ExecutionStatus(finalResult), details);
        }

        if (error is not null && RanToItsOwnEnd(exit))
        {
            return Result(FinalResult.Failed, error.Message);
        }

        return Crashed(ExitedUnexpectedly(exit));
    }

    internal static CodeProcessorExecutionResult Refused(string message) => Result(FinalResult.Failed, message);

    internal static CodeProcessorExecutionResult Crashed(string message) => Result(FinalResult.Crashed, message);

    /// <summary>
    /// Describes an exit the caller did not expect, with the engine's last diagnostics.
    /// </summary>
    internal static string ExitedUnexpectedly(RustChildExit exit)
    {
        var text = exit.KilledByScai
            ? "The Rust engine (scrat) was stopped by scai."
            : $"The Rust engine (scrat) exited with code {exit.ExitCode}.";
        return string.IsNullOrWhiteSpace(exit.StderrTail) ? text : $"{text} Its last output: {exit.StderrTail}";
    }

    private static CodeProcessorExecutionResult Result(FinalResult finalResult, string message) =>
        new(ProcessorName, new ExecutionStatus(finalResult, new CodeProcessorException(message)));
}
