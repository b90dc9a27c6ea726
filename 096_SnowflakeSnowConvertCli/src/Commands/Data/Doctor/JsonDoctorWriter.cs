/*
 * Emits Doctor results through a JSON envelope instead of styled console output. Both the full and
 * compact result calls set the envelope result to a single object. That object holds the failure
 * and warning flags, each check's fields with its status as text, and the recommendations. Compact
 * checks instead add one envelope warning per failing or warning check, coded by status, and leave
 * passing checks out.
 */
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Doctor;

/// <summary>
/// JSON console writer for Doctor diagnostic results.
/// </summary>
public sealed class JsonDoctorWriter : IDoctorResultWriter
{
    private readonly IJsonEnvelopeWriter _envelope;

    /// <summary>Warning code emitted for a non-passing preflight check.</summary>
    public const string PreflightWarningCode = "PREFLIGHT_CHECK_WARNING";

    /// <summary>Warning code emitted for a failing preflight check.</summary>
    public const string PreflightFailedCode = "PREFLIGHT_CHECK_FAILED";

    /// <summary>Initializes a new instance of the <see cref="JsonDoctorWriter"/> class.</summary>
    public JsonDoctorWriter(IJsonEnvelopeWriter envelope)
    {
        _envelope = envelope;
    }

    /// <inheritdoc />
    public void WriteResult(DoctorResult result)
    {
        // Status is serialized by enum name through ToString, so consumers match on names such as
        // "Fail" rather than numbers.
        _envelope.SetResult(new
        {
            hasFailures = result.HasFailures,
            hasWarnings = result.HasWarnings,
            checks = result.Checks.Select(c => new
            {
                label = c.Label,
                status = c.Status.ToString(),
                detail = c.Detail,
                suggestion = c.Suggestion,
                section = c.Section,
            }),
            recommendations = new
            {
                advice = result.Recommendations.Advice,
                suggestedMaxThreads = result.Recommendations.SuggestedMaxThreads,
            },
        });
    }

    /// <inheritdoc />
    public void WriteCompactResult(DoctorResult result)
    {
        // The JSON output has no separate compact form, so this produces the same envelope result
        // as the full call.
        WriteResult(result);
    }

    /// <inheritdoc />
    public void WriteCompactChecks(IReadOnlyList<DoctorCheck> checks)
    {
        foreach (var check in checks)
        {
            if (check.Status is DoctorCheckStatus.Warning or DoctorCheckStatus.Fail)
            {
                _envelope.AddWarning(
                    PreflightCheckWarningCode(check.Status),
                    PreflightCheckMessage(check));
            }
        }
    }

    private static string PreflightCheckWarningCode(DoctorCheckStatus status)
    {
        // Fail maps to the failed code; Warning, the only other status that reaches here, maps to
        // the warning code.
        return status == DoctorCheckStatus.Fail ? PreflightFailedCode : PreflightWarningCode;
    }

    private static string PreflightCheckMessage(DoctorCheck check)
    {
        // Joins the non-blank detail and suggestion with a space; for example, detail "x" with a
        // blank suggestion gives the label, a colon and "x", and with both blank the message is
        // just the label.
        var detail = string.Join(" ", new[] { check.Detail, check.Suggestion }
            .Where(p => !string.IsNullOrWhiteSpace(p)));
        return detail.Length == 0 ? check.Label : $"{check.Label}: {detail}";
    }
}
