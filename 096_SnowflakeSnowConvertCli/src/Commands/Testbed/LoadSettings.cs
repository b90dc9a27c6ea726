/*
 * Options for loading generated test rows into the source database and, unless --source-only is
 * set, into Snowflake. When the connection names are null, the project defaults apply. Other
 * options control clearing before the load, the guard against tables holding foreign rows, a
 * diagnostics-only --check-source mode, source concurrency, and a WHERE filter on tables. This
 * type does not override Validate, so none of these values are checked at binding time.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Spectre.Console;
using Spectre.Console.Cli;

[ExcludeFromCodeCoverage]
public sealed class LoadSettings : CommandSettings
{
    /// <summary>
    /// -s names the source side and -c the Snowflake side. They are independent, and either may be
    /// null.
    /// </summary>
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Source connection name to load into (defaults to the project's source connection).")]
    public string? SourceConnection { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Snowflake connection name used when loading into Snowflake (defaults to the project's Snowflake connection).")]
    public string? Connection { get; set; }

    [CommandOption("--source-only")]
    [Description("Load only the source test schema; skip loading those rows into Snowflake.")]
    [DefaultValue(false)]
    public bool SourceOnly { get; set; }

    /// <summary>
    /// With the default of false, each run empties both sides first. A repeated load therefore
    /// leaves one copy of the rows rather than two. Setting it to true appends.
    /// </summary>
    [CommandOption("--skip-clear")]
    [Description("Append instead of emptying first, on both sides (the default clears the source tables and truncates the Snowflake targets, so a re-run replaces rather than duplicates).")]
    [DefaultValue(false)]
    public bool SkipClear { get; set; }

    /// <summary>
    /// The default of false keeps the guard on. The load then stops before any delete if a source
    /// table holds rows that testbed did not write.
    /// </summary>
    [CommandOption("--allow-existing-data")]
    [Description("Load even into source tables that hold rows testbed did not write. By default the load refuses before any delete, naming the server, database and tables, because such a table belongs to a real database rather than a testbed catalog. Pass this only for a disposable copy.")]
    [DefaultValue(false)]
    public bool AllowExistingData { get; set; }

    /// <summary>
    /// When set, nothing is loaded. Only the source connection is opened and its clock is read, to
    /// confirm the drivers load in this process.
    /// </summary>
    [CommandOption("--check-source")]
    [Description("Load nothing: open the source connection a load writes through, in this process, and read its clock. Fails, naming the missing library and how to install it, when this process cannot load the ODBC driver manager or the source's driver. Takes only --source-connection and --database-bindings.")]
    [DefaultValue(false)]
    public bool CheckSource { get; set; }

    /// <summary>
    /// Null leaves the pool size to the agent default. No bounds are checked here, so values such
    /// as 0 or negative numbers pass binding.
    /// </summary>
    [CommandOption("--max-workers <N>")]
    [Description("Max tables to load into the source concurrently (worker-pool size); defaults to the agent default.")]
    public int? MaxWorkers { get; set; }

    /// <summary>
    /// Null loads every table. A match reloads the table and its foreign-key descendants, while the
    /// parents it references are filled only if they are empty.
    /// </summary>
    [CommandOption("--where <WHERE>")]
    [Description("SQL-like WHERE clause to load only matching tables from the Code Unit Registry (e.g. \"source.schema = 'public'\"). Run 'scai code where' for syntax. Matching tables and their declared foreign-key descendants are cleared and reloaded; the parents those tables reference are loaded only when empty.")]
    public string? Where { get; set; }

    /// <summary>
    /// Holds either a filesystem path or a binding name from project.local.yml. This type does not
    /// tell the two apart. It changes only the Snowflake COPY target database, and source inserts
    /// are unaffected.
    /// </summary>
    [CommandOption("--database-bindings <PATH|NAME>")]
    [Description("A filesystem path, or a name listed under database_bindings in .scai/config/project.local.yml. The file is the database-bindings.yaml written by a bindable-format conversion. COPY each table into the database named in the 'snow:' section (the database 'scai code deploy --database-bindings' deployed to) rather than the project's configured Snowflake database. Source INSERT is untouched.")]
    public string? DatabaseBindingsPath { get; set; }
}
