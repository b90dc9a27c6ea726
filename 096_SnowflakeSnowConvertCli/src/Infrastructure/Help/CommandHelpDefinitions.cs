/*
 * Builds the CLI's help text and registers it with HelpRegistry: short one-line entries for the
 * top-level command list, then branch pages for command groups and their nested subgroups.
 * RegisterAllCommandHelp runs three registration steps in order, and its sandboxVisible flag
 * reaches only the first two, where it decides whether any sandbox help is registered. Branch
 * pages list leaf subcommands as LocalCommands and nested groups as BranchChildren. Each nested
 * group is registered separately under a path that BuildCommandPath builds from the parent and
 * child names. Some descriptions are assembled from shared constants, capability lists and console
 * formatting helpers.
 */
using System.Linq;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Help;

/// <summary>
/// Centralized help text definitions for CLI commands.
/// </summary>
public static partial class CommandHelpDefinitions
{
    /// <summary>
    /// Parenthetical note naming the default metadata database and the two settings that can
    /// override it, kept as one string so it can be appended after other help text.
    /// </summary>
    private const string MetadataDatabaseResolutionNote = "(SNOWCONVERT_AI unless the project's plugin.yml metadata_database or CUSTOM_SNOWCONVERT_DATABASE names another)";
    /// <summary>
    /// Written as a full bullet line, with two leading spaces, a bullet and a trailing newline, so
    /// it can be concatenated into a bullet list without extra separators.
    /// </summary>
    private const string SpcsRelaunchOnDispatchNote =
        "  • A running SPCS orchestrator or worker older than this CLI is relaunched on the CLI's version when no workflow is unfinished; otherwise it keeps running and a warning names its update command (no relaunch when auto-update is disabled)\n";
    private const string EtlConnectionLanguagesNote = "An ETL platform with a connection profile (added with 'scai connection add-etl')";

    /// <summary>
    /// The bullet list shown on the 'connection' command-group page: the source databases
    /// (from <see cref="DatabaseCapabilities.SourceDatabaseTypesDisplayString"/>) plus the
    /// ETL connection profile.
    /// </summary>
    private static string ConnectionLanguagesList =>
        string.Join("\n", DatabaseCapabilities.SourceDatabaseTypesDisplayString.Split(',').Select(s => $"  • {s.Trim()}"))
        + "\n  • An ETL platform with a connection profile (added with 'scai connection add-etl')";

    /// <summary>
    /// Register all command help definitions.
    /// </summary>
    public static void RegisterAllCommandHelp(bool sandboxVisible = true)
    {
        // Passing false removes the sandbox top-level entry and all three sandbox branch pages,
        // while every other registration is unaffected.
        RegisterGlobalHelp(sandboxVisible);
        RegisterBranchHelp(sandboxVisible);
        // This step takes no flag, so the sandbox setting does not reach it.
        RegisterCommandHelp();
    }

    /// <summary>
    /// Each call adds one name and a one-line summary. An optional third argument attaches a list
    /// of dialects to that entry.
    /// </summary>
    private static void RegisterGlobalHelp(bool sandboxVisible)
    {
        HelpRegistry.RegisterGlobalEntry("init", "Create a new migration project");
        HelpRegistry.RegisterGlobalEntry("project", "View and manage project configuration");
        HelpRegistry.RegisterGlobalEntry("profile", "Manage personal per-project connection profiles");
        // The sub-list comes from DatabaseCapabilities.SourceDatabaseDialects.
        HelpRegistry.RegisterGlobalEntry("connection", "Manage source and tool connections", DatabaseCapabilities.SourceDatabaseDialects);
        // The sandbox entry is shown only when sandbox help is visible. The caller's default is
        // true, so it appears unless a caller passes false.
        if (sandboxVisible)
        {
            HelpRegistry.RegisterGlobalEntry("sandbox", "Manage sandbox instances and images on SPCS");
        }

        HelpRegistry.RegisterGlobalEntry("code", "Manage code migration operations (conversion)");
        HelpRegistry.RegisterGlobalEntry("data", "Manage data migration/validation operations");
        HelpRegistry.RegisterGlobalEntry("license", "Manage license operations");
        HelpRegistry.RegisterGlobalEntry("object-selector", "Manage object selector operations");
        HelpRegistry.RegisterGlobalEntry("terms", "View and accept terms and conditions");
        HelpRegistry.RegisterGlobalEntry("settings", "View and manage user-level CLI settings");
        // Uses the same source dialect list as the connection entry, so both entries show the same
        // supported sources.
        HelpRegistry.RegisterGlobalEntry("query", "Execute SQL queries on source database systems", DatabaseCapabilities.SourceDatabaseDialects);
        // Uses TestGenerationDialects rather than the source dialect list, so this entry can name
        // a different set of dialects.
        HelpRegistry.RegisterGlobalEntry("test", "Generate test cases for migrated stored procedures", DatabaseCapabilities.TestGenerationDialects);
        HelpRegistry.RegisterGlobalEntry("assessment", "Generate migration planning insights from source code and SnowConvert reports");
        HelpRegistry.RegisterGlobalEntry("testbed", "Generate synthetic test-bed data for source tables");
        HelpRegistry.RegisterGlobalEntry("doctor", "Check the scai install before AIM runs");
        HelpRegistry.RegisterGlobalEntry("logs", "Show log directory and recent log files");
        HelpRegistry.RegisterGlobalEntry("update", "Force an immediate self-update on the current or specified channel");
        HelpRegistry.RegisterGlobalEntry("dbt-quality", "Audit dbt projects for anti-patterns (scai dbt-quality --help)");
        HelpRegistry.RegisterGlobalEntry("versions", "List and remove locally installed CLI versions");
    }

    /// <summary>
    /// Every name listed in a BranchChildren array here has its own RegisterBranch call further
    /// down, keyed by BuildCommandPath(parent, child). When adding a nested group, add both the
    /// child name and its registration.
    /// </summary>
    private static void RegisterBranchHelp(bool sandboxVisible)
    {
        // Branch entries: multi-subcommand parents shown in the help tree
        HelpRegistry.RegisterBranch("code", new HelpRegistry.BranchHelpInfo(
            Description: "Manage code migration operations. Convert your source database code (stored procedures, functions, views, and SQL scripts) to Snowflake SQL.",
            LocalCommands: ["extract", "convert", "add", "deploy", "deploy-and-call", "find", "accept", "where", "resync", "sync"],
            BranchChildren: ["adopt"]));

        // The four BranchChildren listed here match the four data subgroup registrations at the
        // end of this method.
        HelpRegistry.RegisterBranch("data", new HelpRegistry.BranchHelpInfo(
            Description: "Manage data migration and validation operations. Migrate and validate your data from another system into your Snowflake account.",
            LocalCommands: ["doctor", "migrate-schema"],
            BranchChildren: ["migrate", "validate", "worker", "orchestrator"]));

        HelpRegistry.RegisterBranch("project", new HelpRegistry.BranchHelpInfo(
            Description: "View and manage project configuration. Inspect project settings, check status, and manage your migration workspace.",
            LocalCommands: ["info", "status", "doctor"],
            BranchChildren: ["defaults"]));

        HelpRegistry.RegisterBranch("profile", new HelpRegistry.BranchHelpInfo(
            Description: "Manage personal profiles stored in .scai/config/profiles.local.yaml.",
            LocalCommands: ["create", "list", "show", "remove", "set-default"]));

        // The bracketed bold tag opens the languages heading and [/] closes it. Below it,
        // ConnectionLanguagesList supplies one bullet per source database, plus the ETL bullet.
        // The add-* commands listed here are a separate hard-coded list and do not depend on that
        // property.
        HelpRegistry.RegisterBranch("connection", new HelpRegistry.BranchHelpInfo(
            Description: "Manage source and tool connections. Add and configure connections to your source databases and ETL tools with support for multiple authentication methods.\n\n" +
                         "[bold]Languages with a connection profile:[/]\n" + ConnectionLanguagesList,
            LocalCommands: ["add-redshift", "add-sql-server", "add-synapse", "add-teradata", "add-oracle", "add-postgresql", "add-bigquery", "add-db2", "add-informatica-pmcmd", "add-etl", "set-default", "list", "test", "remove"]));

        // Registers the sandbox parent and its two nested groups together, so none of them can
        // appear without the others.
        if (sandboxVisible)
        {
            HelpRegistry.RegisterBranch("sandbox", new HelpRegistry.BranchHelpInfo(
                Description: "Manage sandbox instances and images on SPCS. There is no billing command and no setup command; the saved Snowflake connection selects the account. --profile selects that saved connection.",
                LocalCommands: ["catalog"],
                BranchChildren: ["instance", "images"]));

            // Nested groups are keyed by the path that BuildCommandPath builds, not by the bare
            // child name. This registration is what makes "instance" in the sandbox BranchChildren
            // resolve to a page.
            HelpRegistry.RegisterBranch(HelpRegistry.BuildCommandPath("sandbox", "instance"), new HelpRegistry.BranchHelpInfo(
                Description: "Create, start, list, pause, delete, snapshot, query, probe, and run packages on sandbox instances.",
                LocalCommands: ["create", "start", "list", "pause", "delete", "snapshot", "query", "probe", "package"]));

            HelpRegistry.RegisterBranch(HelpRegistry.BuildCommandPath("sandbox", "images"), new HelpRegistry.BranchHelpInfo(
                Description: "Build or upload an image, or list tags. Does not start a service. Use instance start to start a service.",
                LocalCommands: ["build", "list", "upload"]));
        }

        HelpRegistry.RegisterBranch("license", new HelpRegistry.BranchHelpInfo(
            Description: "Manage license operations for SnowConvert AI. Install offline licenses so the CLI can run conversions without online activation.",
            LocalCommands: ["install"]));

        HelpRegistry.RegisterBranch("object-selector", new HelpRegistry.BranchHelpInfo(
            Description: "Manage object selector operations. Generate a selector file from the TopLevelCodeUnits report to filter objects for different operations. The selector can be used by other commands like 'scai data migrate' and 'scai data validate' to only migrate or validate the selected objects.",
            LocalCommands: ["create"]));

        // The description is one string built from several pieces: paragraphs are separated with
        // "\n\n" and the two usage lines with "\n".
        HelpRegistry.RegisterBranch("terms", new HelpRegistry.BranchHelpInfo(
            Description: "View and accept terms and conditions. Without a Snowflake connection, on an offline license, you must accept the terms and conditions before using most CLI commands; with a Snowflake connection, use is governed by your Snowflake agreement and they are not checked.\n\n" +
                         "Running 'scai terms' displays the terms and conditions text.\n" +
                         "Running 'scai terms accept' displays them and prompts for acceptance.\n\n" +
                         "For CI/CD or build environments, you can also set the environment variable SCAI_ACCEPT_TERMS=true to automatically accept the terms without running this command.",
            LocalCommands: ["accept"]));

        // The settings file path is highlighted in teal inside the sentence.
        // SettingsPrecedenceBlock follows after a blank line.
        HelpRegistry.RegisterBranch("settings", new HelpRegistry.BranchHelpInfo(
            Description: "View and manage user-level CLI settings stored in " + ConsoleFormatters.Highlight("~/.snowflake/scai/settings.json", AnsiColor.Teal) + ".\n\n" + SettingsPrecedenceBlock,
            LocalCommands: ["list", "get", "set", "unset"]));

        // The listed subcommands include doctor and lineage in addition to the seed, capture and
        // validate steps described in the text.
        HelpRegistry.RegisterBranch("test", new HelpRegistry.BranchHelpInfo(
            Description: "Generate test cases for both source and migrated stored procedures. Optionally seeds test cases from a CSV execution log produced by running the original procedures, or generates stub YAMLs to be filled in manually, then captures baselines and validates the converted Snowflake code.",
            LocalCommands: ["seed", "capture", "validate", "etl-validate", "doctor", "lineage"]));

        HelpRegistry.RegisterBranch("testbed", new HelpRegistry.BranchHelpInfo(
            Description: "Generate synthetic test-bed data for source database tables. Mines constraints from DDL and procedures, applies LLM enrichments, and generates CSV data that exercises as many converted code paths as possible.",
            LocalCommands: ["init", "inspect-branches", "list-unsolved", "propose-enrichments", "validate", "compile", "generate", "load"]));

        HelpRegistry.RegisterBranch("assessment", new HelpRegistry.BranchHelpInfo(
            Description: "Generate migration planning insights from source code and SnowConvert reports.",
            LocalCommands: ["object-exclusion", "waves", "anti-patterns", "effort-estimate", "conversion-issues", "data-lineage", "report"]));

        // The description explains bare 'scai versions' as the listing, which is why "remove" is
        // the only subcommand listed.
        HelpRegistry.RegisterBranch("versions", new HelpRegistry.BranchHelpInfo(
            Description: "List and remove locally installed CLI versions.\n\n" +
                         "Running 'scai versions' displays all installed version directories with the active one highlighted.\n" +
                         "Running 'scai versions remove <VERSION>' deletes a version directory and reports freed space.",
            LocalCommands: ["remove"]));

        // Built as a local first and then registered, which gives the same result as passing the
        // BranchHelpInfo inline like the other calls.
        HelpRegistry.BranchHelpInfo defaultsHelp = new(
            Description: "View and manage project-level default settings.",
            LocalCommands: ["set", "unset"]
        );
        // Provides the page for the "defaults" child named in the project branch above.
        HelpRegistry.RegisterBranch(HelpRegistry.BuildCommandPath("project", "defaults"), defaultsHelp);

        // The "Preview feature." label goes through ConsoleFormatters.Bold, with the plain
        // description appended after a space. This is the page for the "adopt" child of the code
        // branch.
        HelpRegistry.RegisterBranch(HelpRegistry.BuildCommandPath("code", "adopt"), new HelpRegistry.BranchHelpInfo(
            Description: ConsoleFormatters.Bold("Preview feature.", false) + " Record a dbt conversion that already happened onto the code unit registry. propose writes a review file under <project>/.midway. apply writes the registry.",
            LocalCommands: ["inventory", "params", "references", "informatica-pc", "workflow", "database-objects", "status"]));

        // Provides the pages for the migrate and validate children of the data branch. The two
        // command lists are identical except that validate adds "revalidate".
        HelpRegistry.RegisterBranch(HelpRegistry.BuildCommandPath("data", "migrate"), new HelpRegistry.BranchHelpInfo(
            Description: "Migrate data to your Snowflake account. Runs locally by default; use 'create-workflow' to create a cloud data migration workflow.",
            LocalCommands: ["start", "create-workflow", "status", "list", "generate-config", "pause", "resume", "cancel"]));

        HelpRegistry.RegisterBranch(HelpRegistry.BuildCommandPath("data", "validate"), new HelpRegistry.BranchHelpInfo(
            Description: "Validate data between source and Snowflake. Runs locally by default; use 'create-workflow' to create a cloud data validation workflow.",
            LocalCommands: ["start", "create-workflow", "status", "list", "generate-config", "pause", "resume", "cancel", "revalidate"]));

        // Worker and orchestrator pages complete the data BranchChildren. The worker list adds
        // list and generate-config to the orchestrator's lifecycle commands.
        HelpRegistry.RegisterBranch(HelpRegistry.BuildCommandPath("data", "worker"), new HelpRegistry.BranchHelpInfo(
            Description: "Manage the data exchange worker (cloud SPCS by default; --local for the local process).",
            LocalCommands: ["setup", "update", "start", "stop", "status", "list", "generate-config"]));

        HelpRegistry.RegisterBranch(HelpRegistry.BuildCommandPath("data", "orchestrator"), new HelpRegistry.BranchHelpInfo(
            Description: "Manage the Snowpark Container Services orchestrator that runs data workflows in Snowflake.",
            LocalCommands: ["setup", "update", "start", "stop", "status"]));
    }
}
