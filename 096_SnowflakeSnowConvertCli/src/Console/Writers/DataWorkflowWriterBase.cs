using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Base class for all "cloud data job" writers - the shared shape behind data-migration,
/// data-validation, and test-generation.
///
/// <list type="bullet">
///   <item><description>
///   <see cref="WriteStatusHeader(string)"/> - the status banner + connection identity.
///   </description></item>
///   <item><description>
///   <see cref="WriteLiveUpdatesAsync(Func{LiveDisplayContext, Task})"/> - the single
///   Spectre Live region used while workers report progress.
///   </description></item>
/// </list>
///
/// Each concrete writer implements
/// <see cref="WriteResults(TState)"/> (per-job results shape), <see cref="JobTitle"/>
/// (banner label), and <see cref="WriteProgressStatus(string)"/> (Live-frame payload).
/// </summary>
public abstract class DataWorkflowWriterBase<TOptions, TState>(
    IAnsiConsole console,
    ConfigDisplayContext context
) : IResultWriter<TOptions, TState>
    where TOptions : class
    where TState : class
{
    protected IAnsiConsole Console { get; } = console;
    protected ConfigDisplayContext Context { get; } = context;

    /// <summary>
    /// Banner label and configuration-header word. Examples: "Data Validation",
    /// "Data Migration", "Test Generation".
    /// </summary>
    public abstract string JobTitle { get; }

    public virtual bool SupportsProgressBar => true;

    public abstract void WriteResults(TState result);
    public abstract string WriteProgressStatus(string currentAction);

    /// <summary>
    /// Render job-specific configuration rows into <paramref name="configTable"/>.
    /// The base class calls this between the banner and the
    /// shared connection-identity rows.
    /// </summary>
    protected abstract void BuildConfigRows(Table configTable, TOptions options);

    /// <summary>
    /// Renders the cloud-job configuration block. Banner + the
    /// job-specific rows from <see cref="BuildConfigRows(Table, TOptions)"/> + shared
    /// connection-identity rows.
    ///
    /// <see cref="ConfigDisplayContext.WorkflowConfigPath"/> and
    /// <see cref="ConfigDisplayContext.WorkerConfigPath"/> render only when set.
    /// </summary>
    public void WriteOptions(TOptions options)
    {
        // The null fallback keeps the header from printing "null" if a subclass returns null for
        // JobTitle.
        Console.CliHeader($"{JobTitle ?? ""}");

        var configTable = ConsoleFormatters.CreateConfigTable(labelWidth: 20);
        // Job-specific rows go first so the shared identity and provenance rows always end the
        // table, whatever the job adds.
        BuildConfigRows(configTable, options);

        // Connection-identity rows follow the job-specific rows.
        DataConnectionIdentity? id = Context.Identity;
        // Identity is optional on the context; when absent the table holds only job rows and any
        // config paths.
        if (id is not null)
        {
            DataIdentitySection.AppendTo(configTable, id);
        }

        // Provenance rows for the Configuration block, rendered only when the paths are set.
        if (!string.IsNullOrWhiteSpace(Context.WorkflowConfigPath))
        {
            ConsoleFormatters.AddConfigRow(configTable, "Workflow config", Context.WorkflowConfigPath);
        }

        if (!string.IsNullOrWhiteSpace(Context.WorkerConfigPath))
        {
            ConsoleFormatters.AddConfigRow(configTable, "Worker config", Context.WorkerConfigPath);
        }

        Console.Write(configTable);
        Console.Spacing();

        // Runs after the table and spacing are written, so anything a subclass prints appears
        // below the Configuration block.
        AfterOptions();
    }

    /// <summary>
    /// Renders the workflow Status panel: the banner + the "Workflow: &lt;name&gt;" row +
    /// the connection-identity table. Called by each data job's Status
    /// code path before per-phase panels render.
    /// </summary>
    public void WriteStatusHeader(string workflowName)
    {
        Console.CliHeader($"{JobTitle} Status");
        Console.Spacing();

        Console.InfoLine("Workflow", workflowName);

        // Connection rows - same shared block the Configuration table uses.
        DataIdentitySection.WriteConfigTable(Console, Context.Identity);
        Console.Spacing();
    }

    /// <summary>
    /// Optional hook fired right after <see cref="WriteOptions"/> finishes. The default
    /// does nothing.
    /// </summary>
    protected virtual void AfterOptions()
    {
    }

    /// <summary>
    /// Opens the single Live region for cloud progress output. The region is cleared
    /// when the action completes.
    /// </summary>
    public Task WriteLiveUpdatesAsync(Func<LiveDisplayContext, Task> action) =>
        LiveDisplayRunner.RunAsync(
            Console,
            $"Initializing Cloud {JobTitle}...",
            autoClear: true,
            swallowCancellation: false,
            action);

    /// <summary>
    /// The post-launch confirmation: success message, then the workflow name and the
    /// status/watch follow-up commands.
    /// </summary>
    protected void WriteWorkflowCreated(
        string successMessage,
        string branch,
        string? workflowName,
        string? note = null)
    {
        Console.Spacing();
        Console.Success(successMessage);
        Console.Spacing();

        // Without a workflow name there is nothing to query, so only the success message is
        // printed and the follow-up commands are skipped.
        if (string.IsNullOrEmpty(workflowName))
        {
            return;
        }

        // For example branch "migrate" and name "wf1" give "scai data migrate status wf1"; the
        // name is escaped only in the markup line below, not in this command text.
        var statusCmd = $"scai data {branch} status {workflowName}";
        Console.MarkupLine($"[bold]Workflow Name:[/] {workflowName.EscapeMarkup()}");
        Console.Spacing();
        if (note != null)
        {
            // The note is passed as markup, so any brackets in it are interpreted by Spectre
            // rather than printed literally.
            Console.MarkupLine(ConsoleFormatters.Dim(note));
        }

        Console.MarkupLine(ConsoleFormatters.Dim($"To check progress, run: {statusCmd}"));
        Console.MarkupLine(ConsoleFormatters.Dim($"To watch until completion: {statusCmd} --watch"));
    }

    /// <summary>
    /// Writes the per-table failure breakdown followed by the next-steps guidance
    /// described by <paramref name="copy"/>.
    /// </summary>
    internal void WriteFailureBreakdown(
        IReadOnlyList<FailureRow> failed,
        NextStepsCopy copy)
    {
        WorkflowFailureRenderer.WriteTableErrors(Console, failed);
        // The failure count passed on is the number of rows in the breakdown, so the next steps
        // refer to the same set of tables.
        WorkflowFailureRenderer.WriteNextSteps(Console, failed.Count, copy);
    }
}
