/*
 * Prepares and runs the ETL deployment through the snow CLI, with each command built by
 * WithContext and run by the injected invoker. Before orchestration SQL is written to a temporary
 * file and run, three text passes go over it: task names are moved out of the generated schema,
 * EXECUTE DBT PROJECT references are renamed, and the placeholder warehouse is replaced. dbt
 * projects are deployed with a temporary headless profile. Task graphs are listed with SHOW TASKS
 * and resumed root by root. Query output comes back as JSON and is flattened into text rows.
 * Connection settings are read once per connection name and cached in the instance for later
 * calls.
 */
using System.IO.Abstractions;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.Reports;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Runs the custom ETL deployment through the Snowflake CLI (<c>snow</c>): orchestration SQL files
/// with <c>snow sql -f</c>, dbt projects with <c>snow dbt deploy</c>, and the task queries with
/// <c>snow sql -q</c>, always against the named connection with the database (and schema) given.
/// Before a SQL file runs, its generated task names are moved from the generated schema to the
/// package's schema, its <c>EXECUTE DBT PROJECT</c> references are renamed to the deployed project
/// names, and the placeholder task warehouse is replaced by a real one.
/// </summary>
public sealed class SnowCliEtlDeploymentExecutor : IEtlDeploymentExecutor
{
    /// <summary>The warehouse the converter writes into generated tasks when it knows none.</summary>
    internal const string PlaceholderWarehouse = "DUMMY_WAREHOUSE";

    /// <summary>
    /// Only this file name inside a project directory counts as a dbt project; a directory without
    /// it fails before any CLI call.
    /// </summary>
    private const string DbtProjectFileName = "dbt_project.yml";
    /// <summary>
    /// DeployedTaskNames puts this exact header in front of each declared name, so that
    /// TaskNameSite matches, and then cuts the header back off by its length.
    /// </summary>
    private const string CreateTaskHeader = "CREATE OR REPLACE TASK ";

    /// <summary>One identifier segment: quoted, a binding token, or bare.</summary>
    private const string Segment = @"(?:""(?:[^""]|"""")+""|<%\w+%>|\$\{\w+\}|[A-Za-z_$][A-Za-z0-9_$]*)";
    /// <summary>
    /// A possibly dotted name, with optional whitespace around each dot, for example MYDB .
    /// PUBLIC.load_task or "My Db".PUBLIC.t.
    /// </summary>
    private const string Name = Segment + @"(?:\s*\.\s*" + Segment + ")*";

    /// <summary>
    /// Splits a name matched by Name into its segments; Retarget and RenameDbtProjects rebuild
    /// names by joining these segments with a bare dot.
    /// </summary>
    private static readonly Regex SegmentRegex = new(Segment, RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>The places SQL names a task: CREATE, ALTER, DROP and EXECUTE TASK.</summary>
    private static readonly Regex TaskNameSite = new(
        @"(?<prefix>\b(?:CREATE\s+(?:OR\s+REPLACE\s+)?TASK\s+(?:IF\s+NOT\s+EXISTS\s+)?|(?:ALTER|DROP)\s+TASK\s+(?:IF\s+EXISTS\s+)?|EXECUTE\s+TASK\s+))(?<name>" + Name + ")(?<marker>" + EtlGeneratedSchema.KeepSchemaMarkerPattern + ")?",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

    /// <summary>An AFTER clause and its list of predecessor tasks.</summary>
    private static readonly Regex AfterList = new(
        @"(?<prefix>\bAFTER\s+)(?<list>" + Name + @"(?:" + EtlGeneratedSchema.KeepSchemaMarkerPattern + @")?(?:\s*,\s*" + Name + @"(?:" + EtlGeneratedSchema.KeepSchemaMarkerPattern + @")?)*)",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

    /// <summary>
    /// Used inside an AFTER list match, so that each predecessor name is retargeted on its own; a
    /// name followed by the keep-schema marker is left exactly as written.
    /// </summary>
    private static readonly Regex ListedName = new(
        @"(?<name>" + Name + ")(?<marker>" + EtlGeneratedSchema.KeepSchemaMarkerPattern + ")?",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Because of Multiline and the ^[ \t]* anchor, only a CREATE TASK at the start of a line,
    /// after optional indentation, counts as a declaration; one that follows other text on the same
    /// line is not extracted.
    /// </summary>
    private static readonly Regex TaskDeclaration = new(
        @"^[ \t]*CREATE\s+(?:OR\s+REPLACE\s+)?TASK\s+(?:IF\s+NOT\s+EXISTS\s+)?(?<name>" + Name + ")",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Multiline);

    /// <summary>
    /// Only the last segment of the matched name is rewritten, so MYDB.PUBLIC.proj keeps its
    /// database and schema qualifiers.
    /// </summary>
    private static readonly Regex DbtProjectExecution = new(
        @"(?<prefix>\bEXECUTE\s+DBT\s+PROJECT\s+)(?<name>" + Name + ")",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

    /// <summary>
    /// The word boundaries stop a longer identifier from matching: MY_DUMMY_WAREHOUSE is left
    /// alone, because no boundary falls between the underscore and D. Case is ignored, so
    /// dummy_warehouse does match.
    /// </summary>
    private static readonly Regex PlaceholderWarehouseRegex = new(
        @"\b" + PlaceholderWarehouse + @"\b",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

    /// <summary>
    /// Anchored at the start of a line with no leading space allowed, so only unindented keys are
    /// read and nested ones are not. For the line name: 'my_project' # comment, the value captured
    /// is my_project, without its quotes or the comment.
    /// </summary>
    private static readonly Regex DbtProjectKey = new(
        @"^(?<key>name|profile)\s*:\s*['""]?(?<value>[^'""#\r\n]+?)['""]?\s*(?:#.*)?$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.Multiline);

    private readonly ISnowCliInvoker snow;
    private readonly ILogger<SnowCliEtlDeploymentExecutor> logger;
    private readonly IFileSystem fileSystem;
    /// <summary>
    /// This cache is keyed by connection name, ignoring case. It also stores null for a connection
    /// that could not be found or read, so that lookup is not repeated later in this instance.
    /// </summary>
    private readonly Dictionary<string, EtlConnectionConfig?> connections = new(StringComparer.OrdinalIgnoreCase);

    public SnowCliEtlDeploymentExecutor(
        ISnowCliInvoker snow,
        ILogger<SnowCliEtlDeploymentExecutor> logger,
        IFileSystem? fileSystem = null)
    {
        this.snow = snow;
        this.logger = logger;
        // When no file system is injected, the real disk is used; the temporary files and the
        // project and SQL reads all go through this field.
        this.fileSystem = fileSystem ?? new FileSystem();
    }

    // ------------------------------------------------------------------ orchestration SQL

    /// <inheritdoc />
    public async Task<Result> DeployOrchestrationSqlAsync(
        string connection,
        string database,
        string schema,
        string filePath,
        CancellationToken cancellationToken,
        string? dbtProjectRename = null,
        string? warehouse = null,
        IReadOnlyDictionary<string, string>? dbtProjectRenames = null)
    {
        // A missing file is returned as a failure result rather than thrown, so
        // DeployOrchestrationSqlFilesAsync keeps going with the files after it.
        if (!fileSystem.File.Exists(filePath))
        {
            return Result.Failure("DEP0006", ("filePath", filePath));
        }

        var sql = await fileSystem.File.ReadAllTextAsync(filePath, cancellationToken);
        // Bare task names are left unqualified here. RunSqlTextAsync passes the same schema as
        // --schema when it is not blank, so those bare names resolve to that schema at run time.
        if (!AlignGeneratedOrchestrationSchema(sql, schema, qualifyUnqualified: false).TryRead(out var aligned, out var alignmentError))
        {
            return Result.Failure(alignmentError);
        }

        // The rename is all or nothing: if any reference has no mapping, the text comes back
        // unchanged and the file fails without being run.
        var renamed = RenameDbtProjects(aligned, dbtProjectRename, dbtProjectRenames, out var unmapped);
        if (unmapped is not null)
        {
            return Result.Failure("DEP0032",
                ("objectName", Path.GetFileNameWithoutExtension(filePath)),
                ("reference", unmapped));
        }

        // An explicit warehouse is trimmed and wins. It is passed as --warehouse even when the
        // text has no placeholder, while the connection is consulted only when a placeholder has
        // to be replaced.
        var effectiveWarehouse = string.IsNullOrWhiteSpace(warehouse) ? null : warehouse.Trim();
        if (PlaceholderWarehouseRegex.IsMatch(renamed))
        {
            if (effectiveWarehouse is null)
            {
                // Reads from the per-instance cache after the first call for this connection name;
                // null means the connection was not listed or its list could not be read.
                var config = await ReadConnectionAsync(connection, cancellationToken);
                effectiveWarehouse = string.IsNullOrWhiteSpace(config?.Warehouse) ? null : config!.Warehouse!.Trim();
                if (effectiveWarehouse is null)
                {
                    return Result.Failure("DEP0025",
                        ("filePath", filePath),
                        ("connection", connection),
                        ("reason", config is null ? "could not be read" : "sets no warehouse"));
                }
            }

            // Every occurrence is replaced by the same rendered name, so all tasks in the file end
            // up on one warehouse.
            renamed = PlaceholderWarehouseRegex.Replace(renamed, _ => EtlSqlIdentifier.Render(effectiveWarehouse));
        }

        return await RunSqlTextAsync(connection, database, schema, renamed, effectiveWarehouse, filePath, cancellationToken);
    }

    /// <inheritdoc />
    public async Task<IReadOnlyList<Result>> DeployOrchestrationSqlFilesAsync(
        string connection,
        string database,
        string schema,
        IReadOnlyList<string> filePaths,
        CancellationToken cancellationToken,
        string? warehouse = null)
    {
        // The files run one after another, and each gets its own result in input order. A failed
        // file does not stop the next one; only cancellation stops the loop, and it throws rather
        // than being recorded.
        var results = new List<Result>(filePaths.Count);
        foreach (var filePath in filePaths)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Only the warehouse is passed on, so files deployed this way get no dbt project
            // renaming.
            results.Add(await DeployOrchestrationSqlAsync(connection, database, schema, filePath, cancellationToken, warehouse: warehouse));
        }
        return results;
    }

    // ------------------------------------------------------------------ dbt projects

    /// <inheritdoc />
    public Task<Result> DeployDbtProjectAsync(string connection, string database, string schema, string projectName, string projectDir, CancellationToken cancellationToken) =>
        DeployDbtProjectAsync(connection, database, schema, projectName, projectDir, compileCheck: false, cancellationToken);

    /// <summary>
    /// Deploys the dbt project as a Snowflake DBT PROJECT object, with a headless profile written
    /// from the connection (no password: the CLI authenticates). With <paramref name="compileCheck"/>
    /// the deployed project is compiled against the <see cref="DbtProfileWriter.CompileCheckTarget"/>
    /// output, and a compile error fails the deploy.
    /// </summary>
    public async Task<Result> DeployDbtProjectAsync(
        string connection,
        string database,
        string schema,
        string projectName,
        string projectDir,
        bool compileCheck,
        CancellationToken cancellationToken)
    {
        var projectFile = Path.Combine(projectDir, DbtProjectFileName);
        if (!fileSystem.File.Exists(projectFile))
        {
            return Result.Failure("DEP0040", ("filePath", projectDir));
        }

        var config = await ReadConnectionAsync(connection, cancellationToken);
        if (config is null)
        {
            return Result.Failure("DEP0007", ("connectionName", connection));
        }

        // The profile name comes from the project's profile key so that it matches what
        // dbt_project.yml asks for; when the key is absent or empty, the project name is used
        // instead.
        var profileName = ReadDbtProjectValue(await fileSystem.File.ReadAllTextAsync(projectFile, cancellationToken), "profile") ?? projectName;
        // A fresh GUID-named folder keeps concurrent deploys from overwriting each other's
        // profiles.yml.
        var profilesDirectory = fileSystem.Path.Combine(fileSystem.Path.GetTempPath(), $"scai-dbt-profile-{Guid.NewGuid():N}");
        fileSystem.Directory.CreateDirectory(profilesDirectory);
        try
        {
            // A compile-check schema is given to the profile builder only when compileCheck is
            // set; otherwise that argument is null.
            var profile = new DbtProfileWriter().Build(profileName, config, database, schema, compileCheck ? schema : null);
            await fileSystem.File.WriteAllTextAsync(fileSystem.Path.Combine(profilesDirectory, "profiles.yml"), profile, cancellationToken);

            var deploy = await snow.InvokeAsync(
                WithContext(["dbt", "deploy", projectName, "--source", projectDir, "--profiles-dir", profilesDirectory], connection, database, schema),
                cancellationToken);
            if (!deploy.Ok)
            {
                return Result.Failure("DEP0005", ("objectName", projectName), ("error", deploy.ErrorMessage ?? "snow dbt deploy failed"));
            }

            // The compile runs only after a successful deploy, against the deployed project
            // object. A compile failure is reported with the same code as a deploy failure.
            if (compileCheck)
            {
                var compile = await snow.InvokeAsync(
                    WithContext(["dbt", "execute", projectName, "compile", "--target", DbtProfileWriter.CompileCheckTarget], connection, database, schema),
                    cancellationToken);
                if (!compile.Ok)
                {
                    return Result.Failure("DEP0005", ("objectName", projectName), ("error", compile.ErrorMessage ?? "dbt compile failed"));
                }
            }

            logger.LogInformation("Deployed dbt project {Project} from {Directory} into {Database}.{Schema}", projectName, projectDir, database, schema);
            return Result.Success();
        }
        finally
        {
            // Runs on success, on failure and on an exception alike, so the profile file does not
            // outlive the call.
            TryDeleteDirectory(profilesDirectory);
        }
    }

    /// <summary>
    /// The deploy name of a dbt project: the <c>name</c> of its dbt_project.yml, sanitized like the
    /// generated names; <paramref name="fallbackName"/> when the file names none.
    /// </summary>
    public async Task<Result<string>> ResolveDbtProjectDeployNameAsync(string projectDir, string fallbackName, CancellationToken cancellationToken)
    {
        var projectFile = Path.Combine(projectDir, DbtProjectFileName);
        if (!fileSystem.File.Exists(projectFile))
        {
            return Result<string>.Failure("DEP0040", ("filePath", projectDir));
        }

        var name = ReadDbtProjectValue(await fileSystem.File.ReadAllTextAsync(projectFile, cancellationToken), "name");
        // A name that sanitizes to nothing or to whitespace falls back, as does a missing name.
        // For example, a name made up only of characters the sanitizer drops yields fallbackName.
        var sanitized = name is null ? string.Empty : CodeDeploymentOrchestrator.SanitizeDbtProjectName(name);
        return Result<string>.Success(string.IsNullOrWhiteSpace(sanitized) ? fallbackName : sanitized);
    }

    // ------------------------------------------------------------------ tasks

    /// <inheritdoc />
    public async Task<Result<IReadOnlyList<TaskNode>>> ListTasksAsync(string connection, string database, CancellationToken cancellationToken)
    {
        // No schema is passed here, so the listing covers the whole database.
        var rows = await QueryAsync(connection, database, null, $"SHOW TASKS IN DATABASE {QuoteIdentifier(database)}", cancellationToken);
        if (!rows.TryRead(out var data, out var error))
        {
            return Result<IReadOnlyList<TaskNode>>.Failure(error);
        }

        return Result<IReadOnlyList<TaskNode>>.Success(data.Select(ToTaskNode).ToList());
    }

    /// <summary>
    /// With <paramref name="activate"/>, resumes every task graph of the database (or schema) whose
    /// root is suspended, and reports how many tasks run afterwards; otherwise reports how many stay
    /// suspended. The tasks are created suspended, so nothing runs until activation.
    /// </summary>
    public async Task<Result<TaskActivationResult>> ActivateOrReportTasksAsync(
        string connection,
        string database,
        string schema,
        bool activate,
        CancellationToken cancellationToken)
    {
        // A blank schema widens the scope to the whole database. Both identifiers are quoted, so
        // names are matched with their exact case.
        var scope = string.IsNullOrWhiteSpace(schema)
            ? $"DATABASE {QuoteIdentifier(database)}"
            : $"SCHEMA {QuoteIdentifier(database)}.{QuoteIdentifier(schema)}";
        var listed = await QueryAsync(connection, database, schema, $"SHOW TASKS IN {scope}", cancellationToken);
        if (!listed.TryRead(out var rows, out var listError))
        {
            return Result<TaskActivationResult>.Failure(listError);
        }

        var tasks = rows.Select(ToTaskNode).ToList();
        if (!activate)
        {
            return Result<TaskActivationResult>.Success(new TaskActivationResult
            {
                Mode = TaskActivationMode.Suspended,
                TasksSuspended = tasks.Count(task => !task.IsStarted),
            });
        }

        var failures = new List<string>();
        // Only suspended roots are enabled. A graph whose root is already started is skipped, even
        // if some of its child tasks are suspended.
        foreach (var root in tasks.Where(task => task.IsRoot && !task.IsStarted))
        {
            cancellationToken.ThrowIfCancellationRequested();
            var qualified = $"{QuoteIdentifier(root.Database)}.{QuoteIdentifier(root.Schema)}.{QuoteIdentifier(root.Name)}";
            // The qualified name is placed inside a SQL string literal, so any single quotes in it
            // are doubled first. The enable function resumes the root together with its dependent
            // tasks.
            var enabled = await QueryAsync(connection, database, schema,
                $"SELECT SYSTEM$TASK_DEPENDENTS_ENABLE('{qualified.Replace("'", "''", StringComparison.Ordinal)}')",
                cancellationToken);
            // A failed root is recorded and the loop goes on, so the other graphs are still
            // activated. The overall result stays a success, with the failures joined into
            // ErrorMessage.
            if (!enabled.Ok)
            {
                failures.Add($"{root.Name}: {enabled.Error?.Message}");
            }
        }

        // The counts come from a second listing so that they reflect what the enable calls
        // changed. If that listing fails, the earlier one is used, and every task is then counted
        // with its state from before activation.
        var after = await QueryAsync(connection, database, schema, $"SHOW TASKS IN {scope}", cancellationToken);
        var afterTasks = after.Ok ? after.Data!.Select(ToTaskNode).ToList() : tasks;
        return Result<TaskActivationResult>.Success(new TaskActivationResult
        {
            Mode = TaskActivationMode.Activated,
            TasksResumed = afterTasks.Count(task => task.IsStarted),
            TasksSuspended = afterTasks.Count(task => !task.IsStarted),
            ErrorMessage = failures.Count > 0 ? string.Join("; ", failures) : null,
        });
    }

    // ------------------------------------------------------------------ location and queries

    /// <summary>The account, host, database and schema the deploy targets, with its Snowsight link; never fails.</summary>
    public async Task<DeploymentLocation> ResolveDeploymentLocationAsync(string connection, string database, string schema)
    {
        // Errors while reading the connection other than cancellation are only logged here,
        // because this method is meant to return a location in every case.
        EtlConnectionConfig? config = null;
        try
        {
            config = await ReadConnectionAsync(connection, CancellationToken.None);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogDebug(ex, "Could not read connection {Connection} for the deployment location", connection);
        }

        // A blank database or schema argument falls back to the connection's own setting, which
        // can itself be null.
        var effectiveDatabase = string.IsNullOrWhiteSpace(database) ? config?.Database : database;
        var effectiveSchema = string.IsNullOrWhiteSpace(schema) ? config?.Schema : schema;
        return new DeploymentLocation
        {
            Account = config?.Account,
            Host = config?.Host,
            Database = effectiveDatabase,
            Schema = effectiveSchema,
            SnowsightUrl = SnowsightUrlBuilder.BuildSchemaUrl(config?.Account, effectiveDatabase, effectiveSchema),
        };
    }

    /// <inheritdoc />
    public Task<Result<IReadOnlyList<IReadOnlyDictionary<string, string>>>> ExecuteQueryAsync(
        string connection,
        string database,
        string schema,
        string sql,
        CancellationToken cancellationToken) =>
        QueryAsync(connection, database, schema, sql, cancellationToken);

    /// <summary>
    /// Deploys the procedure file, then runs <paramref name="callSql"/>. A failed deploy or call is
    /// reported in the result (Deployed/Called false with the error text), not as a failure.
    /// </summary>
    public async Task<Result<ProcCallResult>> DeployProcedureAndCallAsync(
        string connection,
        string database,
        string schema,
        string procedureFilePath,
        string callSql,
        CancellationToken cancellationToken)
    {
        // Unlike the deploy and call errors below, a missing procedure file fails the whole
        // result.
        if (!fileSystem.File.Exists(procedureFilePath))
        {
            return Result<ProcCallResult>.Failure("DEP0006", ("filePath", procedureFilePath));
        }

        var procedure = await fileSystem.File.ReadAllTextAsync(procedureFilePath, cancellationToken);
        // No warehouse is forced, so the procedure runs on whatever the connection or session
        // provides.
        var deployed = await RunSqlTextAsync(connection, database, schema, procedure, null, procedureFilePath, cancellationToken);
        if (!deployed.Ok)
        {
            return Result<ProcCallResult>.Success(new ProcCallResult { Deployed = false, Called = false, ErrorText = deployed.Error?.Message });
        }

        // Runs only after the procedure deployed; on a failed call, Rows is an empty list rather
        // than null.
        var called = await QueryAsync(connection, database, schema, callSql, cancellationToken);
        return Result<ProcCallResult>.Success(new ProcCallResult
        {
            Deployed = true,
            Called = called.Ok,
            ErrorText = called.Ok ? null : called.Error?.Message,
            Rows = called.Ok ? called.Data! : new List<IReadOnlyDictionary<string, string>>(),
        });
    }

    // ------------------------------------------------------------------ shared text helpers

    /// <summary>A quoted identifier: the value in double quotes, inner quotes doubled.</summary>
    public static string QuoteIdentifier(string value) => "\"" + value.Replace("\"", "\"\"", StringComparison.Ordinal) + "\"";

    /// <summary>
    /// The schema a package's tasks resolve against: the package's own schema, else the session's,
    /// else the generated schema (PUBLIC).
    /// </summary>
    public static string EffectiveSchema(string? etlSchema, string? sessionSchema) =>
        !string.IsNullOrWhiteSpace(etlSchema) ? etlSchema.Trim()
        : !string.IsNullOrWhiteSpace(sessionSchema) ? sessionSchema.Trim()
        : EtlGeneratedSchema.Name;

    /// <summary>
    /// Each <c>CREATE TASK</c> statement of the text, starting at the beginning of its line: the
    /// task name as written and the offset of the statement.
    /// </summary>
    public static IReadOnlyList<(string Name, int Start)> ExtractTaskDeclarations(string text) =>
        TaskDeclaration.Matches(text ?? string.Empty).Select(match => (match.Groups["name"].Value, match.Index)).ToList();

    /// <summary>
    /// The names the tasks a script creates have once deployed into <paramref name="etlSchema"/>
    /// (see <see cref="AlignGeneratedOrchestrationSchema"/>). Names the script leaves unqualified
    /// stay unqualified; they resolve against <paramref name="database"/> and the session schema.
    /// </summary>
    public static Result<IReadOnlyList<string>> DeployedTaskNames(string script, string database, string? etlSchema, string? sessionSchema)
    {
        // One name per declaration, in file order. The first declaration that fails alignment
        // fails the whole list.
        var names = new List<string>();
        foreach (var (name, _) in ExtractTaskDeclarations(script))
        {
            if (!AlignGeneratedOrchestrationSchema(CreateTaskHeader + name, etlSchema, qualifyUnqualified: false)
                    .TryRead(out var aligned, out var error))
            {
                return Result<IReadOnlyList<string>>.Failure(error);
            }
            // The prefix group is copied through unchanged, and it is exactly the header, so
            // cutting the header length leaves only the aligned name. For example, PUBLIC.t with
            // schema SALES gives SALES.t.
            names.Add(aligned[CreateTaskHeader.Length..]);
        }
        return Result<IReadOnlyList<string>>.Success(names);
    }

    /// <summary>
    /// Moves the task names of generated orchestration SQL (CREATE/ALTER/DROP/EXECUTE TASK and
    /// AFTER lists) from the generated schema (PUBLIC) to <paramref name="schema"/>: a name qualified
    /// with PUBLIC gets the schema instead; with <paramref name="qualifyUnqualified"/> a bare name is
    /// qualified with it too. A name followed by the keep-schema marker keeps what it says. Without
    /// a schema the text is returned unchanged; a schema that is a malformed binding token fails
    /// (DEP0004).
    /// </summary>
    public static Result<string> AlignGeneratedOrchestrationSchema(string sql, string? schema, bool qualifyUnqualified)
    {
        // Also returns a null or empty sql as it is.
        if (string.IsNullOrWhiteSpace(schema) || string.IsNullOrEmpty(sql))
        {
            return Result<string>.Success(sql);
        }

        if (!EtlSqlIdentifier.TryRender(schema.Trim(), out var rendered, out var renderError, allowBindingTokens: true))
        {
            return Result<string>.Failure("DEP0004", ("error", renderError));
        }

        // When the target is itself the generated schema, the two- and three-segment cases below
        // leave names as written, because there is nothing to move.
        var targetIsGenerated = IsGeneratedSchema(rendered);
        string Retarget(string name)
        {
            var segments = SegmentRegex.Matches(name).Select(match => match.Value).ToList();
            // Worked cases with the target SALES: PUBLIC.t becomes SALES.t; DB.PUBLIC.t becomes
            // DB.SALES.t; a bare t becomes SALES.t only with qualifyUnqualified; OTHER.t and
            // four-segment names are left alone. Any rewritten name loses the spaces it had around
            // its dots.
            return segments.Count switch
            {
                1 when qualifyUnqualified => rendered + "." + segments[0],
                2 when !targetIsGenerated && IsGeneratedSchema(segments[0]) => rendered + "." + segments[1],
                3 when !targetIsGenerated && IsGeneratedSchema(segments[1]) => segments[0] + "." + rendered + "." + segments[2],
                _ => name,
            };
        }

        // CREATE, ALTER, DROP and EXECUTE TASK names are handled first, then the predecessors in
        // AFTER lists. Both passes apply the same Retarget, so a task and its references to it
        // stay in step.
        var aligned = TaskNameSite.Replace(sql, match => match.Groups["marker"].Success
            ? match.Value
            : match.Groups["prefix"].Value + Retarget(match.Groups["name"].Value));
        aligned = AfterList.Replace(aligned, match => match.Groups["prefix"].Value + ListedName.Replace(
            match.Groups["list"].Value,
            listed => listed.Groups["marker"].Success ? listed.Value : Retarget(listed.Groups["name"].Value)));
        return Result<string>.Success(aligned);
    }

    /// <summary>
    /// The lookup from an orchestration reference to the deployed dbt project name, matching the
    /// way SQL matches identifiers (bare names ignore case, quoted ones do not). False, with the
    /// reference, when two references meet in one entry with different deploy names.
    /// </summary>
    public static bool TryBuildDbtProjectRenameLookup(
        IReadOnlyDictionary<string, string> renameMap,
        out IReadOnlyDictionary<string, string> lookup,
        out string? ambiguousReference)
    {
        // Keys are compared as SQL compares references, through the last segment value, so a
        // qualified and a bare reference to the same project share one entry.
        var entries = new Dictionary<string, string>(DbtReferenceComparer.Instance);
        lookup = entries;
        ambiguousReference = null;
        // Walking the keys in ordinal order makes the reported ambiguous reference the same on
        // every run, whatever order the dictionary had.
        foreach (var (reference, deployName) in renameMap.OrderBy(pair => pair.Key, StringComparer.Ordinal))
        {
            // Deploy names that differ only in case do not count as a conflict; in that case the
            // later one simply overwrites the entry.
            if (entries.TryGetValue(reference, out var existing)
                && !string.Equals(existing, deployName, StringComparison.OrdinalIgnoreCase))
            {
                ambiguousReference = reference;
                return false;
            }
            entries[reference] = deployName;
        }
        return true;
    }

    // ------------------------------------------------------------------ private helpers

    private static bool IsGeneratedSchema(string segment) =>
        string.Equals(segment, EtlGeneratedSchema.Name, StringComparison.OrdinalIgnoreCase)
        || string.Equals(segment, QuoteIdentifier(EtlGeneratedSchema.Name), StringComparison.Ordinal);

    /// <summary>
    /// Renames the <c>EXECUTE DBT PROJECT</c> references: all to <paramref name="soleRename"/>, or
    /// each through <paramref name="renames"/>; a reference the map lacks is returned in
    /// <paramref name="unmapped"/> and the text is left as it was.
    /// </summary>
    private static string RenameDbtProjects(
        string sql,
        string? soleRename,
        IReadOnlyDictionary<string, string>? renames,
        out string? unmapped)
    {
        unmapped = null;
        // With neither a single rename nor a map, the SQL is returned as it is and unmapped stays
        // null.
        if (string.IsNullOrWhiteSpace(soleRename) && renames is null)
        {
            return sql;
        }

        IReadOnlyDictionary<string, string>? lookup = null;
        if (renames is not null)
        {
            TryBuildDbtProjectRenameLookup(renames, out lookup, out _);
        }

        string? missing = null;
        var renamed = DbtProjectExecution.Replace(sql, match =>
        {
            var name = match.Groups["name"].Value;
            var segments = SegmentRegex.Matches(name).Select(segment => segment.Value).ToList();
            var reference = segments[^1];
            // A non-blank soleRename overrides the map for every reference. Otherwise the lookup
            // is used, and it is not null here because renames was non-null when the blank check
            // above passed.
            string? deployName = !string.IsNullOrWhiteSpace(soleRename)
                ? soleRename
                : lookup!.TryGetValue(reference, out var mapped) ? mapped : null;
            if (deployName is null)
            {
                // Only the first unmapped reference is reported, written in full as it appears in
                // the SQL.
                missing ??= name;
                return match.Value;
            }
            segments[^1] = deployName.Trim();
            return match.Groups["prefix"].Value + string.Join(".", segments);
        });
        unmapped = missing;
        return missing is null ? renamed : sql;
    }

    /// <summary>
    /// Returns the first non-empty value for the key. Keys are compared exactly, so Name: would not
    /// match name.
    /// </summary>
    private static string? ReadDbtProjectValue(string projectYaml, string key) =>
        DbtProjectKey.Matches(projectYaml)
            .Where(match => match.Groups["key"].Value == key)
            .Select(match => match.Groups["value"].Value.Trim())
            .FirstOrDefault(value => value.Length > 0);

    private async Task<Result> RunSqlTextAsync(
        string connection,
        string database,
        string? schema,
        string sql,
        string? warehouse,
        string sourcePath,
        CancellationToken cancellationToken)
    {
        // Each run gets its own GUID-named folder. The file inside keeps the source's file name,
        // and the folder is removed in the finally block.
        var directory = fileSystem.Path.Combine(fileSystem.Path.GetTempPath(), $"scai-etl-deploy-{Guid.NewGuid():N}");
        fileSystem.Directory.CreateDirectory(directory);
        var file = fileSystem.Path.Combine(directory, fileSystem.Path.GetFileName(sourcePath));
        try
        {
            await fileSystem.File.WriteAllTextAsync(file, sql, cancellationToken);
            // Connection, database and schema come first, then the optional warehouse, so one
            // argument list carries the whole execution context.
            var args = WithContext(["sql", "-f", file], connection, database, schema);
            if (!string.IsNullOrWhiteSpace(warehouse))
            {
                args.Add("--warehouse");
                args.Add(warehouse);
            }

            var run = await snow.InvokeAsync(args, cancellationToken);
            if (!run.Ok)
            {
                return Result.Failure("DEP0005",
                    ("objectName", Path.GetFileName(sourcePath)),
                    ("error", run.ErrorMessage ?? "snow sql failed"));
            }

            logger.LogInformation("Deployed {File} into {Database}.{Schema}", sourcePath, database, schema ?? "(session schema)");
            return Result.Success();
        }
        finally
        {
            TryDeleteDirectory(directory);
        }
    }

    /// <summary>Runs one query and returns its rows, every value as text (null as empty).</summary>
    private async Task<Result<IReadOnlyList<IReadOnlyDictionary<string, string>>>> QueryAsync(
        string connection,
        string? database,
        string? schema,
        string sql,
        CancellationToken cancellationToken)
    {
        // Asks snow for JSON output so that ParseRows can turn it into rows. A failed invocation
        // and output that cannot be parsed both give a DEP0015 failure.
        var run = await snow.InvokeAsync(WithContext(["sql", "-q", sql, "--format", "JSON"], connection, database, schema), cancellationToken);
        if (!run.Ok)
        {
            return Result<IReadOnlyList<IReadOnlyDictionary<string, string>>>.Failure("DEP0015", ("error", run.ErrorMessage ?? "snow sql failed"));
        }

        try
        {
            return Result<IReadOnlyList<IReadOnlyDictionary<string, string>>>.Success(ParseRows(run.Output));
        }
        catch (JsonException ex)
        {
            return Result<IReadOnlyList<IReadOnlyDictionary<string, string>>>.Failure("DEP0015", ("error", $"unreadable query output: {ex.Message}"));
        }
    }

    /// <summary>
    /// The rows of <c>snow sql --format JSON</c>: an array of row objects, or, when the text ran
    /// several statements, an array of such arrays, of which the last is the answer.
    /// </summary>
    private static IReadOnlyList<IReadOnlyDictionary<string, string>> ParseRows(string output)
    {
        // Empty output is read as zero rows and not as an error.
        if (string.IsNullOrWhiteSpace(output))
        {
            return Array.Empty<IReadOnlyDictionary<string, string>>();
        }

        using var document = JsonDocument.Parse(output);
        var root = document.RootElement;
        // For text that ran several statements, for example [[{...}],[{...}]], only the last inner
        // array is kept.
        if (root.ValueKind == JsonValueKind.Array && root.GetArrayLength() > 0 && root[root.GetArrayLength() - 1].ValueKind == JsonValueKind.Array)
        {
            root = root[root.GetArrayLength() - 1];
        }

        // A single JSON object or a scalar at the root gives no rows.
        if (root.ValueKind != JsonValueKind.Array)
        {
            return Array.Empty<IReadOnlyDictionary<string, string>>();
        }

        // Elements that are not objects are dropped. Strings are kept as they are, null becomes
        // empty, and other values keep their raw JSON text, for example 42, true or a nested
        // object. Column lookups ignore case.
        return root.EnumerateArray()
            .Where(row => row.ValueKind == JsonValueKind.Object)
            .Select(row => (IReadOnlyDictionary<string, string>)row.EnumerateObject().ToDictionary(
                property => property.Name,
                property => property.Value.ValueKind switch
                {
                    JsonValueKind.String => property.Value.GetString() ?? string.Empty,
                    JsonValueKind.Null or JsonValueKind.Undefined => string.Empty,
                    _ => property.Value.GetRawText(),
                },
                StringComparer.OrdinalIgnoreCase))
            .ToList();
    }

    private static TaskNode ToTaskNode(IReadOnlyDictionary<string, string> row)
    {
        var predecessors = new List<string>();
        // The predecessors column holds JSON text inside a string, for example ["DB.S.T1"]. A
        // value of [] gives an empty list, which makes the task a root.
        if (row.TryGetValue("predecessors", out var raw) && !string.IsNullOrWhiteSpace(raw))
        {
            try
            {
                using var document = JsonDocument.Parse(raw);
                // Valid JSON that is not an array, such as a plain quoted string, adds no
                // predecessors.
                if (document.RootElement.ValueKind == JsonValueKind.Array)
                {
                    predecessors.AddRange(document.RootElement.EnumerateArray()
                        .Select(item => item.ValueKind == JsonValueKind.String ? item.GetString() : item.GetRawText())
                        .OfType<string>());
                }
            }
            catch (JsonException)
            {
                // Text that is not JSON becomes one predecessor, trimmed, so the task is still not
                // treated as a root.
                predecessors.Add(raw.Trim());
            }
        }

        return new TaskNode(
            row.GetValueOrDefault("name") ?? string.Empty,
            row.GetValueOrDefault("database_name") ?? string.Empty,
            row.GetValueOrDefault("schema_name") ?? string.Empty,
            row.GetValueOrDefault("state") ?? string.Empty,
            predecessors);
    }

    /// <summary>The connection's settings from <c>snow connection list</c>, read once per connection; null when it is not listed.</summary>
    private async Task<EtlConnectionConfig?> ReadConnectionAsync(string connection, CancellationToken cancellationToken)
    {
        // A cached null is returned as well, so a connection that was missing on the first lookup
        // stays missing for this instance.
        if (connections.TryGetValue(connection, out var cached))
        {
            return cached;
        }

        EtlConnectionConfig? config = null;
        var listed = await snow.InvokeAsync(["connection", "list", "--format", "JSON"], cancellationToken);
        if (listed.Ok && !string.IsNullOrWhiteSpace(listed.Output))
        {
            try
            {
                using var document = JsonDocument.Parse(listed.Output);
                foreach (var entry in document.RootElement.EnumerateArray())
                {
                    // The name is matched ignoring case; the record keeps the name as snow lists
                    // it, which can differ in case from the one requested.
                    var name = entry.TryGetProperty("connection_name", out var nameElement) ? nameElement.GetString() : null;
                    if (!string.Equals(name, connection, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // Settings are read from a nested parameters object when there is one, and
                    // from the entry itself otherwise.
                    var parameters = entry.TryGetProperty("parameters", out var parametersElement) && parametersElement.ValueKind == JsonValueKind.Object
                        ? parametersElement
                        : entry;
                    // Tries the keys in order and takes the first non-blank string value, so
                    // private_key_file wins over private_key_path when both are set.
                    string? Read(params string[] keys) => keys
                        .Select(key => parameters.TryGetProperty(key, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null)
                        .FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));
                    config = new EtlConnectionConfig(
                        name!,
                        Read("account"),
                        Read("host"),
                        Read("user"),
                        Read("role"),
                        Read("warehouse"),
                        Read("database"),
                        Read("schema"),
                        Read("authenticator"),
                        Read("private_key_file", "private_key_path"));
                    break;
                }
            }
            catch (JsonException ex)
            {
                logger.LogWarning(ex, "Could not read the snow CLI connection list");
            }
        }
        else if (!listed.Ok)
        {
            logger.LogWarning("Could not list snow CLI connections: {Error}", listed.ErrorMessage);
        }

        // Stored whether or not the lookup succeeded, including after a failed listing or
        // unreadable JSON.
        connections[connection] = config;
        return config;
    }

    /// <summary>
    /// Appends to the list it is given and returns that same list. A blank database or schema is
    /// left out, so the connection's own defaults apply.
    /// </summary>
    private static List<string> WithContext(List<string> args, string connection, string? database, string? schema)
    {
        args.Add("-c");
        args.Add(connection);
        if (!string.IsNullOrWhiteSpace(database))
        {
            args.Add("--database");
            args.Add(database);
        }
        if (!string.IsNullOrWhiteSpace(schema))
        {
            args.Add("--schema");
            args.Add(schema);
        }
        return args;
    }

    /// <summary>
    /// Only I/O and access errors are swallowed here; a leftover folder is logged at debug level
    /// and does not fail the deploy.
    /// </summary>
    private void TryDeleteDirectory(string directory)
    {
        try
        {
            if (fileSystem.Directory.Exists(directory))
            {
                fileSystem.Directory.Delete(directory, recursive: true);
            }
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            logger.LogDebug(ex, "Could not delete the temporary folder {Directory}", directory);
        }
    }

    /// <summary>Compares dbt project references as SQL compares identifiers.</summary>
    private sealed class DbtReferenceComparer : IEqualityComparer<string>
    {
        /// <summary>
        /// A stateless shared instance, used as the key comparer for the rename lookup.
        /// </summary>
        public static readonly DbtReferenceComparer Instance = new();

        public bool Equals(string? x, string? y) => string.Equals(Key(x), Key(y), StringComparison.Ordinal);

        public int GetHashCode(string obj) => StringComparer.Ordinal.GetHashCode(Key(obj));

        /// <summary>
        /// Keys on the last value that IdentifierSegmentValues returns, with null mapped to empty,
        /// so Equals and GetHashCode agree for any two references.
        /// </summary>
        private static string Key(string? reference) =>
            reference is null ? string.Empty : EtlDuplicateTaskGuard.IdentifierSegmentValues(reference).Last();
    }
}
