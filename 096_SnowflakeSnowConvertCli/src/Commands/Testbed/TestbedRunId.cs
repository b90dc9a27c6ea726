#nullable enable
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Run correlation id for the managed testbed path. An externally supplied id is read from the
/// environment and written onto the run's common tags as <c>traceId</c>; otherwise one is generated.
/// </summary>
public static class TestbedRunId
{
    /// <summary>
    /// Environment variable through which an externally supplied run id is provided.
    /// </summary>
    public const string EnvironmentVariable = "SCAI_TESTBED_RUN_ID";

    /// <summary>
    /// Longest accepted identifier.
    /// </summary>
    public const int MaxLength = 64;

    /// <summary>
    /// Reads the run id from the environment.
    /// </summary>
    /// <returns>
    /// The trimmed value of <see cref="EnvironmentVariable"/> when it is set to a non-blank
    /// value of at most <see cref="MaxLength"/> characters; <c>null</c> otherwise.
    /// </returns>
    public static string? FromEnvironment() => FromEnvironment(Environment.GetEnvironmentVariable);

    /// <inheritdoc cref="FromEnvironment()" />
    /// <param name="getEnvironmentVariable">Lookup used to read the variable; injected for testing.</param>
    public static string? FromEnvironment(Func<string, string?> getEnvironmentVariable)
    {
        // Surrounding whitespace is trimmed before the length and character checks, so padded
        // values of up to 64 real characters pass.
        var value = getEnvironmentVariable(EnvironmentVariable)?.Trim();
        return IsAcceptable(value) ? value : null;
    }

    /// <summary>
    /// Writes the run id onto the command's common tags as <c>traceId</c>. A configured id always
    /// wins; otherwise an existing <c>traceId</c> is kept and a new one is generated when absent.
    /// </summary>
    /// <param name="commonTags">The run's mutable common-tag map.</param>
    /// <param name="configuredRunId">
    /// The identifier passed to the command, already validated to an acceptable value, or
    /// <c>null</c> to keep or generate one.
    /// </param>
    internal static void Tag(Dictionary<string, string>? commonTags, string? configuredRunId)
    {
        // With no tag map there is nowhere to record the id, so nothing is generated.
        if (commonTags is null)
        {
            return;
        }

        if (configuredRunId is not null)
        {
            // Overwrites any existing traceId; the caller must pass an already validated id.
            commonTags["traceId"] = configuredRunId;
            return;
        }

        // Keeps an existing traceId so repeated tagging of the same run yields one stable id.
        if (!commonTags.ContainsKey("traceId"))
        {
            commonTags["traceId"] = Generate();
        }
    }

    /// <summary>
    /// Produces a new run id.
    /// </summary>
    public static string Generate()
    {
        return TraceIdGenerator.Create();
    }

    private static bool IsAcceptable(string? value)
    {
        // Length is counted in UTF-16 chars after trimming; for example a 65-character id is
        // refused and yields null.
        if (string.IsNullOrEmpty(value) || value.Length > MaxLength)
        {
            return false;
        }

        // Restricted to identifier-safe characters; a value made only of dots is refused.
        return value.All(static c => char.IsAsciiLetterOrDigit(c) || c is '-' or '.' or '_')
            && !value.All(static c => c == '.');
    }
}
