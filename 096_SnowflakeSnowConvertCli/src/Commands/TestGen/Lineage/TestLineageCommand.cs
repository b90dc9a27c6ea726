/*
 * Runs the lineage extraction through the injected ILineageRunner and reports how it went. The
 * settings are copied into a CSnakesEtlLineageInput, and the runner streams each output line to
 * the console while it works. The run's Success flag alone decides the command's result. A failed
 * run becomes error TST0006 carrying the runner's message. A successful run either sets the JSON
 * envelope result or prints the report path, never both.
 */
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Jobs.Orchestrators.EtlLineage;
using Snowflake.SnowConvert.Jobs.Orchestrators.EtlLineage.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Lineage;

/// <summary>
/// <c>scai test lineage</c> — run the CSnakes extraction and emit the cross-workflow
/// lineage report (cur_lineage.json).
/// </summary>
public class TestLineageCommand(CommandDependencies dependencies, ILineageRunner runner)
    : SimpleCommandBase<TestLineageSettings>(dependencies)
{
    protected override string CommandName => "lineage";
    protected override bool RequiresProject => false;
    protected override bool SupportsOfflineMode => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        TestLineageSettings settings,
        CancellationToken cancellationToken)
    {
        // Every setting passes through unchanged and unchecked, and only its name can differ: Only
        // becomes OnlyWorkflow.
        var runnerInput = new CSnakesEtlLineageInput
        {
            RegistryDir = settings.RegistryDir,
            XmlDir = settings.XmlDir,
            DdlDir = settings.DdlDir,
            EtlType = settings.EtlType,
            CurOnly = settings.CurOnly,
            XmlOnly = settings.XmlOnly,
            Output = settings.Output,
            OnlyWorkflow = settings.Only,
            EmitMermaid = settings.EmitMermaid,
            FailOnGap = settings.FailOnGap,
        };

        // Run the extraction and relay each output line to the console.
        var run = runner.Run(runnerInput, line => this.Console.WriteLine(line), cancellationToken);
        // Once the run fails, the code returns right away, so no JSON result is set and no success
        // line is printed.
        if (!run.Success)
        {
            // When the runner gives no message, "unknown error" fills the details slot so it is
            // never null.
            return Task.FromResult(Result.Failure(Result.CreateError("TST0006", ("details", run.ErrorMessage ?? "unknown error"))));
        }

        // In JSON mode the path line is not printed, and the run is reported through the envelope.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(TestLineageJsonResult.From(run));
        }
        else if (!string.IsNullOrEmpty(run.OutputPath))
        {
            // A successful run with a null or empty OutputPath prints nothing beyond the lines the
            // runner already relayed.
            this.Console.MarkupLineInterpolated($"[green]Lineage report written to[/] {run.OutputPath}");
        }

        // The work is synchronous, so the result is wrapped in a completed task.
        return Task.FromResult(Result.Success());
    }
}
