/*
 * Turns each registered Agent Job that has an SSIS step into one Snowflake SQL script and hands
 * those scripts to a writer. Generate walks the registry and builds each job's text in
 * BuildOrchestrationContent. It turns any per-job exception into a log entry plus an assessment
 * error, so the remaining jobs still produce output. The script is assembled in a StringBuilder in
 * a fixed order: an optional notification integration, the pretty-printed procedure, then for each
 * task a suspend, the CREATE TASK, any schedule warnings and the follow-up ALTER and GRANT
 * statements. Procedure and task statements are built as AST nodes and printed through the pretty
 * printer, while the surrounding DDL is appended as raw text.
 */
using Zenletia.Common.AST;

using Microsoft.Extensions.Logging;

using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

using System.ComponentModel.Composition;
using System.Text;

using SnowFlake.Common.Script.Ast;

using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.AgentJob;

/// <summary>
/// ETL-unit generator that produces one orchestration .sql per Agent Job that has at least one SSIS
/// step. Per job:
/// <list type="number">
/// <item>A procedure that executes each step in sequence.</item>
/// <item>A task that calls the procedure on the job's only schedule (or without a schedule if the
/// job has none), or - if the job has more than one schedule - one
/// TASK_&lt;JobName&gt;_S{n} task per schedule, all calling the same procedure.</item>
/// <item>If the job is enabled, a terminal ALTER TASK ... RESUME; after each task definition.</item>
/// </list>
/// </summary>
[Export(typeof(IAgentJobOrchestrationGenerator))]
public class AgentJobOrchestrationGenerator : IAgentJobOrchestrationGenerator
{
    /// <summary>
    /// Category and subtype under which a job that failed to generate is recorded in the replatform
    /// assessment.
    /// </summary>
    private const string AssessmentCategory = "Control Flow";
    private const string AssessmentSubtype = "Agent Job";
    private readonly IAgentJobRegistry registry;
    private readonly ISnowflakeEtlOrchestrationUnitWriter writer;
    private readonly ISfCreateProcedureEmitter procedureEmitter;
    private readonly IPrettyPrinterService prettyPrinterService;
    private readonly AgentJobOrchestratorSpBuilder spBuilder;
    private readonly ILogger logger;
    private readonly IEtlAssessmentReportsService assessmentReportsService;

    /// <summary>
    /// Shorthands for the shared emitter instances used to build the SQL AST nodes below.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    [ImportingConstructor]
    public AgentJobOrchestrationGenerator(IAgentJobRegistry registry,
        ISnowflakeEtlOrchestrationUnitWriter writer,
        ISfCreateProcedureEmitter procedureEmitter,
        IPrettyPrinterService prettyPrinterService,
        AgentJobOrchestratorSpBuilder spBuilder,
        ILogger logger,
        [Import("SSIS_REPORTS_SERVICE")] IEtlAssessmentReportsService assessmentReportsService)
    {
        this.registry = registry;
        this.writer = writer;
        this.procedureEmitter = procedureEmitter;
        this.prettyPrinterService = prettyPrinterService;
        this.spBuilder = spBuilder;
        this.logger = logger;
        this.assessmentReportsService = assessmentReportsService;
    }

    /// <summary>
    /// All units are generated first and then written one by one to the output path; when no job
    /// produced a unit, nothing is logged or written.
    /// </summary>
    public void GenerateAndWrite(string etlOutputPath)
    {
        var units = Generate();

        if (units.Count == 0)
        {
            return;
        }

        logger.LogInformation("Writing {Count} Agent Job orchestration file(s) to {Path}",
            units.Count, etlOutputPath);

        foreach (var unit in units)
        {
            writer.WriteUnit(unit, etlOutputPath);
        }
    }

    /// <summary>
    /// Jobs without an SSIS step are skipped without any report. An exception for one job is
    /// caught, logged and reported, so the result holds units only for jobs that succeeded, and is
    /// empty when the registry has no jobs.
    /// </summary>
    public IReadOnlyList<AgentJobOrchestrationUnit> Generate()
    {
        var jobs = registry.GetAllJobs();
        if (jobs.Count == 0)
        {
            return Array.Empty<AgentJobOrchestrationUnit>();
        }

        var units = new List<AgentJobOrchestrationUnit>();

        foreach (var job in jobs)
        {
            if (!job.HasSsisStep)
                continue;

            try
            {
                var unit = GenerateForJob(job);
                units.Add(unit);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Failed to generate orchestration for Agent Job '{JobName}'", job.JobName);
                ReportGenerationFailure(job);
            }
        }

        return units;
    }

    /// <summary>
    /// Records the failed job twice against its source file: as an EWI, and as a replatform entry
    /// with Error status. A job with no source file is recorded under an empty file name. The
    /// method's own catch keeps a reporting failure from escaping the loop in Generate.
    /// </summary>
    private void ReportGenerationFailure(AgentJobDefinition job)
    {
        try
        {
            var sourceFile = job.SourceFile ?? string.Empty;
            var builder = assessmentReportsService.CreateForFile(sourceFile, EtlTechnology.Ssis);
            builder.RegisterEwiEntry(job.JobName, IssueName.UnableToGenerateOrchestration, job.JobName);
            builder.RegisterReplatformEntry(
                AssessmentCategory,
                job.JobName,
                AssessmentSubtype,
                EtlReplatformStatus.Error,
                new[] { IssueName.UnableToGenerateOrchestration },
                "N/A",
                "",
                null,
                null);
        }
        catch (Exception innerEx)
        {
            logger.LogError(innerEx, "Failed to report orchestration generation failure for Agent Job '{JobName}'", job.JobName);
        }
    }

    /// <summary>
    /// Maps a step to the name of the routine it should call, comparing the subsystem without
    /// regard to case. An SSIS step with a package name uses that name without its .dtsx suffix,
    /// formatted as an SSIS identifier. An SSIS step without a package name, and any TSQL step, use
    /// SP_ plus the sanitized step name. Every other subsystem returns null.
    /// </summary>
    public static string? ResolveStepCallTarget(AgentJobStepDefinition step)
    {
        if (string.Equals(step.Subsystem, "SSIS", StringComparison.OrdinalIgnoreCase))
        {
            if (!string.IsNullOrWhiteSpace(step.SsisPackageName))
            {
                var packageIdentifier = SsisNameUtilities.RemoveDtsxSuffix(step.SsisPackageName);
                return SsisNameUtilities.GetFormattedSsisIdentifier(packageIdentifier);
            }
            else
            {
                return "SP_" +
                       AgentJobConstants.SanitizeToSnowflakeIdentifier(step.StepName);
            }
        }

        if (string.Equals(step.Subsystem, "TSQL", StringComparison.OrdinalIgnoreCase))
        {
            return "SP_" +
                   AgentJobConstants.SanitizeToSnowflakeIdentifier(step.StepName);
        }

        return null;
    }

    /// <summary>
    /// The procedure and base task identifiers both come from the job name. The unit's file name
    /// comes from GetOrchestrationFileName, and the unit constructor appends .sql to it.
    /// </summary>
    private AgentJobOrchestrationUnit GenerateForJob(AgentJobDefinition job)
    {
        var spName = AgentJobConstants.GetSpIdentifier(job.JobName);
        var taskName = AgentJobConstants.GetTaskIdentifier(job.JobName);

        var content = BuildOrchestrationContent(job, spName, taskName);

        return new AgentJobOrchestrationUnit(
            AgentJobConstants.GetOrchestrationFileName(job.JobName),
            job.SourceFile ?? string.Empty,
            content);
    }

    private string BuildOrchestrationContent(AgentJobDefinition job, string spName, string baseTaskName)
    {
        var sb = new StringBuilder();

        // The integration is emitted before the tasks because each task's ERROR_INTEGRATION refers
        // to it by name; the procedure's success notification uses it too.
        if (job.NotifyLevelEmail is AgentJobNotifyLevel.OnSuccess or AgentJobNotifyLevel.OnFailure or AgentJobNotifyLevel.Always)
        {
            AppendNotificationIntegrationDdl(sb, job);
            sb.AppendLine();
        }

        var procedure = BuildCreateProcedure(job, spName);
        sb.Append(prettyPrinterService.PrettyPrintCode(procedure));
        sb.AppendLine();
        sb.AppendLine();

        // Schedules are sorted by name, ignoring case, which keeps the _S{n} suffixes stable. For
        // example, schedules named Nightly and hourly become _S1 for hourly and _S2 for Nightly.
        var enabledSchedules = job.Schedules
            .OrderBy(s => s.ScheduleName, StringComparer.OrdinalIgnoreCase)
            .ToList();

        // No schedules at all, or exactly one schedule: a single task. Its cron is taken
        // from the first (only) schedule. No schedules -> a schedule-less task that must be
        // scheduled manually.
        if (enabledSchedules.Count <= 1)
        {
            // FirstOrDefault yields null when the job has no schedules, and BuildCreateTask then
            // leaves out the SCHEDULE option.
            var firstSchedule = enabledSchedules.FirstOrDefault();
            AppendPreTaskSuspend(sb, baseTaskName);
            var (taskStmt, taskWarnings) = BuildCreateTask(job, baseTaskName, spName, firstSchedule);
            sb.Append(prettyPrinterService.PrettyPrintCode(taskStmt));
            sb.AppendLine();
            // Schedule warnings are written as SQL line comments after the task, so they add no
            // executable statements to the script.
            foreach (var warning in taskWarnings)
            {
                sb.AppendLine();
                sb.AppendLine($"-- WARNING: {warning}");
            }
            AppendPostTaskDdl(sb, job, baseTaskName);
        }
        else
        {
            // Multiple schedules: one task per schedule, each named TASK_<JobName>_S{n}
            // with a schedule-specific CRON expression. All tasks call the same SP.
            for (var i = 0; i < enabledSchedules.Count; i++)
            {
                var schedule = enabledSchedules[i];
                // Suffix numbers start at 1: a base name B with three schedules gives B_S1, B_S2
                // and B_S3, each with its own cron.
                var taskName = $"{baseTaskName}_S{i + 1}";
                AppendPreTaskSuspend(sb, taskName);
                var (taskStmt, taskWarnings) = BuildCreateTask(job, taskName, spName, schedule);
                sb.Append(prettyPrinterService.PrettyPrintCode(taskStmt));
                sb.AppendLine();
                foreach (var warning in taskWarnings)
                {
                    sb.AppendLine();
                    sb.AppendLine($"-- WARNING: {warning}");
                }
                AppendPostTaskDdl(sb, job, taskName);

                // A blank line separates consecutive task blocks, but none follows the last one.
                if (i < enabledSchedules.Count - 1)
                {
                    sb.AppendLine();
                }
            }
        }

        return sb.ToString();
    }

    private static void AppendNotificationIntegrationDdl(StringBuilder sb, AgentJobDefinition job)
    {
        // Without an operator name, the literal placeholder goes into ALLOWED_RECIPIENTS. Either
        // value passes through the tag-value sanitizer before it is quoted.
        var recipient = !string.IsNullOrWhiteSpace(job.NotifyEmailOperatorName)
            ? job.NotifyEmailOperatorName!
            : "<OPERATOR_EMAIL_ADDRESS>";
        sb.AppendLine($"-- WARNING: NOTIFICATION INTEGRATION requires a valid email address.");
        sb.AppendLine($"-- The original Agent Job referenced operator '{recipient}'.");
        sb.AppendLine($"-- Replace the placeholder below with the actual email address for this operator.");
        sb.AppendLine("CREATE OR REPLACE NOTIFICATION INTEGRATION etl_notification_integration");
        sb.AppendLine("  TYPE = EMAIL");
        sb.AppendLine("  ENABLED = TRUE");
        sb.AppendLine($"  ALLOWED_RECIPIENTS = ('{ObjectTagValueSanitizer.SanitizeValue(recipient)}');");
    }

    /// <summary>
    /// Suspends any existing task of this name before CREATE OR REPLACE redefines it; IF EXISTS
    /// keeps the statement from failing when the task does not exist yet.
    /// </summary>
    private static void AppendPreTaskSuspend(StringBuilder sb, string taskName)
    {
        sb.AppendLine($"ALTER TASK IF EXISTS {taskName} SUSPEND;");
        sb.AppendLine();
    }

    /// <summary>
    /// Statements follow each CREATE TASK in this order: error integration, ownership grant to a
    /// role named after the sanitized owner login, category tag, and RESUME last. RESUME is emitted
    /// only for enabled jobs, so the tasks of disabled jobs are left suspended.
    /// </summary>
    private static void AppendPostTaskDdl(StringBuilder sb, AgentJobDefinition job, string taskName)
    {
        // This must stay within the condition that emitted the integration, or the task would point at
        // an integration that was never created.
        if (job.NotifyLevelEmail is AgentJobNotifyLevel.OnFailure or AgentJobNotifyLevel.Always)
        {
            sb.AppendLine();
            sb.AppendLine($"ALTER TASK {taskName} SET ERROR_INTEGRATION = etl_notification_integration;");
        }

        if (!string.IsNullOrWhiteSpace(job.OwnerLoginName))
        {
            var sanitizedOwner = AgentJobConstants.SanitizeToSnowflakeIdentifier(job.OwnerLoginName!);
            sb.AppendLine();
            sb.AppendLine($"GRANT OWNERSHIP ON TASK {taskName} TO ROLE {sanitizedOwner};");
        }

        if (!string.IsNullOrWhiteSpace(job.CategoryName))
        {
            sb.AppendLine();
            sb.AppendLine($"ALTER TASK {taskName} SET TAG JOB_CATEGORY = '{ObjectTagValueSanitizer.SanitizeValue(job.CategoryName!)}';");
        }

        if (job.Enabled)
        {
            sb.AppendLine();
            sb.AppendLine($"ALTER TASK {taskName} RESUME;");
        }
    }

    /// <summary>
    /// Wraps the body statements from the SP builder in a single compound statement and emits it as
    /// the procedure named spName.
    /// </summary>
    private ISqlStatement BuildCreateProcedure(AgentJobDefinition job, string spName)
    {
        var bodyStatements = spBuilder.BuildBodyStatements(job);

        var compoundStat = Sql.CompoundStat(
            (Sequence<ISqlStatement>)bodyStatements.ToList());

        return procedureEmitter.EmitMainProcedureStatement(spName, compoundStat, false);
    }

    /// <summary>
    /// Every task runs on the COMPUTE_WH warehouse and calls public.&lt;spName&gt;() with no
    /// arguments. A null schedule, or one for which no cron expression can be built, leaves out the
    /// SCHEDULE option. A warning from the cron builder is returned even when a cron expression was
    /// produced.
    /// </summary>
    private static (ISqlStatement Statement, List<string> Warnings) BuildCreateTask(
        AgentJobDefinition job, string taskName, string spName, AgentJobScheduleDefinition? schedule)
    {
        var warnings = new List<string>();

        var taskBuilder = new SfCreateTask.Builder(null)
        {
            OrReplace = Sql.OrReplace(),
            Name = Sql.SimpleName(taskName),
        };

        var options = new List<ISfCreateTaskOption>();

        var warehouseOpt = Sf.SimpleDdlConfigurationElement(
            Sf.DdlConfigurationKeyword(DdlConfigurationOption.Warehouse),
            Sf.DdlIdentConfigurationValue(Sql.SimpleName("COMPUTE_WH")));
        options.Add(warehouseOpt);

        if (schedule is not null)
        {
            var (cronExpression, scheduleWarning) = AgentJobCronExpressionBuilder.BuildCronExpression(schedule);
            if (cronExpression is not null)
            {
                // For a cron expression of 0 2 * * * the option value becomes USING CRON 0 2 * * *
                // UTC.
                var scheduleOpt = Sf.SimpleDdlConfigurationElement(
                    Sf.DdlConfigurationKeyword(DdlConfigurationOption.Schedule),
                    Sf.DdlLiteralConfigurationValue(
                        Sql.Literal($"USING CRON {cronExpression} UTC")));
                options.Add(scheduleOpt);
            }

            if (scheduleWarning is not null)
            {
                warnings.Add(scheduleWarning);
            }
        }

        // A non-blank job description is sanitized and used as the task comment; otherwise the
        // comment names the source job.
        var description = !string.IsNullOrWhiteSpace(job.Description)
            ? ObjectTagValueSanitizer.SanitizeValue(job.Description!)
            : $"Migrated from SQL Server Agent Job: {job.JobName}";

        var commentClause = Sf.CommentClause(Sql.LiteralExpr(
            Sql.Literal(description)));

        // Options appear in the order warehouse, schedule (when present), comment.
        options.Add(commentClause);

        taskBuilder.Options = Sequence.Create(options.ToArray());

        var spIdentifier = Sql.SimpleName(spName);
        var callTarget = Sql.DotName(Sql.SimpleName("public"), spIdentifier);
        var invocation = Sql.RoutineInvocation(
            callTarget,
            Sql.ArgumentList(null));
        var callStatement = Sql.Call(invocation);
        taskBuilder.Statement = Sf.Stat(callStatement, false);

        var taskStatement = Sql.StatementWithTermination(taskBuilder.Build(), true);

        return (taskStatement, warnings);
    }
}
