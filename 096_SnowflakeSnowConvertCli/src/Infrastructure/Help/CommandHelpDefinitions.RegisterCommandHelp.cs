/*
 * Fills HelpRegistry with help for the scai commands through one ordered series of RegisterCommand
 * calls inside RegisterCommandHelp. Each call pairs a path from HelpRegistry.BuildCommandPath with
 * a settings type, a one-line summary, a description, a usage line and example pairs; some calls
 * also pass a FeatureProtection.Feature and a DatabaseCapabilities dialect list. BuildCommandPath
 * also takes an already built path as its parent, which forms the deeper groups. Descriptions are
 * interpolated raw strings styled by ConsoleFormatters. Locals hold group paths and shared text,
 * and the validate lifecycle help is derived from the migrate text by string replacement. Two
 * helper registrars and HelpRegistry.RegisterFeatureProtectedSettings are called partway through.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Commands.Assessment.AntiPatterns;
using Snowflake.SnowConvert.Cli.Commands.Assessment.ConversionIssues;
using Snowflake.SnowConvert.Cli.Commands.Assessment.DataLineage;
using Snowflake.SnowConvert.Cli.Commands.Assessment.EffortEstimate;
using Snowflake.SnowConvert.Cli.Commands.Assessment.ObjectExclusion;
using Snowflake.SnowConvert.Cli.Commands.Assessment.PowerBi;
using Snowflake.SnowConvert.Cli.Commands.Assessment.Report;
using Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;
using Snowflake.SnowConvert.Cli.Commands.Assessment.WorkloadInsights;
using Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;
using Snowflake.SnowConvert.Cli.Commands.Code;
using Snowflake.SnowConvert.Cli.Commands.Code.Find;
using Snowflake.SnowConvert.Cli.Commands.Connection;
using Snowflake.SnowConvert.Cli.Commands.Connection.List;
using Snowflake.SnowConvert.Cli.Commands.Connection.Remove;
using Snowflake.SnowConvert.Cli.Commands.Connection.SetDefault;
using Snowflake.SnowConvert.Cli.Commands.Connection.Test;
using Snowflake.SnowConvert.Cli.Commands.Data.Configuration;
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Snowflake.SnowConvert.Cli.Commands.Data.Execution;
using Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator;
using Snowflake.SnowConvert.Cli.Commands.Data.Schema;
using Snowflake.SnowConvert.Cli.Commands.Data.Worker;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow;
using Snowflake.SnowConvert.Cli.Commands.DbtQuality;
using Snowflake.SnowConvert.Cli.Commands.Doctor;
using Snowflake.SnowConvert.Cli.Commands.License;
using Snowflake.SnowConvert.Cli.Commands.Logs;
using Snowflake.SnowConvert.Cli.Commands.Mcp;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Commands.Project;
using Snowflake.SnowConvert.Cli.Commands.Project.Defaults;
using Snowflake.SnowConvert.Cli.Commands.Query;
using Snowflake.SnowConvert.Cli.Commands.Selector;
using Snowflake.SnowConvert.Cli.Commands.Settings;
using Snowflake.SnowConvert.Cli.Commands.SnowflakeService;
using Snowflake.SnowConvert.Cli.Commands.Terms;
using Snowflake.SnowConvert.Cli.Commands.TestGen;
using Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;
using Snowflake.SnowConvert.Cli.Commands.TestGen.Lineage;
using Snowflake.SnowConvert.Cli.Commands.Testbed;
using Snowflake.SnowConvert.Cli.Commands.Update;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Help;

/// <summary>Registers help text for all CLI commands into <see cref="HelpRegistry"/>.</summary>
public static partial class CommandHelpDefinitions
{
    /// <summary>Registers all command help definitions into <see cref="HelpRegistry"/>.</summary>
    private static void RegisterCommandHelp()
    {
        // ==================== CODE ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("code", "extract"),
            typeof(CodeExtractionSettings),
            "Extract code from source database",
            $"""
            Extract code from the source database.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A migration project initialized with 'scai init'
              • Source database connection configured (use 'scai connection add-redshift', 'scai connection add-sql-server', 'scai connection add-teradata', 'scai connection add-oracle', 'scai connection add-postgresql', 'scai connection add-bigquery', or 'scai connection add-synapse')
              • Network access to the source database

            {ConsoleFormatters.Bold("Supported languages:")} {DatabaseCapabilities.CodeExtractionDatabaseTypesDisplayString}

            {ConsoleFormatters.Bold("Supported object types (by platform):")}
            {BuildSupportedObjectTypesHelp()}{ConsoleFormatters.Bold("Behavior:")}
              • Connects to the configured source database connection
              • Extracts DDL and writes to {ConsoleFormatters.Highlight("source/", AnsiColor.Teal)} folder

            {ConsoleFormatters.Bold("Output:")}
              source/                  Extracted SQL files organized by database
                └── <database>/        One folder per source database
                    └── <schema>/      One folder per database schema
                        └── <type>/    One folder per object type
                            └── *.sql  DDL files for each object
            """,
            "code extract [[OPTIONS]]",
            [
                ("Extract tables from a schema:", "scai code extract --schema public --object-type TABLE"),
                ("Extract tables and views:", "scai code extract --object-type TABLE,VIEW"),
                ("Extract from a specific database on the server:", "scai code extract --database Sales"),
                ("Extract from all schemas:", "scai code extract")
            ],
            dialects: DatabaseCapabilities.CodeExtractionDialects);

        // Registers 'code convert'. The description is a $-prefixed raw string, so each {...} hole
        // is evaluated when this method runs. The indentation of the closing quotes is removed
        // from every literal line, which leaves the tree diagram's inner indentation exactly as
        // typed. The text tells users that --enable-ewi-skills takes a folder of markdown files
        // named after issue codes. The example list ends with a trailing comma, which collection
        // expressions accept. CodeConversionDialects is also what 'code add' passes, so both
        // commands are tagged with the same dialect set.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("code", "convert"),
            typeof(CodeConversionCommandSettings),
            "Transform source database code to Snowflake SQL",
            $"""
            Transform source database code to Snowflake SQL.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A migration project initialized with 'scai init'
              • Source code in the 'source/' folder (from 'scai code extract', 'scai code add', or manual copy)

            {ConsoleFormatters.Bold("Behavior:")}
              • Reads SQL files from source/ folder
              • Transforms code to Snowflake-compatible SQL
              • Writes converted code and reports to snowflake/ folder

            {ConsoleFormatters.Bold("AI Skills for EWI Resolution [EXPERIMENTAL]:")}
              Use --enable-ewi-skills to enable dynamic AI skill generation that resolves EWIs based on migration context.
              • Provide a path to a folder containing markdown files
              • Each markdown file should be named after an EWI code (e.g., MSCEWI1234.md)
              • A dynamic orchestration skill is generated based on the provided EWI skills and migration context under the Output_AI/Skills folder

            {ConsoleFormatters.Bold("Output:")}
              snowflake/
                ├── Output/                     Converted Snowflake SQL files
                │   └── <schema>/               Organized by schema
                │       └── *.sql               Converted DDL files
                ├── Reports/
                │   ├── TopLevelCodeUnits.csv   List of all converted objects
                │   ├── Issues.csv              Conversion issues/warnings
                │   └── Summary.html            HTML conversion summary
                └── Logs/                       Conversion log files
            """,
            "code convert [[OPTIONS]]",
            [
                ("Convert using project defaults:", "scai code convert"),
                ("Convert with custom context path:", "scai code convert --context-path /path/to/context"),
                ("Convert with AI skills for EWI resolution:", "scai code convert --enable-ewi-skills /path/to/skills"),
                ("Show conversion settings:", "scai code convert --help"),
                ("List settings as a JSON catalog:", "scai code convert --list-settings --json"),
            ],
            dialects: DatabaseCapabilities.CodeConversionDialects);

        // Registers 'code add', the longest of the code descriptions. Its Prerequisites bullet
        // interpolates two ConsoleFormatters.Highlight calls, each a teal folder name, inside one
        // sentence, so the bullet stays on a single line. The error codes ADD0029 and CVT0008 and
        // the folders artifacts/source_raw/ and .scai/code-add/ appear here only as literal words,
        // so if they change elsewhere this text must be edited by hand. The usage string follows
        // the convention used throughout this method: optional parts are written as [[...]] and
        // required values in angle brackets, such as <INPUT_PATH>.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("code", "add"),
            typeof(AddSettings),
            "Add source code to project's Source folder",
            $"""
            Add source code from an input file or directory to the project's Source folder.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A migration project initialized with 'scai init'
              • {ConsoleFormatters.Highlight("artifacts/source_raw/", AnsiColor.Teal)} and {ConsoleFormatters.Highlight("source/", AnsiColor.Teal)} must not have conflicting files
              • Input must be a valid SQL source file or a directory containing SQL source files

            {ConsoleFormatters.Bold("Behavior:")}
              • Copies the specified file, or all files and directories from the input path, to artifacts/source_raw/
              • Arranges and splits source into one object per file, then merges processed output into source/
              • Use --code-already-split to skip arrange when the input is already one object per file

            {ConsoleFormatters.Bold("Code already split mode:")}
              Use --code-already-split when source code is already split/arranged.
              Skips the arrange phase and goes directly to code unit registry generation.
              The project is marked as project type: Full (new folder structure).

            {ConsoleFormatters.Bold("Databases (SQL Server):")}
              A file's objects belong to the database its USE statement names.
              For files that name none, --database <NAME> assigns one database to
              the whole input and --database-map <FILE> assigns databases per path.
              The engine's copy of each file gets a USE header; artifacts/source_raw/
              keeps the files as they were, and .scai/code-add/ records the choice.
              --dry-run shows the database each file would get and changes nothing.

            {ConsoleFormatters.Bold("Duplicate objects:")}
              An object defined in more than one file fails the add; nothing is
              added, and the error lists each copy with its input file, database
              and content hash: ADD0029 when the copies collide only because their
              database is unknown, CVT0008 when they share a database.
              --keep <INPUT_PATH> adds the named copy of one object and leaves the
              others out; --dedup keep-first does that for every object no --keep
              names. Each file left out is listed and recorded in .scai/code-add/.

            {ConsoleFormatters.Bold("Informatica PowerCenter parameters:")}
              --resolve-informatica-parameters-pm-root <DIR> is the directory substituted for $PMRootDir
              while Informatica XML is arranged. Parameter Filename references are read first, and those
              files supply the values baked into the arranged XML.

            {ConsoleFormatters.Bold("Output:")}
              artifacts/source_raw/    Original files copied from input path
              source/                  Arranged source files for conversion
            """,
            "code add -i <INPUT_PATH> [[--code-already-split]] [[--database <NAME>]] [[--database-map <FILE>]] [[--keep <INPUT_PATH>]] [[--resolve-informatica-parameters-pm-root <DIR>]]",
            [
                ("Add source code to project:", "scai code add -i /path/to/source/code"),
                ("Add a single file:", "scai code add -i /path/to/script.sql"),
                ("Add pre-split source code:", "scai code add -i /path/to/source/code --code-already-split"),
                ("Assign databases per folder:", "scai code add -i /path/to/source/code --database-map databases.json"),
                ("Show the database each file would get:", "scai code add -i /path/to/source/code --database-map databases.json --dry-run"),
                ("Keep one named copy of a duplicated object:", "scai code add -i /path/to/source/code --keep scripts/v2/orders.sql"),
                ("Keep one file of each duplicated object:", "scai code add -i /path/to/source/code --dedup keep-first"),
                ("Arrange Informatica XML with parameter files:", "scai code add -i /path/to/informatica --resolve-informatica-parameters-pm-root /path/to/pmroot"),
                ("Add code using full option name:", "scai code add --input-path ./my-sql-scripts")
            ],
            dialects: DatabaseCapabilities.CodeConversionDialects);

        // Registers 'code deploy'. Both the summary and the description cover the default
        // Snowflake target and the -t source path, so a change to either mode touches both
        // strings. The bullets name DEP0037, DEP0039, DEP0041 and the AIM_DB binding as plain
        // text. The --where examples put single-quoted values inside double quotes that are
        // escaped in the C# literal; the escapes print as ordinary double quotes.
        // DeploymentDialects is shared with 'code deploy-and-call', so both commands carry the
        // same dialect tag.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("code", "deploy"),
            typeof(CodeDeployCommandSettings),
            "Deploy converted code to Snowflake (or original-dialect code to the source engine with -t source)",
            $"""
            Deploy SQL code to a target database.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Converted code in 'snowflake/Output/' (from 'scai code convert')
              • Snowflake connection configured (set with 'scai init -c' or project settings)
              • Appropriate Snowflake privileges (CREATE TABLE, CREATE VIEW, etc.)
              • For -t source: a source-database connection (see 'scai connection add')

            {ConsoleFormatters.Bold("Behavior:")}
              • Default target (-t snowflake): deploys converted code to Snowflake
              • -t source: deploys the captured Source DDL to a database of the project's source dialect
              • --replace (-t source only): drops each object before recreating it
              • Uses Snowflake connection from connections.toml, config.toml, or project default
              • --warehouse, --schema, --role temporarily set missing connection fields (in-memory only)
              • ETL deploy also passes these overrides to the nested snow commands
              • If the connection already has a value for an overridden field, an error is returned
              • --database-bindings and -d/--database may be used together: -d defaults AIM_DB, and each package is created in the database its own binding names
              • With several databases bound, each ETL package is created, with its helpers, in its own: its target.database, else the one database bound to the objects its SQL names without a database, else the AIM_DB database; a package whose SQL names objects of several databases that way fails with DEP0037 and is not deployed
              • Before deploying any objects, ETL deploy checks that the role can create the helpers' stage, tables, functions and procedures in each package database's PUBLIC schema; when it cannot, no objects are deployed (databases and schemas it pre-created are kept) and DEP0039 names the GRANTs it needs
              • An ETL package whose task graph Execute Package linking joined to other packages gets placeholder tasks for the tasks of the other packages in the same deploy that it waits for; with --etl-cross-package-placeholders also for those of the project's other packages, so each package deploys on its own in any order, and a package that still waits for a task the target does not have fails with DEP0041 without creating anything
              • -d is rejected when an AIM_DB binding names a different database; a -d that is a bindings key is compared by the database it binds to
              • -r above 1 retries objects that still failed once every rank layer has deployed (e.g. a view whose dependency is ranked later); with --continue-on-error false that pass does not run
              • ETL units that run as a local dbt project (midway entry) are skipped
              • Comment-only files are reported as skipped, not sent to the database

            {ConsoleFormatters.Bold("Output:")}
              Console output shows deployment progress and results for each object
              Objects are created in the target Snowflake database/schema
            """,
            "code deploy [[OPTIONS]]",
            [
                ("Deploy using default connection:", "scai code deploy"),
                ("Deploy all objects:", "scai code deploy --all"),
                ("Deploy with specific connection:", "scai code deploy --connection my-snowflake"),
                ("Deploy with temporary warehouse override:", "scai code deploy --warehouse MY_WH"),
                ("Deploy filtered objects and their dependencies:", "scai code deploy --where \"source.objectType = 'procedure'\" --include-dependencies"),
                ("Deploy the converted ETL package(s) (ETL is selected by kind, not objectType):", "scai code deploy --where \"kind = 'etl'\""),
                ("Deploy original-dialect DDL to the source engine:", "scai code deploy -t source"),
                ("Re-run a source deploy, dropping existing objects first:", "scai code deploy -t source --replace"),
            ],
            dialects: DatabaseCapabilities.DeploymentDialects);

        // Registers 'code deploy-and-call'. In a raw string opened with a single $, one brace
        // already starts an interpolation hole, so the literal JSON shape { deployed, called,
        // errorText?, rows } cannot be typed directly. It is produced by interpolating a string
        // literal that contains the braces. Without that wrapper the compiler would read the
        // contents as an expression. The text states the exit rule that calling automation relies
        // on: exit 0 only when the CALL ran without error, and non-zero for a failed CREATE or a
        // CALL-time error.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("code", "deploy-and-call"),
            typeof(CodeDeployAndCallSettings),
            "Deploy a single procedure to a test schema, CALL it, and report the outcome as JSON",
            $"""
            Deploy one procedure .sql file into a (test) schema, then CALL it — the ETL stabilization inner loop's deploy-and-smoke-CALL primitive.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A Snowflake connection configured (set with 'scai init -c' or connections.toml)
              • A procedure .sql file (typically a converted mapping procedure)
              • CREATE PROCEDURE privilege on the target schema

            {ConsoleFormatters.Bold("Behavior:")}
              • Rewrites YOUR_DB / YOUR_SCHEMA placeholders to the target database/schema, deploys the procedure, then runs the given CALL
              • Prints a single JSON line to stdout: {"{ deployed, called, errorText?, rows }"}
              • Exits 0 only when the CALL ran without error; a failed CREATE or a CALL-time error exits non-zero (the loop's fix signal)

            {ConsoleFormatters.Bold("Output:")}
              A ProcCallResult JSON document on stdout for the calling automation to parse
            """,
            "code deploy-and-call -d <DATABASE> --proc-file <PATH> --call <SQL> [[OPTIONS]]",
            [
                ("Deploy a procedure and smoke-CALL it:", "scai code deploy-and-call -d TEST_DB --schema STABILIZE --proc-file ./m_load.sql --call \"CALL M_LOAD()\""),
                ("Use a specific connection:", "scai code deploy-and-call -c my-snowflake -d TEST_DB --proc-file ./m_load.sql --call \"CALL M_LOAD()\"")
            ],
            dialects: DatabaseCapabilities.DeploymentDialects);

        // Registers 'code find' with FindCommandSettings and no dialects argument, unlike the
        // extract, convert, add, deploy and sync registrations around it. The raw string ends with
        // an empty line before the closing quotes. The newline just before the closing delimiter
        // is dropped, so that empty line leaves exactly one trailing newline at the end of the
        // text. The second example nests a single-quoted value inside an escaped double-quoted
        // --where argument, the same form the other --where examples in this method use.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("code", "find"),
            typeof(FindCommandSettings),
            "Find code units from project's Code Unit Registry",
            $"""
            Display code unit information from project's Code Unit Registry.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A migration project initialized with 'scai init'
              • An intialized code units registry.

            {ConsoleFormatters.Bold("Behavior:")}
              • Reads code unit information from the Code Unit Registry
              • Displays code unit information in a json format
              • Can be filtered by a WHERE clause
              • Can display all code units or a limited number of code units

            {ConsoleFormatters.Bold("Output:")}
              Console output shows code unit information in a table format

            """,
            "code find --where <WHERE> [[--no-limit]]",
            [
                ("Find all code units:", "scai code find"),
                ("Find code units with a specific name:", "scai code find --where \"source.name = 'my_table'\"")
            ]);

        // Registers 'code accept' with CodeAcceptSettings. Its only example is written on one line
        // as a one-element collection expression, with the same (label, command) tuple shape as
        // the longer lists. The output tree uses box-drawing characters and a fixed indent per
        // level. Only the closing-quote indentation is stripped, so those inner spaces print
        // exactly as typed, and aligning them here aligns them on screen.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("code", "accept"),
            typeof(CodeAcceptSettings),
            "Accept latest artifact versions into snowflake folder",
            $"""
            Accept the latest converted artifact versions into the snowflake output folder.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A migration project initialized with 'scai init'
              • Source code must be split and registry files must be generated (run 'scai code add')
              • At least one code conversion run with 'scai code convert'

            {ConsoleFormatters.Bold("Behavior:")}
              • Scans the artifacts directory for timestamped conversion outputs
              • For each code unit, selects the most recent version
              • Copies the latest .sql files into the snowflake folder, preserving its structure

            {ConsoleFormatters.Bold("Output:")}
              snowflake/               Updated with the latest artifact versions
                └── <database>/        Database-level folder
                    └── <schema>/      Schema-level folder
                        └── <type>/    Object type folder (table, view, procedure, function)
                            └── <name>.sql
            """,
            "code accept [[OPTIONS]]",
            [("Accept all latest artifacts:", "scai code accept")]);

        // Registers 'code resync' with EmptySettings, the same settings type 'code where' uses, so
        // neither command gets options from a settings type of its own. The issue-code families
        // named in the Behavior bullet (EWI, NORVEVEX, OOS, PRF) are plain text. The 'project
        // status' help later in this method names the same families, so a new family would need
        // adding in both places.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("code", "resync"),
            typeof(EmptySettings),
            "Resync code unit issues from modified converted files",
            $"""
            Re-scan modified converted files and update issue metadata in the Code Unit Registry.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A migration project initialized with 'scai init'
              • Code converted with 'scai code convert'

            {ConsoleFormatters.Bold("Behavior:")}
              • Detects code units whose converted files have been modified
              • Re-scans each modified file for SnowConvert issue codes (EWI, NORVEVEX, OOS, PRF)
              • Updates the issue metadata in the registry

            {ConsoleFormatters.Bold("Output:")}
              Console output shows the number of modified files resynced

            """,
            "code resync",
            [("Resync modified converted files:", "scai code resync")]);

        // Registers 'code sync'. DatabaseCapabilities.CodeSyncDialectsDisplayString is
        // interpolated twice, under Supported Dialects and in the last prerequisite, so both lines
        // always show the same list. The dialects argument passes CodeSyncDialects from the same
        // class. The usage marks PROJECT_PATH, -l, -i and --snowflake as required and only -c as
        // optional. The four examples each give a lower-case language keyword after -l.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("code", "sync"),
            typeof(CodeSyncSettings),
            "Import a legacy migration project (.snowct) into the new SnowConvert AI Structure (Code Unit Registry)",
            $"""
            Import an existing legacy migration project (with source code and previously converted Snowflake code) into a new SnowConvert AI project, then re-run conversion and validate consistency.

            {ConsoleFormatters.Bold("Supported Dialects:")}
              {DatabaseCapabilities.CodeSyncDialectsDisplayString}

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Existing source code directory with SQL files
              • Existing converted Snowflake code directory
              • Target project directory must not exist or must be empty
              • Source language must be one of: {DatabaseCapabilities.CodeSyncDialectsDisplayString}

            {ConsoleFormatters.Bold("Behavior:")}
              • Creates a new SnowConvert project at the specified path
              • Copies source code to the project's source/ folder
              • Validates the code unit registry for duplicate source file paths
              • Runs a code conversion to generate full registry information
              • Copies converted code to the project's snowflake/ folder
              • If any step fails, the project directory is deleted (rolled back)

            {ConsoleFormatters.Bold("Output:")}
              <project-path>/
                ├── .scai/              Project configuration and registry
                ├── source/             Imported source code files
                ├── snowflake/          Imported converted code files
                ├── artifacts/          Conversion artifacts
                ├── reports/            Conversion reports
                └── logs/               Conversion log files
            """,
            "code sync <PROJECT_PATH> -l <LANGUAGE> -i <SOURCE_FOLDER> --snowflake <CONVERTED_FOLDER> [[-c <CONNECTION>]]",
            [
                ("Sync a legacy Oracle project:", "scai code sync my-project -l oracle -i /path/to/source --snowflake /path/to/converted"),
                ("Sync with a specific Snowflake connection:", "scai code sync my-project -l sqlserver -i ./source-code --snowflake ./converted-code -c my-snowflake"),
                ("Sync a Teradata project:", "scai code sync /output/project -l teradata -i /legacy/source --snowflake /legacy/snowflake"),
                ("Sync a PostgreSQL project:", "scai code sync my-project -l postgresql -i /path/to/source --snowflake /path/to/converted")
            ],
            dialects: DatabaseCapabilities.CodeSyncDialects);

        // Hands off to RegisterCodeAdoptHelp, another static member of this partial class.
        // Registration here is a plain sequence of calls, so whatever that method registers is
        // added after 'code sync' and before 'code where'. Moving the call moves that point in the
        // order.
        RegisterCodeAdoptHelp();

        // Registers 'code where'. This description has no styled sections, so it is an ordinary
        // string literal rather than an interpolated raw string, and the help is one sentence with
        // a single example. Several other descriptions in this method send users to 'scai code
        // where' for --where syntax, so this is the entry those filters point to.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("code", "where"),
            typeof(EmptySettings),
            "Show WHERE clause query reference for code unit filtering",
            "Displays all queryable fields, supported operators, and usage examples for WHERE clause filtering.",
            "code where",
            [("Show WHERE clause reference:", "scai code where")]);

        // ==================== DATA ====================
        var dataMigrateCommand = HelpRegistry.BuildCommandPath("data", "migrate");
        // Parent path for every 'data validate' subcommand. start, create-workflow, status, list,
        // generate-config, revalidate, pause, resume and cancel all pass it as the first argument
        // to BuildCommandPath. Holding it in one local means those nine paths cannot disagree on
        // their prefix.
        var dataValidateCommand = HelpRegistry.BuildCommandPath("data", "validate");
        // Parent path for the 'data worker' subcommands update, setup, start, generate-config,
        // stop, list and status. Their registrations are spread through the DATA section; status
        // comes only after the migrate and validate lifecycle commands, so search by this local's
        // name to find them all.
        var dataWorkerCommand = HelpRegistry.BuildCommandPath("data", "worker");
        // Parent path for the 'data orchestrator' subcommands setup, update, stop, start and
        // status. The top-level 'data doctor' and 'data migrate-schema' registrations do not use
        // it: they build their paths inline from the data group name.
        var dataOrchestratorCommand = HelpRegistry.BuildCommandPath("data", "orchestrator");

        // ==================== DATA MIGRATION START ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataMigrateCommand, "start"),
            typeof(DataMigrateStartSettings),
            "Migrate data to your Snowflake account",
            $"""
            Migrate data from the source system into a Snowflake account.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Data migration configuration file (YAML); if --config is omitted, an ephemeral default config is auto-generated under the OS temp directory with a unique per-run affinity
              • Snowflake connection with appropriate privileges

            {ConsoleFormatters.Bold("Behavior:")}
              • Reads the migration configuration and runs the data migration workflow
              • If the configuration file does not exist, generates a default one from the Code Unit Registry and continues; pass --no-auto-config to disable this and preserve strict failure on missing configs (recommended for CI)
              • When --config is omitted, the generated workflow config is written to the OS temp directory and deleted when the run finishes

            {ConsoleFormatters.Bold("Output:")}
              Returns a WORKFLOW_ID for tracking progress

            """,
            "data migrate start [[--config <DATA_MIGRATION_CONFIG_PATH>]] [[-c <CONNECTION>]] [[OPTIONS]]",
            [
                ("Start migration with an ephemeral auto-generated config:", "scai data migrate start"),
                ("Start migration with custom config:", "scai data migrate start --config my-data-migration-config.yaml"),
                ("Disable auto-generating a missing config (CI):", "scai data migrate start --no-auto-config")
            ],
            FeatureProtection.Feature.CloudDataMigration,
            DatabaseCapabilities.DataMigrationDialects);

        // ==================== DATA MIGRATION CREATE WORKFLOW ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataMigrateCommand, "create-workflow"),
            typeof(CreateWorkflowCommandSettings<CloudDataMigrationConfigDto>),
            "Create a cloud data migration workflow in Snowflake",
            $"""
            Create a cloud data migration workflow in Snowflake.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Data migration configuration file (YAML); if --config is omitted, defaults to .scai/config/data-migration-config.yaml (same as 'data migrate generate-config' output)
              • Orchestrator setup completed (run 'scai data orchestrator setup' first)
              • Snowflake connection with appropriate privileges
              • A scai project (source dialect comes from the project unless overridden)

            {ConsoleFormatters.Bold("Behavior:")}
              • Validates the configuration and creates a Data Migration workflow
              • Optional -l|--source-language <SOURCE_LANGUAGE> must agree with the project dialect and any YAML sourcePlatform
              • Use --start-service to also start/resume the Data Migration Service (requires --compute-pool)
              • Use --start-worker to run a local Data Exchange Worker alongside the migration (implies --watch)
              • Use --start-orchestrator to run a local Orchestrator alongside the migration (implies --watch; cannot be combined with --start-service)
              • With --start-orchestrator, fails (DMG0083) when that orchestrator exits, or leaves the workflow pending for 10 minutes (SCAI_WORKFLOW_PENDING_TIMEOUT_MINUTES changes the limit; 0 turns it off)
              • A running SPCS orchestrator or worker older than this CLI is relaunched on the CLI's version when no workflow is unfinished; otherwise it keeps running and a warning names its update command (no relaunch when auto-update is disabled)
              • By default, returns immediately after creating the workflow
              • Use -w|--watch to wait for the workflow to complete

            {ConsoleFormatters.Bold("Output:")}
              Returns a WORKFLOW_ID for tracking progress

            """,
            "data migrate create-workflow [[--config <DATA_MIGRATION_CONFIG_PATH>]] [[-c <CONNECTION>]] [[OPTIONS]]",
            [("Create a cloud workflow (default config):", "scai data migrate create-workflow --connection my-snowflake"),
             ("Create a cloud workflow with custom config:", "scai data migrate create-workflow --config my-data-migration-config.yaml --connection my-snowflake"),
             ("Create workflow and wait for completion:", "scai data migrate create-workflow --connection my-snowflake --watch")],
            FeatureProtection.Feature.CloudDataMigration,
            DatabaseCapabilities.DataMigrationDialects);

        // ==================== DATA MIGRATION STATUS ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataMigrateCommand, "status"),
            typeof(WorkflowStatusSettings),
            "Check status of a data migration workflow",
            $"""
            Check the status of a Cloud Data Migration workflow.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A workflow started with 'scai data migrate start' or 'scai data migrate create-workflow'
              • Snowflake connection with access to the workflow

            {ConsoleFormatters.Bold("Progress Tracking:")}
              • Tables Preprocessed: Shows how many tables have had partitions generated
              • Partitions Processed: Shows how many partitions have been migrated via COPY INTO
              • Note: Total partitions may increase as more tables are preprocessed

            {ConsoleFormatters.Bold("Output:")}
              Progress bars for table preprocessing and partition processing
              Error details if workflow failed
            """,
            "data migrate status [[WORKFLOW_ID]] [[OPTIONS]]",
            [
                ("Check workflow status:", "scai data migrate status DATA_MIGRATION_WORKFLOW_xx_yy_zz"),
                ("Watch workflow progress:", "scai data migrate status DATA_MIGRATION_WORKFLOW_xx_yy_zz --watch")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA MIGRATION LIST ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataMigrateCommand, "list"),
            typeof(ListWorkflowsSettings),
            "List data migration workflows",
            $"""
            List all Cloud Data Migration workflows stored in the WORKFLOW table.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Snowflake connection with access to the metadata database (SNOWCONVERT_AI unless the project's plugin.yml metadata_database or CUSTOM_SNOWCONVERT_DATABASE names another)

            {ConsoleFormatters.Bold("Options:")}
              • Use {"--status"} to filter by workflow status ({string.Join(", ", WorkflowStatusValues.All)})
              • Use --affinity to filter by affinity group (supports wildcards, e.g. 'team-*'); inferred from the config file when omitted
              • Use --limit to control the page size (default: 20 most recent; -1 shows all; a footer is shown when more exist)
              • Use --connection to specify a Snowflake connection

            {ConsoleFormatters.Bold("Output:")}
              The resolved Snowflake connection and metadata database, followed by a table with workflow name, status, affinity, creation time, end time, and error message
            """,
            "data migrate list [[OPTIONS]]",
            [
                ("List all migration workflows:", "scai data migrate list"),
                ("Filter by status:", "scai data migrate list --status running"),
                ("Filter by affinity:", "scai data migrate list --affinity team-*"),
                ("Show all (no page limit):", "scai data migrate list --limit -1"),
                ("Use a specific connection:", "scai data migrate list --connection my-snowflake")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA MIGRATION GENERATE CONFIG ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataMigrateCommand, "generate-config"),
            typeof(GenerateDataMigrationConfigCommandSettings),
            "Generate a data migration configuration file",
            $"""
            Generate a YAML configuration file for data migration.

            {ConsoleFormatters.Bold("Prerequisites:")}
              - A migration project initialized with 'scai init'
              - Code added and converted ('scai code add' and 'scai code convert')

            {ConsoleFormatters.Bold("Table selection:")}
              - By default includes all tables from the Code Unit Registry
              - Use --where <WHERE> to filter tables via the Code Unit Registry (Run 'scai code where' for syntax reference)

            {ConsoleFormatters.Bold("Behavior:")}
              - Resolves source and target table names from the Code Unit Registry
              - Generates a YAML config for 'scai data migrate start' (--config optional; defaults to .scai/config/data-migration-config.yaml)
              - Sets synchronization strategy to 'none' and extraction strategy to 'regular'; --sync-strategy <STRATEGY> picks full-replace, checksum, or watermark instead
              - --extraction-strategy <STRATEGY> opts into unload, export_data, cet_as, write_nos, dbms_cloud, or cloud_direct and writes externalStage as <EXTERNAL_STAGE>. cloud_direct and write_nos also require --object-store <STORE>

            {ConsoleFormatters.Bold("Incremental sync (--sync-strategy checksum|watermark):")}
              - Written once to defaultTableConfiguration.synchronization, so every table inherits it
              - checksum: --checksum-expression <EXPRESSION> optionally replaces the native per-column checksum
              - watermark: requires --watermark-column <COLUMN>, --track-modifications <TRUE|FALSE>, and --track-deletions <TRUE|FALSE>; any of them with another strategy is an error
              - --primary-key-columns <COLUMNS> sets the keys rows are matched on for every table; without it each table gets its primary key from the Code Unit Registry when tracking is on, or the orchestrator infers one

            {ConsoleFormatters.Bold("Iceberg tables (--iceberg):")}
              - SQL Server, Redshift, Teradata, Azure Synapse, BigQuery, and PostgreSQL sources only; any other source dialect is rejected
              - PostgreSQL accepts only cloud_direct, icebergSpec v2 with storageMode compatible, and loadMode ADD_FILES_COPY
              - Writes an Iceberg default block for every table:
                Snowflake-managed catalog
              - icebergSpec (<ICEBERG_SPEC>), storageMode (<STORAGE_MODE>), and loadMode (<LOAD_MODE>) are placeholders to fill in before create-workflow: spec v2 or v3 with compatible, or v3 with native; load mode ADD_FILES_COPY or FULL_INGEST. native with icebergSpec v2 and externalEngineAccess are rejected
              - externalVolume, baseLocationPrefix, and externalStage are written as placeholders to fill in before create-workflow
              - Requires a cloud --extraction-strategy (regular is rejected, since Iceberg loads from external cloud storage)

            {ConsoleFormatters.Bold("Output:")}
              A YAML file (default: .scai/config/data-migration-config.yaml) with source/target table mappings

            """,
            "data migrate generate-config [[--where <WHERE>]] [[-o <OUTPUT_PATH>]] [[--affinity <AFFINITY>]] [[--target-database <TARGET_DATABASE>]] [[--target-schema <TARGET_SCHEMA>]] [[--sync-strategy <STRATEGY>]] [[--extraction-strategy <STRATEGY>]] [[--object-store <STORE>]] [[--iceberg]]",
            [
                ("Generate config for all tables:", "scai data migrate generate-config"),
                ("Filter tables by schema:", "scai data migrate generate-config --where \"source.schema = 'public'\""),
                ("Custom output path:", "scai data migrate generate-config --output my-config.yaml"),
                ("Set workflow affinity:", "scai data migrate generate-config --affinity my-team"),
                ("Override the target database:", "scai data migrate generate-config --target-database MY_DATABASE"),
                ("Override the target schema:", "scai data migrate generate-config --target-schema MY_SCHEMA"),
                ("Generate an Iceberg config (Redshift UNLOAD):", "scai data migrate generate-config --iceberg --extraction-strategy unload"),
                ("Generate an Iceberg config (BigQuery EXPORT DATA):", "scai data migrate generate-config --iceberg --extraction-strategy export_data"),
                ("Incremental sync by checksum:", "scai data migrate generate-config --sync-strategy checksum"),
                ("Incremental sync by watermark:", "scai data migrate generate-config --sync-strategy watermark --watermark-column UPDATED_AT --track-modifications true --track-deletions false")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // Shared sentence fragment interpolated into both the 'data validate start' and 'data
        // validate create-workflow' descriptions, so the two explain failures in identical words.
        // It begins in lower case because both descriptions place it after 'When the workflow
        // finishes with failures, '. The two literals are joined with +, and the first ends in a
        // space before 'and', so the pieces read as one sentence. The limits it states, up to 5
        // failed tables and up to 5 not validated, are plain text.
        var validateFailuresNote = "the error names up to 5 failed tables with their reason (the error's first line, or the failed Schema/Metrics/Rows checks) " +
            "and up to 5 tables not validated, then counts the rest as 'and N more'";

        // Description for 'data validate start', built into a local before the call rather than
        // inline. It interpolates validateFailuresNote, so that local must be declared first,
        // because C# rejects reading a local before its declaration. Apart from that last Behavior
        // bullet, the wording follows the 'data migrate start' description with validation in
        // place of migration, including the ephemeral temp-directory config and the
        // --no-auto-config switch.
        var dataValidateStartDescription =
            $"""
            Validate data between source and Snowflake.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Data validation configuration file (YAML); if --config is omitted, an ephemeral default config is auto-generated under the OS temp directory with a unique per-run affinity
              • Snowflake connection with appropriate privileges

            {ConsoleFormatters.Bold("Behavior:")}
              • Reads the validation configuration and runs the data validation workflow
              • If the configuration file does not exist, generates a default one from the Code Unit Registry and continues; pass --no-auto-config to disable this and preserve strict failure on missing configs (recommended for CI)
              • When --config is omitted, the generated workflow config is written to the OS temp directory and deleted when the run finishes
              • When the workflow finishes with failures, {validateFailuresNote}

            {ConsoleFormatters.Bold("Output:")}
              Returns a WORKFLOW_ID for tracking progress

            """;
        // Examples for 'data validate start', written as an explicit array of named tuples rather
        // than a collection expression. The element names Description and Command only aid
        // reading; tuple element names do not affect conversion. That is why this array can be
        // passed where other calls use bracketed tuple lists. The last example is the switch that
        // turns off auto-generation of a missing config for CI.
        var dataValidateStartExamples = new (string Description, string Command)[]
        {
            ("Start validation with an ephemeral auto-generated config:", "scai data validate start"),
            ("Start validation with custom config:", "scai data validate start --config my-data-validation-config.yaml"),
            ("Disable auto-generating a missing config (CI):", "scai data validate start --no-auto-config")
        };

        // Registers 'data validate start' from the two locals above. The feature,
        // FeatureProtection.Feature.CloudDataValidation, and then the dialect list,
        // DataValidationDialects, are passed by position, as the migrate registrations do. The
        // code commands instead name their dialect list with dialects: and pass no feature. When
        // editing positional calls, keep the feature before the dialect list.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataValidateCommand, "start"),
            typeof(DataValidateStartSettings),
            "Validate migrated data against source tables",
            dataValidateStartDescription,
            "data validate start [[--config <DATA_VALIDATION_CONFIG_PATH>]] [[-c <CONNECTION>]] [[OPTIONS]]",
            dataValidateStartExamples,
            FeatureProtection.Feature.CloudDataValidation,
            DatabaseCapabilities.DataValidationDialects);

        // Description for 'data validate create-workflow'. It covers --start-service,
        // --start-worker and --start-orchestrator with the flags each implies or excludes. Like
        // the start description, it ends its Behavior list with validateFailuresNote, here limited
        // to runs with watching. {"-w|--watch"} is a string literal interpolated as it is, so it
        // prints the same as typing the flags directly.
        var dataValidateCreateWorkflowDescription =
            $"""
            Create a cloud data validation workflow in Snowflake.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Data validation configuration file (YAML); if --config is omitted, defaults to .scai/config/data-validation-config.yaml (same as 'data validate generate-config' output)
              • Snowflake connection with appropriate privileges

            {ConsoleFormatters.Bold("Behavior:")}
              • Validates the configuration and creates a Data Validation workflow
              • Use --start-service to start/resume the Data Validation Service (requires --compute-pool)
              • Use --start-worker to automatically start a local Data Exchange Worker (implies -w|--watch)
              • Use --start-orchestrator to run a local Orchestrator alongside the validation (implies -w|--watch; cannot be combined with --start-service)
              • A running SPCS orchestrator or worker older than this CLI is relaunched on the CLI's version when no workflow is unfinished; otherwise it keeps running and a warning names its update command (no relaunch when auto-update is disabled)
              • By default, returns immediately after creating the workflow
              • Use -w|--watch to wait for the workflow to complete
              • With {"-w|--watch"}, when the workflow finishes with failures, {validateFailuresNote}

            {ConsoleFormatters.Bold("Output:")}
              Returns a WORKFLOW_ID for tracking progress

            """;
        // Examples for create-workflow, in the same named-tuple array form as the start examples.
        // All three pass --connection my-snowflake; one adds --config with a custom file, and the
        // third shows the watch flags in the command column, written as the description writes
        // them.
        var dataValidateCreateWorkflowExamples = new (string Description, string Command)[]
        {
            ("Create a cloud validation workflow (default config):", "scai data validate create-workflow --connection my-snowflake"),
            ("Create a cloud validation workflow with custom config:", "scai data validate create-workflow --config my-data-validation-config.yaml --connection my-snowflake"),
            ("Create workflow and wait for completion:", "scai data validate create-workflow -w|--watch --connection my-snowflake")
        };

        // Registers 'data validate create-workflow' with CreateWorkflowCommandSettings closed over
        // CloudDataValidationConfigDto. 'data migrate create-workflow' uses the same generic type
        // closed over CloudDataMigrationConfigDto, so the config DTO is what tells the two
        // settings types apart. Feature and dialect list are CloudDataValidation and
        // DataValidationDialects, as for validate start.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataValidateCommand, "create-workflow"),
            typeof(CreateWorkflowCommandSettings<CloudDataValidationConfigDto>),
            "Create a cloud data validation workflow in Snowflake",
            dataValidateCreateWorkflowDescription,
            "data validate create-workflow [[--config <DATA_VALIDATION_CONFIG_PATH>]] [[-c <CONNECTION>]] [[OPTIONS]]",
            dataValidateCreateWorkflowExamples,
            FeatureProtection.Feature.CloudDataValidation,
            DatabaseCapabilities.DataValidationDialects);

        // ==================== DATA VALIDATE STATUS ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataValidateCommand, "status"),
            typeof(WorkflowStatusSettings),
            "Check status of a data validation workflow",
            $"""
            Check the status of a Cloud Data Validation workflow.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A workflow started with 'scai data validate start' or 'scai data validate create-workflow'
              • Snowflake connection with access to the workflow

            {ConsoleFormatters.Bold("Output:")}
              Per-table validation status showing schema, metrics, and row validation results
            """,
            "data validate status [[WORKFLOW_NAME]] [[OPTIONS]]",
            [("Check workflow status:", "scai data validate status DATA_VALIDATION_WORKFLOW_xx_yy_zz"),
             ("Watch workflow progress:", "scai data validate status DATA_VALIDATION_WORKFLOW_xx_yy_zz --watch")],
            FeatureProtection.Feature.CloudDataValidation);

        // ==================== DATA VALIDATE LIST ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataValidateCommand, "list"),
            typeof(ListWorkflowsSettings),
            "List data validation workflows",
            $"""
            List all Cloud Data Validation workflows stored in the WORKFLOW table.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Snowflake connection with access to the metadata database (SNOWCONVERT_AI unless the project's plugin.yml metadata_database or CUSTOM_SNOWCONVERT_DATABASE names another)

            {ConsoleFormatters.Bold("Options:")}
              • Use {"--status"} to filter by workflow status ({string.Join(", ", WorkflowStatusValues.All)})
              • Use --affinity to filter by affinity group (supports wildcards, e.g. 'team-*'); inferred from the config file when omitted
              • Use --limit to control the page size (default: 20 most recent; -1 shows all; a footer is shown when more exist)
              • Use --connection to specify a Snowflake connection

            {ConsoleFormatters.Bold("Output:")}
              The resolved Snowflake connection and metadata database, followed by a table with workflow name, status, affinity, creation time, end time, and error message
            """,
            "data validate list [[OPTIONS]]",
            [
                ("List all validation workflows:", "scai data validate list"),
                ("Filter by status:", "scai data validate list --status failed"),
                ("Filter by affinity:", "scai data validate list --affinity team-*"),
                ("Show all (no page limit):", "scai data validate list --limit -1"),
                ("Use a specific connection:", "scai data validate list --connection my-snowflake")
            ],
            FeatureProtection.Feature.CloudDataValidation);

        // ==================== DATA VALIDATE GENERATE CONFIG ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataValidateCommand, "generate-config"),
            typeof(GenerateDataValidationConfigCommandSettings),
            "Generate a data validation configuration file",
            $"""
            Generate a YAML configuration file for data validation.

            {ConsoleFormatters.Bold("Prerequisites:")}
              - A migration project initialized with 'scai init'
              - Code added and converted ('scai code add' and 'scai code convert')

            {ConsoleFormatters.Bold("Table selection:")}
              - By default includes all tables from the Code Unit Registry
              - Use --where <WHERE> to filter tables via the Code Unit Registry (Run 'scai code where' for syntax reference)

            {ConsoleFormatters.Bold("Behavior:")}
              - Resolves source and target table names from the Code Unit Registry
              - Generates a YAML config for 'scai data validate start' (--config optional; defaults to .scai/config/data-validation-config.yaml)
              - --extraction-strategy <STRATEGY> writes validationConfiguration.extraction. When the project migration YAML uses the same strategy, its externalStage is copied (including an unfilled <EXTERNAL_STAGE>); otherwise a new placeholder is written. The worker file is not regenerated
              - --sync-strategy <STRATEGY> (none, checksum, or watermark) writes defaultTableConfiguration.synchronization; without it no synchronization block is written

            {ConsoleFormatters.Bold("Incremental sync (--sync-strategy checksum|watermark):")}
              - Written once to defaultTableConfiguration.synchronization, so every table inherits it
              - checksum: --checksum-expression <EXPRESSION> optionally replaces the native per-column checksum
              - watermark: requires --watermark-column <COLUMN>, --track-modifications <TRUE|FALSE>, and --track-deletions <TRUE|FALSE>; any of them with another strategy is an error
              - --primary-key-columns <COLUMNS> writes defaultTableConfiguration.indexColumnList, the row-comparison key for every table; a table's own registry primary key still wins. The track flags are recorded to match the migration config; validation never modifies the target

            {ConsoleFormatters.Bold("Output:")}
              A YAML file (default: .scai/config/data-validation-config.yaml) with source/target table mappings

            """,
            "data validate generate-config [[--where <WHERE>]] [[-o <OUTPUT_PATH>]] [[--target-database <TARGET_DATABASE>]] [[--target-schema <TARGET_SCHEMA>]] [[--sync-strategy <STRATEGY>]] [[--extraction-strategy <STRATEGY>]] [[--object-store <STORE>]]",
            [
                ("Generate config for all tables:", "scai data validate generate-config"),
                ("Filter tables by schema:", "scai data validate generate-config --where \"source.schema = 'public'\""),
                ("Custom output path:", "scai data validate generate-config --output my-config.yaml"),
                ("Override the target database:", "scai data validate generate-config --target-database MY_DATABASE"),
                ("Override the target schema:", "scai data validate generate-config --target-schema MY_SCHEMA"),
                ("Write a Snowflake-to-Snowflake template:", "scai data validate generate-config --source-language snowflake"),
                ("Re-validate only changed partitions (checksum):", "scai data validate generate-config --sync-strategy checksum")
            ],
            FeatureProtection.Feature.CloudDataValidation);

        // ==================== DATA VALIDATE REVALIDATE ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataValidateCommand, "revalidate"),
            typeof(RevalidateWorkflowSettings),
            "Create a data re-validation workflow from a parent workflow name",
            $"""
            Create a data re-validation workflow that retries failed partitions from a finished validation run.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A finished data-validation or data-re-validate workflow in Snowflake metadata
              • Snowflake connection with privileges to insert into the WORKFLOW table

            {ConsoleFormatters.Bold("Behavior:")}
              • Parent is identified by workflow name (same as status, pause, resume, and cancel)
              • Copies the parent configuration automatically; no config file is required
              • Resolves to the latest finished re-validation child in the chain when one exists
              • Retries only failed partitions from the effective parent workflow
              • Reuses the parent's partition metadata and skips schema re-checks by default; schema-failed tables re-run only their failing data partitions (use --recheck-schema to re-check schema)
              • Use --watch to wait for the new workflow to complete
              • Use --start-orchestrator / --start-worker for local execution (implies --watch)

            {ConsoleFormatters.Bold("Output:")}
              Re-validation workflow ID and name for the new re-validation run
            """,
            "data validate revalidate <WORKFLOW_NAME> [[-c <CONNECTION>]] [[OPTIONS]]",
            [
                ("Create a re-validation workflow:", "scai data validate revalidate MY_DV_WORKFLOW --connection my-snowflake"),
                ("Create and watch to completion:", "scai data validate revalidate MY_DV_WORKFLOW --watch"),
                ("Local run with orchestrator and worker:", "scai data validate revalidate MY_DV_WORKFLOW --start-orchestrator --start-worker"),
                ("Re-run and re-check schema for schema failures:", "scai data validate revalidate MY_DV_WORKFLOW --recheck-schema")
            ],
            FeatureProtection.Feature.CloudDataValidation);

        // ==================== DATA ORCHESTRATOR SETUP ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataOrchestratorCommand, "setup"),
            typeof(DataOrchestratorSetupSettings),
            "Set up the cloud data orchestrator",
            $"""
            Start the Data Migration Service on a compute pool and wait for the infrastructure to be ready.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Snowflake compute pool created and accessible
              • Snowflake connection with appropriate privileges

            {ConsoleFormatters.Bold("Behavior:")}
              • Creates the DATA_MIGRATION schema in the metadata database if needed (SNOWCONVERT_AI unless the project's plugin.yml metadata_database or CUSTOM_SNOWCONVERT_DATABASE names another)
              • Starts the Data Migration Service on the specified compute pool
              • Waits for the Data Migration Service to set up the objects in that schema
              • Fails fast if the compute pool is suspended; pass --resume-compute-pool to resume it automatically first

            {ConsoleFormatters.Bold("Output:")}
              Status messages indicating progress of each setup step

            """,
            "data orchestrator setup --compute-pool <COMPUTE_POOL> [[--connection <SNOWFLAKE_CONNECTION>]] [[--resume-compute-pool]]",
            [
                ("Set up with default connection:", "scai data orchestrator setup --compute-pool MY_COMPUTE_POOL"),
                ("Set up with specific connection:", "scai data orchestrator setup --compute-pool MY_COMPUTE_POOL --connection my-snowflake"),
                ("Set up with a specific warehouse:", "scai data orchestrator setup --compute-pool MY_COMPUTE_POOL --warehouse MY_WAREHOUSE"),
                ("Set up, resuming the pool if suspended:", "scai data orchestrator setup --compute-pool MY_COMPUTE_POOL --resume-compute-pool")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA ORCHESTRATOR UPDATE ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataOrchestratorCommand, "update"),
            typeof(DataOrchestratorUpdateSettings),
            "Upgrade the cloud data orchestrator to the CLI-pinned image",
            $"""
            Drop and recreate the deployed Data Migration Service so it picks up the image version pinned by this scai release.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Service previously bootstrapped with 'scai data orchestrator setup'
              • Snowflake connection with appropriate privileges

            {ConsoleFormatters.Bold("Behavior:")}
              • Reads the deployed service's compute pool — no --compute-pool required
              • No-op with a success message when the service is already at the pinned version
              • When an update is available, drops and recreates the service (brief interruption)
              • Prompts before interrupting a running service; pass --yes for automation
              • Also prompts before a downgrade, release-channel switch, or unorderable image replacement, even when suspended; pass --yes for automation
              • Same-channel upgrades of a suspended service proceed without a prompt
              • Preserves the deployed query warehouse unless --warehouse is provided
              • Runs when explicitly requested even if global auto-update is disabled
              • A service set up with --custom-image keeps that image: the update is skipped with a warning; pass --custom-image <image> to deploy another one, or --force to replace it with the pinned image
              • Resumes the deployed compute pool automatically if it is suspended

            {ConsoleFormatters.Bold("Output:")}
              Status message indicating whether the service was upgraded or already current

            """,
            "data orchestrator update [[--connection <SNOWFLAKE_CONNECTION>]] [[--role <ROLE>]] [[--warehouse <WAREHOUSE>]] [[--custom-image <IMAGE>]] [[--force]] [[--yes]]",
            [
                ("Upgrade to the pinned image:", "scai data orchestrator update"),
                ("Deploy another custom image:", "scai data orchestrator update --custom-image /MY_DB/MY_SCHEMA/MY_REPO/data-migration-orchestrator:custom"),
                ("Upgrade non-interactively:", "scai data orchestrator update --yes"),
                ("Upgrade with a specific connection:", "scai data orchestrator update --connection my-snowflake")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA ORCHESTRATOR STOP ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataOrchestratorCommand, "stop"),
            typeof(DataOrchestratorStopSettings),
            "Stop the cloud data orchestrator",
            $"""
            Suspend or drop the Data Migration Service.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Snowflake connection with appropriate privileges
              • Orchestrator previously started with 'scai data orchestrator setup' or 'scai data migrate start --start-service'

            {ConsoleFormatters.Bold("Behavior:")}
              • By default, suspends the Data Migration Service (can be resumed later)
              • Use --drop to permanently remove the service instead of suspending it
              • With {"--local"}, sends a graceful stop (SIGINT on macOS/Linux) to the local orchestrator 'start --local {"--detach"}' started for the same connection and affinity ({"--affinity"}, else the one 'start --local' resolves in the same directory), then waits up to {"--exit-timeout"} seconds (default 30) for it to exit and removes its PID file; one still running after the wait fails with {"DMG0075"} and its pid, and its PID file is kept so another stop can find it

            {ConsoleFormatters.Bold("Output:")}
              Status message indicating whether the service was suspended, dropped, or the local orchestrator stopped

            """,
            "data orchestrator stop [[--local [[--affinity <AFFINITY>]]]] [[--exit-timeout <SECONDS>]] [[--connection <SNOWFLAKE_CONNECTION>]] [[--role <ROLE>]] [[--warehouse <WAREHOUSE>]] [[--drop]]",
            [
                ("Suspend the orchestrator (default):", "scai data orchestrator stop"),
                ("Suspend with specific connection:", "scai data orchestrator stop"),
                ("Suspend with a specific role:", "scai data orchestrator stop --role MY_ROLE"),
                ("Drop the orchestrator permanently:", "scai data orchestrator stop --drop"),
                ("Stop a detached local orchestrator:", "scai data orchestrator stop --local")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA ORCHESTRATOR START ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataOrchestratorCommand, "start"),
            typeof(DataOrchestratorStartSettings),
            "Resume the cloud data orchestrator (or start it locally)",
            $"""
            Resume the Data Migration Service (SPCS), or run the orchestrator locally when --local is passed.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Service previously bootstrapped with 'scai data orchestrator setup'
              • Snowflake connection with appropriate privileges

            {ConsoleFormatters.Bold("Behavior:")}
              • Default (cloud): issues ALTER SERVICE … RESUME on the Data Migration SPCS service
              • With auto-update enabled, upgrades a suspended out-of-date service on the same release channel without a prompt; prompts before upgrading a running service
              • Never downgrades, switches release channels, or replaces an unorderable image, even with --yes; use 'scai data orchestrator update' instead
              • --local: starts the orchestrator as a foreground process using the resolved Snowflake connection
              • --local serves one affinity: --affinity, else the one in .scai/config/dew_configuration.toml, else the project's default affinity. It claims only workflows and tasks of that affinity (or none), so projects sharing a metadata database do not take each other's work. With none of these (outside a project) it claims every affinity
              • --local {"--detach"}: starts it in the background and returns once its first workflow cycle completed, or exits non-zero with the end of its log if it exits or {"--ready-timeout"} (default 120 s) runs out first
              • --local --skip-doctor: starts without the doctor checks it runs first, for a caller that just ran 'scai data doctor' and it passed
              • Fails fast if the service's compute pool is suspended; pass --resume-compute-pool to resume it automatically first

            {ConsoleFormatters.Bold("Output:")}
              Status message indicating whether the service was resumed

            """,
            "data orchestrator start [[--local [[--detach]] [[--affinity <AFFINITY>]]]] [[--connection <SNOWFLAKE_CONNECTION>]] [[--role <ROLE>]] [[--warehouse <WAREHOUSE>]] [[--resume-compute-pool]]",
            [
                ("Resume the cloud orchestrator:", "scai data orchestrator start"),
                ("Run the orchestrator locally:", "scai data orchestrator start --local"),
                ("Start it in the background, returning once it is ready:", "scai data orchestrator start --local --detach"),
                ("Run it locally for an explicit affinity:", "scai data orchestrator start --local --affinity sales-db"),
                ("Resume with a specific role:", "scai data orchestrator start --role MY_ROLE"),
                ("Resume, resuming the pool if suspended:", "scai data orchestrator start --resume-compute-pool")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA ORCHESTRATOR STATUS ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataOrchestratorCommand, "status"),
            typeof(ServiceStatusSettings),
            "Show the status of the cloud data orchestrator service",
            $"""
            Report the current SPCS status of the Data Migration Orchestrator service, including recent container logs.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Orchestrator previously bootstrapped with 'scai data orchestrator setup'
              • Snowflake connection with read access to the service

            {ConsoleFormatters.Bold("Behavior:")}
              • Prints the current service status (e.g. RUNNING, SUSPENDED, FAILED) and the last 20 log lines
              • --log-lines controls how many log lines are shown (default 20)
              • --watch tails the service forever, refreshing status and logs every --poll-interval seconds (default 5). Press Ctrl+C to stop.
              • --poll-interval <SECONDS> overrides the watch polling cadence (minimum 1). Only valid together with --watch.

            {ConsoleFormatters.Bold("Output:")}
              Service status followed by recent container logs

            """,
            "data orchestrator status [[--log-lines [[LINES]]]] [[--watch [[--poll-interval <SECONDS>]]]] [[--connection <SNOWFLAKE_CONNECTION>]] [[--role <ROLE>]] [[--warehouse <WAREHOUSE>]]",
            [
                ("Show orchestrator status and logs:", "scai data orchestrator status"),
                ("Show last 200 log lines:", "scai data orchestrator status --log-lines 200"),
                ("Watch status and stream logs (Ctrl+C to stop):", "scai data orchestrator status --watch"),
                ("Watch with a 2-second poll interval:", "scai data orchestrator status --watch --poll-interval 2")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA WORKER UPDATE ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataWorkerCommand, "update"),
            typeof(DataWorkerUpdateSettings),
            "Upgrade the cloud data exchange worker to the CLI-pinned image",
            $"""
            Drop and recreate the deployed Data Exchange Worker so it picks up the image version pinned by this scai release, keeping the existing source spec, affinity, and external-access integrations.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Service previously bootstrapped with 'scai data worker setup'
              • Snowflake connection with appropriate privileges

            {ConsoleFormatters.Bold("Behavior:")}
              • Reads the deployed service's compute pool — no --compute-pool required
              • No-op with a success message when the service is already at the pinned version
              • When an update is available, drops and recreates the service from the deployed spec (brief interruption)
              • Prompts before interrupting a running service; pass --yes for automation
              • Also prompts before a downgrade, release-channel switch, or unorderable image replacement, even when suspended; pass --yes for automation
              • Same-channel upgrades of a suspended service proceed without a prompt
              • Preserves source configuration, affinity, EAIs, and the deployed query warehouse unless --warehouse is provided
              • Runs when explicitly requested even if global auto-update is disabled
              • A worker set up with a --custom-image built FROM a pinned image is moved onto the new pinned image under a new tag: its own layers are reused as built, not rebuilt, with a warning. Any other custom image is kept and the update skipped with a warning; pass --custom-image <image> to deploy another one, or --force to replace it with the pinned image
              • Resumes the deployed compute pool automatically if it is suspended

            {ConsoleFormatters.Bold("Output:")}
              Status message indicating whether the service was upgraded or already current

            """,
            "data worker update [[--connection <SNOWFLAKE_CONNECTION>]] [[--role <ROLE>]] [[--warehouse <WAREHOUSE>]] [[--service-name <SERVICE_NAME>]] [[--custom-image <IMAGE>]] [[--force]] [[--yes]]",
            [
                ("Upgrade to the pinned image:", "scai data worker update"),
                ("Deploy another custom image:", "scai data worker update --custom-image /MY_DB/MY_SCHEMA/MY_REPO/data-exchange-worker:custom"),
                ("Replace a custom image with the pinned one:", "scai data worker update --force"),
                ("Upgrade non-interactively:", "scai data worker update --yes"),
                ("Upgrade a named worker:", "scai data worker update --service-name MY_WORKER")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA WORKER SETUP ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataWorkerCommand, "setup"),
            typeof(WorkerSetupSettings),
            "Set up the cloud data exchange worker service",
            $"""
            Create the Data Exchange Worker SPCS service on the specified compute pool.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Snowflake compute pool created and accessible
              • Snowflake connection with appropriate privileges
              • Data Migration Orchestrator set up ('scai data orchestrator setup')

            {ConsoleFormatters.Bold("Behavior:")}
              • Fails immediately with DMG0081 when the orchestrator is not set up
              • Creates the DEW SPCS service if it does not exist (idempotent)
              • Provisions source access for SQL Server, Azure Synapse, Teradata, Redshift, Oracle, PostgreSQL, and BigQuery
              • Waits for the service to reach a running state
              • Fails fast if the compute pool is suspended; pass --resume-compute-pool to resume it automatically first
              • SQL Server / Azure Synapse: the worker installs Microsoft ODBC Driver 18 from packages.microsoft.com; with --driver-stage, it falls back to the .deb files on that stage (mounted at /opt/drivers) when packages.microsoft.com is unreachable

            {ConsoleFormatters.Bold("Output:")}
              Status messages indicating progress of each setup step

            """,
            "data worker setup --compute-pool <COMPUTE_POOL> [[--connection <SNOWFLAKE_CONNECTION>]] [[--resume-compute-pool]]",
            [
                ("Set up DEW service:", "scai data worker setup --compute-pool MY_COMPUTE_POOL"),
                ("Set up with specific connection:", "scai data worker setup --compute-pool MY_COMPUTE_POOL"),
                ("Set up, resuming the pool if suspended:", "scai data worker setup --compute-pool MY_COMPUTE_POOL --resume-compute-pool"),
                ("Set up with the ODBC driver packages on a stage:", "scai data worker setup --compute-pool MY_COMPUTE_POOL --source-connection my-sqlserver --driver-stage @MY_DB.PUBLIC.ODBC_DRIVERS")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== CLOUD DATA EXCHANGE WORKER START ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataWorkerCommand, "start"),
            typeof(DataWorkerStartSettings),
            "Resume the cloud data exchange worker (or run it locally)",
            $"""
            Resume the Data Exchange Worker SPCS service, or run the local worker process when --local is passed.

            {ConsoleFormatters.Bold("Prerequisites (cloud, default):")}
              • DEW service previously bootstrapped with 'scai data worker setup'
              • Data Migration Orchestrator set up ('scai data orchestrator setup')

            {ConsoleFormatters.Bold("Prerequisites (--local):")}
              • Python 3.11 or higher installed
              • A valid data exchange agent configuration file (generate one with 'scai data worker generate-config')

            {ConsoleFormatters.Bold("Behavior:")}
              • Default (cloud): issues ALTER SERVICE … RESUME on the DEW SPCS service
              • Default (cloud): fails immediately with DMG0081 when the orchestrator is not set up
              • --local: starts the data exchange agent as a foreground process using the provided CONFIG_FILE
              • --local {"--detach"}: starts it in the background and returns once every worker thread is polling for tasks, or exits non-zero with the end of its log if it exits or {"--ready-timeout"} (default 120 s) runs out first
              • --local --skip-doctor: starts without the doctor checks it runs first, for a caller that just ran 'scai data doctor' and it passed
              • Fails fast if the service's compute pool is suspended; pass --resume-compute-pool to resume it automatically first

            {ConsoleFormatters.Bold("Output:")}
              Status message or real-time agent output (local mode)

            """,
            "data worker start [[--local <CONFIG_FILE> [[--detach]]]] [[-c <CONNECTION>]] [[--role <ROLE>]] [[--warehouse <WAREHOUSE>]] [[--resume-compute-pool]]",
            [
                ("Resume cloud DEW service:", "scai data worker start"),
                ("Run local worker with config:", "scai data worker start --local my-agent-config.toml"),
                ("Start it in the background, returning once it is ready:", "scai data worker start --local my-agent-config.toml --detach"),
                ("Resume with a specific role:", "scai data worker start --role MY_ROLE"),
                ("Resume, resuming the pool if suspended:", "scai data worker start --resume-compute-pool")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA WORKER GENERATE-CONFIG ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataWorkerCommand, "generate-config"),
            typeof(WorkerGenerateConfigSettings),
            "Generate a local data exchange worker configuration template",
            $"""
            Generate a TOML configuration template for the local Data Exchange Worker.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Optionally, a configured Snowflake connection to pre-fill connection fields

            {ConsoleFormatters.Bold("Behavior:")}
              • Writes a TOML template to the specified path (or .scai/config/dew_configuration.toml under the project root, else the current directory, by default)
              • Pre-fills the Snowflake connection name when a connection is resolved; otherwise emits <PLACEHOLDER> tokens
              • --extraction-strategy <STRATEGY> adds that strategy's dump keys beside connection_name as placeholders. A path prefix is <PREFIX>: the path inside the bucket or container, which the Snowflake external stage URL must point at. worker start copies the allow-listed keys into the hydrated source section and does not write them onto the connection profile. cloud_direct and write_nos require --object-store <STORE>
              • Fails if the output file already exists

            {ConsoleFormatters.Bold("Output:")}
              TOML configuration file ready to edit and pass to 'scai data worker start --local'

            """,
            "data worker generate-config [[PATH]] [[-c <CONNECTION>]] [[--role <ROLE>]] [[--warehouse <WAREHOUSE>]] [[--use-odbc]] [[--extraction-strategy <STRATEGY>]] [[--object-store <STORE>]]",
            [
                ("Generate config at the default path:", "scai data worker generate-config"),
                ("Generate config at a custom path:", "scai data worker generate-config /tmp/my-dew.toml"),
                ("Generate config with a specific connection:", "scai data worker generate-config -c my-snowflake"),
                ("Generate config that forces the ODBC path:", "scai data worker generate-config --use-odbc")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA WORKER STOP ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataWorkerCommand, "stop"),
            typeof(DataWorkerStopSettings),
            "Stop the cloud (or local) data exchange worker",
            $"""
            Suspend or drop the Data Exchange Worker SPCS service, or stop a local worker.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Snowflake connection with appropriate privileges (cloud path only)

            {ConsoleFormatters.Bold("Behavior:")}
              • By default, suspends the DEW service (can be resumed later)
              • Use --drop to permanently remove the service
              • With {"--local"}, sends a graceful stop signal (SIGTERM on macOS/Linux) to the local worker started with the same config; pass the same CONFIG_FILE, or omit for the project default. It then waits up to {"--exit-timeout"} seconds (default 30) for it to exit and removes its PID file; one still running after the wait fails with {"DMG0075"} and its pid, and its PID file is kept so another stop can find it

            {ConsoleFormatters.Bold("Output:")}
              Status message indicating whether the service was suspended, dropped, or the local worker stopped

            """,
            "data worker stop [[--local]] [[CONFIG_FILE]] [[--exit-timeout <SECONDS>]] [[--connection <SNOWFLAKE_CONNECTION>]] [[--role <ROLE>]] [[--warehouse <WAREHOUSE>]] [[--drop]]",
            [
                ("Suspend the DEW service:", "scai data worker stop"),
                ("Suspend with a specific role:", "scai data worker stop --role MY_ROLE"),
                ("Drop the DEW service permanently:", "scai data worker stop --drop"),
                ("Stop a local worker (project default config):", "scai data worker stop --local")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA WORKER LIST ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataWorkerCommand, "list"),
            typeof(DataWorkerListSettings),
            "List the data exchange workers for the metadata database",
            $"""
            List the data exchange workers scoped to the metadata database: the live local workers and the deployed cloud (SPCS) workers.

            {ConsoleFormatters.Bold("Behavior:")}
              • Shows each worker's location (Local/SPCS), name, state, affinity, and version
              • Local workers are read from the on-disk markers; SPCS workers are read from the account when a connection is resolved
              • --json additionally reports each local worker's source connection, config path, and metadata database

            {ConsoleFormatters.Bold("Output:")}
              A table of local and SPCS workers, or a message when none are found

            """,
            "data worker list [[-c <CONNECTION>]] [[--role <ROLE>]] [[--warehouse <WAREHOUSE>]]",
            [
                ("List all workers:", "scai data worker list"),
                ("List workers for a specific connection:", "scai data worker list -c my-snowflake"),
                ("Machine-readable output:", "scai data worker list --json")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== MIGRATE LIFECYCLE (pause/resume/cancel) ====================
        var pauseDescription =
            $"""
            Pause a data migration workflow that is currently executing or pending.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • An active workflow in 'executing' or 'pending' state
              • Snowflake connection with appropriate privileges

            {ConsoleFormatters.Bold("Output:")}
              Confirmation that the workflow was paused

            """;
        // Registers 'data migrate pause' with pauseDescription. The validate pause registration
        // further down reuses this text through Replace on the exact phrase 'data migration
        // workflow'. If that phrase is reworded in pauseDescription, the validate help keeps
        // saying migration, and no compile error flags it. Pause and resume share
        // WorkflowLifecycleSettings, while cancel has a settings type of its own.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataMigrateCommand, "pause"),
            typeof(WorkflowLifecycleSettings),
            "Pause a running data migration workflow",
            pauseDescription,
            "data migrate pause <WORKFLOW_NAME> [[-c <CONNECTION>]]",
            [("Pause a workflow:", "scai data migrate pause MY_WORKFLOW")],
            FeatureProtection.Feature.CloudDataMigration);

        // Resume text shared by the migrate and validate resume commands. Its one occurrence of
        // 'data migration workflow' is the only part the validate registration rewrites; the
        // Prerequisites and Output sections are used unchanged by both.
        var resumeDescription =
            $"""
            Resume a data migration workflow that was previously paused.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A workflow in 'paused' state
              • Snowflake connection with appropriate privileges

            {ConsoleFormatters.Bold("Output:")}
              Confirmation that the workflow was resumed

            """;
        // Registers 'data migrate resume'. The usage, example and feature are specific to
        // migration. Only the description is reused by the validate registration, which supplies
        // its own usage, example and CloudDataValidation feature.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataMigrateCommand, "resume"),
            typeof(WorkflowLifecycleSettings),
            "Resume a paused data migration workflow",
            resumeDescription,
            "data migrate resume <WORKFLOW_NAME> [[-c <CONNECTION>]]",
            [("Resume a paused workflow:", "scai data migrate resume MY_WORKFLOW")],
            FeatureProtection.Feature.CloudDataMigration);

        // Cancel text shared with 'data validate cancel'. Its first sentence carries both the
        // phrase that gets replaced and the -y rule. The prerequisite, a workflow not yet
        // completed or already cancelled, applies to both commands, since the replacement touches
        // only that phrase.
        var cancelDescription =
            $"""
            Cancel a data migration workflow. Prompts for confirmation unless -y is passed.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A workflow that is not yet completed or already cancelled
              • Snowflake connection with appropriate privileges

            {ConsoleFormatters.Bold("Output:")}
              Confirmation that the workflow was cancelled

            """;
        // Registers 'data migrate cancel' with WorkflowCancelSettings, which differs from the
        // pause/resume settings type. The usage adds [[-y]], and the two examples show the
        // prompted form and the -y form.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataMigrateCommand, "cancel"),
            typeof(WorkflowCancelSettings),
            "Cancel a data migration workflow",
            cancelDescription,
            "data migrate cancel <WORKFLOW_NAME> [[-y]] [[-c <CONNECTION>]]",
            [
                ("Cancel a workflow (with prompt):", "scai data migrate cancel MY_WORKFLOW"),
                ("Cancel a workflow (skip prompt):", "scai data migrate cancel MY_WORKFLOW -y")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // Validate pause help derived from the migrate text. string.Replace(string, string) does
        // an ordinal, case-sensitive search and replaces every match. For example, 'Pause a data
        // migration workflow that is currently executing or pending.' becomes 'Pause a data
        // validation workflow that is currently executing or pending.' The phrase would not match,
        // and would stay as migration text, if it were capitalised or split across a line break.
        // The call is written more compactly, with several arguments per line, than the migrate
        // registration.
        RegisterCommand(HelpRegistry.BuildCommandPath(dataValidateCommand, "pause"),
            typeof(WorkflowLifecycleSettings), "Pause a running data validation workflow",
            pauseDescription.Replace("data migration workflow", "data validation workflow"),
            "data validate pause <WORKFLOW_NAME> [[-c <CONNECTION>]]",
            [("Pause a validation workflow:", "scai data validate pause MY_WORKFLOW")],
            FeatureProtection.Feature.CloudDataValidation);
        // Same derivation for resume: 'Resume a data migration workflow that was previously
        // paused.' becomes 'Resume a data validation workflow that was previously paused.' Only
        // the description is borrowed. The settings type stays WorkflowLifecycleSettings, and the
        // feature switches to CloudDataValidation.
        RegisterCommand(HelpRegistry.BuildCommandPath(dataValidateCommand, "resume"),
            typeof(WorkflowLifecycleSettings), "Resume a paused data validation workflow",
            resumeDescription.Replace("data migration workflow", "data validation workflow"),
            "data validate resume <WORKFLOW_NAME> [[-c <CONNECTION>]]",
            [("Resume a paused validation workflow:", "scai data validate resume MY_WORKFLOW")],
            FeatureProtection.Feature.CloudDataValidation);
        // Same derivation for cancel: the first sentence becomes 'Cancel a data validation
        // workflow. Prompts for confirmation unless -y is passed.' It keeps
        // WorkflowCancelSettings, and both examples, prompted and -y, run against the validate
        // path.
        RegisterCommand(HelpRegistry.BuildCommandPath(dataValidateCommand, "cancel"),
            typeof(WorkflowCancelSettings), "Cancel a data validation workflow",
            cancelDescription.Replace("data migration workflow", "data validation workflow"),
            "data validate cancel <WORKFLOW_NAME> [[-y]] [[-c <CONNECTION>]]",
            [
                ("Cancel a workflow (with prompt):", "scai data validate cancel MY_WORKFLOW"),
                ("Cancel a workflow (skip prompt):", "scai data validate cancel MY_WORKFLOW -y")
            ],
            FeatureProtection.Feature.CloudDataValidation);

        // ==================== SPCS WORKER STATUS ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath(dataWorkerCommand, "status"),
            typeof(ServiceStatusSettings),
            "Show the status of the cloud data exchange worker service",
            $"""
            Report the current SPCS status of the Data Exchange Worker service, including recent container logs.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • DEW service previously bootstrapped with 'scai data worker setup'
              • Snowflake connection with read access to the service

            {ConsoleFormatters.Bold("Behavior:")}
              • Prints the current service status (e.g. RUNNING, SUSPENDED, FAILED) and the last 20 log lines
              • --log-lines controls how many log lines are shown (default 20)
              • --watch tails the service forever, refreshing status and logs every --poll-interval seconds (default 5). Press Ctrl+C to stop.
              • --poll-interval <SECONDS> overrides the watch polling cadence (minimum 1). Only valid together with --watch.

            {ConsoleFormatters.Bold("Output:")}
              Service status followed by recent container logs

            """,
            "data worker status [[--log-lines [[LINES]]]] [[--watch [[--poll-interval <SECONDS>]]]] [[--connection <SNOWFLAKE_CONNECTION>]] [[--role <ROLE>]] [[--warehouse <WAREHOUSE>]]",
            [
                ("Show DEW service status and logs:", "scai data worker status"),
                ("Show last 200 log lines:", "scai data worker status --log-lines 200"),
                ("Watch status and stream logs (Ctrl+C to stop):", "scai data worker status --watch"),
                ("Watch with a 2-second poll interval:", "scai data worker status --watch --poll-interval 2")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA DOCTOR ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("data", "doctor"),
            typeof(DataDoctorSettings),
            "Health check for source DB and Snowflake target before migrating",
            $"""
            Run diagnostic checks against the Snowflake target and the source database to verify connectivity, permissions, and table availability before running migration or validation.

            {ConsoleFormatters.Bold("Checks performed (always):")}
              • Snowflake target: permissions, schemas, and required objects
              • Source connectivity and driver availability
              • Recommendations based on project configuration

            {ConsoleFormatters.Bold("Behavior:")}
              • Reports PASS, FAIL, WARN, or SKIP for each check
              • Exits non-zero if any check fails
              • Outside a project, pass -l|--source-language <SOURCE_LANGUAGE> (or set sourcePlatform in the migration YAML) so platform-specific rules such as boundaryDiscoveryMode can run
            """,
            "data doctor [[OPTIONS]]",
            [
                ("Run doctor with default connection:", "scai data doctor"),
                ("Run with a specific connection and config:", "scai data doctor --connection my-snowflake --config migration.yaml"),
                ("Validate a migration config outside a project:", "scai data doctor --config migration.yaml -l redshift")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== DATA MIGRATE SCHEMA ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("data", "migrate-schema"),
            typeof(DataMigrateSchemaSettings),
            "Apply DATA_MIGRATION schema migrations without starting the orchestrator",
            $"""
            Connect to Snowflake and apply pending DATA_MIGRATION schema migrations, then exit.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Snowflake connection with privileges to create schemas and tables in the metadata database

            {ConsoleFormatters.Bold("Behavior:")}
              • Runs the same tracker-gated schema migrations the orchestrator applies on boot
              • Creates DATA_MIGRATION.WORKFLOW and related metadata objects when they are missing
              • Idempotent when the schema is already current
              • Does not start the orchestrator process

            {ConsoleFormatters.Bold("Output:")}
              Success when the schema is ready; non-zero exit if migrations fail

            """,
            "data migrate-schema [[--connection <SNOWFLAKE_CONNECTION>]] [[--role <ROLE>]] [[--warehouse <WAREHOUSE>]]",
            [
                ("Apply schema with the default connection:", "scai data migrate-schema"),
                ("Apply schema with a named connection:", "scai data migrate-schema --connection my-snowflake")
            ],
            FeatureProtection.Feature.CloudDataMigration);

        // ==================== PROJECT ====================
        RegisterCommand(
            "init",
            typeof(ProjectInitSettings),
            "Create a new migration project",
            $"""
            Create a new migration project in the specified directory (or current directory if PATH is omitted). A project is required to perform all other SnowConvert AI operations.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Target directory must not contain an existing project
              • Valid source language must be specified

            {ConsoleFormatters.Bold("Output - Folder structure created:")}
            {ConsoleFormatters.Highlight("├── .scai/", AnsiColor.Teal)}           {ConsoleFormatters.Dim("Project configuration")}
            {ConsoleFormatters.Highlight("│   └── config/", AnsiColor.Teal)}      {ConsoleFormatters.Dim("project.yml and local settings")}
            {ConsoleFormatters.Highlight("├── source/", AnsiColor.Teal)}          {ConsoleFormatters.Dim("Place your source code here")}
            {ConsoleFormatters.Highlight("└── snowflake/", AnsiColor.Teal)}       {ConsoleFormatters.Dim("Converted code, reports, and logs")}

            {ConsoleFormatters.Bold("Code already split mode:")}
              Use --code-already-split when source code is already split/arranged.
              Skips the arrange phase and goes directly to code unit registry generation.
              The project is marked as project type: Full (new folder structure).

            {ConsoleFormatters.Bold("Source code requirements:")}
              SQL source files (.sql, .ddl, .dml) require paired SC tags for the arrange step, except SQL Server and Azure Synapse.
              Each code object must have an opening and closing tag with the object name, in a block comment:
                /* <sc-table> table_name </sc-table> */
                /* <sc-view> view_name </sc-view> */
              Script files (.bteq, .btq, .fl, .fload, .ml, .mld, .mload, .tp, .tpump, .tpt) are exempt from SC-tag requirements.
              If validation or arrange fails, the project is still created but source code is not added.
              Recovery: fix the source files and run 'scai code add -i <path>',
              or use '--code-already-split' if the code is already split.

            {ConsoleFormatters.Bold("Supported languages:")}
              Full migration (arrange + registry + convert): {DatabaseCapabilities.FullMigrationDialectsDisplayString}
              Deploy to Snowflake: {DatabaseCapabilities.DeploymentDialectsDisplayString}
              Code conversion only: {DatabaseCapabilities.CodeConversionOnlyDialectsDisplayString}
              Data validation only: Snowflake
            """,
            "init [[PATH]] -l <LANGUAGE> [[-n <NAME>]] [[-i <INPUT_PATH>]] [[--code-already-split]] [[-c <CONNECTION>]]",
            [
                ("Create a project in a new folder (recommended):", "scai init my-project -l Teradata"),
                ("Create a project in the current directory:", "scai init -l Teradata"),
                ("Create project with source code:", "scai init my-project -l Oracle -i /path/to/code"),
                ("Create project with pre-split source code:", "scai init my-project -l SqlServer -i /path/to/code --code-already-split"),
                ("Create project with a specific connection:", "scai init my-project -l Oracle -c my-snowflake-conn"),
                ("Create a Snowflake data validation project:", "scai init my-validation -l Snowflake")
            ]);

        // ==================== PROJECT INFO ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("project", "info"),
            typeof(ProjectInfoSettings),
            "Display project details",
            $"""
            Display project details including name, source language, and connection defaults.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must be run from within a migration project directory

            {ConsoleFormatters.Bold("Output:")}
              Project Name:        Name of the migration project
              Project ID:          Unique identifier (MIGRATION_PROJECT_ prefix)
              Source Language:     Source database dialect (e.g., Teradata, Oracle)
              Snowflake / source defaults: tables with Local project-level (project.local.yml) columns
              Project Root:        Absolute path to project directory
              State Management:    Enabled/Disabled
            """,
            "project info",
            [("Show current project details:", "scai project info")]);

        // ==================== PROJECT STATUS ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("project", "status"),
            typeof(ProjectStatusSettings),
            "Show project and Code Unit Registry snapshot (read-only)",
            $"""
            Display a read-only snapshot of the current migration project: project.yml context plus the Code Unit Registry.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must be run from within a migration project directory

            {ConsoleFormatters.Bold("Behavior:")}
              • Shows project context from project.yml (root path, id, project type, dialect, timestamps, optional description and cloud id, default connection)
              • Reads code unit information from the Code Unit Registry when initialized; otherwise prints the same project context with registry metrics zeroed and a clear uninitialized warning on the console
              • Shows registry metrics in one table: registered, converted, deployable; object-type and source database/schema breakdowns appear under Inventory when present (with --full)
              • Deployable counts converted code units that pass registry deploy checks (required fields, topological rank, and no issues whose codes are in a small explicit deploy-blocking set—registry severity/level fields are not used). Code units whose registry assessment failed are shown as missing references (unresolved dependencies)
              • Reports SQL drift from FindSqlFileChanges; counts code units with modified tracked SQL separately from non-modified file-change types and untracked paths. If the drift query fails, the console warns with the error detail
              • Aggregates conversion issues (EWIs, FDMs, PRFs, OOS) from code units; dim EWI/NORVEVEX/PRF/OOS instance totals in the registry overview use registry issue Count sums for rows with non-empty codes
              • Ranks objects by total conversion issue instances; shows the top 10 in the console with --full
              • Per-environment Snowflake database/schema/description from project.yml appear in a dedicated environments table (long descriptions may be truncated on the console)

            {ConsoleFormatters.Bold("Output:")}
              Teal header; bold subsection titles sit flush above tables (no blank line between title and table)
              Default: project context, environments, registry overview (metrics + category line + SQL drift cell), and code unit registry summary only
              --full adds inventory (object types / source locations), objects with most issues, and most common issue codes (same table style; row caps 10 / 12 as documented). Extended mode also prints extra SQL drift prose when the registry has unsynced changes
              Dim closing line states that conversion and issue metrics come from the code unit registry
              Long tables may truncate with a dim +N more line and a hint to use --full where applicable
            """,
            "project status [[OPTIONS]]",
            [("Show project status:", "scai project status"),
             ("Extended tables (inventory + issues):", "scai project status --full")]);

        // ==================== PROJECT DOCTOR ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("project", "doctor"),
            typeof(ProjectDoctorSettings),
            "Check that your project folders, code unit registry, and connection names look correct",
            $"""
            Walks through your project in plain language: folder layout, code unit registry, and whether Snowflake/source connection names exist locally. Does not log in to any database.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Run inside a migration project folder (where .scai/config/project.yml lives)

            {ConsoleFormatters.Bold("Exit code:")}
              • 0 when nothing is marked Problem
              • 1 when at least one Problem is reported (warnings alone still exit 0)

            {ConsoleFormatters.Bold("Output:")}
              • Default: table by area (Project, Folder layout, Code unit registry, Connections)
              • --json: same data for scripts (includes stable ids)

            """,
            "project doctor [[OPTIONS]]",
            [("Check project layout and settings:", "scai project doctor"),
             ("Same check, JSON for scripts:", "scai project doctor --json")]);

        // Hands off to RegisterSandboxCommandHelp, another static member of this partial class,
        // between the 'project doctor' and 'profile create' registrations. Whatever it registers
        // lands at that point in the sequence.
        RegisterSandboxCommandHelp();

        // ==================== PROFILE ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("profile", "create"),
            typeof(ProfileCreateSettings),
            "Create a personal profile with source and Snowflake connections",
            $"""
            Create a personal profile in .scai/config/profiles.local.yaml.

            {ConsoleFormatters.Bold("Behavior:")}
              • Validates that both referenced connection names exist for this project
              • --source-connection is optional with --sandbox, for a Snowflake-only (deploy-only) profile
              • --no-source-connection replaces --source-connection for a project that never reads the source database (nothing to extract; ETL source side runs through an external_command launcher)
              • Optional --database-bindings must name an existing YAML file; later --profile commands receive it as --database-bindings
              • Stores profile data in the local, gitignored profiles file
              • Does not modify existing project defaults

            {ConsoleFormatters.Bold("Output:")}
              Profile name and connection bindings, ready to use with --profile
            """,
            "profile create <NAME> --snowflake-connection <CONNECTION> [[--source-connection <CONNECTION> | --no-source-connection]] [[--database-bindings <PATH>]] [[--description <TEXT>]] [[--sandbox]]",
            [
                ("Create a dev profile:", "scai profile create dev --snowflake-connection sf-dev --source-connection src-dev"),
                ("Create profile without a source connection:", "scai profile create sandbox --snowflake-connection sf-dev --no-source-connection --database-bindings .scai/bindings/database-bindings.yaml --sandbox"),
                ("Create profile with bindings:", "scai profile create sandbox --snowflake-connection sf-dev --source-connection src-dev --database-bindings .scai/bindings/database-bindings.yaml"),
                ("Create a Snowflake-only sandbox profile:", "scai profile create sandbox --snowflake-connection sf-dev --sandbox"),
                ("Create profile with description:", "scai profile create prod --snowflake-connection sf-prod --source-connection src-prod --description \"Production profile\"")
            ]);

        // Registers 'profile list'. Like the other profile commands, it passes no feature and no
        // dialect list. Its description names .scai/config/profiles.local.yaml, as do profile
        // create, show, remove and set-default; the path is repeated as text in each one rather
        // than taken from a shared value.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("profile", "list"),
            typeof(ProfileListSettings),
            "List personal profiles in this project",
            $"""
            List all personal profiles from .scai/config/profiles.local.yaml.

            {ConsoleFormatters.Bold("Output:")}
              Name, default marker, Snowflake connection, source connection, bindings path, and description
            """,
            "profile list",
            [("List profiles:", "scai profile list")]);

        // Registers 'profile show'. The description is a one-line raw string with a $ prefix but
        // no holes, and that prefix has no effect when nothing is interpolated. The usage makes
        // NAME required.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("profile", "show"),
            typeof(ProfileShowSettings),
            "Show details for one profile",
            $"""
            Show full details for a profile from .scai/config/profiles.local.yaml.
            """,
            "profile show <NAME>",
            [("Show one profile:", "scai profile show dev")]);

        // Registers 'profile remove'. Its single Behavior bullet records one rule: removing the
        // profile that is currently the default also clears the default.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("profile", "remove"),
            typeof(ProfileRemoveSettings),
            "Remove a personal profile",
            $"""
            Remove a profile from .scai/config/profiles.local.yaml.

            {ConsoleFormatters.Bold("Behavior:")}
              • If the removed profile is the current default profile, default is cleared
            """,
            "profile remove <NAME>",
            [("Remove a profile:", "scai profile remove dev")]);

        // Registers 'profile set-default'. The text ties the default to the absence of a --profile
        // flag, the same flag that 'profile create' names as the way later commands pick a
        // profile.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("profile", "set-default"),
            typeof(ProfileSetDefaultSettings),
            "Set the default profile for this project",
            $"""
            Set the default profile in .scai/config/profiles.local.yaml.

            {ConsoleFormatters.Bold("Behavior:")}
              • Used when no --profile flag is provided
            """,
            "profile set-default <NAME>",
            [("Set default profile:", "scai profile set-default dev")]);

        // ==================== CONNECTION ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "add-redshift"),
            typeof(AddRedshiftConnectionSettings),
            "Add a new Redshift source database connection",
            $"""
            Add a new Redshift source database connection.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Network access to the Redshift cluster/serverless endpoint
              • For IAM auth: AWS credentials configured (AWS CLI or environment variables)
              • For standard auth: Username and password

            {ConsoleFormatters.Bold("Authentication methods:")}
              • {ConsoleFormatters.Highlight("IAM Serverless", AnsiColor.Teal)}: AWS IAM with Redshift Serverless
              • {ConsoleFormatters.Highlight("IAM Provisioned", AnsiColor.Teal)}: AWS IAM with Provisioned Cluster
              • {ConsoleFormatters.Highlight("Standard", AnsiColor.Teal)}: Username/password authentication

            {ConsoleFormatters.Bold("Operation modes:")}
              • {ConsoleFormatters.Highlight("Interactive", AnsiColor.Teal)}: Prompts for all required information (recommended)
              • {ConsoleFormatters.Highlight("Inline", AnsiColor.Teal)}: Use command-line options for automation/CI

            {ConsoleFormatters.Bold("Output:")}
              Connection saved to ~/.snowflake/connections.toml (or project-local)
            """,
            "connection add-redshift [[OPTIONS]]",
            [
                ("Add connection interactively (recommended):", "scai connection add-redshift"),
                ("IAM Serverless (inline):",
                    "scai connection add-redshift --source-connection my-redshift --auth iam-serverless --workgroup my-workgroup --database mydb --region us-east-1"),
                ("Override SSL mode:",
                    "scai connection add-redshift --source-connection my-rs --auth standard --host my-cluster.us-west-2.redshift.amazonaws.com --database mydb --user admin --ssl-mode VerifyFull")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // Registers the second source-connection command, in the same layout as the first:
        // Prerequisites, Authentication methods, Operation modes, Output. Method and mode names
        // are wrapped in ConsoleFormatters.Highlight with AnsiColor.Teal, so each bullet label is
        // styled while the explanation after the colon stays plain. Every add command for a source
        // database passes SourceDatabaseDialects; the ETL connection commands pass none.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "add-sql-server"),
            typeof(AddSqlServerConnectionSettings),
            "Add a new SQL Server source database connection",
            $"""
            Add a new SQL Server source database connection.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Network access to the SQL Server instance
              • For Windows auth: Valid domain credentials
              • For standard auth: SQL Server username and password

            {ConsoleFormatters.Bold("Authentication methods:")}
              • {ConsoleFormatters.Highlight("Windows", AnsiColor.Teal)}: Windows Authentication (Integrated Security)
              • {ConsoleFormatters.Highlight("Standard", AnsiColor.Teal)}: SQL Server Authentication (username/password)

            {ConsoleFormatters.Bold("Operation modes:")}
              • {ConsoleFormatters.Highlight("Interactive", AnsiColor.Teal)}: Prompts for all required information (recommended)
              • {ConsoleFormatters.Highlight("Inline", AnsiColor.Teal)}: Use command-line options for automation/CI

            {ConsoleFormatters.Bold("Output:")}
              Connection saved to ~/.snowflake/connections.toml (or project-local)
            """,
            "connection add-sql-server [[OPTIONS]]",
            [
                ("Add connection interactively (recommended):", "scai connection add-sql-server"),
                ("Windows Authentication:", "scai connection add-sql-server --source-connection my-sqlserver --auth windows --server-url localhost --database mydb"),
                ("Standard Authentication:", "scai connection add-sql-server --source-connection my-sqlserver --auth standard --server-url localhost --database mydb --user sa")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // Registers the next source-connection command, whose two authentication methods, Standard
        // and LDAP, are highlighted in the same way. Its inline examples differ only in --auth and
        // --user, so the same host and database flags serve both methods.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "add-teradata"),
            typeof(AddTeradataConnectionSettings),
            "Add a new Teradata source database connection",
            $"""
            Add a new Teradata source database connection.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Network access to the Teradata instance
              • For standard auth: Teradata username and password
              • For LDAP auth: LDAP-backed username and password

            {ConsoleFormatters.Bold("Authentication methods:")}
              • {ConsoleFormatters.Highlight("Standard", AnsiColor.Teal)}: Username/password authentication
              • {ConsoleFormatters.Highlight("LDAP", AnsiColor.Teal)}: LDAP-backed authentication

            {ConsoleFormatters.Bold("Operation modes:")}
              • {ConsoleFormatters.Highlight("Interactive", AnsiColor.Teal)}: Prompts for all required information (recommended)
              • {ConsoleFormatters.Highlight("Inline", AnsiColor.Teal)}: Use command-line options for automation/CI

            {ConsoleFormatters.Bold("Output:")}
              Connection saved to ~/.snowflake/connections.toml (or project-local)
            """,
            "connection add-teradata [[OPTIONS]]",
            [
                ("Add connection interactively (recommended):", "scai connection add-teradata"),
                ("Standard Authentication:", "scai connection add-teradata --source-connection my-teradata --auth standard --host myhost --database mydb --user dbc"),
                ("LDAP Authentication:", "scai connection add-teradata --source-connection my-teradata --auth ldap --host myhost --database mydb --user ldapuser")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // Registers the add command that offers three ways to name the database:
        // --host/--service-name, --tns-alias and --connect-descriptor, each highlighted like an
        // authentication method. Its Output line gives a per-source file under
        // ~/.snowflake/scai/connections/ rather than the connections.toml most other add commands
        // name. The third example puts host, port 1522, service name, --protocol tcps and
        // --wallet-dir on one line, because each example command is a single string.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "add-oracle"),
            typeof(AddOracleConnectionSettings),
            "Add a new Oracle source database connection",
            $"""
            Add a new Oracle source database connection.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Network access to the Oracle instance
              • Oracle username and password

            {ConsoleFormatters.Bold("Authentication methods:")}
              • {ConsoleFormatters.Highlight("Standard", AnsiColor.Teal)}: Username/password authentication

            {ConsoleFormatters.Bold("Naming the database (one of):")}
              • {ConsoleFormatters.Highlight("--host/--service-name", AnsiColor.Teal)}: over TCP, or TLS with --protocol tcps
              • {ConsoleFormatters.Highlight("--tns-alias", AnsiColor.Teal)}: an alias from tnsnames.ora (in --tns-admin)
              • {ConsoleFormatters.Highlight("--connect-descriptor", AnsiColor.Teal)}: a full (DESCRIPTION=...) descriptor
              For TLS, --wallet-dir names the wallet (e.g. an unzipped Autonomous Database wallet).

            {ConsoleFormatters.Bold("Operation modes:")}
              • {ConsoleFormatters.Highlight("Interactive", AnsiColor.Teal)}: Prompts for all required information (recommended)
              • {ConsoleFormatters.Highlight("Inline", AnsiColor.Teal)}: Use command-line options for automation/CI

            {ConsoleFormatters.Bold("Output:")}
              Connection saved to ~/.snowflake/scai/connections/oracle.toml
            """,
            "connection add-oracle [[OPTIONS]]",
            [
                ("Add connection interactively (recommended):", "scai connection add-oracle"),
                ("Standard Authentication:", "scai connection add-oracle --source-connection my-oracle --auth standard --host myhost --service-name ORCL --user scott"),
                ("TLS (TCPS) with a wallet:", "scai connection add-oracle --source-connection my-adb --auth standard --host adb.us-ashburn-1.oraclecloud.com --port 1522 --service-name abc_high.adb.oraclecloud.com --protocol tcps --wallet-dir /path/to/wallet --user admin"),
                ("TNS alias from a wallet's tnsnames.ora:", "scai connection add-oracle --source-connection my-adb --auth standard --tns-alias abc_high --tns-admin /path/to/wallet --wallet-dir /path/to/wallet --user admin")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // Registers the add command whose description includes an SSL modes section. The section
        // is one pipe-separated line of six values, with Require marked as the default. The third
        // example pairs --ssl-mode Disable with localhost and port 5432 for a local container.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "add-postgresql"),
            typeof(AddPostgresqlConnectionSettings),
            "Add a new PostgreSQL source database connection",
            $"""
            Add a new PostgreSQL source database connection.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Network access to the PostgreSQL instance (PG 11+ supported)
              • PostgreSQL username and password with read access to system catalogs

            {ConsoleFormatters.Bold("Authentication methods:")}
              • {ConsoleFormatters.Highlight("Standard", AnsiColor.Teal)}: Username/password authentication (with optional SSL mode)

            {ConsoleFormatters.Bold("SSL modes:")}
              Disable | Allow | Prefer | Require (default) | VerifyCA | VerifyFull

            {ConsoleFormatters.Bold("Operation modes:")}
              • {ConsoleFormatters.Highlight("Interactive", AnsiColor.Teal)}: Prompts for all required information (recommended)
              • {ConsoleFormatters.Highlight("Inline", AnsiColor.Teal)}: Use command-line options for automation/CI

            {ConsoleFormatters.Bold("Output:")}
              Connection saved to ~/.snowflake/connections.toml (or project-local)
            """,
            "connection add-postgresql [[OPTIONS]]",
            [
                ("Add connection interactively (recommended):", "scai connection add-postgresql"),
                ("Standard Authentication:", "scai connection add-postgresql --source-connection my-pg --auth standard --host pg.example.com --database mydb --user scai_reader"),
                ("Local Docker (SSL disabled):", "scai connection add-postgresql --source-connection local-pg --auth standard --host localhost --port 5432 --database mydb --user postgres --ssl-mode Disable")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // Registers a further source-connection add command with Standard authentication and one
        // inline example using port 50000. Its name appears in the hand-written add-command lists
        // of 'connection set-default' and 'query'. Those lists are literal text, so a new add
        // command must be added to each of them by hand.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "add-db2"),
            typeof(AddDb2ConnectionSettings),
            "Add a new DB2 source database connection",
            $"""
            Add a new IBM DB2 (LUW) source database connection.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Network access to the DB2 instance
              • DB2 username and password with read access to the system catalog (SYSCAT)

            {ConsoleFormatters.Bold("Authentication methods:")}
              • {ConsoleFormatters.Highlight("Standard", AnsiColor.Teal)}: Username/password authentication

            {ConsoleFormatters.Bold("Operation modes:")}
              • {ConsoleFormatters.Highlight("Interactive", AnsiColor.Teal)}: Prompts for all required information (recommended)
              • {ConsoleFormatters.Highlight("Inline", AnsiColor.Teal)}: Use command-line options for automation/CI

            {ConsoleFormatters.Bold("Output:")}
              Connection saved to ~/.snowflake/connections.toml (or project-local)
            """,
            "connection add-db2 [[OPTIONS]]",
            [
                ("Add connection interactively (recommended):", "scai connection add-db2"),
                ("Standard Authentication:", "scai connection add-db2 --source-connection my-db2 --auth standard --host db2.example.com --port 50000 --database SAMPLE --user scai_reader")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // Registers 'connection add-etl', the generic ETL-tool command, which passes no dialect
        // list. The text says its fields come from the platform's plugin, so the inline examples
        // pass every value as repeated --field key=value pairs, with a <PASSWORD> placeholder in
        // the example text. The list of three examples ends with a trailing comma, which
        // collection expressions accept.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "add-etl"),
            typeof(AddEtlConnectionSettings),
            "Add a new ETL tool connection",
            $"""
            Add a connection for an ETL tool that 'scai test etl-validate' drives. The fields are the ones the platform's plugin declares for its connection profile, so every ETL tool is added with this one command.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • The ETL tool's client installed where the workflows are launched
              • The values its connection profile declares (run with an unknown --platform to list the platforms)

            {ConsoleFormatters.Bold("Operation modes:")}
              • {ConsoleFormatters.Highlight("Interactive", AnsiColor.Teal)}: Prompts for the platform and every required field not given (recommended - secrets are never echoed)
              • {ConsoleFormatters.Highlight("Inline", AnsiColor.Teal)}: Pass each field as --field key=value for automation/CI; a missing required field fails with the keys to add

            {ConsoleFormatters.Bold("Output:")}
              Connection saved to ~/.snowflake/scai/connections/<platform>.toml
            """,
            "connection add-etl [[OPTIONS]]",
            [
                ("Add connection interactively (recommended):", "scai connection add-etl"),
                ("Inline, for automation:", "scai connection add-etl --platform informatica --source-connection my-infa --field auth_method=pmcmd --field pmcmd_path=/opt/informatica/10.5/server/bin/pmcmd --field user=infa_admin --field password=<PASSWORD> --field service=IS_PC_01 --field domain=Domain_infa01"),
                ("Informatica pmcmd on a remote host over SSH:", "scai connection add-etl --platform informatica --source-connection my-infa-ssh --field auth_method=pmcmd-ssh --field ssh_host=infa01.example.com --field ssh_user=etl --field ssh_key_path=~/.ssh/id_ed25519 --field pmcmd_path=/opt/informatica/10.5/server/bin/pmcmd --field user=infa_admin --field password=<PASSWORD> --field service=IS_PC_01 --field domain=Domain_infa01"),
            ]);

        // Registers a tool-specific ETL connection command whose description closes by saying it
        // writes the same profile as add-etl with that platform. It lists two auth methods, and
        // its inline mode names every flag each method requires, so a change to the required flags
        // in its settings type means editing this text too. Like add-etl, it passes no dialect
        // list, and its examples end with a trailing comma.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "add-informatica-pmcmd"),
            typeof(AddInformaticaPmcmdConnectionSettings),
            "Add a new Informatica pmcmd connection",
            $"""
            Add a new Informatica PowerCenter connection holding the repository credentials that 'scai test etl-validate' passes to pmcmd when it launches workflows.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • The pmcmd executable installed locally, or on a host reachable over SSH (Informatica client or server tools)
              • An Informatica repository user and password
              • The Integration Service and domain names the workflows run under
              • For 'scai test etl-validate --deploy-units' only: the pmrep executable and the repository name (--pmrep-path, --repository, --security-domain); 'scai connection test' then also checks pmrep can connect to that repository

            {ConsoleFormatters.Bold("Authentication methods:")}
              • {ConsoleFormatters.Highlight("pmcmd", AnsiColor.Teal)}: Informatica repository username/password
              • {ConsoleFormatters.Highlight("pmcmd-ssh", AnsiColor.Teal)}: pmcmd runs on a remote host: an SSH user with a password or private key (--ssh-host, --ssh-user, --ssh-password or --ssh-key-path), then the same pmcmd fields as paths on that host. The host key must already be in known_hosts (or --ssh-known-hosts-file); --deploy-units is not supported over SSH

            {ConsoleFormatters.Bold("Operation modes:")}
              • {ConsoleFormatters.Highlight("Interactive", AnsiColor.Teal)}: Prompts for all required information (recommended - the password is never echoed)
              • {ConsoleFormatters.Highlight("Inline", AnsiColor.Teal)}: Use command-line options for automation/CI. All of --pmcmd-path, --user, --password, --service and --domain are required; with --auth pmcmd-ssh, so are --ssh-host, --ssh-user and --ssh-password or --ssh-key-path. --password and --ssh-password leave the secret in the shell history, so prefer interactive mode outside CI

            {ConsoleFormatters.Bold("Output:")}
              Connection saved to ~/.snowflake/scai/connections/informatica.toml (or project-local)

            Writes the same profile as 'add-etl --platform informatica'.
            """,
            "connection add-informatica-pmcmd [[OPTIONS]]",
            [
                ("Add connection interactively (recommended):", "scai connection add-informatica-pmcmd"),
                ("pmcmd Authentication:", "scai connection add-informatica-pmcmd --source-connection my-infa --auth pmcmd --pmcmd-path /opt/informatica/10.5/server/bin/pmcmd --user infa_admin --password <PASSWORD> --service IS_PC_01 --domain Domain_infa01"),
                ("With pmrep metadata for --deploy-units:", "scai connection add-informatica-pmcmd --source-connection my-infa --auth pmcmd --pmcmd-path /opt/informatica/10.5/server/bin/pmcmd --user infa_admin --password <PASSWORD> --service IS_PC_01 --domain Domain_infa01 --repository PC_REPO_01"),
                ("pmcmd on a remote host over SSH:", "scai connection add-informatica-pmcmd --source-connection my-infa-ssh --auth pmcmd-ssh --ssh-host infa01.example.com --ssh-user etl --ssh-key-path ~/.ssh/id_ed25519 --pmcmd-path /opt/informatica/10.5/server/bin/pmcmd --user infa_admin --password <PASSWORD> --service IS_PC_01 --domain Domain_infa01"),
            ]);

        // Registers the add command that also asks for a pool type, Dedicated or Serverless, in a
        // section of its own between Authentication methods and Operation modes. Its three
        // authentication methods are highlighted like those of the other add commands, and the
        // inline examples pass --pool-type dedicated and --pool-type serverless.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "add-synapse"),
            typeof(AddAzureSynapseConnectionSettings),
            "Add a new Azure Synapse source database connection",
            $"""
            Add a new Azure Synapse Analytics source database connection.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Network access to the Azure Synapse workspace endpoint
              • Appropriate credentials (SQL auth, Service Principal, or Azure AD Interactive)

            {ConsoleFormatters.Bold("Authentication methods:")}
              • {ConsoleFormatters.Highlight("Standard", AnsiColor.Teal)}: SQL Authentication (username/password)
              • {ConsoleFormatters.Highlight("Service Principal", AnsiColor.Teal)}: Azure AD App Registration (client ID/secret)
              • {ConsoleFormatters.Highlight("Interactive", AnsiColor.Teal)}: Azure AD Interactive (browser-based login)

            {ConsoleFormatters.Bold("Pool types:")}
              • Dedicated: Dedicated SQL pools (formerly SQL DW)
              • Serverless: Serverless SQL pools (on-demand)

            {ConsoleFormatters.Bold("Operation modes:")}
              • {ConsoleFormatters.Highlight("Interactive", AnsiColor.Teal)}: Prompts for all required information (recommended)
              • {ConsoleFormatters.Highlight("Inline", AnsiColor.Teal)}: Use command-line options for automation/CI

            {ConsoleFormatters.Bold("Output:")}
              Connection saved to ~/.snowflake/connections.toml (or project-local)
            """,
            "connection add-synapse [[OPTIONS]]",
            [
                ("Add connection interactively (recommended):", "scai connection add-synapse"),
                ("Standard Authentication:", "scai connection add-synapse --source-connection my-synapse --auth standard --server-url myworkspace.sql.azuresynapse.net --database mydb --pool-type dedicated --user admin"),
                ("Service Principal:", "scai connection add-synapse --source-connection my-synapse --auth service-principal --server-url myworkspace.sql.azuresynapse.net --database mydb --pool-type serverless --user my-client-id")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // Registers the add command that authenticates with a service account key file or with
        // default credentials. Both labels are highlighted in lower case, matching the --auth
        // values the examples pass, service-account and adc. Like the wallet-based add command, it
        // saves to a per-source toml under ~/.snowflake/scai/connections/.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "add-bigquery"),
            typeof(AddBigQueryConnectionSettings),
            "Add a new BigQuery source database connection",
            $"""
            Add a new BigQuery source database connection.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Network access to the Google Cloud BigQuery API
              • GCP project with BigQuery enabled
              • Service account JSON key file or Application Default Credentials

            {ConsoleFormatters.Bold("Authentication methods:")}
              • {ConsoleFormatters.Highlight("service-account", AnsiColor.Teal)}: Service account JSON key file
              • {ConsoleFormatters.Highlight("adc", AnsiColor.Teal)}: Application Default Credentials (gcloud auth application-default login)

            {ConsoleFormatters.Bold("Operation modes:")}
              • {ConsoleFormatters.Highlight("Interactive", AnsiColor.Teal)}: Prompts for all required information (recommended)
              • {ConsoleFormatters.Highlight("Inline", AnsiColor.Teal)}: Use command-line options for automation/CI

            {ConsoleFormatters.Bold("Output:")}
              Connection saved to ~/.snowflake/scai/connections/bigquery.toml
            """,
            "connection add-bigquery [[OPTIONS]]",
            [
                ("Add connection interactively (recommended):", "scai connection add-bigquery"),
                ("Service account authentication:", "scai connection add-bigquery --source-connection my-bq --auth service-account --project my-gcp-project --dataset analytics --credentials-file ~/.gcp/bq-sa.json"),
                ("Application Default Credentials:", "scai connection add-bigquery --source-connection dev-bq --auth adc --project my-gcp-project-dev")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // Registers 'connection set-default'. The supported types come from
        // DatabaseCapabilities.SourceDatabaseTypesDisplayString. The prerequisite's list of add
        // commands is written out by hand, as it is in the 'query' help, so a new add command has
        // to be added to both strings. A second bullet extends the types to ETL platforms added
        // with 'scai connection add-etl'. All three examples pair -l with a language keyword and
        // -s with a connection name.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "set-default"),
            typeof(SetDefaultConnectionSettings),
            "Set default connection for source database",
            $"""
            Set the default source connection for a database type.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Connection already added with 'scai connection add-redshift', 'scai connection add-sql-server', 'scai connection add-teradata', 'scai connection add-oracle', 'scai connection add-postgresql', 'scai connection add-bigquery', 'scai connection add-synapse', or 'scai connection add-db2'

            {ConsoleFormatters.Bold("Behavior:")}
              • Marks a configured connection as the default for extraction and validation
              • Default source connection is used when no -s/--source-connection option is specified on commands that need a source database

            {ConsoleFormatters.Bold("Supported database types:")}
              • {DatabaseCapabilities.SourceDatabaseTypesDisplayString}
              • An ETL platform with a connection profile (added with 'scai connection add-etl')
            """,
            "connection set-default -l <LANGUAGE> -s <SOURCE_CONNECTION>",
            [
                ("Set default Redshift connection:", "scai connection set-default -l redshift -s prod"),
                ("Set default SQL Server connection:", "scai connection set-default -l sqlserver -s dev"),
                ("Set default Teradata connection:", "scai connection set-default -l teradata -s prod-td")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // Parent path for the 'project defaults' group, reused by the unset and set registrations
        // that follow.
        var projectDefaultsGroup = HelpRegistry.BuildCommandPath("project", "defaults");

        // Registers 'project defaults unset' with ProjectDefaultsUnsetSettings. The text fixes two
        // rules: only the flags given clear a field, and clearing always happens in
        // project.local.yml, never in the shared project.yml. The description ends with two empty
        // lines before the closing quotes. The newline just before the delimiter is dropped, so
        // the text ends in two newlines.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(projectDefaultsGroup, "unset"),
            typeof(ProjectDefaultsUnsetSettings),
            "Unset project-level default settings",
            $"""
            Clear project-level defaults (Snowflake connection, source connection, warehouse, database, schema, role).

            {ConsoleFormatters.Bold("Behavior:")}
              • Only the provided flags clear a field; omitted fields are left untouched
              • Always clears values in .scai/config/project.local.yml (workspace-only; never modifies the shared project.yml)


            """,
            "project defaults unset [[--connection]] [[--source-connection]] [[--warehouse]] [[--database]] [[--schema]] [[--role]]",
            [
                ("Unset Snowflake connection:", "scai project defaults unset --connection"),
                ("Unset source connection:", "scai project defaults unset --source-connection"),
                ("Unset warehouse:", "scai project defaults unset --warehouse"),
                ("Unset database:", "scai project defaults unset --database"),
                ("Unset schema:", "scai project defaults unset --schema"),
            ]);

        // Registers 'project defaults set'. The description spells out two four-step precedence
        // orders, one for Snowflake fields and one for the source connection. Both rank
        // per-command flags first, then project.local.yml, then project.yml, then saved profiles.
        // These numbered lists are plain text inside the raw string, and the example list ends
        // with a trailing comma.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(projectDefaultsGroup, "set"),
            typeof(ProjectDefaultsSetSettings),
            "Set project-level default settings",
            $"""
            Set project-level defaults for the current project. Connections are tested before anything is saved; saved connection profiles are not modified.

            {ConsoleFormatters.Bold("Behavior:")}
              • Only provided flags are written; omitted fields stay as on disk
              • Always writes to .scai/config/project.local.yml (workspace-only; gitignored; never modifies the shared project.yml)
              • Snowflake: loads saved connection profiles, applies existing project warehouse/database/schema to your current connection without modifying it, then tests it
              • Source (-s): tests the named connection for the project's source dialect

            {ConsoleFormatters.Bold("Snowflake precedence (highest to lowest):")}
              1. Per-command CLI flags (-c, --warehouse, --schema, etc.)
              2. Local project defaults (project.local.yml) when set
              3. Shared project defaults (project.yml)
              4. Values in the saved connection profile

            {ConsoleFormatters.Bold("Source connection precedence:")}
              1. Per-command -s/--source-connection
              2. Local project default (project.local.yml) when set
              3. Shared project default (project.yml)
              4. Default source connection from saved profiles
            """,
            "project defaults set [[-c <NAME>]] [[-s <NAME>]] [[--warehouse <NAME>]] [[--database <NAME>]] [[--schema <NAME>]] [[--role <NAME>]]",
            [
                ("Set project Snowflake connection:", "scai project defaults set -c my-snowflake"),
                ("Set project source connection:", "scai project defaults set -s my-oracle"),
                ("Set warehouse:", "scai project defaults set --warehouse COMPUTE_WH"),
                ("Set Snowflake connection and warehouse:", "scai project defaults set -c prod --warehouse COMPUTE_WH"),
                ("Set all Snowflake field defaults:", "scai project defaults set --warehouse COMPUTE_WH --database MY_DB --schema PUBLIC"),
                ("Set warehouse for this workspace:", "scai project defaults set --warehouse DEV_WH"),
            ]);

        // Registers 'connection list'. ConnectionLanguagesList, another member of this partial
        // class, is interpolated at the start of a line with no leading spaces. Raw-string
        // indentation removal applies only to the literal text, so a multi-line value is inserted
        // exactly as it is, and any indentation its lines need must come from the value itself.
        // The same member fills the Supported languages section of 'connection test' and
        // 'connection remove'.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "list"),
            typeof(ListConnectionSettings),
            "List connections for a given source database",
            $"""
            List connections for a given source database.

            {ConsoleFormatters.Bold("Supported languages:")}
            {ConnectionLanguagesList}

            {ConsoleFormatters.Bold("Output:")}
              Table with columns:
                Name        Connection name
                Default     Whether this is the default connection
                Host        Server hostname/endpoint
                Database    Database name
            """,
            "connection list -l <LANGUAGE>",
            [
                ("List Redshift connections:", "scai connection list -l redshift"),
                ("List SQL Server connections:", "scai connection list -l sqlserver"),
                ("List Teradata connections:", "scai connection list -l teradata")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // Registers 'connection test' with TestConnectionSettings. Its usage makes -s optional,
        // while 'connection remove' requires it. All four examples pass -s with a named
        // connection, and the Output section gives both the success message and the failure case
        // with hints.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "test"),
            typeof(TestConnectionSettings),
            "Test a source connection",
            $"""
            Test a source database connection.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Connection already configured
              • Network access to the database

            {ConsoleFormatters.Bold("Behavior:")}
              • Attempts to connect to the database
              • Verifies credentials and network connectivity
              • Reports connection success or failure details

            {ConsoleFormatters.Bold("Supported languages:")}
            {ConnectionLanguagesList}

            {ConsoleFormatters.Bold("Output:")}
              Success: 'Connection successful' with connection details
              Failure: Error message with troubleshooting hints
            """,
            "connection test -l <LANGUAGE> [[-s <SOURCE_CONNECTION>]]",
            [
                ("Test SQL Server connection:", "scai connection test -l sqlserver -s my-sqlserver"),
                ("Test Redshift connection:", "scai connection test -l redshift -s my-redshift"),
                ("Test Teradata connection:", "scai connection test -l teradata -s my-teradata"),
                ("Test Oracle connection:", "scai connection test -l oracle -s my-oracle")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // Registers 'connection remove'. Its sections mirror 'connection test', with the same
        // ConnectionLanguagesList interpolation and SourceDatabaseDialects. The four examples
        // remove the same connection names the test examples use.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("connection", "remove"),
            typeof(RemoveConnectionSettings),
            "Remove a source connection",
            $"""
            Remove a source database connection.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Connection already configured

            {ConsoleFormatters.Bold("Behavior:")}
              • Removes the connection entry from the configuration file
              • The connection will no longer be available for use

            {ConsoleFormatters.Bold("Supported languages:")}
            {ConnectionLanguagesList}

            {ConsoleFormatters.Bold("Output:")}
              Success: Confirmation that the connection was removed
              Failure: Error message with troubleshooting hints
            """,
            "connection remove -l <LANGUAGE> -s <SOURCE_CONNECTION>",
            [
                ("Remove SQL Server connection:", "scai connection remove -l sqlserver -s my-sqlserver"),
                ("Remove Redshift connection:", "scai connection remove -l redshift -s my-redshift"),
                ("Remove Teradata connection:", "scai connection remove -l teradata -s my-teradata"),
                ("Remove Oracle connection:", "scai connection remove -l oracle -s my-oracle")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // ==================== LICENSE ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("license", "install"),
            typeof(InstallLicenseSettings),
            "Install an offline license through a path",
            $"""
            Install an offline license for running conversions without online activation.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A valid offline license file (.lic) from Snowflake

            {ConsoleFormatters.Bold("Use case:")}
              Offline licenses are needed when:
              • Running in air-gapped environments without internet
              • CI/CD pipelines that can't use online activation
              • Environments with restricted network access

            {ConsoleFormatters.Bold("Behavior:")}
              • Validates the license file
              • Installs it for use by conversion commands
            """,
            "license install --path <LICENSE_PATH>",
            [("Install license:", "scai license install --path /path/to/license.lic")]);

        // ==================== ASSESSMENT ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("assessment", "object-exclusion"),
            typeof(ObjectExclusionSettings),
            "Analyze naming patterns to identify excludable database objects",
            $"""
            Identify database objects that can be excluded from migration based on naming patterns.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Run from a SCAI project directory with an initialized code unit registry

            {ConsoleFormatters.Bold("Categories analyzed:")}
              • Temporary/Staging - Work tables and intermediate data
              • Deprecated/Legacy - Old/backup versions
              • Testing - Test/demo objects
              • Duplicates - Same object in multiple files
              • Version conflicts - Multiple versions detected

            {ConsoleFormatters.Bold("Output:")}
              • JSON file with detailed analysis results
              • Console summary with statistics and recommendations
              • Breakdown by schema and category
            """,
            "assessment object-exclusion",
            [("Analyze the current project:", "scai assessment object-exclusion")]);

        // Passes a settings type to HelpRegistry.RegisterFeatureProtectedSettings on its own, with
        // no path, summary, description or examples, unlike every RegisterCommand call here. This
        // first group covers the six SqlDynamic settings types: generate, show code unit, show,
        // show file, stats and update. Each type takes a separate call, so adding another means
        // another line here.
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(SqlDynamicGenerateSettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(SqlDynamicShowCodeUnitSettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(SqlDynamicShowSettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(SqlDynamicShowFileSettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(SqlDynamicStatsSettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(SqlDynamicUpdateSettings));
        
        // Second group of the same call, covering the seven Etl settings types: generate, pending,
        // update, scan package, summary, stats and AI summary. As in the group above, these types
        // get no help text from this method.
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(EtlGenerateSettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(EtlPendingSettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(EtlUpdateSettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(EtlScanPackageSettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(EtlSummarySettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(EtlStatsSettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(EtlAiSummarySettings));
        // McpServerCommandSettings and DbtQualityPassthroughCommandSettings go through the same
        // registration, which ends the run of RegisterFeatureProtectedSettings calls before the
        // waves help.
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(McpServerCommandSettings));
        HelpRegistry.RegisterFeatureProtectedSettings(typeof(DbtQualityPassthroughCommandSettings));

        // Registers 'assessment waves'. Its usage lists the eight subcommands after a | in the
        // order coverage, anchors, catalog, candidates, cluster, use-cases, plan, query. Each
        // registration that follows rebuilds the 'assessment waves' parent inline with a nested
        // BuildCommandPath call. One example string carries a $ prefix with no holes, which prints
        // the same as a plain literal. The example list ends with a trailing comma.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("assessment", "waves"),
            typeof(WavesSettings),
            "Partition objects into deployment waves ordered by dependencies",
            $"""
            Analyze code units and generate a wave deployment plan that groups them into ordered migration waves, ensuring each wave can be deployed before the next.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project

            {ConsoleFormatters.Bold("Modes:")}
              • Default: leads with type-ordered waves (databases → schemas → tables → views → functions), then groups the rest by dependency.
              • --no-category-waves: builds waves purely by dependency order; each wave may mix object types.

            {ConsoleFormatters.Bold("Use case:")}
              • Plan a staged migration instead of moving everything at once
              • Prioritise business-critical objects (e.g. invoicing, reporting)
              • Keep wave sizes manageable for review, testing, and rollout
              • Identify circular dependencies that need manual resolution

            {ConsoleFormatters.Bold("What you get:")}
              • Ordered list of waves, each containing objects safe to deploy together
              • Summary of object counts, categories, and dependencies per wave
              • Highlights of circular dependencies and top-connected objects
              • List of missing code units (referenced but not found in the registry)
              • Registry updated so each code unit records its assigned wave

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/assessment/waves_analysis_YYYYMMDD_HHMMSS.json

            {ConsoleFormatters.Bold("Business use case waves (one wave per use case):")}
              • coverage: size the workload and measure how much a draft of use cases covers
              • anchors: find where outcomes leave the system and group them as the authors did
              • catalog: build the unordered business use case catalog from the skill's draft
              • candidates: propose use case seeds from the dependency graph
              • cluster: pack every root of a large workload into prospective use cases
              • use-cases: validate and rate the business use cases
              • plan: plan one wave per use case or object, ordered by dependency
              • query: bounded questions over the dependency graph, as JSON
              • Artifacts: <projectRoot>/artifacts/assessment/waves/
            """,
            "assessment waves [[OPTIONS]] | coverage | anchors | catalog | candidates | cluster | use-cases | plan | query",
            [
                ("Generate waves with defaults:", "scai assessment waves"),
                ("Customise wave sizes:", $"scai assessment waves --min-size 50 --max-size 100"),
                ("Prioritise matching objects:", "scai assessment waves --prioritize \"*invoice*\""),
                ("Disable category waves:", "scai assessment waves --no-category-waves"),
                ("Plan waves from business use cases:", "scai assessment waves plan"),
            ]);

        // Registers 'assessment waves candidates'. The path nests two BuildCommandPath calls,
        // first building 'assessment waves' and then appending the leaf, the same form each waves
        // subcommand uses. Its output is candidates.json under artifacts/assessment/waves/. The
        // second example lowers --max-downstream to 1, so seeds with one dependent are allowed.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(HelpRegistry.BuildCommandPath("assessment", "waves"), "candidates"),
            typeof(WavesCandidatesSettings),
            "Propose business use case candidates from the dependency graph",
            $"""
            Recommend business use cases from the ends of the workload's flows — reports, ETL packages and scripts, and SQL objects that nothing else depends on. Related end points are grouped, technical and isolated objects are skipped, and each candidate is scored with readable signals; every object type gets a share of the list.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project with an initialized registry (scai code convert)

            {ConsoleFormatters.Bold("What you get:")}
              • Why each candidate looks like a business use case: reports it serves, business names, presentation layer, data moved across schemas
              • Each candidate's deployable slice: objects, loaders that keep its data fresh, missing objects
              • SQL, ETL, BI and script counts, schemas and databases, conversion health
              • What each seed reads and writes, and which candidates overlap

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/waves/candidates.json
            """,
            "assessment waves candidates [[OPTIONS]]",
            [
                ("Propose candidates:", "scai assessment waves candidates"),
                ("Allow seeds with one dependent:", "scai assessment waves candidates --max-downstream 1"),
            ]);

        // Registers 'assessment waves anchors', which takes no options in its usage and has a
        // single example. The catalog step's prerequisite names this command: catalog reads
        // catalog-draft.json, which the text says is written from anchors.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(HelpRegistry.BuildCommandPath("assessment", "waves"), "anchors"),
            typeof(WavesAnchorsSettings),
            "Find where business outcomes leave the system",
            $"""
            Anchor business use cases where data leaves the workload: reports, jobs whose source exports, mails or writes a file or another database, objects nothing else uses, and tables that are written and never read. Anchors are grouped the way the authors grouped the code, and each group is walked backwards through the registry to everything it needs.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project with an initialized registry (scai code convert)

            {ConsoleFormatters.Bold("What you get:")}
              • Every anchor with its shape, the exits found in its source and hints for the reviewer
              • One fact sheet per group: members reached, shared foundation, groups it overlaps, header comments
              • What was skipped and why: pass-through views, sinks no process feeds, jobs with no exit, sinks on missing objects, assessed copies

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/waves/anchors.json
            """,
            "assessment waves anchors",
            [
                ("Find anchors:", "scai assessment waves anchors"),
            ]);

        // Registers 'assessment waves catalog'. It reads catalog-draft.json and writes
        // use-case-catalog.json and business-use-cases.json. The second file is the input that
        // 'waves use-cases' and 'waves plan' name in their prerequisites, so this text describes
        // one link in the anchors, catalog, use-cases, plan chain.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(HelpRegistry.BuildCommandPath("assessment", "waves"), "catalog"),
            typeof(WavesCatalogSettings),
            "Build the business use case catalog from the skill's draft",
            $"""
            Read artifacts/assessment/waves/catalog-draft.json, where the business-use-cases skill names each outcome and lists the anchor groups that form it. Members are gathered by walking the registry backwards from those anchors; each use case is graded evidenced (an exit or a report backs it) or proposal (a person must confirm it). Use cases are unordered and may share objects.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • artifacts/assessment/waves/catalog-draft.json, written from 'scai assessment waves anchors'

            {ConsoleFormatters.Bold("What you get:")}
              • Every use case with its anchors, members, grade, evidence and open questions
              • What no use case covers, by category: technical groups, copies, plumbing, data only, unknown
              • The same use cases in business-use-cases.json, ready for 'scai assessment waves use-cases'

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/waves/use-case-catalog.json
              • <projectRoot>/artifacts/assessment/waves/business-use-cases.json
            """,
            "assessment waves catalog",
            [
                ("Build the catalog:", "scai assessment waves catalog"),
            ]);

        // Registers 'assessment waves use-cases'. The Ranking bullet gives the tie-break order:
        // confirmed before proposed, then confidence, then fewest missing objects, then smallest,
        // then fewest EWIs, with the first result recommended as Wave 1. Its output is
        // use-cases.json beside the other waves artifacts.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(HelpRegistry.BuildCommandPath("assessment", "waves"), "use-cases"),
            typeof(WavesUseCasesSettings),
            "Validate and rate the business use cases found in the workload",
            $"""
            Check artifacts/assessment/waves/business-use-cases.json against the registry, grow each use case into the wave it would deploy, and rank them so the first is the recommended Wave 1.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project with an initialized registry
              • artifacts/assessment/waves/business-use-cases.json, written by the assessment's business use case step

            {ConsoleFormatters.Bold("Ranking:")}
              • Confirmed before proposed, then confidence, fewest missing objects, smallest, fewest EWIs

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/waves/use-cases.json
            """,
            "assessment waves use-cases",
            [
                ("Rate the business use cases:", "scai assessment waves use-cases"),
            ]);

        // Registers 'assessment waves plan'. The Order section states the wave sequence.
        // --use-case waves come first in the order given, then --object waves; with no options,
        // every rated use case is planned in rank order. Pending waves follow, each holding at
        // most --wave-size objects, 100 by default, and the last example sets 50. The text says it
        // writes wave-plan.json and use-case-effort.json and leaves planning.wave to plain
        // 'assessment waves'.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(HelpRegistry.BuildCommandPath("assessment", "waves"), "plan"),
            typeof(WavesPlanSettings),
            "Plan one wave per business use case or object",
            $"""
            Turn business use cases, or single objects, into migration waves. Each one becomes one wave holding every object it needs, so any wave can migrate on its own; objects two waves share appear in both. Inside a wave, objects are ordered by pure dependency.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project with an initialized registry
              • For --use-case, or with no options: artifacts/assessment/waves/business-use-cases.json

            {ConsoleFormatters.Bold("Order:")}
              • --use-case waves first, in the order given, then --object waves
              • With no options, every rated use case in rank order
              • Then pending waves: every object none of them includes, related objects together, at most --wave-size (default 100) per wave

            {ConsoleFormatters.Bold("What you get:")}
              • wave-plan.json for the dashboard; registry planning.wave / planning.waveRank are not modified (run `scai assessment waves` to assign them)

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/waves/wave-plan.json
              • <projectRoot>/artifacts/assessment/waves/use-case-effort.json
            """,
            "assessment waves plan [[OPTIONS]]",
            [
                ("Plan every rated use case:", "scai assessment waves plan"),
                ("Plan one use case as Wave 1:", "scai assessment waves plan --use-case store-replenishment"),
                ("Plan a wave for one object:", "scai assessment waves plan --object <CODE_UNIT_ID>"),
                ("Pending waves of at most 50 objects:", "scai assessment waves plan --wave-size 50"),
            ]);

        // Registers 'assessment waves coverage'. The numbers in the text are the thresholds users
        // will read results against. Large mode applies above 3,000 roots or 10,000 objects. The
        // target counts as met at 90% coverage, or when 90% of what is pending is plumbing. With
        // no option it measures business-use-cases.json; --use-cases points it at another draft,
        // as the second example does with a dry-run file.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(HelpRegistry.BuildCommandPath("assessment", "waves"), "coverage"),
            typeof(WavesCoverageSettings),
            "Size the workload and measure how much a draft of use cases covers",
            $"""
            Count the workload's roots — objects nothing else uses, which a use case reaches only by listing them — split them into flow ends, isolated objects and plumbing, and compare them with the contract's slot ceiling. With a draft, measure how many objects its waves would deploy and why the rest stay pending, without writing a plan. A wave pulls in what its seeds and members depend on, never what depends on them.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project with an initialized registry

            {ConsoleFormatters.Bold("What you get:")}
              • Objects, roots, flow ends, isolated and plumbing roots by reason, and the slot ceiling
              • Mode: large when there are more than 3,000 roots or 10,000 objects
              • For a draft: planned objects and coverage, pending objects by reason, unknown ids, contract problems, and whether the target is met (90% coverage, or 90% of what is pending is plumbing)

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/waves/coverage.json
            """,
            "assessment waves coverage [[OPTIONS]]",
            [
                ("Size the workload and measure business-use-cases.json:", "scai assessment waves coverage"),
                ("Measure a dry-run draft:", "scai assessment waves coverage --use-cases artifacts/assessment/waves/business-use-cases.dry-run.json"),
            ]);

        // Registers 'assessment waves cluster'. The description lists the layer prefixes stripped
        // from names before grouping (LV_, SW_, WRK_, vw…) and the seed order within a bin, from
        // reports through tables. The first example's label gives 100 as the default bin count,
        // which --max-cases changes. Passing --use-cases bins only the roots that the written use
        // cases miss.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(HelpRegistry.BuildCommandPath("assessment", "waves"), "cluster"),
            typeof(WavesClusterSettings),
            "Pack every root of a large workload into prospective business use cases",
            $"""
            Group every meaningful root into at most --max-cases bins, each a prospective business use case. Roots that share specific tables join first; the groups are then gathered by the business subject their names carry once layer prefixes (LV_, SW_, WRK_, vw…) are removed, and by ETL folder. Small subjects are merged into the bins they share the most subjects and schemas with. Plumbing — temporary, test, backup, log, control and holding-schema objects — is left to the pending waves.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project with an initialized registry

            {ConsoleFormatters.Bold("What you get, per bin:")}
              • Seed ids (reports, workflows, write routines, routines, views, tables in that order) and member ids, ready for business-use-cases.json
              • Subjects, schemas, ETL folders, workflows, writers, main tables, sample seeds and top missing objects
              • Metrics, conversion health, sandbox share and a suggested status and confidence
              • The projected coverage of every bin together

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/waves/clusters.json
            """,
            "assessment waves cluster [[OPTIONS]]",
            [
                ("Bin every root into up to 100 use cases:", "scai assessment waves cluster"),
                ("Bin only what written use cases miss:", "scai assessment waves cluster --use-cases artifacts/assessment/waves/business-use-cases.json"),
            ]);

        // Registers 'assessment waves query', one command whose first positional argument picks
        // one of the eight bulleted operations, from schemas through closure. Every list is capped
        // by --limit, and roots accepts up to 5000 per page together with --offset. One example
        // carries a $ prefix with no holes, which prints like a plain literal. Every example adds
        // --json, and the list ends with a trailing comma.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(HelpRegistry.BuildCommandPath("assessment", "waves"), "query"),
            typeof(WavesQuerySettings),
            "Answer one bounded question over the dependency graph, as JSON",
            $"""
            Read-only questions over the registry's dependency graph for the business use case skill. Every list is capped by --limit; truncated: true means there is more.

            {ConsoleFormatters.Bold("Operations:")}
              • schemas: what each schema holds, by type
              • sinks: ends of flows by tier, filtered by --tier bi|etl|sql and --max-downstream
              • roots: every object nothing uses, isolated and plumbing ones included; filtered by --tier, --schema and --name, paged by --offset and --limit (up to 5000)
              • relations --id: what an object reads and writes, and what uses it
              • find --name: objects whose name, path or id contains every word
              • upstream --id / downstream --id: everything an object uses, or everything that uses it
              • flow --id: the minimal flow behind a place data lands: what it reads, who writes that and what they read, never what reads it; writers of tables ten or more jobs write are left out
              • closure --id ... | --ids-file: what one wave grown from the seeds would deploy, with each seed's own size

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project with an initialized registry
            """,
            "assessment waves query <OPERATION> [[OPTIONS]]",
            [
                ("What a seed reads and writes:", "scai assessment waves query relations --id <CODE_UNIT_ID> --json"),
                ("The flow behind a landing table:", "scai assessment waves query flow --id <CODE_UNIT_ID> --json"),
                ("One wave for several seeds:", "scai assessment waves query closure --id <ID> --id <ID> --json"),
                ("Every root in one schema, 1000 at a time:", $"scai assessment waves query roots --schema SALES --limit 1000 --offset 0 --json"),
                ("A wave for the ids in a file:", "scai assessment waves query closure --ids-file seeds.txt --json"),
            ]);

        // Registers 'assessment anti-patterns'. The supported dialects are interpolated from
        // DatabaseCapabilities.AntiPatternsDialectsDisplayString, and the dialects argument is
        // AntiPatternsDialects, so the text and the tag come from the same class. The help shows
        // the output file name with a YYYYMMDD_HHMMSS stamp under artifacts/assessment/.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("assessment", "anti-patterns"),
            typeof(AntiPatternsSettings),
            "Surface migration anti-patterns from SnowConvert findings",
            $"""
            Filter the SnowConvert issue codes already recorded on code units against a curated catalog of migration-relevant anti-patterns, and group them into customer-facing buckets with a priority breakdown.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project with an initialized registry (scai code convert)
              • Source dialect must be one of: {DatabaseCapabilities.AntiPatternsDialectsDisplayString}

            {ConsoleFormatters.Bold("Use case:")}
              • Build a prioritized migration review list before and after lift-and-shift
              • Separate performance issues, architecture/security blockers, and behavior/semantic concerns
              • Understand what each anti-pattern is, why it was flagged, and the Snowflake recommendation

            {ConsoleFormatters.Bold("What you get:")}
              • Anti-Patterns findings grouped into three customer-facing buckets and four priority levels
              • Per-code-unit occurrences with counts
              • A JSON artifact the Assessment report renders as a 'Anti-Patterns' tab

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/anti-patterns-YYYYMMDD_HHMMSS.json
            """,
            "assessment anti-patterns",
            [
                ("Generate the anti-patterns analysis:", "scai assessment anti-patterns"),
            ],
            dialects: DatabaseCapabilities.AntiPatternsDialects);

        // Registers 'assessment effort-estimate'. Here the supported source dialects are written
        // as plain text in the prerequisites, while the dialects argument passes
        // DatabaseCapabilities.EffortEstimateDialects, so a change to that list also needs this
        // sentence edited by hand. The text requires the TopLevelCodeUnits report, the same report
        // the 'code convert' help lists among its outputs.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("assessment", "effort-estimate"),
            typeof(EffortEstimateSettings),
            "Estimate migration effort from SnowConvert reports",
            $"""
            Generate a migration effort estimate from the SnowConvert reports for the current project.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project
              • A TopLevelCodeUnits report generated by 'scai code convert'
              • SQL Server, Redshift, Teradata, or Oracle source dialect

            {ConsoleFormatters.Bold("What you get:")}
              • Estimated migration effort grouped by phase and object type
              • A JSON artifact for the Assessment report

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/effort-estimates-YYYYMMDD_HHMMSS.json
            """,
            "assessment effort-estimate",
            [
                ("Generate the effort estimate:", "scai assessment effort-estimate"),
            ],
            dialects: DatabaseCapabilities.EffortEstimateDialects);

        // Registers 'assessment conversion-issues', with no dialect list. The usage makes
        // --updates optional, and the second example passes an updates.json from the same
        // conversion-issues folder the outputs go to. The outputs are a JSON artifact, a CSV and a
        // ZIP, and the text says the ZIP is written only when any EWI pair exists.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("assessment", "conversion-issues"),
            typeof(ConversionIssuesSettings),
            "Build a Jira ZIP of AIM conversion issues from the registry",
            $"""
            Group SSC-EWI markers on in-scope code units into Jira tickets.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside an AIM project with an initialized code unit registry
              • Converted files for those units, including ETL part SQL

            {ConsoleFormatters.Bold("What you get:")}
              • One ticket per code and instantiated description, with a converted excerpt. An ETL ticket also names the component and points to the whole package XML in the ZIP
              • A JSON artifact the assessment report and dashboard render
              • A ZIP containing the Jira CSV, when any EWI pair exists

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/conversion-issues.json
              • <projectRoot>/artifacts/assessment/conversion-issues/conversion_issues.csv
              • <projectRoot>/artifacts/assessment/conversion-issues/conversion_issues.zip

            The command reads the registry, converted files, and ETL part SQL.
            """,
            "assessment conversion-issues [[--updates <FILE>]]",
            [
                ("Generate conversion issues:", "scai assessment conversion-issues"),
                ("Merge researched fixes:", "scai assessment conversion-issues --updates artifacts/assessment/conversion-issues/updates.json")
            ]);

        // Registers 'assessment data-lineage', which needs an initialized registry and writes
        // data-lineage.json under artifacts/assessment/. It takes no options in its usage and has
        // a single example.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("assessment", "data-lineage"),
            typeof(DataLineageSettings),
            "Generate a Sources → Pipelines → Targets data lineage canvas",
            $"""
            Fold the Code Unit Registry into a high-level Sources → Pipelines → Targets data-lineage canvas, and scan the project's source tree for known-but-unextracted reporting technologies.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project with an initialized registry (scai code convert)

            {ConsoleFormatters.Bold("What you get:")}
              • A high-level canvas of source, pipeline, and target nodes with their data-flow edges
              • Missing-input asks for reporting technologies referenced but not yet extracted
              • A JSON artifact for assessment reporting and dashboard tooling to consume (the report tab and dashboard view are planned on a follow-up branch)

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/data-lineage.json
            """,
            "assessment data-lineage",
            [
                ("Generate the data lineage canvas:", "scai assessment data-lineage"),
            ]);

        // Registers the extract subcommand of a nested assessment group by nesting
        // BuildCommandPath calls. The group path is built again for enrich rather than stored in a
        // local. The description is a plain string because it has no styled sections.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(HelpRegistry.BuildCommandPath("assessment", "powerbi"), "extract"),
            typeof(PowerBiExtractSettings),
            "Securely extract staged Power BI templates",
            "Recursively extracts .pbit templates staged under source/BI/PowerBI, records unsupported .pbix files, and writes a deterministic schema-versioned artifact.",
            "assessment powerbi extract",
            [("Extract staged templates:", "scai assessment powerbi extract")]);

        // Registers enrich in the same nested group. Its one-line description carries the rules
        // that matter to callers: a manifest that fails validation leaves the registry untouched,
        // and each referenced object the converted code never defined gets a stub. The usage makes
        // --manifest required.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(HelpRegistry.BuildCommandPath("assessment", "powerbi"), "enrich"),
            typeof(PowerBiEnrichSettings),
            "Apply a Power BI dependency manifest to the registry",
            "Validates an authored Power BI dependency manifest against the extraction artifact and the registry, then upserts one code unit per template plus a stub for each referenced object the converted code never defined. A manifest that fails validation leaves the registry untouched.",
            "assessment powerbi enrich --manifest <FILE>",
            [("Apply a manifest:", "scai assessment powerbi enrich --manifest artifacts/assessment/powerbi/manifest.json")]);

        // Registers 'assessment report'. The text names the browsers used for the PDF step and
        // says the PDF is skipped, without failing the command, when no browser is installed or
        // the HTML exceeds 128 MB. Those conditions appear in this method only as text.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("assessment", "report"),
            typeof(AssessmentReportSettings),
            "Generate the AIM Assessment report",
            $"""
            Generate a self-contained HTML report for the current migration project, and a PDF of every tab beside it when the HTML is small enough to print.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project after code conversion
              • Google Chrome, Microsoft Edge, or Chromium, used to render the PDF when one is written

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/assessment/report/index.html (waves, objects, and ETL pages beside it)
              • <projectRoot>/assessment/assessment-report.zip and assessment/reports/report_<timestamp>/
              • sibling .pdf beside index.html, skipped (without failing) when no browser is installed or the HTML is larger than 128 MB
            """,
            "assessment report [[OPTIONS]]",
            [
                ("Generate the assessment report:", "scai assessment report"),
            ]);

        // Path for 'assessment workload-insights', held in a local that is passed as the first
        // argument of the next call.
        var workloadInsightsCommand = HelpRegistry.BuildCommandPath("assessment", "workload-insights");

        // Registers 'assessment workload-insights'. The text says the project dialect selects the
        // reader and gives one input format per supported dialect: binary capture files, a
        // pipe-delimited .csv, or a comma-delimited .csv. Query identifiers are deduplicated
        // across repeated --input files for the two CSV formats. The trailing --input <FILE>… in
        // the usage marks the option as repeatable, and the dialect list is
        // WorkloadInsightsDialects.
        RegisterCommand(
            workloadInsightsCommand,
            typeof(WorkloadInsightsSettings),
            "Summarize SQL Server, Teradata, or Redshift workload history",
            $"""
            Aggregate SQL Server Extended Events .xel files, Teradata .csv files, or a .csv extract from SYS_QUERY_HISTORY into a single workload insights artifact. The project dialect selects the reader.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Must run inside a SCAI project
              • SQL Server, Teradata, or Redshift source dialect
              • SQL Server: one or more binary .xel capture files
              • Teradata: a headered pipe-delimited .csv
              • Redshift: a headered comma-delimited .csv extract from SYS_QUERY_HISTORY

            {ConsoleFormatters.Bold("Behavior:")}
              • Each --input file is read where it lives (kept outside the project)
              • Repeat --input to merge rollover or split extracts; Teradata QueryID and Redshift query_id values are deduplicated
              • Inputs stream without loading the whole file; malformed CSV rows are skipped with warnings
              • Wrong file types, unreadable files, and missing required CSV columns fail clearly

            {ConsoleFormatters.Bold("What you get:")}
              • Execution, duration, error, statement, and connection summaries
              • A privacy-safe JSON artifact with no SQL or error-message payloads

            {ConsoleFormatters.Bold("Output:")}
              • <projectRoot>/artifacts/assessment/workload-insights-YYYYMMDD_HHMMSS.json
            """,
            "assessment workload-insights --input <FILE> [[--input <FILE>…]]",
            [
                ("Analyze one SQL Server capture:", "scai assessment workload-insights --input ./WorkloadReport_XE_0_1.xel"),
                ("Analyze one Teradata extract:", "scai assessment workload-insights --input ./metrics.csv"),
                ("Analyze one Redshift extract:", "scai assessment workload-insights --input ./sys_query_history.csv"),
                ("Merge multiple inputs:", "scai assessment workload-insights --input ./part-1.csv --input ./part-2.csv")
            ],
            dialects: DatabaseCapabilities.WorkloadInsightsDialects);

        // ==================== OBJECT SELECTOR ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("object-selector", "create"),
            typeof(ObjectSelectorSettings),
            "Create a selector file from the TopLevelCodeUnits report",
            $"""
            Create a selector file to filter objects for data migration.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Code converted with 'scai code convert' (generates TopLevelCodeUnits report)

            {ConsoleFormatters.Bold("Behavior:")}
              • Reads the TopLevelCodeUnits report from conversion
              • Creates a YAML selector file for filtering objects
              • Allows filtering by database, schema, and object type

            {ConsoleFormatters.Bold("Output:")}
              selector.yml file with structure:
                objects:
                  - code_unit_id: <database>.<schema>.<name>
                    type: TABLE | VIEW | PROCEDURE | ...
                    source: {"{ database, schema, name }"}
                    target: {"{ database, schema, name }"}
            """,
            "object-selector create [[OPTIONS]]",
            [
                ("Create selector file:", "scai object-selector create"),
                ("Create with custom output path:", "scai object-selector create -o custom-selector.yml")
            ]);

        // ==================== TEST ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("test", "seed"),
            typeof(TestSeedSettings),
            "Generate test case YAMLs (optionally seeded from an execution log)",
            $"""
            Generate YAML test case files for converted stored procedures.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A migration project initialized with 'scai init'
              • Code converted with 'scai code convert'
              • Optional: an execution log file produced by running the original stored procedures

            {ConsoleFormatters.Bold("Behavior:")}
              • When --execution-log is provided: reads it, matches procedure calls to their converted counterparts, and generates one YAML per procedure with up to --max-cases test cases (default: 10)
              • When --execution-log is omitted: seeds from the synthetic execution log under .scai/testbed/ (written by 'scai testbed generate') when present; only when none is found does every converted code unit get a stub YAML with a commented test_cases placeholder
              • When --no-execution-log is provided: skips synthetic execution log discovery and generates stub YAMLs. Cannot be combined with --execution-log
              • When --where is provided: only code units matching the filter are scaffolded; non-matching units are skipped (no stub emitted) and, under --append, their on-disk YAMLs are left untouched
              • SQL Server: writes each database in the generated queries as a {"${NAME}"} binding token, which 'scai test capture' and 'scai test validate' resolve from --database-bindings
              • Validates source connection (--source-connection or default source connection)
              • Validates Snowflake connection (--connection, project connection, or default connection)
              • Procedures whose only effect is a bulk load from an external data source (OPENROWSET, BULK INSERT, EXTERNAL DATA SOURCE, or a converted COPY INTO from a stage) return no comparable result, so they are flagged not_testable and routed to manual validation instead of getting a test-case stub; 'scai test capture' and 'scai test validate' skip them
              • By default, existing test files are overwritten (use --append to add instead)
              • A procedure, function, macro or BTEQ script with no artifacts path in the CUR is skipped and listed under Skipped Code Units (skippedCodeUnits in --json); an ETL unit with no artifacts path is skipped and counted under ETL Skipped (etlSkipReasons in --json); the other units are still generated

            {ConsoleFormatters.Bold("Output:")}
              artifacts/<target_db>/<target_schema>/<object_type>/.../<procedure_name>.yml
              One YAML file per procedure, nested under the artifacts folder
            """,
            "test seed [[--execution-log <EXECUTION_LOG> | --no-execution-log]] [[--where <WHERE>]] [[--source-connection <SOURCE_CONNECTION>]] [[--connection <CONNECTION>]] [[--json]] [[OPTIONS]]",
            [
                ("Auto-discover the synthetic log, else generate stubs:", "scai test seed"),
                ("Generate stubs without discovering a synthetic log:", "scai test seed --no-execution-log"),
                ("Generate test cases from an execution log:", "scai test seed --execution-log artifacts/exec_log.csv"),
                ("Limit to 5 cases per procedure:", "scai test seed --execution-log artifacts/exec_log.csv --max-cases 5"),
                ("Append to existing test files:", "scai test seed --execution-log artifacts/new_exec_log.csv --append"),
                ("Scope seeding to a subset of code units:", "scai test seed --where \"source.canonicalName ILIKE '%sales%'\""),
                ("Scope --append to a single wave:", "scai test seed --execution-log artifacts/exec_log.csv --append --where \"wave = 2\""),
                ("With explicit source/target connections:", "scai test seed --execution-log artifacts/exec_log.csv --source-connection my-sqlserver --connection my-snowflake"),
                ("Specify the log column name:", "scai test seed --execution-log artifacts/exec_log.csv --log-column QueryText"),
                ("JSON for automation:", "scai test seed --json"),
            ],
            dialects: DatabaseCapabilities.TestGenerationDialects);

        RegisterCommand(
            HelpRegistry.BuildCommandPath("test", "capture"),
            typeof(TestCaptureSettings),
            "Capture test baselines from the source database",
            $"""
            Execute stored procedures on the source database and save their results as baselines.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A migration project initialized with 'scai init'
              • Test YAML files in artifacts/**/test/*.yml (generated by 'scai test seed')
              • A configured source database connection
              • A Snowflake connection (required unless --keep-baselines is set for offline use)

            {ConsoleFormatters.Bold("Behavior:")}
              • Executes each test case on the source database
              • SQL Server: fails before any case runs when a test's source SQL keeps a binding token that no source: binding resolves
              • By default, uploads baselines to the Snowflake stage @<db>.VALIDATION.BASELINES and keeps no copy on disk
              • With --keep-baselines, also persists baselines locally under artifacts/**/baselines/<YYYYMMDD>/
            """,
            "test capture [[--source-connection <SOURCE_CONNECTION>]] [[--connection <CONNECTION>]] [[--json]] [[OPTIONS]]",
            [
                ("Capture baselines (uploaded to Snowflake only):", "scai test capture"),
                ("With explicit connections:", "scai test capture --source-connection my-sqlserver --connection my-snowflake"),
                ("Also keep baselines on disk:", "scai test capture --keep-baselines"),
                ("JSON for automation:", "scai test capture --json"),
            ],
            dialects: DatabaseCapabilities.TestGenerationDialects);

        // Registers 'test validate', the counterpart of capture. It loads baselines from the same
        // implicit stage path unless --baseline-stage names another. It fails before any case runs
        // when a target SQL binding token has no snow: binding, matching capture's source: check.
        // The examples show --create-schema and --schema-only, which fall under [[OPTIONS]] in the
        // usage.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("test", "validate"),
            typeof(TestValidateSettings),
            "Validate Snowflake procedures against captured baselines",
            $"""
            Execute stored procedures on Snowflake and compare results against previously captured baselines.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A migration project initialized with 'scai init'
              • Baselines captured with 'scai test capture'
              • A configured Snowflake connection

            {ConsoleFormatters.Bold("Behavior:")}
              • Discovers test YAML files with target steps
              • Fails before any case runs when a test's target SQL keeps a binding token that no snow: binding resolves
              • Loads baselines from the implicit Snowflake stage @<db>.VALIDATION.BASELINES (or --baseline-stage)
              • Executes each test case on Snowflake and compares results
              • Reports pass/fail/error status for each test case
            """,
            "test validate [[--connection <CONNECTION>]] [[--json]] [[OPTIONS]]",
            [
                ("Validate all procedures:", "scai test validate"),
                ("Create validation schema first:", "scai test validate --create-schema"),
                ("Only install the validation schema (no tests run):", "scai test validate --schema-only"),
                ("Use an explicit baseline stage:", "scai test validate --baseline-stage @MY_DB.VALIDATION.BASELINES"),
                ("JSON for automation:", "scai test validate --json"),
            ],
            dialects: DatabaseCapabilities.TestGenerationDialects);

        // Registers 'test etl-validate', whose description is split into Behavior, Lineage
        // ordering and Deploying units sections. The text fixes several pass/fail rules. A run
        // with nothing validated fails, and so does a BLOCKED or PARTIAL lineage outcome.
        // --deploy-dry-run units count as skipped. Neither deploy flag can be combined with
        // --skip-source-execution. {validation_database} is written as an interpolated string
        // literal so that its braces print. The dialect list is EtlValidateDialects.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("test", "etl-validate"),
            typeof(TestEtlValidateSettings),
            "Validate converted ETL packages end-to-end against the source platform",
            $"""
            Run a converted ETL pipeline on Snowflake, optionally launch the original pipeline on its source ETL platform, and compare outputs.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A migration project initialized with 'scai init' and converted with 'scai code convert'
              • ETL test YAML files generated via 'scai test seed' (or hand-authored under artifacts/**/etl-test/)
              • A configured Snowflake connection that hosts the converted pipeline
              • The ETL tool's connection, for a platform that takes one ('scai connection add-etl'; select it with --etl-connection)
              • A source database connection, for platforms whose executor needs one, and for reading the source tables the comparison diffs (unless --skip-source-execution is used and the source tables are reachable from test_config.yaml)

            {ConsoleFormatters.Bold("Behavior:")}
              • Discovers ETL pipelines from the CodeUnitRegistry (filtered by --platform / --where)
              • Launches each pipeline on its source platform through that platform's plugin (skippable with --skip-source-execution)
              • For a platform with no built-in executor, launches the command declared in the 'external_command:' section of test_config.yaml and waits its 'wait_seconds' — the exit code is never read, so the table comparison alone decides pass/fail
              • Executes the converted pipeline on Snowflake and verifies it completes
              • Runs cross-platform DVF comparisons on every declared source/target table pair
              • Persists per-step status to {"{validation_database}"}.VALIDATION.ETL_EXECUTION_LOG
              • Fails when nothing was validated — no units matched the selection, or every matched unit lacks an ETL test YAML

            {ConsoleFormatters.Bold("Lineage ordering:")}
              • --with-lineage orders validations by ETL lineage, generating reports/lineage/cur_lineage.json first when it is missing — so no separate 'scai test lineage' run is required
              • The auto-generated report is CUR-only (derived from the code unit registry, no source XML/DTSX ground truth) — run 'scai test lineage' for a full diffed report
              • An existing lineage report is reused as-is, never regenerated
              • Only workflows listed in the lineage run, level by level (lower levels first); discovered units absent from the lineage are skipped
              • A unit whose lineage ancestor failed, had no ETL test YAML, or is missing from the registry is reported BLOCKED and not run; a lineage plan naming units the registry does not know is reported PARTIAL. Either makes the run fail
              • A lineage report without dependency edges only orders units, never blocks them — regenerate it with 'scai test lineage' to enforce dependencies
              • With --skip-source-execution, units run in lineage order but are not blocked

            {ConsoleFormatters.Bold("Deploying units:")}
              • --deploy-units imports each unit's source artifact before executing it, where the platform's plugin can deploy (Informatica: pmrep objectimport into the repository registered on its ETL connection); a failed import fails the unit before anything is launched, and each deploy is recorded in VALIDATION.ETL_DEPLOY_LOG
              • --deploy-dry-run resolves and logs every deploy without running it, then stops: dry-run units are reported as skipped, never as passed
              • Neither can be combined with --skip-source-execution
            """,
            "test etl-validate [[--connection <CONNECTION>]] [[--source-connection <SOURCE_CONNECTION>]] [[--json]] [[OPTIONS]]",
            [
                ("Validate all ETL units (platform inferred from the project):", "scai test etl-validate"),
                ("With explicit connections:", "scai test etl-validate --source-connection my-sqlserver --connection my-snowflake"),
                ("With a named ETL tool connection (e.g. Informatica):", "scai test etl-validate --platform informatica --etl-connection my-infa"),
                ("Skip the source-platform launch:", "scai test etl-validate --skip-source-execution"),
                ("Filter to a single unit:", "scai test etl-validate --where \"id = 'pkg:LoadCustomers'\""),
                ("A platform with no built-in executor (needs 'external_command:' in test_config.yaml):", "scai test etl-validate --platform teradata"),
                ("Auto-generate lineage and validate in dependency order:", "scai test etl-validate --with-lineage"),
                ("Import each Informatica workflow export before running it:", "scai test etl-validate --platform informatica --deploy-units"),
                ("Preview the deploys without importing or running anything:", "scai test etl-validate --platform informatica --deploy-dry-run"),
                ("JSON for automation:", "scai test etl-validate --json"),
            ],
            dialects: DatabaseCapabilities.EtlValidateDialects);

        // Registers 'test doctor'. The text says it only reports: it never fails, never gates
        // 'scai test validate', and always exits 0. By contrast, the 'project doctor' and 'doctor'
        // texts give exit 1 on a Problem. Its isolation check may create and drop a scratch
        // database named _SCAI_CLONE_PERM_CHECK_<id>. It passes no dialect list.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("test", "doctor"),
            typeof(TestDoctorSettings),
            "Show testing setup guidance and checks (BTEQ setup, test isolation)",
            $"""
            Print testing-infrastructure setup guidance. Each registered test-doctor check contributes one or more findings.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • None for the BTEQ checks: they run anywhere, with no project or network.
              • The isolation check runs inside a SnowConvert project with a Snowflake connection (the project's, the default, or -c); otherwise it reports that it was not checked.

            {ConsoleFormatters.Bold("Behavior:")}
              • Currently emits two Info findings from the BTEQ check: a setup checklist for the bindings model (project.yml dialect, scriptBindings on script CURs, bindings: blocks in test YAML, __REPLACE_ME__ handling, credential placement), and OS-aware TTU install instructions (macOS Homebrew, Windows Chocolatey, Linux RPM/DEB) with the host-OS block printed first plus a Vantage Express alternative
              • Isolation: reports the project's isolation_strategy; whether the clone procedure is installed in the metadata database and visible to the role (it is never called); which databases validate would clone and whether those clones exist; whether the role can create databases (it creates and drops a scratch database named _SCAI_CLONE_PERM_CHECK_<id>, only when a validate run would create one); where rollback, time_travel and auto keep recovery records; under rollback and time_travel, what each procedure will run under, which tables it would rewrite and the INSERT, UPDATE and DELETE the role must hold on them (stated, not checked); and, under any strategy, what auto would pick for each procedure, as validate selects it.
              • Reports only: it never fails and never gates scai test validate. Always exits 0.

            {ConsoleFormatters.Bold("Note:")}
              • New test-doctor checks (e.g. binary probes, scriptBindings validation) plug in as additional ITestDoctorCheck implementations and appear here automatically.
              • To verify the BTEQ binary itself is installed, run 'bteq --version' (expected 17.x+) or rely on the test-runner skip-with-warning when running 'scai test capture'.
            """,
            "test doctor [[OPTIONS]]",
            [
                ("Show testing-infrastructure setup guidance:", "scai test doctor"),
                ("Check test isolation with a named connection:", "scai test doctor -c my_connection"),
                ("JSON for automation:", "scai test doctor --json"),
            ]);

        // Registers 'test lineage'. The three modes are --cur-only, --xml-only, and the default,
        // which parses both sources and diffs them; --cur-only needs no --xml-dir and --xml-only
        // no --registry-dir. The report goes to --output, or to stdout when that is omitted. The
        // 'test etl-validate --with-lineage' text points here for a full diffed report.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("test", "lineage"),
            typeof(TestLineageSettings),
            "Re-derive ETL lineage and write cur_lineage.json (debugging aid)",
            $"""
            Re-derive ETL lineage from source files (Informatica *.xml / SSIS *.dtsx) and/or the CUR registry, build the cross-workflow execution order, and write a cur_lineage.json report. Runs fully locally — no Snowflake or source-database connection required.

            {ConsoleFormatters.Bold("Prerequisites:")}
              • A CUR registry directory (--registry-dir), unless --xml-only
              • An ETL source directory (--xml-dir), unless --cur-only

            {ConsoleFormatters.Bold("Behavior:")}
              • --cur-only: derive lineage edges from the CUR registry alone
              • --xml-only: parse the source files alone (DAG + source-truth, no diff)
              • default: parse both and diff the source-derived lineage against the CUR registry
              • Writes the report to --output (or stdout when omitted)
            """,
            "test lineage [[--json]] [[OPTIONS]]",
            [
                ("CUR-only lineage from the registry:", "scai test lineage --cur-only --registry-dir registry --output reports/lineage/cur_lineage.json"),
                ("Full diff against source XML:", "scai test lineage --registry-dir registry --xml-dir source/_etl --output reports/lineage/cur_lineage.json"),
                ("SSIS source, single workflow:", "scai test lineage --etl-type ssis --xml-dir source/_etl --only MyPackage --xml-only"),
                ("JSON for automation:", "scai test lineage --json")
            ]);

        // ==================== TESTBED ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("testbed", "init"),
            typeof(Snowflake.SnowConvert.Cli.Commands.Testbed.InitSettings),
            "Assemble source table artifacts into the opaque testbed state",
            $"""
            Reads the per-object table artifacts under the project's artifacts/ tree, assembles each table's columns, types, keys, enums, checks, and partition ranges into the opaque generation spec, and writes it to .scai/testbed/state.bin. With --where, only matching Code Unit Registry objects are assembled and merged into existing state, preserving other objects and enrichments. --allow-empty lets orchestration create or preserve state when a scoped selection has no matches. Run from inside a scai project; paths are inferred.
            """,
            "testbed init [[--where <WHERE>]] [[--allow-empty]]",
            [
                ("Initialize the testbed state from the project's artifacts:", "scai testbed init"),
                ("Merge one table's artifact into existing state:", "scai testbed init --where \"source.name = 'ORDERS'\"")
            ]);

        // Registers 'testbed inspect-branches'. Like every testbed command, it writes its settings
        // type fully qualified even though the Testbed namespace is imported. A short name binds
        // only when no other imported namespace has a type of that name, so dropping the qualifier
        // can make the reference ambiguous. [[object]] is optional; without it, every
        // branch-carrying object is projected in one pass.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("testbed", "inspect-branches"),
            typeof(Snowflake.SnowConvert.Cli.Commands.Testbed.InspectBranchesSettings),
            "Project mined branches as JSON, for one object or the whole workload",
            $"""
            Reads the mined testbed state and returns one record per branch arm (satisfying / negating), each carrying its branch's predicate, the columns the predicate references, and its branch's solution status. Omit the object to project every branch-carrying object in one pass.
            """,
            "testbed inspect-branches [[object]]",
            [
                ("Inspect branches for the whole workload:", "scai testbed inspect-branches"),
                ("Inspect branches for an object:", "scai testbed inspect-branches refresh_order_summary")
            ]);

        // Registers 'testbed list-unsolved'. It persists a view file:
        // testbed/mine/unsolved-view.json for the whole workload, or
        // <artifacts>/testbed/unsolved-view.json for one object. With --where, it writes one view
        // per matched table from a single state read and reports missing requests and unwritten
        // tables. The third example passes an IN list of two ids inside an escaped double-quoted
        // --where.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("testbed", "list-unsolved"),
            typeof(Snowflake.SnowConvert.Cli.Commands.Testbed.ListUnsolvedSettings),
            "List constraints that still need enrichment, as JSON",
            $"""
            Reads testbed state and lists the constraints (branch predicates, join edges, checks, foreign keys, domain-less columns) that still need enrichment. A table argument includes routine constraints that name that table. Persists testbed/mine/unsolved-view.json for the whole workload, or the object's <artifacts>/testbed/unsolved-view.json when scoped. With --where, writes every matched table's view from one state read and prints each table's unsolved count, the requests the state does not hold (missing), and the tables whose view could not be written (unwritten).
            """,
            "testbed list-unsolved [[object]] [[--include-non-coverable]] [[--fillable]] [[--where <WHERE>]]",
            [
                ("List unsolved constraints for the workload:", "scai testbed list-unsolved"),
                ("List unsolved constraints that affect one table:", "scai testbed list-unsolved DEMO_DB.orders"),
                ("Write the views of several tables at once:", "scai testbed list-unsolved --where \"id IN ('cu-orders', 'cu-customer')\"")
            ]);

        // Registers 'testbed propose-enrichments'. Its JSON comes from stdin, so both examples
        // pipe a file with cat. The text states an all-or-nothing rule: one invalid entry rejects
        // the whole document and leaves .scai/testbed/state.bin untouched, and accepted entries
        // are merged atomically. It runs after 'testbed init'.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("testbed", "propose-enrichments"),
            typeof(Snowflake.SnowConvert.Cli.Commands.Testbed.ProposeEnrichmentsSettings),
            "Apply LLM enrichment JSON (stdin) to the mining spec",
            $"""
            Reads an LLM enrichment JSON document from stdin, validates it against the locked enrichment schema, atomically merges the accepted entries (inferred enums, must-include values, null-fraction overrides, inferred foreign keys, temporal alignments, correlated groups, and anti-joins) into .scai/testbed/state.bin, and prints a diff summary. Rejects the whole document on any invalid entry, leaving state untouched. With an [[object]] argument the enrichment view is persisted next to that object's artifact; omit it to persist the whole-workload view. Run from inside a scai project after 'testbed init'.
            """,
            "testbed propose-enrichments [[object]]",
            [
                ("Apply enrichments from a file:", "cat enrichments.json | scai testbed propose-enrichments"),
                ("Apply enrichments for one table:", "cat enrichments.json | scai testbed propose-enrichments DEMO_DB.orders")
            ]);

        // Registers 'testbed validate'. Its text describes it as read-only: it reports FK gaps,
        // type conflicts and unsatisfied constraints as versioned JSON, and ready true means
        // nothing blocks compiling. Like list-unsolved, it takes an optional object or --where and
        // writes a per-table view, here readiness-view.json, reporting missing and unwritten
        // entries the same way.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("testbed", "validate"),
            typeof(Snowflake.SnowConvert.Cli.Commands.Testbed.ValidateSettings),
            "Validate the testbed state and report readiness as JSON",
            $"""
            Reads the enriched opaque testbed state and reports FK gaps, type conflicts, and unsatisfied constraints as versioned JSON. An empty blocking result (ready == true) means the state is safe to compile. Pass an object to project the report onto that table or routine and persist <artifacts>/testbed/readiness-view.json, or --where to persist the view of every matched table from one validation, listing the requests the state does not hold (missing) and the tables whose view could not be written (unwritten). Read-only; never mutates state. Run from inside a scai project after 'testbed init'.
            """,
            "testbed validate [[object]] [[--where <WHERE>]]",
            [
                ("Validate the current state:", "scai testbed validate"),
                ("Validate one table:", "scai testbed validate DEMO_DB.orders"),
                ("Validate several tables at once:", "scai testbed validate --where \"id IN ('cu-orders', 'cu-customer')\"")
            ]);

        // Registers 'testbed compile', which takes no options. The text says it writes the
        // materialized spec back to .scai/testbed/state.bin. A state this build already compiled
        // and that is unchanged is reported with up_to_date true and not rewritten. Without a
        // prior 'testbed init', it fails with that command as the remedy.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("testbed", "compile"),
            typeof(Snowflake.SnowConvert.Cli.Commands.Testbed.CompileSettings),
            "Cluster data-coupled objects and materialize the generation spec",
            $"""
            Reads the opaque testbed state, builds a data-coupling graph from foreign-key edges, groups objects into clusters, coordinates shared foreign-key constraints per cluster, and writes the materialized generation spec back to .scai/testbed/state.bin. A state this scai build already compiled, unchanged since, is reported with up_to_date true and not rewritten. Run from inside a scai project after 'testbed init' (it fails with the 'testbed init' remedy otherwise).
            """,
            "testbed compile",
            [
                ("Compile a generation plan:", "scai testbed compile")
            ]);

        // Registers 'testbed generate', whose description is a single long paragraph. It fixes
        // numbers users will rely on. Current-date rows span from a week before to a month after
        // the run date. Each testbed lock waits 30 s by default, and SCAI_TESTBED_LOCK_WAIT_MS
        // sets that wait, in milliseconds, for every lock in a run. A lock held for the whole wait
        // fails the run with TBD0030 and changes nothing. Output locations are derived, not
        // passed: one CSV per table under <artifacts>/testbed/, plus .scai/testbed/manifest.json.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("testbed", "generate"),
            typeof(Snowflake.SnowConvert.Cli.Commands.Testbed.GenerateSettings),
            "Generate synthetic CSV data and a provenance manifest",
            $"""
            Reads the compiled testbed state and writes one CSV per table into that table's own CUR artifacts folder (<artifacts>/testbed/), plus one provenance manifest beside state.bin (.scai/testbed/manifest.json) — output locations are derived, not passed. A table that stands for a flat file an SSIS package reads is written as that file instead, named and laid out as its connection manager declares, and listed in the manifest with kind 'flat_file' and where it is delivered. A file a package reads outside a Flat File source (a File System Task's source, a Foreach folder) gets a stand-in in the package's artifacts folder, listed with kind 'input_file': a copy of the flat file that reads the same path, else a one-line placeholder. Foreign-key columns reference keys that exist in their parents and every value respects its column's type and nullability. A table a converted object reads on the current date (WHERE CAL_DATE = GETDATE()) gets a row for each day from a week before the run date to a month after it. The run date is today, or on a --where run the one the manifest already records, and the manifest records it; 'testbed load' re-pins it to the source's own date. With --where, generates only the tables matching a Code Unit Registry filter while treating existing CSVs as immutable parent data, except that a row is appended to one for each branch a later procedure gates on it that none of its rows satisfies. A --where run also reads a hand-made CSV in the testbed folder of a matching table, an FK parent or a cluster-mate that has no CSV of its own, when the file is named after the table's raw object name, brackets and quotes kept, or is the only other CSV in a folder with one such table, and renames it to the derived name once the run's checks pass. A file named after the table that is not a valid CSV for it fails the run; any other CSV under another name is reported as a warning. A workspace that init or an enrichment changed since its last compile is compiled first, in the same run, and reported under 'compile'. A testbed lock another 'scai testbed' command holds for the whole wait fails the run with TBD0030 and changes nothing, so it is safe to retry; each lock waits 30 s by default, and SCAI_TESTBED_LOCK_WAIT_MS sets one wait, in milliseconds, for all the locks a run takes. Run from inside a scai project after 'testbed init'.
            """,
            "testbed generate [[--rows <N>]] [[--seed <N>]] [[--extra-coverage]] [[--where <WHERE>]]",
            [
                ("Generate synthetic data into each table's artifacts folder:", "scai testbed generate"),
                ("Generate tables matching a Code Unit Registry filter against immutable CSVs already present:", "scai testbed generate --where \"source.name = 'ORDERS'\"")
            ]);

        // Registers 'testbed load'. The description states the order it relies on: tables are
        // cleared first, then loaded parents before children. It refuses the run before any delete
        // when a source table holds rows testbed did not write, unless --allow-existing-data is
        // given. --check-source loads nothing and has its own codes: TBD0031 for a library that
        // fails to load, TBD0032 for a connection that will not open, TBD0033 when the check
        // cannot run, and TBD0034 for any other load option.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("testbed", "load"),
            typeof(Snowflake.SnowConvert.Cli.Commands.Testbed.LoadSettings),
            "Load generated testbed CSVs into the source and Snowflake",
            $"""
            Loads the CSVs written by 'testbed generate' — one per table, in each object's artifacts folder — into the source test schema, then, unless --source-only, loads the same rows into Snowflake so derived test cases resolve on both sides. Reads '.scai/testbed/manifest.json' for csv_path, source identity and FK load order. --where additionally filters those tables through the Code Unit Registry (matching tables and their declared foreign-key descendants are cleared and reloaded; the parents those tables reference are loaded only when empty). --database-bindings loads into the catalogs the file names: source INSERT uses the 'source:' section, Snowflake COPY uses 'snow:'. A file that names one catalog on a side also redirects a manifest that already holds a rewritten common name. Tables are cleared first and loaded parents-before-children, so it is idempotent — safe to re-run after a regenerate. A source table holding rows testbed did not write refuses the whole run before any delete (the project records the tables testbed loaded, under .scai/testbed/); --allow-existing-data overrides that for a disposable copy. A testbed whose manifest records a run date is first re-pinned to the source server's own date (its GETDATE()), which is the day the code under test compares with: when the two differ, the testbed is regenerated for the source's date with the manifest's seed before loading. The result reports the run date and how long the source's day still lasts; re-run the load after the source's midnight to re-pin. Unless --source-only, every 'flat_file' and 'input_file' the manifest lists is also PUT, uncompressed and overwriting, to its exact landing-stage path (public.landing_stage) in the Snowflake database, where the converted workload reads it; a path still holding <STAGE_PLACEHOLDER> is skipped with a warning. --check-source loads nothing: it opens the source connection a load writes through, in this process (the load runs in-process, so this process's environment is the one a load gets), and reads its clock. It fails with TBD0031, naming the missing library and how to install it, when this process cannot load the ODBC driver manager or the source's driver, with TBD0032 when the driver loads but the connection does not open, and with TBD0033 when the check itself could not run. It takes only --source-connection and --database-bindings; any other load option fails it with TBD0034.
            """,
            "testbed load [[--source-connection <SOURCE_CONNECTION>]] [[--connection <CONNECTION>]] [[--source-only]] [[--skip-clear]] [[--allow-existing-data]] [[--check-source]] [[--max-workers <N>]] [[--where <WHERE>]] [[--database-bindings <PATH>]]",
            [
                ("Load the generated testbed into source and Snowflake:", "scai testbed load"),
                ("Load only the source test schema:", "scai testbed load --source-only"),
                ("Check that this process can open the source connection, loading nothing:", "scai testbed load --check-source"),
                ("Load matching tables into the databases named by a bindable convert:", "scai testbed load --where \"source.schema = 'dbo'\" --database-bindings .scai/bindings/database-bindings.yaml")
            ]);

        // ==================== TERMS ====================
        RegisterCommand(
            "terms",
            typeof(TermsShowSettings),
            "Display terms and conditions",
            $"""
            Display the terms and conditions text without prompting for acceptance.

            {ConsoleFormatters.Bold("Behavior:")}
              • Displays the full terms and conditions text
              • Does not prompt for acceptance

            {ConsoleFormatters.Bold("Note:")}
              To accept the terms, use 'scai terms accept' instead.
            """,
            "terms",
            [("View terms and conditions:", "scai terms")]);

        // Registers 'terms accept', the companion of the plain 'terms' command registered just
        // before it. The CI/CD section highlights SCAI_ACCEPT_TERMS=true. The second example is an
        // export line rather than a scai invocation, so the command column can hold any shell
        // line.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("terms", "accept"),
            typeof(TermsAcceptSettings),
            "Display and accept terms and conditions",
            $"""
            Display terms and conditions and prompt for acceptance.

            {ConsoleFormatters.Bold("Behavior:")}
              • Displays the full terms and conditions text
              • Prompts for interactive acceptance
              • Records acceptance locally for future CLI sessions

            {ConsoleFormatters.Bold("CI/CD environments:")}
              For non-interactive environments, set the environment variable:
              {ConsoleFormatters.Highlight("SCAI_ACCEPT_TERMS=true", AnsiColor.Teal)}

            {ConsoleFormatters.Bold("Note:")}
              On an offline license (no Snowflake connection), most CLI commands require
              terms and conditions acceptance before they can run. With a Snowflake
              connection they are not checked.
            """,
            "terms accept",
            [
                ("Accept terms interactively:", "scai terms accept"),
                ("Accept via environment variable (CI/CD):", "export SCAI_ACCEPT_TERMS=true")
            ]);

        // ==================== SETTINGS ====================
        RegisterCommand(
            HelpRegistry.BuildCommandPath("settings", "list"),
            typeof(SettingsListSettings),
            "List all settings, their resolved values, and sources",
            $"""
            Display every known CLI setting with its currently resolved value and the source that produced it.

            {SettingsPrecedenceBlock}

            {ConsoleFormatters.Bold("Output:")}
              • Key, resolved value, and source for each setting
              • Active environment variable overrides are surfaced explicitly
            """,
            "settings list",
            [
                ("List all settings:", "scai settings list"),
                ("Machine-readable output:", "scai settings list --json")
            ]);

        // Registers 'settings get'. SettingsPrecedenceBlock, another member of this partial class,
        // is interpolated at the start of a line here and in 'settings list', so both show the
        // same precedence text, and any indentation it needs comes from the value itself. The
        // examples read the two keys that 'settings set' documents, channel and autoUpdate.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("settings", "get"),
            typeof(SettingsGetSettings),
            "Read a single setting's resolved value and source",
            $"""
            Read the resolved value of a single CLI setting and report which source produced it.

            {SettingsPrecedenceBlock}

            {ConsoleFormatters.Bold("Behavior:")}
              • Returns a non-zero exit code when KEY is unknown
              • In --json mode emits a single-entry envelope with the same shape as 'settings list'
            """,
            "settings get <KEY>",
            [
                ("Read the update channel:", "scai settings get channel"),
                ("Read auto-update preference:", "scai settings get autoUpdate")
            ]);

        // Registers 'settings set'. The channel line under Available keys comes from a nested
        // interpolated string. It holds two spaces and the highlighted key, then KnownChannels
        // mapped through ToCanonicalString and joined with ' | ', then a newline. The raw literal
        // continues on the same source line with the autoUpdate key, so that inner newline is what
        // puts autoUpdate on its own line. With stable, preview and dev, the line reads channel
        // followed by stable | preview | dev.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("settings", "set"),
            typeof(SettingsSetSettings),
            "Set one or more settings atomically (validate-then-write)",
            $"""
            Write one or more 'key=value' assignments to the settings file atomically.

            {ConsoleFormatters.Bold("Behavior:")}
              • All KEY=VALUE pairs are validated before any write
              • If any pair is invalid, no changes are persisted
              • Each KEY may appear at most once per invocation
              • The file is written via a single atomic replace

            {ConsoleFormatters.Bold("Available keys:")}
            {$"  {ConsoleFormatters.Highlight("channel", AnsiColor.Teal)}      {string.Join(" | ", CliConstants.Update.KnownChannels.Select(c => c.ToCanonicalString()))}\n"}  {ConsoleFormatters.Highlight("autoUpdate", AnsiColor.Teal)}   true | false

            {ConsoleFormatters.Bold("Note:")}
              {ConsoleFormatters.Highlight("SCAI_*", AnsiColor.Teal)} environment variables override the file, so a successful 'set' may not change the resolved value for the current process.
            """,
            "settings set <KEY=VALUE>",
            [
                ("Switch to the preview channel:", "scai settings set channel=preview"),
                ("Disable auto-update:", "scai settings set autoUpdate=false"),
                ("Set both atomically:", "scai settings set channel=stable autoUpdate=true")
            ]);

        // Registers 'settings unset'. The rules it states mirror set. Every key is validated
        // first, and an unknown key fails the whole batch and leaves the file untouched. A key may
        // appear once per call, and an already-absent key is a no-op that skips the write. The
        // second example clears both known keys in one call.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("settings", "unset"),
            typeof(SettingsUnsetSettings),
            "Clear one or more settings from the file",
            $"""
            Remove one or more keys from the settings file atomically. Built-in defaults take effect once a value is cleared, unless an SCAI_* environment variable is also set.

            {ConsoleFormatters.Bold("Behavior:")}
              • All keys are validated before any write
              • Unknown keys fail the whole batch and the file is left untouched
              • Already-absent keys are reported as no-ops and skip the write
              • Each KEY may appear at most once per invocation

            {ConsoleFormatters.Bold("Note:")}
              {ConsoleFormatters.Highlight("SCAI_*", AnsiColor.Teal)} environment variables still override the file after an unset; the command surfaces the override so the resolved value is never a surprise.
            """,
            "settings unset <KEY>",
            [
                ("Clear the channel override:", "scai settings unset channel"),
                ("Clear both settings:", "scai settings unset channel autoUpdate")
            ]);

        // ==================== QUERY ====================
        RegisterCommand(
            "query",
            typeof(SourceQueryCommandSettings),
            "Execute SQL queries on source database systems",
            $"""
            Execute SQL queries on source database systems (SQL Server, Redshift, Teradata, Oracle, PostgreSQL).

            {ConsoleFormatters.Bold("Prerequisites:")}
              • Source database connection configured (use 'scai connection add-redshift', 'scai connection add-sql-server', 'scai connection add-teradata', 'scai connection add-oracle', 'scai connection add-postgresql', 'scai connection add-bigquery', 'scai connection add-synapse', or 'scai connection add-db2')
              • Network access to the source database

            {ConsoleFormatters.Bold("Behavior:")}
              • Connects to the specified source database connection
              • Executes the provided SQL query
              • Displays query results in a formatted table
              • Limits output to 1000 rows (--max-rows sets another limit, --no-limit lifts it)
              • SQL Server: --database opens another database for this query only; the saved connection is not changed

            {ConsoleFormatters.Bold("Use cases:")}
              • Test source database connections
              • Explore source data before migration
              • Validate data during migration
              • Quick ad-hoc queries for troubleshooting
            """,
            "query -q <QUERY> -s <CONNECTION> [[-l <LANGUAGE>]]",
            [
                ("Execute simple query:", "scai query -q \"SELECT 1;\" -s my-sqlserver"),
                ("Check table count:", "scai query -q \"SELECT COUNT(*) FROM customers\" -s my-redshift"),
                ("Query with filter:", "scai query -q \"SELECT * FROM orders WHERE status = 'pending'\" -s my-connection"),
                ("List the databases a SQL Server login can open:", "scai query -q \"SELECT name FROM sys.databases WHERE database_id > 4 AND HAS_DBACCESS(name) = 1 ORDER BY name\" -s my-sqlserver --database master")
            ],
            dialects: DatabaseCapabilities.SourceDatabaseDialects);

        // ==================== DOCTOR ====================
        RegisterCommand(
            "doctor",
            typeof(InstallDoctorSettings),
            "Check the scai install before AIM runs",
            $"""
            Checks the install AIM needs before the agent runs. No project and no database login.

            {ConsoleFormatters.Bold("Checks:")}
              • Bundled Python sources next to scai
              • Assessment env at ~/.scai/python/venv — missing pip is a problem (ASM0028)
              • scai version against the plugin min-scai-version file when a plugin root is set
              • Code Unit Registry scai is built on against the plugin min-cur-version file

            {ConsoleFormatters.Bold("Exit code:")}
              • 0 when nothing is marked Problem (warnings still exit 0)
              • 1 when at least one Problem is reported

            {ConsoleFormatters.Bold("Plugin root:")}
              --plugin-root, else MIGRATION_PLUGIN_ROOT, else CLAUDE_PLUGIN_ROOT
            """,
            "doctor [[OPTIONS]]",
            [
                ("Check this install:", "scai doctor"),
                ("JSON for the AIM startup hook:", "scai doctor --json"),
                ("Point at a plugin checkout:", "scai doctor --plugin-root /path/to/plugin")
            ]);

        // ==================== LOGS ====================
        RegisterCommand(
            "logs",
            typeof(LogsSettings),
            "Show log directory and recent log files",
            $"""
            Display the location of CLI log files and list recent entries.

            {ConsoleFormatters.Bold("Behavior:")}
              • Shows the log directory path
              • Lists the N most recent log files with size and age
              • Use --open to open the directory in your file explorer

            {ConsoleFormatters.Bold("Log location:")}
              ~/.snowflake/scai/logs/scai_run_<timestamp>.log

            {ConsoleFormatters.Bold("Log retention:")}
              Logs older than 30 days are automatically cleaned up after each command run.
            """,
            "logs [[--last <COUNT>]] [[--open]]",
            [
                ("Show recent log files:", "scai logs"),
                ("Show the last 10 log files:", "scai logs --last 10"),
                ("Open log directory in file explorer:", "scai logs --open")
            ]);

        // ==================== UPDATE ====================
        RegisterCommand(
            "update",
            typeof(UpdateSettings),
            "Force an immediate self-update on the current or specified channel",
            $"""
            Run a self-update of the scai CLI right now, bypassing the {ConsoleFormatters.Highlight("--no-auto-update", AnsiColor.Teal)} flag and the {ConsoleFormatters.Highlight("SCAI_AUTO_UPDATE", AnsiColor.Teal)} env var opt-out.

            {ConsoleFormatters.Bold("Behavior:")}
              • Checks the configured channel for the latest published version
              • Downloads, verifies, and installs the archive for user-local installs
              • Prints the resolved channel before running

            {ConsoleFormatters.Bold("Pinned version (VERSION):")}
              • Bare semver on preview/dev resolves to the highest matching suffixed build (e.g. 2.2.26 → 2.2.26-Pr.5 on preview)
              • Full artifact names pass through unchanged
              • On stable, a preview-only build prints a cross-channel hint without switching channel

            {ConsoleFormatters.Bold("Channel resolution (precedence):")}
              1. {ConsoleFormatters.Highlight("--channel", AnsiColor.Teal)} on this command (this update only; saved after success)
              2. {ConsoleFormatters.Highlight("SCAI_CHANNEL", AnsiColor.Teal)} environment variable
              3. Channel saved in the scai settings file
              4. Built-in channel from the installed binary

            {ConsoleFormatters.Bold("Requirements:")}
              • User-local install (system-level installs must update via their package manager)
              • Network access to the update channel

            {ConsoleFormatters.Bold("Discovery:")}
              Run {ConsoleFormatters.Highlight("scai versions --remote", AnsiColor.Teal)} to browse available versions before pinning one.
              Use {ConsoleFormatters.Highlight("--channel", AnsiColor.Teal)} (stable | preview | dev) to switch channels. It wins over {ConsoleFormatters.Highlight("SCAI_CHANNEL", AnsiColor.Teal)} for this update. After a successful update the channel is saved to the scai settings file, so later auto-updates stay on it. Later auto-updates still follow {ConsoleFormatters.Highlight("SCAI_CHANNEL", AnsiColor.Teal)} when that is set, and scai warns when it would override the channel you just saved. Nothing is saved when the channel is already the one the installed build was released on.
              On the dev channel the Cortex migration plugin follows the latest develop build, downloaded from AIM storage.
              Pass {ConsoleFormatters.Highlight("--reinstall-python-env", AnsiColor.Teal)} to force-rebuild the local DMO and DEW Python environments after a successful CLI update. The packages installed follow the resolved update channel (Dev catalog or built-in pins), not extras from a project.
            """,
            "update [[VERSION]] [[--channel <CHANNEL>]] [[--reinstall-python-env]]",
            [
                ("Update to the latest version on the current channel:", "scai update"),
                ("Switch to a channel via env var and stay on it:", "SCAI_CHANNEL=preview scai update"),
                ("Request a specific published version:", "scai update 2.5.0"),
                ("Switch to a channel and stay on it (stable | preview | dev):", "scai update --channel preview"),
                ("Rebuild the local Python environments after updating:", "scai update --reinstall-python-env")
            ]);

        // ==================== VERSIONS ====================
        RegisterCommand(
            "versions",
            typeof(VersionsSettings),
            "List locally installed CLI versions",
            $"""
            List the CLI version directories present on disk, marking the currently active one.

            {ConsoleFormatters.Bold("Output (local, default):")}
              • User-local install with versions: install root header followed by a table newest-first; the active row is marked (current)
              • User-local install with no versions: short message plus a hint to run scai update
              • System-level install: single line describing the package-manager-managed install

            {ConsoleFormatters.Bold("Remote listing (--remote):")}
              Add {ConsoleFormatters.Highlight("--remote", AnsiColor.Teal)} to query the channel's version index instead of local disk. Shows the last 5 downloadable artifact names by default.
              Use {ConsoleFormatters.Highlight("--limit N", AnsiColor.Teal)} to change the count, {ConsoleFormatters.Highlight("--channel <CHANNEL>", AnsiColor.Teal)} to override the channel, and {ConsoleFormatters.Highlight("--all-channels", AnsiColor.Teal)} to show all channels at once.
              When the version index is unreachable, {ConsoleFormatters.Highlight("--remote", AnsiColor.Teal)} fails with a clear error rather than returning empty results.
              To install or roll back to a version found here, run {ConsoleFormatters.Highlight("scai update <VERSION>", AnsiColor.Teal)}.

            {ConsoleFormatters.Bold("JSON output:")}
              Pass {ConsoleFormatters.Highlight("--json", AnsiColor.Teal)} (global flag) to emit a machine-readable envelope.
              Local: includes installRoot, installType, currentVersion, and a versions array.
              Remote (single channel): includes channel and a versions array.
              Remote (--all-channels): includes a channels array where each entry has channel and a versions array.
            """,
            "versions [[--remote]] [[--all-channels]] [[--limit <N>]] [[--channel <CHANNEL>]] [[--json]]",
            [
                ("List installed versions:", "scai versions"),
                ("Emit machine-readable JSON listing:", "scai versions --json"),
                ("List last 5 downloadable versions on resolved channel:", "scai versions --remote"),
                ("List last 10 versions on the preview channel:", "scai versions --remote --limit 10 --channel preview"),
                ("Show versions from all channels:", "scai versions --all-channels"),
                ("Remote listing as JSON:", "scai versions --remote --json")
            ]);

        // Registers 'versions remove' under the versions path, after the plain 'versions'
        // registration. The Refusals list gives four cases that stop deletion: a system-level
        // install, the active version, a version not on disk, and a string that is not valid
        // SemVer. The prompt depends on the terminal: a TTY without --force asks first, a
        // non-interactive console deletes at once, and --force skips the prompt on any terminal.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("versions", "remove"),
            typeof(VersionsRemoveSettings),
            "Remove a locally installed CLI version directory",
            $"""
            Delete a version directory under the user-local install root and report how much space was freed.

            {ConsoleFormatters.Bold("Refusals:")}
              • System-level installs (use your package manager instead)
              • The currently active version
              • Versions not present on disk
              • Strings that are not valid SemVer

            {ConsoleFormatters.Bold("Interactive prompt:")}
              On a TTY without {ConsoleFormatters.Highlight("--force", AnsiColor.Teal)}, you are asked to confirm before deletion.
              Non-interactive consoles skip the prompt and delete immediately.
              {ConsoleFormatters.Highlight("--force", AnsiColor.Teal)} skips the prompt on any terminal.
            """,
            "versions remove <VERSION> [[-f|--force]]",
            [
                ("Remove a version (interactive prompt):", "scai versions remove 2.5.0"),
                ("Remove without confirmation:", "scai versions remove 2.5.0 --force"),
                ("Remove and emit JSON output:", "scai versions remove 2.5.0 --force --json")
            ]);
    }
}
