/*
 * Registers help entries for the code adopt subcommands and for the sandbox catalog, instance and
 * images subcommands in HelpRegistry. Each entry goes through the private RegisterCommand wrapper.
 * The wrapper pairs a command path with its settings type, a brief and a long description, a usage
 * line and captioned example command lines. Command paths are built with
 * HelpRegistry.BuildCommandPath by nesting a leaf name onto a branch path. The partial class also
 * holds a builder for supported-object-types text, fed from DatabaseCapabilities, and a fixed
 * block that describes settings precedence.
 */
using Snowflake.SnowConvert.Cli.Commands.Code.Adopt;
using Snowflake.SnowConvert.Cli.Commands.Sandbox;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Help;

public static partial class CommandHelpDefinitions
{
    /// <summary>
    /// Registers seven adopt leaves: inventory, params, references, informatica-pc, workflow,
    /// database-objects and status. None of them passes a feature protection, so every one reaches
    /// HelpRegistry.RegisterCommand with full help.
    /// </summary>
    private static void RegisterCodeAdoptHelp()
    {
        // Prefixes every adopt long description with a bold marker and one space. For example,
        // Preview("Read ...") yields the bolded "Preview feature." followed by " Read ...".
        // Removing a call drops the marker from that command only.
        static string Preview(string description) => ConsoleFormatters.Bold("Preview feature.") + " " + description;

        // Computed once, and each adopt leaf path is nested onto it, so renaming this branch moves
        // all seven registrations together.
        var adoptBranch = HelpRegistry.BuildCommandPath("code", "adopt");

        // The examples argument is an array of (caption, command line) tuples. The caption is
        // shown above the command text.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(adoptBranch, "inventory"),
            typeof(CodeAdoptInventorySettings),
            "Inventory dbt models and sources",
            Preview("Read dbt_project.yml, model SQL, and sources YAML. Writes a review file and does not change the registry."),
            "code adopt inventory --dbt <DIR> --out <FILE>",
            [
                ("Inventory one dbt project:",
                    "scai code adopt inventory --dbt ./dbt --out .midway/dbt_inventory.json")
            ]);

        // Optional parts of usage strings are written in doubled brackets, as in [[--dry-run]].
        // New options should follow that form to match the other entries.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(adoptBranch, "params"),
            typeof(CodeAdoptParamsSettings),
            "Resolve parameterized references from Informatica parameter values",
            Preview("Read $$NAME=value lines and --set overrides, calculate matches in memory, and update the CUR. --dry-run displays the same changes without writing. --out keeps the legacy collect-only JSON behavior."),
            "code adopt params --param-file <FILE> [[--dry-run]]",
            [
                ("Preview parameter resolution:",
                    "scai code adopt params --param-file job.parm --dry-run"),
                ("Apply parameter resolution:",
                    "scai code adopt params --param-file job.parm")
            ]);

        // The usage shows propose|apply as a choice of action word after the leaf, not as a flag.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(adoptBranch, "references"),
            typeof(CodeAdoptReferencesSettings),
            "Resolve parameterized references onto real tables and views",
            Preview("propose matches substituted source names. apply rewires dependsOn and then deletes the reference unit."),
            "code adopt references propose|apply",
            [
                ("Propose resolutions:",
                    "scai code adopt references propose --params .midway/params.json")
            ]);

        // The help is looked up by command path, so the leaf name informatica-pc and the settings
        // type name CodeAdoptMappingsSettings need not match.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(adoptBranch, "informatica-pc"),
            typeof(CodeAdoptMappingsSettings),
            "Link Informatica PowerCenter mappings to dbt models",
            Preview("Inventory dbt in memory, link Informatica PowerCenter mappings to models, and update matching workflow roots in one execution. --link-dbt <PATH> creates snowflake/_etl/midway/<project> as a symlink. PATH is relative to the SnowConvert project and must point at the --dbt directory. --dry-run displays changes without writing. Ambiguous mappings stay unchanged. The legacy propose|apply action remains available."),
            "code adopt informatica-pc --dbt <DIR> --strategy mapping_file --mapping-file <FILE> [[--link-dbt <PATH>]] [[--dry-run]]",
            [
                ("Preview dbt synchronization:",
                    "scai code adopt informatica-pc --dbt ./dbt --strategy mapping_file --mapping-file mappings.csv --dry-run"),
                ("Apply and link the dbt project:",
                    "scai code adopt informatica-pc --dbt ../dbt --strategy mapping_file --mapping-file mappings.csv --link-dbt ../dbt")
            ]);

        // Registered with a propose|apply action usage like references. Its description states a
        // dependency on the mappings proposal file.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(adoptBranch, "workflow"),
            typeof(CodeAdoptWorkflowSettings),
            "Point workflow parts at the dbt project",
            Preview("Requires mappings_proposal.json. Start parts point at dbt_project.yml and Session parts point at the mapping head model."),
            "code adopt workflow propose|apply",
            [
                ("Propose workflow targets:", "scai code adopt workflow propose")
            ]);

        // The leaf database-objects is tied to CodeAdoptNamesSettings. Changing either one changes
        // which settings type the help for this path describes.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(adoptBranch, "database-objects"),
            typeof(CodeAdoptNamesSettings),
            "Map source database objects onto target database, schema, and name",
            Preview("Match tables and views in memory and write target.database, target.schema, and target.name. --dry-run displays changes without writing. Conflicts stay unchanged until a decision file says otherwise. The legacy propose|apply action remains available."),
            "code adopt database-objects --names-file <FILE> [[--dry-run]]",
            [
                ("Preview database object mappings:",
                    "scai code adopt database-objects --names-file database-objects.csv --dry-run"),
                ("Apply database object mappings:",
                    "scai code adopt database-objects --names-file database-objects.csv")
            ]);

        // The only adopt example here passes --html, while the usage line shows the bare command.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(adoptBranch, "status"),
            typeof(CodeAdoptStatusSettings),
            "Show midway entry progress",
            Preview("Read-only report of parameterized references, mappings, workflows, and tables or views that are still pending."),
            "code adopt status",
            [
                ("Write an HTML summary:", "scai code adopt status --html")
            ]);
    }

    /// <summary>
    /// Registers the sandbox catalog leaf, the instance leaves create, start, list, pause, delete,
    /// snapshot, query, probe and package, and the images leaves build, list and upload. Instance
    /// and images leaves use a registry path for the key and a plain spaced prefix for the text
    /// users see.
    /// </summary>
    private static void RegisterSandboxCommandHelp()
    {
        // The registry key for the instance branch. Every instance leaf path below is nested onto
        // it.
        var instanceBranch = HelpRegistry.BuildCommandPath("sandbox", "instance");
        // Spells the same branch with spaces for usage and example text. It is independent of the
        // registry key, so renaming the branch means changing both.
        var branchPrefix = "sandbox instance";

        // Catalog is registered directly under sandbox rather than under the instance branch. Its
        // description is a plain string with no bold headings.
        RegisterCommand(
            HelpRegistry.BuildCommandPath("sandbox", "catalog"),
            typeof(SandboxCatalogSettings),
            "List sandbox catalog bases",
            "List built-in base names, image tags, and ports. Does not use Docker or the network.",
            "sandbox catalog [[OPTIONS]]",
            [
                ("List available bases:", "scai sandbox catalog")
            ]);

        // The long description is built by concatenating plain and interpolated literals.
        // Paragraphs are separated by a blank line, headings are wrapped in
        // ConsoleFormatters.Bold, and items are two-space-indented bullet lines.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(instanceBranch, "create"),
            typeof(SandboxInstanceCreateSettings),
            "Create or resume a sandbox instance",
            "Creates or resumes a sandbox instance. Does not build an image. Building is 'scai sandbox images build'.\n\n" +
            $"{ConsoleFormatters.Bold("Behavior:")}\n" +
            "  • --base resolves a published catalog image. Run 'scai sandbox catalog' for base names\n" +
            $"  • --image uses an image already in the account; --from-snapshot initializes a volume from a snapshot\n" +
            $"  • Creates the compute pool, secrets, and service; an owned paused service resumes with its disk kept\n" +
            $"  • --profile supplies the saved Snowflake connection. Do not pass connection flags together with --profile\n" +
            $"  • -c or --connection selects a saved connection when no profile is passed\n" +
            $"  • Refuses to reuse a service scai did not create\n" +
            "  • Refuses AIM_WIN_QA6.SSIS_QUALIFICATION_1027.WINDOWS_SSIS and pool SSIS_QA6_1027_TEST_CP\n\n" +
            $"{ConsoleFormatters.Bold("Output:")}\n" +
            $"  Service, compute pool, private DNS name, and port",
            $"{branchPrefix} create [[--base <NAME>|--image <IMAGE>]] --name <NAME> [[--compute-pool <POOL>]] [[OPTIONS]]",
            [
                ("Create from a catalog base:", $"scai {branchPrefix} create --base db2 --name MY_DB.PUBLIC.MY_SANDBOX"),
                ("Create from an account image:", $"scai {branchPrefix} create --name MY_DB.PUBLIC.MY_SANDBOX --compute-pool MY_SANDBOX_CP --image /my_db/public/aim_sandbox_repo/customer-db:1.2.3")
            ]);

        // Start reuses SandboxInstanceCreateSettings, so create and start describe the same option
        // set even though their text and usage differ.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(instanceBranch, "start"),
            typeof(SandboxInstanceCreateSettings),
            "Create the pool, secrets, and service from an image or a snapshot. Resume an owned service. Does not build an image",
            $"Creates the compute pool, the secrets, and the SPCS service from --image or --from-snapshot. If scai already owns the service, start resumes it and keeps the block volume. Start does not build or upload an image. It uses the same service path as create, including the same flags.\n\n" +
            $"{ConsoleFormatters.Bold("Behavior:")}\n" +
            "  • Creates the compute pool when it does not exist\n" +
            "  • Creates the per-instance secrets. Values are never printed\n" +
            "  • CREATE SERVICE from an image already in the account, or a block volume initialized from --from-snapshot\n" +
            "  • A service scai owns is resumed (pool + service, volume kept)\n" +
            "  • Does not build or upload an image\n" +
            "  • Uses the saved Snowflake connection (-c or the default). Account coordinates are not part of this command",
            $"{branchPrefix} start [[--type <TYPE>]] --name <NAME> --compute-pool <POOL> --image <IMAGE> [[OPTIONS]]",
            [
                ("Start from an image already in the account:", $"scai {branchPrefix} start --name AIM_WIN_1 --compute-pool AIM_WINDOWS_CP --image /scai_results/public/aim_sandbox_repo/aim-windows-sqlserver-ssis:0.1.0 --bridge-image /scai_results/public/aim_sandbox_repo/aim-sandbox-bridge:0.1.0"),
                ("Start from a snapshot:", $"scai {branchPrefix} start --name AIM_WIN_1 --compute-pool AIM_WINDOWS_CP --image /scai_results/public/aim_sandbox_repo/aim-windows-sqlserver-ssis:0.1.0 --bridge-image /scai_results/public/aim_sandbox_repo/aim-sandbox-bridge:0.1.0 --from-snapshot AIM_WIN_SNAP"),
                ("Start from a catalog base:", $"scai {branchPrefix} start --base db2 --name MY_DB.PUBLIC.MY_SANDBOX")
            ]);

        // The description lists three scopes: the default, --name or --compute-pool, and --all.
        // Its examples show the default and a pool filter with --json.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(instanceBranch, "list"),
            typeof(SandboxInstanceListSettings),
            "List sandbox instances with pool and container status",
            "List sandbox services with their compute pool state and container status. Read-only.\n\n" +
            $"{ConsoleFormatters.Bold("Behavior:")}\n" +
            "  • Default: services scai created\n" +
            "  • --name or --compute-pool: matching services, whether or not scai created them\n" +
            "  • --all: every service the role can see",
            $"{branchPrefix} list [[OPTIONS]]",
            [
                ("List scai sandboxes:", $"scai {branchPrefix} list"),
                ("Show one pool:", $"scai {branchPrefix} list --compute-pool AIM_WINDOWS_CP --json")
            ]);

        // The example array ends with a trailing comma, which the collection expression allows.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(instanceBranch, "pause"),
            typeof(SandboxInstancePauseSettings),
            "Suspend a sandbox and keep its disk",
            "Suspend the bridge and Windows services, then the compute pool when scai created it and nothing else runs in it.\n\n" +
            $"{ConsoleFormatters.Bold("Behavior:")}\n" +
            $"  • Keeps the block volume, secrets and job table; 'create' resumes the same guest\n" +
            $"  • Refuses while bridge jobs are queued or running\n" +
            $"  • Refuses services scai did not create",
            $"{branchPrefix} pause --name <NAME> [[OPTIONS]]",
            [
                ("Pause a sandbox:", $"scai {branchPrefix} pause --name SCAI_RESULTS.PUBLIC.AIM_WIN_1"),
            ]);

        // Registered with SandboxInstanceDeleteSettings. The description is one plain paragraph
        // followed by a bolded Behavior list.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(instanceBranch, "delete"),
            typeof(SandboxInstanceDeleteSettings),
            "Delete a sandbox scai created, without FORCE",
            "Drop the Windows service, bridge, job table, stage and secrets, and the compute pool when scai created it and it is empty.\n\n" +
            $"{ConsoleFormatters.Bold("Behavior:")}\n" +
            "  • Never uses DROP SERVICE ... FORCE, which deletes the Windows disk\n" +
            "  • Refuses AIM_WIN_QA6.SSIS_QUALIFICATION_1027.WINDOWS_SSIS and pool SSIS_QA6_1027_TEST_CP\n" +
            "  • Volumes are created with snapshotOnDelete, so a plain DROP removes them; delete then drops the SYS_BACKUP_ON_DELETE* snapshot SPCS took\n" +
            "  • Snowflake refuses a plain DROP of a service created before that; the command then stops with nothing removed\n" +
            "  • Keeps the proxy secret while another service reads it (a --proxy-token-from clone) and names that service\n" +
            "  • oracle: drops the service and its SYSTEM password secret; there is no bridge\n" +
            "  • Refuses services scai did not create",
            $"{branchPrefix} delete --name <NAME> [[OPTIONS]]",
            [
                ("Delete a sandbox:", $"scai {branchPrefix} delete --name SCAI_RESULTS.PUBLIC.AIM_WIN_1"),
            ]);

        // The usage groups --as, --list and --drop in one bracket as alternative modes of the same
        // leaf.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(instanceBranch, "snapshot"),
            typeof(SandboxInstanceSnapshotSettings),
            "Snapshot, list, or drop sandbox service volumes",
            "Create a volume snapshot only after the same bridge-jobs safety check used by pause. The Windows storage volume and Oracle oradata volume are selected automatically.\n\n" +
            $"{ConsoleFormatters.Bold("Behavior:")}\n" +
            "  • suspends the source service, waits 30 seconds so writes reach the volume, then CREATE SNAPSHOT\n" +
            "  • resumes it afterwards unless --keep-suspended is set\n" +
            "  • --list uses SHOW SNAPSHOTS; --drop uses DROP SNAPSHOT IF EXISTS\n" +
            "  • never drops the source service; instance delete drops only the SYS_BACKUP_ON_DELETE* snapshot of the service it drops",
            $"{branchPrefix} snapshot --name <NAME> [[--as <NAME>|--list|--drop <SNAPSHOT>]] [[OPTIONS]]",
            [
                ("Create a snapshot:", $"scai {branchPrefix} snapshot --name DB.SCHEMA.SVC --as SNAP"),
                ("List snapshots:", $"scai {branchPrefix} snapshot --name DB.SCHEMA.SVC --list"),
            ]);

        // Unlike create and delete, the bullet list here has no bold Behavior heading. It follows
        // the opening paragraph directly.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(instanceBranch, "query"),
            typeof(SandboxInstanceQuerySettings),
            "Run one statement on a sandbox",
            "Enqueue one statement on the in-account bridge and print the result. The laptop does not open the private service address. Pass --base when the service comment does not name an engine. An absent bridge is reported as skipped and does not drop the service.\n\n" +
            "  • SQL for the published SQL Server bridge uses the existing job payload\n" +
            "  • every other catalog base runs the same query command, sending the engine and port; only an engine string outside the catalog fails closed\n" +
            "  • writes .scai/sandbox/instance.yml and connection.yml with the private host and port, never a password",
            $"{branchPrefix} query --name <NAME> --sql <SQL> [[OPTIONS]]",
            [
                ("Run a statement:", $"scai {branchPrefix} query --name DB.SCHEMA.SVC --sql \"SELECT 1\"")
            ]);

        // Probe points to query's description for the record it writes, so the two texts should
        // change together.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(instanceBranch, "probe"),
            typeof(SandboxInstanceProbeSettings),
            "Check that a sandbox accepts connections",
            "Enqueue a health check on the in-account bridge. The laptop does not open the private service address. A SQL Server service also checks its package proxy. Other bases check the catalog port. An absent bridge is reported as skipped.\n\n" +
            "  • writes the same private-host record as query, with no password",
            $"{branchPrefix} probe --name <NAME> [[OPTIONS]]",
            [
                ("Probe a sandbox:", $"scai {branchPrefix} probe --name DB.SCHEMA.SVC")
            ]);

        // The limits stated here are help text only. Nothing in this method enforces them.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(instanceBranch, "package"),
            typeof(SandboxInstancePackageSettings),
            "Run a package on a sandbox",
            "Enqueue one package file and its input files on the in-account bridge and print the result. The laptop does not open the private service address. The sandbox runs the package and returns its return code, output, and the files it received. A non-zero return code, a failed job, or an absent bridge exits non-zero.\n\n" +
            "  • --package is a .dtsx file; --file sends a flat file the package reads (repeat for more, at most 50 files, 10 MB each, 50 MB in total)\n" +
            "  • the sandbox writes each --file into the run's job directory; {{JOB_DIR}} in the package, --parameters, and --connections resolves to it\n" +
            "  • --parameters and --connections are JSON objects of string values that override the package's own\n" +
            "  • the whole job must fit the bridge's 2 MB payload; no password is sent",
            $"{branchPrefix} package --name <NAME> --package <FILE> [[OPTIONS]]",
            [
                ("Run a package:", $"scai {branchPrefix} package --name DB.SCHEMA.SVC --package demo.dtsx")
            ]);

        // The registry key for the images branch, nested onto sandbox the same way as
        // instanceBranch.
        var imageBranch = HelpRegistry.BuildCommandPath("sandbox", "images");
        // The display counterpart of imageBranch, used only inside the usage and example strings.
        var imagesPrefix = "sandbox images";

        // Registered with SandboxImagesBuildSettings. The usage requires --recipe and --as.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(imageBranch, "build"),
            typeof(SandboxImagesBuildSettings),
            "Build the image and upload it. Does not start a service",
            "Build the image and upload it to the saved connection's image repository. It does not start a service and does not create a pool.\n\n" +
            "  • Linux: runs docker build --platform linux/amd64 for any local migrations-sandbox-envs platform directory (Dockerfile, recipe.yaml, or the image in docker-compose.yml), then pushes it\n" +
            "  • Windows: runs the existing bake-golden.sh; stops on a host without linux/amd64 and /dev/kvm\n" +
            "  • The destination comes from the saved Snowflake connection",
            $"{imagesPrefix} build --recipe <PATH> --as <NAME> [[OPTIONS]]",
            [
                ("Build and upload a platform directory:", $"scai {imagesPrefix} build --recipe /path/to/db2 --as db2:11.5.9.0")
            ]);

        // The shortest sandbox entry: a single-sentence description and one example.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(imageBranch, "list"),
            typeof(SandboxImagesListSettings),
            "List image tags in the account repository",
            "Show tags in the image repository of the saved Snowflake connection.",
            $"{imagesPrefix} list [[OPTIONS]]",
            [
                ("List tags:", $"scai {imagesPrefix} list")
            ]);

        // The usage shows --image and --path as alternatives in one bracket, with --as optional.
        RegisterCommand(
            HelpRegistry.BuildCommandPath(imageBranch, "upload"),
            typeof(SandboxImagesUploadSettings),
            "Upload an image from local Docker or from --path. Does not start a service",
            "Push an image from local Docker or from --path. Docker is optional when --path names an image archive or an OCI layout directory. Upload does not build or start a service. The destination is the connection's image repository, and the image must be linux/amd64 when the archive declares a platform. A registry NETWORK_POLICY_REQUIRED error is reported and not changed.",
            $"{imagesPrefix} upload [[--image <IMAGE>|--path <PATH>]] [[--as <NAME>]]",
            [
                ("Upload a local image:", $"scai {imagesPrefix} upload --image customer-db:1.2.3 --as customer-db:1.2.3"),
                ("Upload an archive without Docker:", $"scai {imagesPrefix} upload --path /images/customer-db.tar --as customer-db:1.2.3")
            ]);
    }

    /// <summary>
    /// Every call in this file leaves featureProtection and dialects at null, so each entry
    /// registers unconditionally and with no dialect restriction.
    /// </summary>
    private static void RegisterCommand(
        string commandPath,
        Type settingsType,
        string briefDescription,
        string description,
        string usage,
        (string Description, string Code)[] examples,
        FeatureProtection.Feature? featureProtection = null,
        IReadOnlySet<SourceDialect>? dialects = null)
    {
        // The property pattern unwraps the nullable feature. Protection applies only when a
        // feature was passed and FeatureProtection reports it disabled.
        if (featureProtection is { } featureProtectedBy && !FeatureProtection.IsEnabled(featureProtectedBy))
        {
            // In that case only the settings type is recorded as protected. The early return means
            // no CommandHelpInfo is registered for the path.
            HelpRegistry.RegisterFeatureProtectedSettings(settingsType);
            return;
        }

        // CommandHelpInfo takes the long description before the brief one, the reverse of this
        // method's parameter order. Swapping them would exchange the short and long help text.
        HelpRegistry.RegisterCommand(commandPath, new HelpRegistry.CommandHelpInfo(
            description,
            briefDescription,
            usage,
            examples,
            settingsType,
            dialects));
    }

    /// <summary>
    /// Generates the supported-object-types help text from the capabilities catalogue.
    /// </summary>
    private static string BuildSupportedObjectTypesHelp()
    {
        // Collects one line per database type, in the order CodeExtractionDatabaseTypes yields
        // them.
        var lines = new List<string>();

        foreach (var dbType in DatabaseCapabilities.CodeExtractionDatabaseTypes)
        {
            // Each supported object type name is passed through FormatObjectTypeName before
            // joining.
            var types = DatabaseCapabilities.GetSupportedObjectTypes(dbType)
                .Select(FormatObjectTypeName)
                .ToList();
            // The alignment -12 left-justifies the type name in a 12-character column. For
            // example, a 6-character name gets 6 padding spaces before the separating space and
            // the comma-joined list. Longer names are not truncated and push the list right.
            lines.Add($"  {dbType,-12} {string.Join(", ", types)}");
        }

        // The trailing blank line separates this block from the text that follows. An empty
        // catalogue yields only the two newlines.
        return string.Join("\n", lines) + "\n\n";
    }

    /// <summary>
    /// Three multi-word members get explicit underscored names. Any other member is upper-cased
    /// from its enum name, so a member named View becomes "VIEW". Without its case,
    /// MaterializedView would print as "MATERIALIZEDVIEW".
    /// </summary>
    private static string FormatObjectTypeName(Snowflake.SnowConvert.Databases.Abstractions.Models.TopLevelObjectType type) => type switch
    {
        Snowflake.SnowConvert.Databases.Abstractions.Models.TopLevelObjectType.MaterializedView => "MATERIALIZED_VIEW",
        Snowflake.SnowConvert.Databases.Abstractions.Models.TopLevelObjectType.TableType => "TABLE_TYPE",
        Snowflake.SnowConvert.Databases.Abstractions.Models.TopLevelObjectType.UdfHelper => "UDF_HELPER",
        _ => type.ToString().ToUpperInvariant()
    };

    /// <summary>
    /// Entries are numbered from highest precedence down. The last line has no trailing newline, so
    /// callers supply the spacing after it.
    /// </summary>
    private static readonly string SettingsPrecedenceBlock =
        $"{ConsoleFormatters.Bold("Resolution order (precedence):")}\n" +
        $"  1. {ConsoleFormatters.Highlight("SCAI_*", AnsiColor.Teal)} environment variables\n" +
        "  2. ~/.snowflake/scai/settings.json\n" +
        $"  3. Built-in defaults from appsettings.json";
}
