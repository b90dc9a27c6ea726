namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Builds the command a user re-runs to recreate an SPCS orchestrator or worker: it carries the
/// compute pool and any options added to it, and ends in <c>--yes</c>.
/// </summary>
internal sealed class SpcsSetupRecreateCommand
{
    private readonly System.Text.StringBuilder command;

    /// <summary>
    /// The compute pool is added through Option, so a blank pool leaves the flag out rather than
    /// emitting a bare --compute-pool.
    /// </summary>
    private SpcsSetupRecreateCommand(string serviceBranch, string computePool)
    {
        command = new System.Text.StringBuilder($"scai data {serviceBranch} setup");

        Option("--compute-pool", computePool);
    }


    /// <summary>
    /// Example: ForOrchestrator("POOL").Build() gives "scai data orchestrator setup --compute-pool
    /// POOL --yes".
    /// </summary>
    internal static SpcsSetupRecreateCommand ForOrchestrator(string computePool) =>
        new("orchestrator", computePool);

    internal static SpcsSetupRecreateCommand ForWorker(string computePool) =>
        new("worker", computePool);

    /// <summary>Appends a <c>flag value</c> option, skipping null or blank values.</summary>
    internal SpcsSetupRecreateCommand Option(string flag, string value)
    {
        if (!string.IsNullOrWhiteSpace(value))
        {
            // Values are appended as they are, without quoting, so a value containing spaces
            // splits into several arguments.
            command.Append($" {flag} {value}");
        }
        return this;
    }

    /// <summary>Appends a bare flag, when enabled.</summary>
    internal SpcsSetupRecreateCommand Switch(string flag, bool enabled)
    {
        if (enabled)
        {
            command.Append($" {flag}");
        }
        return this;
    }

    /// <summary>
    /// Build adds --yes each time it is called without changing the builder, so repeated calls give
    /// the same string.
    /// </summary>
    internal string Build()
    {
        // --yes keeps the suggested command non-interactive.
        return $"{command} --yes";
    }
}
