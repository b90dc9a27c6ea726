using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.AgentJob;

/// <summary>
/// Emits lineage references for SQL Server Agent Jobs (registry-based, Entry Type 1).
/// </summary>
[Export(typeof(AgentJobLineageEmitter))]
public class AgentJobLineageEmitter
{
    /// <summary>
    /// Used for both ends of a NEXT STEP link; step names take the form JobName.StepName.
    /// </summary>
    private const string CallerCodeUnitType = "AGENT JOB STEP";
    private const string StoredProcedureType = "STORED PROCEDURE";
    private const string RemoteExecuteRelation = "EXECUTE (REMOTE)";
    private const string NextStepRelation = "NEXT STEP";
    private const string UnknownLineNumber = "0";
    private const string EmptyCommandPlaceholder = "(empty)";

    /// <summary>T-SQL EXEC keyword.</summary>
    private const string ExecPrefix = "EXEC ";
    /// <summary>T-SQL EXECUTE keyword (longer form).</summary>
    private const string ExecutePrefix = "EXECUTE ";
    /// <summary>SQLCMD executable name (matched case-insensitively).</summary>
    private const string SqlcmdCommand = "sqlcmd";

    private readonly IAgentJobRegistry? agentJobRegistry;
    private readonly Miberia.Snow.Assessment.IObjectReferenceCalculator? referenceCalculator;
    private readonly Miberia.Snow.Assessment.IMigrationDataService? migrationData;
    private readonly ILogger? logger;

    /// <summary>
    /// All imports are optional so composition succeeds without them. In that case
    /// EmitLineageEntries emits nothing.
    /// </summary>
    [ImportingConstructor]
    public AgentJobLineageEmitter(
        [Import(AllowDefault = true)] IAgentJobRegistry? agentJobRegistry = null,
        [Import(AllowDefault = true)] Miberia.Snow.Assessment.IObjectReferenceCalculator? referenceCalculator = null,
        [Import(AllowDefault = true)] Miberia.Snow.Assessment.IMigrationDataService? migrationData = null,
        [Import(AllowDefault = true)] ILogger? logger = null)
    {
        this.agentJobRegistry = agentJobRegistry;
        this.referenceCalculator = referenceCalculator;
        this.migrationData = migrationData;
        this.logger = logger;
    }

    /// <summary>
    /// Emits Entry Type 1 lineage entries from the <see cref="IAgentJobRegistry"/>.
    /// For each job, creates a registry-based entry for each supported step type:
    /// <list type="bullet">
    /// <item><description>SSIS (<c>″SSIS″</c> subsystem) — Agent-JOB-STEP → SSIS PACKAGE with EXECUTE.</description></item>
    /// <item><description>T-SQL (<c>″TSQL″</c> subsystem) — Agent-JOB-STEP → STORED PROCEDURE with EXECUTE.</description></item>
    /// <item><description>CmdExec (<c>″CmdExec″</c> subsystem) — Agent-JOB-STEP → STORED PROCEDURE with EXECUTE (REMOTE) when SQLCMD is present.</description></item>
    /// </list>
    /// Also emits inter-step NEXT STEP links for steps whose on-success action goes to another step.
    /// </summary>
    /// <returns>Number of lineage entries emitted; returns 0 if dependencies are not available.</returns>
    public int EmitLineageEntries()
    {
        // The Emit*Lineage helpers use ! on these fields and must run only after this check.
        if (agentJobRegistry == null || referenceCalculator == null || migrationData == null)
        {
            return 0;
        }

        var allJobs = agentJobRegistry.GetAllJobs();
        if (allJobs.Count == 0)
        {
            return 0;
        }

        var count = 0;

        foreach (var job in allJobs)
        {
            // NEXT STEP links come from a job's steps of any subsystem, independent of the execute
            // links below.
            count += EmitInterStepLineage(job);

            // ConcurrentDictionary order is not guaranteed, so entry order may differ between
            // runs. Subsystems are compared without case, and subsystems other than these three
            // get no execute link.
            foreach (var step in job.Steps.Values)
            {
                if (string.Equals(step.Subsystem, "SSIS", StringComparison.OrdinalIgnoreCase))
                {
                    count += EmitSsisStepLineage(job, step);
                }
                else if (string.Equals(step.Subsystem, "TSQL", StringComparison.OrdinalIgnoreCase))
                {
                    count += EmitTsqlStepLineage(job, step);
                }
                else if (string.Equals(step.Subsystem, "CmdExec", StringComparison.OrdinalIgnoreCase))
                {
                    count += EmitCmdExecStepLineage(job, step);
                }
            }
        }

        if (count > 0)
        {
            logger?.LogInformation("[AgentJob] Lineage: emitted {Count} registry-based entries (Entry Type 1)", count);
        }

        return count;
    }

    /// <summary>
    /// Emits an SSIS EXECUTE lineage entry for one SSIS job step.
    /// </summary>
    private int EmitSsisStepLineage(AgentJobDefinition job, AgentJobStepDefinition step)
    {
        if (string.IsNullOrWhiteSpace(step.SsisPackageName))
        {
            return 0;
        }

        var callerSql = $"{job.JobName}.{step.StepName}";

        // Strip the .dtsx extension if present.
        var ssisPackageName = step.SsisPackageName.EndsWith(".dtsx", StringComparison.OrdinalIgnoreCase)
            ? step.SsisPackageName[..^5]
            : step.SsisPackageName;

        // The step's source file takes precedence over the job's. The target is the package name
        // without its extension, e.g. Load.DTSX gives Load.
        var reference = new Reference(
            migrationData!.PartitionKey,
            LineageFileNameUtils.GetRelativeFileName(step.SourceFile ?? job.SourceFile, migrationData),
            CallerCodeUnitType,
            "N/A",
            "N/A",
            callerSql,
            callerSql,
            "SSIS PACKAGE",
            "N/A",
            "N/A",
            ssisPackageName,
            ssisPackageName,
            UnknownLineNumber,
            "EXECUTE");

        referenceCalculator!.AddDirect(reference);
        return 1;
    }

    /// <summary>
    /// Emits a T-SQL lineage entry for one T-SQL job step.
    /// Extracts the executed object and command details, then emits EXECUTE with STORED PROCEDURE type.
    /// </summary>
    private int EmitTsqlStepLineage(AgentJobDefinition job, AgentJobStepDefinition step)
    {
        if (string.IsNullOrWhiteSpace(step.Command))
        {
            return 0;
        }

        var callerSql = $"{job.JobName}.{step.StepName}";
        // Example: EXEC dbo.Load @d = 1 gives dbo.Load(). A command without EXEC keeps its first
        // line, at most 80 characters, with no parentheses.
        var procName = NormalizeProcedureName(ExtractCommandSummary(step.Command), step.Command);

        var reference = new Reference(
            migrationData!.PartitionKey,
            LineageFileNameUtils.GetRelativeFileName(step.SourceFile ?? job.SourceFile, migrationData),
            CallerCodeUnitType,
            "N/A",
            "N/A",
            callerSql,
            callerSql,
            StoredProcedureType,
            "N/A",
            "N/A",
            procName,
            procName,
            UnknownLineNumber,
            "EXECUTE");

        referenceCalculator!.AddDirect(reference);
        return 1;
    }

    /// <summary>
    /// Emits a CmdExec lineage entry for a CmdExec job step.
    /// Extracts the SQLCMD query and target server/database, then emits EXECUTE (REMOTE) with STORED PROCEDURE type.
    /// </summary>
    private int EmitCmdExecStepLineage(AgentJobDefinition job, AgentJobStepDefinition step)
    {
        if (string.IsNullOrWhiteSpace(step.Command))
        {
            return 0;
        }

        // This is null when the command does not start with sqlcmd or has no -Q or -q, as with sqlcmd -i
        // script.sql. No entry is emitted then.
        var query = ExtractSqlcmdQuery(step.Command);
        if (query == null)
        {
            return 0;  // Not a SQLCMD step — skip (e.g. plain CmdExec command)
        }

        var callerSql = $"{job.JobName}.{step.StepName}";
        var procName = NormalizeProcedureName(ExtractCommandSummary(query), query);  // strip EXEC, normalize
        // Example: sqlcmd -S SRV1 -d Sales -Q "EXEC dbo.Load" gives target dbo.Load() in
        // SRV1.Sales.
        var server = ExtractSqlcmdArg(step.Command, "-S");
        var database = ExtractSqlcmdArg(step.Command, "-d");
        var calledInDb = FormatRemoteDatabase(server, database);

        var reference = new Reference(
            migrationData!.PartitionKey,
            LineageFileNameUtils.GetRelativeFileName(step.SourceFile ?? job.SourceFile, migrationData),
            CallerCodeUnitType,
            "N/A",
            "N/A",
            callerSql,
            callerSql,
            StoredProcedureType,
            calledInDb,
            "N/A",
            procName,
            procName,
            UnknownLineNumber,
            RemoteExecuteRelation);

        referenceCalculator!.AddDirect(reference);
        return 1;
    }

    /// <summary>
    /// Emits NEXT STEP lineage for steps whose on-success action goes to the next step or a specific step.
    /// Links each such step to its successor.
    /// </summary>
    private int EmitInterStepLineage(AgentJobDefinition job)
    {
        var emitted = 0;

        foreach (var step in job.Steps.Values)
        {
            AgentJobStepDefinition? successor = null;

            // Only StepId + 1 counts as next, so a gap in step numbering yields a warning and no
            // link.
            if (step.OnSuccessAction == AgentJobStepAction.GoToNextStep)
            {
                job.Steps.TryGetValue(step.StepId + 1, out successor);
                if (successor == null)
                {
                    logger?.LogWarning(
                        "[AgentJob] Lineage: step '{JobName}.{StepName}' (StepId={StepId}) has GoToNextStep but StepId+1 not found",
                        job.JobName, step.StepName, step.StepId);
                }
            }
            else if (step.OnSuccessAction == AgentJobStepAction.GoToStep)
            {
                // A missing target step yields no link and no warning.
                job.Steps.TryGetValue(step.OnSuccessStepId, out successor);
            }

            if (successor != null)
            {
                var callerSql = $"{job.JobName}.{step.StepName}";
                var calleeSql = $"{job.JobName}.{successor.StepName}";

                var reference = new Reference(
                    migrationData!.PartitionKey,
                    LineageFileNameUtils.GetRelativeFileName(step.SourceFile ?? job.SourceFile, migrationData),
                    CallerCodeUnitType,
                    "N/A",
                    "N/A",
                    callerSql,
                    callerSql,
                    CallerCodeUnitType,
                    "N/A",
                    "N/A",
                    calleeSql,
                    calleeSql,
                    UnknownLineNumber,
                    NextStepRelation);

                referenceCalculator!.AddDirect(reference);
                emitted++;
            }
        }

        return emitted;
    }

    /// <summary>
    /// Appends "()" to the procedure/function short name when the @command indicates
    /// the object is a procedure. T-SQL syntax distinguishes call forms:
    /// <list type="bullet">
    /// <item><description>EXEC / EXECUTE (space) → procedure call (keeps "()")</description></item>
    /// <item><description>EXEC[( ...]) (parentheses) → scalar function call (stays bare)</description></item>
    /// <item><description>No EXEC keyword → function in SELECT or comma-list context (stays bare)</description></item>
    /// </list>
    /// </summary>
    private static string NormalizeProcedureName(string name, string command)
    {
        // A name already ending in () is returned as is, so it never gets a second pair.
        name = name.Trim();
        if (string.IsNullOrWhiteSpace(command) || name.EndsWith("()"))
        {
            return name;
        }

        var trimmed = command.Trim();
        // The keyword must be followed by a space. EXEC( or EXEC followed by a tab leaves the name
        // bare.
        if (trimmed.StartsWith(ExecPrefix, StringComparison.OrdinalIgnoreCase)
            || trimmed.StartsWith(ExecutePrefix, StringComparison.OrdinalIgnoreCase))
        {
            return name + "()";
        }

        return name;
    }

    public static string ExtractCommandSummary(string command)
    {
        if (string.IsNullOrWhiteSpace(command))
        {
            return EmptyCommandPlaceholder;
        }

        var trimmed = command.Trim();

        if (trimmed.StartsWith(ExecPrefix, StringComparison.OrdinalIgnoreCase)
            || trimmed.StartsWith(ExecutePrefix, StringComparison.OrdinalIgnoreCase))
        {
            // The EXEC test cannot match EXECUTE, because its fifth character is U, not a space.
            var execLen = trimmed.StartsWith(ExecPrefix, StringComparison.OrdinalIgnoreCase)
                ? ExecPrefix.Length
                : ExecutePrefix.Length;
            var rest = trimmed[execLen..].TrimStart();
            var sepIdx = rest.IndexOfAny([' ', '\t', '\n', '\r', ';', '(']);
            // The name ends at whitespace, ';' or '(', so EXEC [dbo].[Load]; gives [dbo].[Load].
            // If rest starts with a separator or has none, all of rest is returned.
            return sepIdx > 0 ? rest[..sepIdx] : rest;
        }

        // trimmed is non-empty and starts with a non-newline character, so element 0 always
        // exists. Lines longer than 80 characters are cut and get '...'.
        var firstLine = trimmed.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries)[0].Trim();
        return firstLine.Length <= 80 ? firstLine : firstLine[..80] + "...";
    }

    /// <summary>
    /// Extracts the SQL query from a SQL Agent CmdExec step that runs SQLCMD.
    /// Returns null if the command is not SQLCMD or has no -Q (or -q) argument.
    /// </summary>
    public static string? ExtractSqlcmdQuery(string command) =>
        ExtractSqlcmdArg(command, "-Q") ?? ExtractSqlcmdArg(command, "-q");

    /// <summary>
    /// Extracts the value of a SQLCMD argument from a full command string.
    /// Returns null if the command is not SQLCMD or the argument is absent.
    /// </summary>
    public static string? ExtractSqlcmdArg(string command, string argFlag)
    {
        if (string.IsNullOrWhiteSpace(command))
        {
            return null;
        }

        var trimmed = command.Trim();
        if (!trimmed.StartsWith(SqlcmdCommand, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        // The flag must follow a space and match case exactly, so -s does not match -S, and the
        // first match wins. The value may follow directly or after spaces: -SSRV1 and -S SRV1 both give
        // SRV1.
        var flag = " " + argFlag;
        var flagIdx = trimmed.IndexOf(flag, StringComparison.Ordinal);
        if (flagIdx < 0)
        {
            return null;
        }

        var rest = trimmed[(flagIdx + flag.Length)..].TrimStart();
        if (rest.Length == 0)
        {
            return null;
        }

        // A quoted value ends at the next matching quote, with no escape handling. An empty or
        // unclosed quote gives null.
        if (rest[0] == '"')
        {
            var closeIdx = rest.IndexOf('"', 1);
            return closeIdx > 1 ? rest[1..closeIdx] : null;
        }

        if (rest[0] == '\'')
        {
            var closeIdx = rest.IndexOf('\'', 1);
            return closeIdx > 1 ? rest[1..closeIdx] : null;
        }

        // An unquoted value ends at the first whitespace or runs to the end.
        var spaceIdx = rest.IndexOfAny([' ', '\t', '\r', '\n']);
        return spaceIdx > 0 ? rest[..spaceIdx] : rest;
    }

    /// <summary>
    /// Formats a SQLCMD -S/-d pair as a remote lineage reference.
    /// Returns "ServerName.DatabaseName", "ServerName", "DatabaseName", or "N/A" if both are absent.
    /// </summary>
    public static string FormatRemoteDatabase(string? server, string? database)
    {
        // Whitespace-only parts count as absent. For example, SRV1 and Sales give SRV1.Sales.
        var hasServer = !string.IsNullOrWhiteSpace(server);
        var hasDb = !string.IsNullOrWhiteSpace(database);

        if (hasServer && hasDb)
        {
            return $"{server}.{database}";
        }

        if (hasServer)
        {
            return server!;
        }

        if (hasDb)
        {
            return database!;
        }

        return "N/A";
    }
}
