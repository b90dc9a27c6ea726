using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Doctor;

/// <summary>
/// Renders the doctor result in human form. JSON output goes through
/// <see cref="IJsonEnvelopeWriter"/> so this interface exposes only the console
/// representation. Compact variants drive the inline checks emitted by
/// `data package` / `data test` when `migration.toml` is malformed.
/// </summary>
public interface IDoctorResultWriter
{
    /// <summary>
    /// Writes the full console form of the doctor result; JSON output is never produced here.
    /// </summary>
    void WriteResult(DoctorResult result);

    /// <summary>
    /// Writes the short form used by the inline checks run from other data commands.
    /// </summary>
    void WriteCompactResult(DoctorResult result);

    /// <summary>
    /// Renders a pre-collected list of checks using the compact Pass/Fail/Inc
    /// glyph layout. Used by `data test` to splice IoC and MCTC checks together
    /// when only `migration.toml` triggers the inline doctor.
    /// </summary>
    void WriteCompactChecks(IReadOnlyList<DoctorCheck> checks);
}
