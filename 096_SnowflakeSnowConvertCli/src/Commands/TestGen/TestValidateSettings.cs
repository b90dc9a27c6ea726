/*
 * Declares the validate command's options, together with the static checks and error builders that
 * TestValidateCommand.BuildOptions runs on them. The parser takes values as they are.
 * TryParseOnlyCases, IsValidIsolationRecovery and RecoveryStrategies are checked only once the
 * command builds its options, and each failure maps to its own error code (TST0017, TST0023 or
 * TST0021). OptionsIgnoredBySchemaOnly names the options the user gave that --schema-only would
 * not use, and the command turns that list into TST0019. A null string, a false flag or an empty
 * array all mean "not given".
 */
using System.Globalization;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen;

/// <summary>
/// Command settings for validating procedures in the validation environment.
/// </summary>
[ExcludeFromCodeCoverage]
public class TestValidateSettings : CommandSettings, ISnowflakeConnectionSettings
{
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use. Uses project/default connection if not specified.")]
    public string? Connection { get; set; }

    /// <summary>
    /// Null means the implicit default stage.
    /// </summary>
    [CommandOption("--baseline-stage <BASELINE_STAGE>")]
    [Description("Snowflake stage containing baselines. Uses implicit default stage if not specified.")]
    public string? BaselineStage { get; set; }

    /// <summary>
    /// The command also turns this on whenever --schema-only is set.
    /// </summary>
    [CommandOption("--create-schema")]
    [Description("Create the VALIDATION schema and objects before running.")]
    public bool CreateSchema { get; set; }

    /// <summary>
    /// Combining this with most other options is rejected through OptionsIgnoredBySchemaOnly.
    /// </summary>
    [CommandOption("--schema-only")]
    [Description("Create the VALIDATION schema and objects, then exit without discovering or running any tests.")]
    public bool SchemaOnly { get; set; }

    [CommandOption("--where <WHERE>")]
    [Description("SQL-like WHERE clause to filter code units (same syntax as 'scai code deploy --where'). A procedure it names by id (id = '...' or id IN (...)) is measured by --coverage even when out of scope.")]
    public string? Where { get; set; }

    [CommandOption("--include-dependencies")]
    [Description("When used with --where, also include dependencies of matched code units.")]
    public bool IncludeDependencies { get; set; }

    /// <summary>
    /// Nullable so that "not given" can be told apart from an explicit 1 when checking schema-only
    /// conflicts.
    /// </summary>
    [CommandOption("--workers <WORKERS>")]
    [Description("Number of parallel workers (default: 1 = sequential).")]
    public int? Workers { get; set; }

    [CommandOption("--output-dir <DIR>")]
    [Description("Write local result files to DIR (default: off; results go to Snowflake).")]
    public string? OutputDir { get; set; }

    [CommandOption("--coverage")]
    [Description("Collect SQL code coverage and write a report to .scai/coverage/report/. Source-anchored coverage supports SQL Server (T-SQL), Redshift, Teradata and Oracle procedures; other dialects report the converted view only. Measures the procedures in scope and those --where names by id.")]
    public bool Coverage { get; set; }

    /// <summary>
    /// The command sets Coverage to Coverage OR CoverageDebug, so this flag alone enables coverage.
    /// </summary>
    [CommandOption("--coverage-debug")]
    [Description("Also emit the coverage-debug.jsonl sidecar. Implies --coverage.")]
    public bool CoverageDebug { get; set; }

    [CommandOption("--database-bindings <PATH|NAME>")]
    [Description("A filesystem path, or a name listed under database_bindings in .scai/config/project.local.yml. The file maps canonical database names to physical databases. Lets parallel workers run the same seeded tests against their own database. Routes execution only: baseline identity is unchanged, so baselines captured before the binding still match.")]
    public string? DatabaseBindings { get; set; }

    [CommandOption("--restore-from-bindings <PATH>")]
    [Description("Path to a database-bindings.yml whose snow: values are the catalogs bound isolation restores mutated tables from. Joined to --database-bindings on canonical keys. The left side of either file is a token, not a catalog. Required with --isolation-strategy bound.")]
    public string? RestoreFromBindings { get; set; }

    /// <summary>
    /// The strategy names are not checked here. The value is compared against RecoveryStrategies
    /// only when --isolation-recovery is also given.
    /// </summary>
    [CommandOption("--isolation-strategy <STRATEGY>")]
    [Description("Override snow_cli_configuration.isolation_strategy for this run: clone, backup_restore, bound, rollback, time_travel, auto, or none. 'bound' attaches to the catalogs --database-bindings names instead of cloning, and restores each case's mutated tables from the catalogs --restore-from-bindings names; use it when those catalogs were provisioned for this run. 'rollback' needs no CREATE DATABASE: each data-changing procedure case runs in a transaction that is rolled back; read-only procedures run without one; data-changing BTEQ scripts are refused under rollback. A procedure it can't restore is reported as needing cloning and not run. 'time_travel' needs no CREATE DATABASE either: each procedure case runs on the deployed target and is put back with Time Travel; a procedure it can't put back is reported as needing cloning and not run, and data-changing BTEQ scripts are refused under time_travel. 'auto' uses the clone when the role can create and refresh it; after a refused create, the clone procedure an admin installed in the SnowConvert metadata database, if this role can see it; otherwise it picks rollback or time_travel per procedure; it keeps recovery records in the SnowConvert metadata database, which must exist and not be the target. 'none' skips the per-case restore too, so only a DML run's first case is compared against pristine data. Unset keeps the project's strategy ('clone' unless the project opted in). 'rollback' and 'time_travel', and 'auto' when it can't use a clone, run procedures on the live target and restore each case's changes; the opt-in to 'auto' is made in the plugin's testing setup, and this option applies a strategy for a single run.")]
    public string? IsolationStrategy { get; set; }

    /// <summary>
    /// Strategies that restore by Time Travel, and so accept --isolation-recovery. Under
    /// 'auto' the run chooses between them per procedure, so this is checked when the
    /// command builds its options rather than when the option is parsed.
    /// </summary>
    public static readonly IReadOnlyList<string> RecoveryStrategies = ["time_travel", "auto"];

    /// <summary>
    /// IsValidIsolationRecovery checks the value, which must be empty, "restore" or "keep".
    /// </summary>
    [CommandOption("--isolation-recovery <CHOICE>")]
    [Description("When an interrupted time_travel or auto run's tables were changed afterwards by something else: 'restore' puts them back (the newer changes are lost); 'keep' leaves them and discards the recovery record. Unset stops the run and names what changed.")]
    public string? IsolationRecovery { get; set; }

    /// <summary>
    /// Parsed by TryParseOnlyCases when the command builds its options.
    /// </summary>
    [CommandOption("--only-cases <CASES>")]
    [Description("Comma-separated 1-based case numbers (the N in '(case N)'). Validates only those rows of each matched test YAML; reported names keep their original numbers. Unset runs every case.")]
    public string? OnlyCases { get; set; }

    /// <summary>
    /// A null value is reported as an empty string.
    /// </summary>
    public static Error InvalidOnlyCasesError(string? value) =>
        Result.CreateError("TST0017", ("OnlyCases", value ?? string.Empty));

    /// <summary>Mirrors the orchestrator's own check; a CLI caller never constructs the
    /// options record, so the value would otherwise be dropped without a word.</summary>
    public static Error InvalidIsolationRecoveryError(string? value) =>
        Result.CreateError("TST0023", ("IsolationRecovery", value ?? string.Empty));

    /// <summary>
    /// Recovery only applies to a run that restores by Time Travel — the strategies in
    /// <see cref="RecoveryStrategies"/>. Under 'clone' there is no change log to detect drift
    /// against; under 'none' nothing is restored at all.
    /// </summary>
    public static Error IsolationRecoveryNeedsTimeTravelError(string? strategy) =>
        Result.CreateError("TST0021",
            ("Strategies", string.Join(" or ", RecoveryStrategies)),
            ("IsolationStrategy", strategy));

    /// <summary>
    /// Null and the empty string both count as unset. Matching is exact, so case and surrounding
    /// spaces matter.
    /// </summary>
    public static bool IsValidIsolationRecovery(string? value) =>
        string.IsNullOrEmpty(value) || value is "restore" or "keep";

    /// <summary>
    /// Null input means the flag wasn't given (run every case); anything else must be
    /// comma-separated positive integers.
    /// </summary>
    public static bool TryParseOnlyCases(string? value, out IReadOnlyList<int> cases)
    {
        // Assigned before any parsing so the out value is always set. On failure it stays empty
        // and partial results are dropped.
        cases = [];
        // Whitespace-only input counts as unset as well, so every case runs.
        if (string.IsNullOrWhiteSpace(value))
        {
            return true;
        }

        var parsed = new List<int>();
        // value cannot be null past the check above, hence the null-forgiving operator.
        foreach (var part in value!.Split(','))
        {
            // Spaces around each comma are trimmed, but NumberStyles.None rejects signs and
            // decimal points. For example, "1, 3" parses to [1, 3], while "+2", "0", "2.0",
            // "1,,2", a trailing comma, and values beyond int range all fail. Duplicates are kept,
            // so "2,2" gives [2, 2].
            if (!int.TryParse(part.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out var n) || n < 1)
            {
                return false;
            }

            parsed.Add(n);
        }

        // Numbers keep the order they were given in; nothing is sorted or de-duplicated.
        cases = parsed;
        return true;
    }

    [CommandOption("--source-binding-wrapper <WRAPPER>")]
    [Description("Source-side binding wrapper template with a '{name}' slot, e.g. '@{name}@' or '<{name}>'. Overrides the grammar seeded into test_config.yaml so @PARAM@-style bindings are normalized without re-seeding. Repeatable for scripts that mix grammars.")]
    public string[] SourceBindingWrappers { get; set; } = [];

    /// <summary>
    /// The options given that --schema-only leaves unused: it creates the VALIDATION schema and
    /// exits before any test is discovered or run.
    /// </summary>
    public IEnumerable<string> OptionsIgnoredBySchemaOnly()
    {
        // String options count as given whenever they are not null, so an explicit empty value is
        // still reported. Connection and CreateSchema are never listed.
        if (BaselineStage is not null) yield return "--baseline-stage";
        if (Where is not null) yield return "--where";
        // Boolean flags count only when true.
        if (IncludeDependencies) yield return "--include-dependencies";
        if (Workers is not null) yield return "--workers";
        if (OutputDir is not null) yield return "--output-dir";
        if (Coverage) yield return "--coverage";
        if (CoverageDebug) yield return "--coverage-debug";
        if (DatabaseBindings is not null) yield return "--database-bindings";
        if (RestoreFromBindings is not null) yield return "--restore-from-bindings";
        if (IsolationStrategy is not null) yield return "--isolation-strategy";
        if (IsolationRecovery is not null) yield return "--isolation-recovery";
        if (OnlyCases is not null) yield return "--only-cases";
        // Counted only when at least one wrapper is given, since the array defaults to empty.
        if (SourceBindingWrappers.Length > 0) yield return "--source-binding-wrapper";
    }
}
