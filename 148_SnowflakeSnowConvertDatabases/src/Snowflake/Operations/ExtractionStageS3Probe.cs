using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Diagnostics;
using Snowflake.SnowConvert.Databases.Snowflake;
using Snowflake.SnowConvert.Databases.Utils;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

/// <summary>
/// Snowflake-side checks for an S3 extraction destination.
/// Takes an already-opened executor so it does not own connection setup.
/// </summary>
internal static class ExtractionStageS3Probe
{
    /// <summary>
    /// Snowflake identifiers are the only thing we later interpolate into SQL.
    /// Allowlist them before the two queries below build identifier references.
    /// </summary>
    private static readonly Regex SafeIntegrationName = new(
        @"^[A-Za-z_][A-Za-z0-9_$]*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public static async Task<IReadOnlyList<DiagnosticCheck>> ProbeAsync(
        IDbExecutor executor,
        ISnowflakePrivilegeProber privilegeProber,
        ILogger logger,
        string stageFqn,
        string expectedUnloadS3Url)
    {
        // A marked destination is a relative suffix, not a full URL, so it is kept as-is;
        // normalising it would return null or reshape it before LocationsAlign tests it with
        // IsMarked.
        var suffixOnly = ExtractionRelativePrefix.IsMarked(expectedUnloadS3Url);
        var expected = suffixOnly
            ? expectedUnloadS3Url
            : S3StageLocation.Normalize(expectedUnloadS3Url) ?? expectedUnloadS3Url;
        var checks = new List<DiagnosticCheck>();

        // The write probe does not depend on DESC STAGE, so it runs and reports even when the
        // stage cannot be described.
        checks.Add(await ProbeWriteAsync(privilegeProber, executor, stageFqn));

        // The description is fetched once and shared by the location and integration checks, so
        // both see the same URL and integration.
        var description = await DescribeStageAsync(executor, logger, stageFqn);
        checks.Add(LocationCheck(stageFqn, expected, description));

        // Without a described URL there is nothing to test coverage against, so the integration
        // check is left out rather than reported as a second failure.
        if (description.Error is not null || description.Url is null)
        {
            return checks;
        }

        // A marked destination has no full URL of its own; once the stage URL has matched its
        // suffix, that stage URL stands in as the location the allowed list must cover.
        var expectedForCoverage = suffixOnly ? description.Url : expected;
        checks.Add(await IntegrationCheckAsync(
            executor, logger, stageFqn, description.Integration, expectedForCoverage));

        return checks;
    }

    /// <summary>
    /// Probe 1 — WRITE, on the exact stage `GenerateUnloadCopy` uses.
    ///
    /// The REMOVE is over an empty prefix, so the DELETE it issues matches no
    /// objects and never reaches `s3:DeleteObject`.
    ///
    /// `s3:DeleteObject` is still not proven by this empty path.
    /// </summary>
    private static async Task<DiagnosticCheck> ProbeWriteAsync(
        ISnowflakePrivilegeProber privilegeProber,
        IDbExecutor executor,
        string stageFqn)
    {
        var writable = await privilegeProber.ProbeStageWriteAsync(executor, stageFqn);
        return writable
            ? new DiagnosticCheck(
                WriteLabel(stageFqn),
                DiagnosticStatus.Pass,
                $"REMOVE on an empty prefix succeeded, so the current role has WRITE on {stageFqn}. "
                + "An empty REMOVE does not call s3:DeleteObject.")
            : new DiagnosticCheck(
                WriteLabel(stageFqn),
                DiagnosticStatus.Fail,
                $"The current role cannot write to {stageFqn}, or the stage is not visible. "
                + "This probe does not check s3:DeleteObject.");
    }

    /// <summary>
    /// Probe 2 — the stage's URL is the one the unload requires.
    ///
    /// `DESC STAGE` gives the bucket/prefix the stage actually points at. The
    /// unload target is `UnloadLocationResolver.S3Destination.ToUri()`.
    /// The caller normalises that target for comparison; a drift is Fail because
    /// objects written to one URI are not visible to a stage pointed at the other.
    /// </summary>
    private static DiagnosticCheck LocationCheck(
        string stageFqn,
        string expected,
        StageDescription description)
    {
        // A failed DESC STAGE is reported here as the location failure, carrying Snowflake's
        // innermost message.
        if (description.Error is not null)
        {
            return new DiagnosticCheck(
                LocationLabel(stageFqn),
                DiagnosticStatus.Fail,
                $"Could not describe {stageFqn}, so its URL was not compared with the extraction destination. "
                + $"Snowflake reported: {description.Error}");
        }

        // A URL that Normalize rejected as non-cloud arrives here as null as well, so a local
        // stage path fails this check.
        if (description.Url is null)
        {
            return new DiagnosticCheck(
                LocationLabel(stageFqn),
                DiagnosticStatus.Fail,
                $"DESC STAGE {stageFqn} did not return a URL, so it was not compared with {expected}.");
        }

        if (!LocationsAlign(description.Url, expected))
        {
            return new DiagnosticCheck(
                LocationLabel(stageFqn),
                DiagnosticStatus.Fail,
                $"Stage {stageFqn} URL is {description.Url}, but the extraction destination is {expected}. "
                + "Files written to one prefix are not visible to a stage pointed at the other.");
        }

        return new DiagnosticCheck(
            LocationLabel(stageFqn),
            DiagnosticStatus.Pass,
            $"Stage {stageFqn} URL matches the extraction destination {expected}.");
    }

    /// <summary>
    /// Probe 3 — `USAGE` on the integration goes through Snowflake.
    ///
    /// `DESCRIBE STORAGE INTEGRATION` succeeding is the Pass: it is the statement
    /// Snowflake itself gates on USAGE. On top of that, the allowed-locations row
    /// has to cover the destination, and the integration must not be disabled.
    /// </summary>
    private static async Task<DiagnosticCheck> IntegrationCheckAsync(
        IDbExecutor executor,
        ILogger logger,
        string stageFqn,
        string? integration,
        string expected)
    {
        if (string.IsNullOrWhiteSpace(integration))
        {
            return new DiagnosticCheck(
                "Storage integration",
                DiagnosticStatus.Fail,
                $"Stage {stageFqn} has no STORAGE_INTEGRATION, so USAGE and the allowed locations could not be checked.");
        }

        // The name is interpolated straight into DESCRIBE, so anything beyond a plain identifier
        // is refused before any SQL is built, quoted identifiers included.
        if (!SafeIntegrationName.IsMatch(integration))
        {
            return new DiagnosticCheck(
                IntegrationLabel(integration),
                DiagnosticStatus.Fail,
                $"STORAGE_INTEGRATION {integration} on {stageFqn} is not a plain Snowflake identifier, "
                + "so it was not described.");
        }

        try
        {
            // A null result is treated as no rows, so it falls into the
            // missing-STORAGE_ALLOWED_LOCATIONS failure rather than throwing.
            var rows = await executor.ExecuteQueryAsync($"DESCRIBE STORAGE INTEGRATION {integration}") ?? [];

            var allowed = S3StageLocation.Property(rows, "STORAGE_ALLOWED_LOCATIONS");
            if (allowed is null)
            {
                return new DiagnosticCheck(
                    IntegrationLabel(integration),
                    DiagnosticStatus.Fail,
                    $"DESCRIBE STORAGE INTEGRATION {integration} did not return STORAGE_ALLOWED_LOCATIONS, "
                    + $"so coverage of {expected} could not be confirmed.");
            }

            // Coverage is tested before ENABLED, so a disabled integration that also misses the
            // destination is reported only as a coverage failure.
            if (!S3StageLocation.Covers(allowed, expected))
            {
                return new DiagnosticCheck(
                    IntegrationLabel(integration),
                    DiagnosticStatus.Fail,
                    $"Storage integration {integration} is usable by this role, but its allowed locations "
                    + $"do not cover the extraction destination {expected}. Allowed: {allowed}.");
            }

            var enabled = S3StageLocation.Property(rows, "ENABLED");
            // Only an explicit false fails; a missing ENABLED row does not block a Pass.
            if (enabled is not null && enabled.Equals("false", StringComparison.OrdinalIgnoreCase))
            {
                return new DiagnosticCheck(
                    IntegrationLabel(integration),
                    DiagnosticStatus.Fail,
                    $"Storage integration {integration} covers {expected}, but it is disabled.");
            }

            return new DiagnosticCheck(
                IntegrationLabel(integration),
                DiagnosticStatus.Pass,
                $"DESCRIBE STORAGE INTEGRATION {integration} succeeded, so this role has USAGE on it, "
                + $"and STORAGE_ALLOWED_LOCATIONS covers {expected}. "
                + "This does not verify s3:GetObject, s3:GetObjectVersion, or s3:DeleteObject.");
        }
        catch (Exception ex)
        {
            // The full exception goes to the debug log only; the check text carries just the
            // innermost message.
            logger.LogDebug(ex, "DESCRIBE STORAGE INTEGRATION failed for {Integration}", integration);
            return new DiagnosticCheck(
                IntegrationLabel(integration),
                DiagnosticStatus.Fail,
                $"Storage integration {integration} does not exist or this role lacks USAGE ON INTEGRATION. "
                + $"Snowflake reported: {ex.GetInnermostExceptionMessage()}");
        }
    }

    private static async Task<StageDescription> DescribeStageAsync(
        IDbExecutor executor, ILogger logger, string stageFqn)
    {
        try
        {
            // Both values come from the same row set; URL is normalised here, so LocationCheck and
            // LocationsAlign always see the canonical form or null.
            var rows = await executor.ExecuteQueryAsync($"DESCRIBE STAGE {stageFqn}") ?? [];
            return new StageDescription(
                S3StageLocation.Normalize(S3StageLocation.Property(rows, "URL")),
                S3StageLocation.Property(rows, "STORAGE_INTEGRATION"),
                null);
        }
        catch (Exception ex)
        {
            logger.LogDebug(ex, "DESCRIBE STAGE failed for {Stage}", stageFqn);
            return new StageDescription(null, null, ex.GetInnermostExceptionMessage());
        }
    }

    /// <summary>
    /// Labels derive from this operation's current args, so `EnsureLoadable` can
    /// recognise them whatever extraction destination the workflow carries.
    /// </summary>
    internal static string WriteLabel(string stageFqn) => $"WRITE on extraction stage {stageFqn}";
    /// <summary>
    /// These strings are matched elsewhere by their exact text, so changing their wording breaks
    /// that recognition.
    /// </summary>
    internal static string LocationLabel(string stageFqn) => $"Extraction location {stageFqn}";
    internal static string IntegrationLabel(string integration) => $"USAGE on storage integration {integration}";

    /// <summary>
    /// Both sides normalized, so `https://b.s3…/x/` matches `s3://b/x/`.
    /// A marked extraction destination compares its rendered Snowflake suffix
    /// against the end of the probed stage URL.
    /// Otherwise exact equality is required: a stage pointing at a *different*
    /// path under the right bucket still writes somewhere the customer does not
    /// read.
    /// </summary>
    internal static bool LocationsAlign(string stageUrl, string expected)
    {
        if (!ExtractionRelativePrefix.IsMarked(expected))
        {
            // Ordinal comparison is safe here because Normalize has already lowercased both sides.
            return string.Equals(stageUrl, expected, StringComparison.Ordinal);
        }

        // The suffix test ignores case because the stage URL side is lowercased while the rendered
        // suffix may not be.
        return stageUrl.EndsWith(
            ExtractionRelativePrefix.StageUrlSuffix(expected),
            StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// `Url` comes from a successful `DESC STAGE`. `Integration` is the stage's
    /// `STORAGE_INTEGRATION`, absent when the stage has none. `Error` means the
    /// description itself failed, and `Url` and `Integration` are then null.
    /// </summary>
    private sealed record StageDescription(string? Url, string? Integration, string? Error);
}
