/*
 * Drives a Spectre progress display for the testbed load. The constructor adds one task per phase
 * in use, and two IProgress callbacks, Load and Migrate, move those tasks as reports arrive. Which
 * tasks exist depends on sourceOnly and skipClear, so every optional task is null-checked before
 * use. Settle fills each remaining task to its maximum once the work has finished.
 */
using LoadProgress =
    Snowflake.SnowConvert.Jobs.Orchestrators.Testbed.SourceLoadProgress;
using MigrateProgress =
    Snowflake.SnowConvert.Jobs.Orchestrators.Testbed.SourceMigrateResult;

using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// The load command's progress display: one task per phase
/// — clear, empty target, stage, load, migrate.
/// </summary>
internal sealed class TestbedLoadProgressRenderer
{
    /// <summary>
    /// Null when its phase is not shown; only the load task is always created.
    /// </summary>
    private readonly ProgressTask? _clearStep;
    private readonly ProgressTask? _emptyStep;
    private readonly ProgressTask? _stageStep;
    private readonly ProgressTask _loadStep;
    private readonly ProgressTask? _migrateStep;

    /// <summary>
    /// Counts finished migrate reports. It is updated with Interlocked.Increment so concurrent
    /// reports each get a distinct count.
    /// </summary>
    private int _migrateDone;

    public IProgress<LoadProgress> Load { get; }

    public IProgress<MigrateProgress> Migrate { get; }

    public TestbedLoadProgressRenderer(ProgressContext ctx, bool sourceOnly, bool skipClear)
    {
        // skipClear drops the clear and empty tasks; sourceOnly drops the empty, stage and migrate
        // tasks. With both flags set, only the load task remains.
        _clearStep = skipClear
            ? null
            : ctx.AddTask("Clearing source tables", new ProgressTaskSettings { MaxValue = 1 });
        _emptyStep = sourceOnly || skipClear
            ? null
            : ctx.AddTask("Emptying Snowflake targets", new ProgressTaskSettings { MaxValue = 1 });
        // Staging starts indeterminate because it has no total until OnLoad sees a staging report
        // that marks completion.
        _stageStep = sourceOnly
            ? null
            : ctx.AddTask("Staging CSVs to Snowflake", autoStart: true)
                 .IsIndeterminate();
        _loadStep = ctx.AddTask("Loading source tables", new ProgressTaskSettings { MaxValue = 1 });
        _migrateStep = sourceOnly
            ? null
            : ctx.AddTask("Loading into Snowflake", new ProgressTaskSettings { MaxValue = 1 });

        // Both callbacks are created once here; callers hand the Load and Migrate properties to
        // the work they run.
        Load = new InlineProgress<LoadProgress>(OnLoad);
        Migrate = new InlineProgress<MigrateProgress>(OnMigrate);
    }

    /// <summary>
    /// Marks every phase as complete once the work has finished.
    /// </summary>
    public void Settle()
    {
        if (_clearStep is not null)
        {
            _clearStep.Value = _clearStep.MaxValue;
        }

        if (_emptyStep is not null)
        {
            _emptyStep.Value = _emptyStep.MaxValue;
        }

        if (_stageStep is not null)
        {
            // The stage task leaves indeterminate mode before it is filled, so it displays as a
            // finished bar.
            _stageStep.IsIndeterminate(false);
            _stageStep.Value = _stageStep.MaxValue;
        }

        _loadStep.Value = _loadStep.MaxValue;

        if (_migrateStep is not null)
        {
            _migrateStep.Value = _migrateStep.MaxValue;
        }
    }

    private void OnLoad(LoadProgress p)
    {
        string name = Markup.Escape(p.Table);
        if (p.Phase == SourceLoadPhase.Emptying)
        {
            if (_emptyStep is not null)
            {
                // MaxValue is at least 1, so a report with Total 0 still gives a valid range;
                // Completed is applied as reported.
                _emptyStep.MaxValue = Math.Max(1, p.Total);
                _emptyStep.Value = p.Completed;
                _emptyStep.Description = $"Emptying Snowflake targets — {name}";
            }
            return;
        }

        if (p.Phase == SourceLoadPhase.Staging)
        {
            if (_stageStep is not null)
            {
                _stageStep.Description = $"Staging CSVs to Snowflake — {name}";
                // Staging becomes determinate only when a report shows everything done, for
                // example Completed 4 of Total 4. Earlier reports only change the table name in
                // the description.
                if (p.Total > 0 && p.Completed >= p.Total)
                {
                    _stageStep.IsIndeterminate(false);
                    _stageStep.MaxValue = p.Total;
                    _stageStep.Value = p.Total;
                }
            }
            return;
        }

        // Clearing falls back to the load task when no clear task exists.
        ProgressTask step = p.Phase == SourceLoadPhase.Clearing && _clearStep is not null
            ? _clearStep
            : _loadStep;
        // Same clamp as the emptying step: a Total of 0 becomes a maximum of 1.
        step.MaxValue = Math.Max(1, p.Total);
        step.Value = p.Completed;
        step.Description = p.Phase == SourceLoadPhase.Clearing
            ? $"Clearing source tables — {name}"
            : $"Loading source tables — {name}";

        // Each clearing or loading report sets the migrate task's maximum to that report's total,
        // so migrate progress is measured against the most recent total seen.
        if (_migrateStep is not null)
        {
            _migrateStep.MaxValue = Math.Max(1, p.Total);
        }
    }

    private void OnMigrate(MigrateProgress m)
    {
        if (_migrateStep is null)
        {
            return;
        }

        // Running reports only rename the task; any other phase counts as one finished item.
        if (m.Phase == MigratePhase.Running)
        {
            _migrateStep.Description = $"Loading into Snowflake — {Markup.Escape(m.Table)}";
            return;
        }

        // The local counter, not a value from the report, sets progress: after three finished
        // reports the bar stands at 3. InFlight only adds text to the description.
        int done = Interlocked.Increment(ref _migrateDone);
        _migrateStep.Value = done;
        _migrateStep.Description = m.InFlight > 0
            ? $"Loading into Snowflake — {done:N0} done, {m.InFlight:N0} in flight"
            : $"Loading into Snowflake — {done:N0} done";
    }
}
