using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.AgentJob;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.AgentJob;

/// <summary>Detects sp_add_job/sp_add_jobstep/sp_add_jobschedule/sp_add_schedule/sp_attach_schedule/sp_add_jobserver/sp_start_job EXEC nodes and decorates them with AgentJobNodeContext; additionally populates the AgentJobRegistry by extracting job metadata, step commands, and schedule definitions.</summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlAgentJobExecutePreprocessor : BaseSearchAstDelegate<SqlExecute, TSqlPreProcessContext>
{
    private const string ProcSpAddJob                = "sp_add_job";
    private const string ProcSpAddJobstep            = "sp_add_jobstep";
    private const string ProcSpAddJobschedule        = "sp_add_jobschedule";
    private const string ProcSpAddSchedule           = "sp_add_schedule";
    private const string ProcSpAttachSchedule        = "sp_attach_schedule";
    private const string ProcSpAddJobserver          = "sp_add_jobserver";
    private const string ProcSpStartJob              = "sp_start_job";
    private const string ProcSpStopJob               = "sp_stop_job";
    private const string ProcSpUpdateJob             = "sp_update_job";
    private const string ProcSpDeleteJob             = "sp_delete_job";
    private const string ProcSpUpdateJobstep         = "sp_update_jobstep";
    private const string ProcSpDeleteJobstep         = "sp_delete_jobstep";
    private const string ProcSpUpdateSchedule        = "sp_update_schedule";
    private const string ProcSpDeleteSchedule        = "sp_delete_schedule";
    private const string ProcSpSendDbmail            = "sp_send_dbmail";
    private const string ProcSpDetachSchedule        = "sp_detach_schedule";
    private const string ProcSpHelpJob               = "sp_help_job";
    private const string ProcXpSqlagentEnumJobs      = "xp_sqlagent_enum_jobs";
    private const string ProcSpAddCategory           = "sp_add_category";

    private const string ParamJobName     = "@job_name";
    private const string ParamJobId       = "@job_id";
    private const string ParamCommand     = "@command";
    private const string ParamStepId      = "@step_id";
    private const string ParamStepName    = "@step_name";
    private const string ParamSubsystem   = "@subsystem";
    private const string ParamScheduleName = "@schedule_name";
    private const string ParamName        = "@name";
    private const string ParamFreqType    = "@freq_type";
    private const string ParamFreqInterval = "@freq_interval";
    private const string ParamEnabled     = "@enabled";

    private readonly IAgentJobRegistry AgentJobRegistry;
    private readonly IExternalPackageCallerRegistry ExternalPackageCallerRegistry;

    // Known agent-job SP names for Visit(SqlExecute).

    private static readonly HashSet<string> AgentJobProcedureNames = new(StringComparer.OrdinalIgnoreCase)
    {
        ProcSpAddJob,
        ProcSpAddJobstep,
        ProcSpAddJobschedule,
        ProcSpAddSchedule,
        ProcSpAttachSchedule,
        ProcSpAddJobserver,
        ProcSpStartJob,
        ProcSpStopJob,
        ProcSpUpdateJob,
        ProcSpDeleteJob,
        ProcSpUpdateJobstep,
        ProcSpDeleteJobstep,
        ProcSpUpdateSchedule,
        ProcSpDeleteSchedule,
        ProcSpSendDbmail,
        ProcSpDetachSchedule,
        ProcSpHelpJob,
        ProcXpSqlagentEnumJobs,
        ProcSpAddCategory
    };

    // Agent-job SP names whose first parameter is @job_name.
    private static readonly HashSet<string> JobNameFirstProcedureNames = new(StringComparer.OrdinalIgnoreCase)
    {
        ProcSpAddJob,
        ProcSpStartJob,
        ProcSpStopJob
    };

    /// <summary>Per-agent map of T-SQL variable names assigned from sp_add_job job_id output (key: agentName::@varName, value: job name).</summary>
    private readonly ConcurrentDictionary<string, string> jobIdVariableMap
        = new(StringComparer.OrdinalIgnoreCase);

    [ImportingConstructor]
    public TSqlAgentJobExecutePreprocessor(
        [Import(AllowDefault = true)] IAgentJobRegistry agentJobRegistry,
        [Import(AllowDefault = true)] IExternalPackageCallerRegistry externalPackageCallerRegistry)
    {
        AgentJobRegistry = agentJobRegistry;
        ExternalPackageCallerRegistry = externalPackageCallerRegistry;
    }

    protected override void Visit(SqlExecute node, TSqlPreProcessContext ctx)
    {
        // Only handle T-SQL procedure calls.
        if (node.ExecuteBody is not TSqlExecuteBody executeBody)
            return;

        // Only the last dot-separated part is compared, so msdb.dbo.sp_add_job and sp_add_job both
        // match; the set lookup ignores case.
        var procName = GetNormalizedProcedureName(executeBody);
        if (procName == null || !AgentJobProcedureNames.Contains(procName))
            return;

        // Keys for the job-id map and for variable resolution use this item name; with no name,
        // job-id tracking, @command variable lookup and collection in the variable collector are
        // all skipped.
        var agentName = ctx.ItemInstance?.Origin?.GetItemName(); // file name is the agent name

        var namedParams = ParseNamedParameters(executeBody);
        // A positional first argument stands in for @job_name only when it is a literal, comes
        // before any named argument, and the procedure's first parameter is @job_name.
        var positionalIsJobName = JobNameFirstProcedureNames.Contains(procName);
        var jobName = GetParameterValue(namedParams, ParamJobName)
            ?? (positionalIsJobName ? GetFirstPositionalLiteralValue(executeBody) : null);
        // A non-literal first argument (column reference, concatenation,
        // user-defined function call, ...) marks the job name as dynamic.
        var isDynamicJobName = jobName == null && (HasParameter(executeBody, ParamJobName) || (positionalIsJobName && HasPositionalArguments(executeBody)));

        // Resolve @command value: try literal first, then variable reference via registry.
        var commandValue = GetParameterValue(namedParams, ParamCommand);
        // Variable lookup runs only when @command held no literal; a registry that was never
        // imported leaves the command null.
        if (commandValue == null && !string.IsNullOrEmpty(agentName))
        {
            // Check for @command variable reference (e.g. @command = @cmd).
            var varRef = GetVariableRef(executeBody, ParamCommand);
            if (varRef != null)
                commandValue = AgentJobRegistry?.ResolveVariable(agentName, varRef);
        }

        // EnabledValue is set only for sp_update_job; for every other procedure it stays null even
        // when @enabled is passed.
        var nodeContext = new AgentJobNodeContext
        {
            ProcedureName      = procName,
            JobName            = jobName,
            StepId             = ParseIntParameter(namedParams, ParamStepId),
            StepName           = GetParameterValue(namedParams, ParamStepName),
            Subsystem          = GetParameterValue(namedParams, ParamSubsystem),
            Command            = commandValue,
            IsDynamicJobName   = isDynamicJobName,
            EnabledValue       = string.Equals(procName, ProcSpUpdateJob, StringComparison.OrdinalIgnoreCase)
                ? ParseIntParameter(namedParams, ParamEnabled) is int ev ? (AgentJobEnabledState)ev : null
                : null,

            // Resolve for sp_add_jobschedule, sp_add_schedule, and sp_attach_schedule.
            ScheduleName = ResolveScheduleName(procName, namedParams),
        };

        // ── Track sp_add_job @job_id output variable and propagate to subsequent sp_add_jobstep calls ──
        if (string.Equals(procName, ProcSpAddJob, StringComparison.OrdinalIgnoreCase)
            && !string.IsNullOrWhiteSpace(jobName)
            && !string.IsNullOrEmpty(agentName))
        {
            // Only an argument written with OUTPUT is tracked, so @job_id = @JobID without OUTPUT
            // on sp_add_job records nothing.
            var jobIdVarName = GetOutputVariableRef(executeBody, ParamJobId);
            if (jobIdVarName != null)
            {
                // The key is the item name and the variable name joined by "::", e.g.
                // "Nightly::@JobID"; the map ignores case, so @jobid and @JobID share an entry.
                var key = agentName + "::" + jobIdVarName;
                var trackedJobName = jobName;
                // A later sp_add_job in the same item that uses the same output variable
                // overwrites the earlier job name.
                jobIdVariableMap[key] = trackedJobName;
            }
        }

        // Propagate tracked job-id → job name for sp_add_jobstep/schedule calls
        // when the SP execution itself had no literal @job_name.
        if (string.IsNullOrWhiteSpace(jobName) && !string.IsNullOrEmpty(agentName))
        {
            // This matches @job_id = @JobID with or without OUTPUT; the lookup only succeeds when
            // an earlier sp_add_job in this item, visited first, stored that variable.
            var varRef = GetVariableRef(executeBody, ParamJobId);
            if (varRef != null)
            {
                var key = agentName + "::" + varRef;
                if (jobIdVariableMap.TryGetValue(key, out var resolvedName))
                {
                    // A resolved name clears the dynamic flag, so the registry step below still
                    // runs even though the call had a non-literal job name.
                    jobName            = resolvedName;
                    isDynamicJobName   = false;
                    nodeContext.JobName = resolvedName;
                    nodeContext.IsDynamicJobName = false;
                }
            }
        }

        // Decoration happens before the registry check, so calls with dynamic or missing job names
        // are still tagged.
        TSqlDecorations.MarkAsAgentJobProcedure(node, ctx.ItemInstance, nodeContext);

        // ── Populate the registry (requires a resolved, non-dynamic job name) ─
        if (isDynamicJobName || string.IsNullOrWhiteSpace(jobName))
            return;

        // sourceFile receives the item name, which may be null here.
        PopulateRegistry(procName, jobName, nodeContext, namedParams, agentName);
    }

    // ── Parameter extraction helpers ─────────────────────────────────────────

    /// <summary>Gets the procedure name without schema qualifier (e.g. "sp_add_job").</summary>
    private static string? GetNormalizedProcedureName(TSqlExecuteBody executeBody)
    {
        // Returns null for a missing or blank name, which makes Visit ignore the call.
        var rawName = executeBody.ModuleName?.Name?.GetName(NameFormat.Original);
        if (string.IsNullOrWhiteSpace(rawName))
            return null;

        // Split never returns an empty array, so the last index is always valid.
        var parts = rawName.Split('.');
        return parts[parts.Length - 1];
    }

    /// <summary>
    /// Parses all named parameters (@name = value pairs) from a TSqlExecuteBody.
    /// Only literal expression values are extracted; variable references are ignored.
    /// </summary>
    private static Dictionary<string, string> ParseNamedParameters(TSqlExecuteBody executeBody)
    {
        // Case-insensitive keys let @JOB_NAME match ParamJobName; a repeated named argument keeps
        // its last literal value.
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (Miberia.Transact.Sql.Ast.TSqlExecuteArg arg in executeBody.Parameters)
        {
            if (arg is not TSqlExecuteProcedureArg procArg)
                continue;

            var argName = procArg.Name.HasValue ? procArg.Name.Value.GetName(NameFormat.Original) : null;
            if (string.IsNullOrEmpty(argName))
                continue; // Positional parameter — skip.

            // Arguments whose value is not a literal or a bare name are left out, so
            // GetParameterValue returns null for them.
            var value = GetLiteralValue(procArg.Value);
            if (value != null)
                result[argName] = value;
        }
        return result;
    }

    /// <summary>Returns true when a named argument called <paramref name="paramName"/> is present.</summary>
    private static bool HasParameter(TSqlExecuteBody executeBody, string paramName)
    {
        foreach (Miberia.Transact.Sql.Ast.TSqlExecuteArg arg in executeBody.Parameters)
        {
            if (arg is not TSqlExecuteProcedureArg procArg)
                continue;
            if (!procArg.Name.HasValue)
                continue;
            var argName = procArg.Name.Value.GetName(NameFormat.Original);
            if (string.Equals(argName, paramName, StringComparison.OrdinalIgnoreCase))
                return true;
        }
        return false;
    }

    /// <summary>Returns the first positional (unnamed) argument's literal value, if any.</summary>
    private static string? GetFirstPositionalLiteralValue(TSqlExecuteBody executeBody)
    {
        foreach (Miberia.Transact.Sql.Ast.TSqlExecuteArg arg in executeBody.Parameters)
        {
            if (arg is not TSqlExecuteProcedureArg procArg)
                break;
            if (procArg.Name.HasValue)
                break; // First named arg encountered — no positional literal before it.
            return GetLiteralValue(procArg.Value);
        }
        return null;
    }

    /// <summary>Returns true when there are any unnamed (positional) arguments in the EXEC statement.</summary>
    private static bool HasPositionalArguments(TSqlExecuteBody executeBody)
    {
        foreach (Miberia.Transact.Sql.Ast.TSqlExecuteArg arg in executeBody.Parameters)
        {
            if (arg is not TSqlExecuteProcedureArg procArg)
                break;
            if (procArg.Name.HasValue)
                break; // First named arg encountered.
            return true;
        }
        return false;
    }

    /// <summary>
    /// Finds the variable name used as the value of <paramref name="paramName"/>.
    /// The value is expected to be a TSqlAtNameExpr (e.g. @job_id in sp_add_job @job_id = @JobID).
    /// Returns the @-prefixed name (e.g. "@JobID"), or null when not found.
    /// </summary>
    private static string? GetVariableRef(TSqlExecuteBody executeBody, string paramName)
    {
        foreach (Miberia.Transact.Sql.Ast.TSqlExecuteArg arg in executeBody.Parameters)
        {
            if (arg is not TSqlExecuteProcedureArg procArg) continue;
            if (!procArg.Name.HasValue) continue;
            var argName = procArg.Name.Value.GetName(NameFormat.Original);
            if (!string.Equals(argName, paramName, StringComparison.OrdinalIgnoreCase)) continue;
            // Only the first matching argument can return a value; when it is not a
            // TSqlAtNameExpr, later duplicates are still checked.
            if (procArg.Value is TSqlAtNameExpr atName)
                return atName.Name?.Text; // "@JobID"
        }
        return null;
    }

    /// <summary>
    /// Returns the variable name when <paramref name="paramName"/> is passed as an output variable
    /// (e.g. sp_add_job @job_id = @NewJobID OUTPUT).  Only matches when the procedure argument
    /// value is a TSqlAtNameExpr AND the argument carries the OUTPUT keyword.
    /// Returns null when the param is absent or not an output-variable reference.
    /// </summary>
    private static string? GetOutputVariableRef(TSqlExecuteBody executeBody, string paramName)
    {
        foreach (Miberia.Transact.Sql.Ast.TSqlExecuteArg arg in executeBody.Parameters)
        {
            if (arg is not TSqlExecuteProcedureArg procArg) continue;
            if (!procArg.Name.HasValue) continue;
            var argName = procArg.Name.Value.GetName(NameFormat.Original);
            if (!string.Equals(argName, paramName, StringComparison.OrdinalIgnoreCase)) continue;
            // A matching argument without OUTPUT is skipped rather than ending the search.
            if (!procArg.Output.HasValue) continue; // Not an OUTPUT param
            if (procArg.Value is TSqlAtNameExpr atName)
                return atName.Name?.Text; // "@NewJobID"
        }
        return null;
    }

    /// <summary>
    /// UnquoteLiteral is used for both literal kinds; a bare name comes back as its own text, not
    /// as a resolved variable value.
    /// </summary>
    private static string? GetLiteralValue(SqlExpr expr)
        => expr switch
        {
            // N'...' — unicode literal
            SqlNLiteralExpr n   => SsisCommandPackageExtractor.UnquoteLiteral(n.LiteralValue.Text),
            // '...' — regular literal
            SqlLiteralExpr l    => SsisCommandPackageExtractor.UnquoteLiteral(l.Literal.Text),
            // @VarName passed unquoted, e.g. sp_add_jobstep @step_name = @STEP_NAME
            TSqlSingleNameExpr v => v.Name?.Text,
            _                   => null
        };

    private static string? GetParameterValue(Dictionary<string, string> parameters, string paramName)
        => parameters.TryGetValue(paramName, out var val) ? val : null;

    private static int? ParseIntParameter(Dictionary<string, string> parameters, string paramName)
    {
        var raw = GetParameterValue(parameters, paramName);
        // Non-numeric text such as a variable name yields null rather than throwing.
        return raw != null && int.TryParse(raw, out var parsed) ? parsed : null;
    }

    /// <summary>
    /// For sp_add_jobschedule the schedule name is @name; for sp_add_schedule and
    /// sp_attach_schedule it is @schedule_name.
    /// </summary>
    private static string? ResolveScheduleName(string procedureName, Dictionary<string, string> parameters)
    {
        // sp_add_jobschedule falls back to @schedule_name when @name is absent.
        if (string.Equals(procedureName, ProcSpAddJobschedule, StringComparison.OrdinalIgnoreCase))
            return GetParameterValue(parameters, ParamName) ?? GetParameterValue(parameters, ParamScheduleName);

        return GetParameterValue(parameters, ParamScheduleName);
    }

    // ── Registry population ───────────────────────────────────────────────────

    private void PopulateRegistry(
        string procedureName,
        string jobName,
        AgentJobNodeContext nodeContext,
        Dictionary<string, string> parameters,
        string? sourceFile)
    {
        if (AgentJobRegistry == null) return;

        // The constants are lower case, so lowering here gives the same match regardless of the
        // case the script used.
        switch (procedureName.ToLowerInvariant())
        {
            case ProcSpAddJob:
            {
                AgentJobRegistry.RegisterJob(jobName, sourceFile);
                // The job is re-fetched after registration so that its properties can be set; a
                // null result skips the overrides.
                var job = AgentJobRegistry.GetJob(jobName);
                if (job == null) break;

                // Optional overrides from parameters.
                if (GetParameterValue(parameters, "@description") is string desc)
                    job.Description = desc;
                // Any non-zero integer counts as enabled; non-numeric text leaves the registry
                // value as it was.
                if (GetParameterValue(parameters, "@enabled") is string en && int.TryParse(en, out var enInt))
                    job.Enabled = enInt != 0;
                if (GetParameterValue(parameters, "@category_name") is string cat)
                    job.CategoryName = cat;
                if (GetParameterValue(parameters, "@owner_login_name") is string owner)
                    job.OwnerLoginName = owner;
                if (GetParameterValue(parameters, "@notify_level_email") is string notifyLevel && int.TryParse(notifyLevel, out var notifyInt))
                    job.NotifyLevelEmail = (AgentJobNotifyLevel)notifyInt;
                if (GetParameterValue(parameters, "@notify_email_operator_name") is string emailOp)
                    job.NotifyEmailOperatorName = emailOp;
                break;
            }

            case ProcSpAddJobstep:
            {
                // Missing parameters take fixed defaults: step 1, subsystem "TSQL", on-success
                // action 3, on-fail action 2, with all retry values 0.
                var step = new AgentJobStepDefinition
                {
                    StepId            = nodeContext.StepId ?? 1,
                    StepName          = nodeContext.StepName ?? string.Empty,
                    Subsystem         = nodeContext.Subsystem ?? "TSQL",
                    Command           = nodeContext.Command,
                    SourceFile        = sourceFile,
                    OnSuccessAction   = (AgentJobStepAction)(ParseIntParameter(parameters, "@on_success_action") ?? 3),
                    OnSuccessStepId   = ParseIntParameter(parameters, "@on_success_step_id") ?? 0,
                    OnFailAction      = (AgentJobStepAction)(ParseIntParameter(parameters, "@on_fail_action") ?? 2),
                    OnFailStepId      = ParseIntParameter(parameters, "@on_fail_step_id") ?? 0,
                    RetryAttempts     = ParseIntParameter(parameters, "@retry_attempts") ?? 0,
                    RetryInterval     = ParseIntParameter(parameters, "@retry_interval") ?? 0,
                };

                // For SSIS-subsystem steps, extract the package filename from the command
                // string and register it as an external package caller.
                if (string.Equals(step.Subsystem, "SSIS", StringComparison.OrdinalIgnoreCase))
                {
                    // The command may be null when it was neither a literal nor a resolvable
                    // variable.
                    var pkgName = SsisCommandPackageExtractor.ExtractPackageName(step.Command);
                    step.SsisPackageName = pkgName;
                    // A blank package name is stored on the step but not registered as a caller.
                    if (!string.IsNullOrWhiteSpace(pkgName))
                        ExternalPackageCallerRegistry?.RegisterExternalPackageCaller(pkgName);
                }

                AgentJobRegistry.RegisterStep(jobName, step);
                break;
            }

            case ProcSpAddJobschedule:
            case ProcSpAddSchedule:
            case ProcSpAttachSchedule:
            {
                // Schedule fields that are missing or non-numeric stay null rather than defaulting
                // to 0.
                var schedule = new AgentJobScheduleDefinition
                {
                    ScheduleName          = nodeContext.ScheduleName ?? string.Empty,
                    FrequencyType         = ParseIntParameter(parameters, "@freq_type"),
                    FrequencyInterval     = ParseIntParameter(parameters, "@freq_interval"),
                    FreqSubdayType        = ParseIntParameter(parameters, "@freq_subday_type"),
                    FreqSubdayInterval    = ParseIntParameter(parameters, "@freq_subday_interval"),
                    FreqRelativeInterval  = ParseIntParameter(parameters, "@freq_relative_interval"),
                    FreqRecurrenceFactor  = ParseIntParameter(parameters, "@freq_recurrence_factor"),
                    ActiveStartTime       = ParseIntParameter(parameters, "@active_start_time"),
                    ActiveEndTime         = ParseIntParameter(parameters, "@active_end_time"),
                    ActiveStartDate       = ParseIntParameter(parameters, "@active_start_date"),
                    ActiveEndDate         = ParseIntParameter(parameters, "@active_end_date"),
                    SourceFile            = sourceFile,
                };
                AgentJobRegistry.RegisterSchedule(jobName, schedule);
                break;
            }

            // Start, stop, update, delete, mail and other listed calls only ensure that the job
            // exists in the registry.
            default:
                // Other agent-job procedures — just record the job name.
                AgentJobRegistry.RegisterJob(jobName, sourceFile);
                break;
        }
    }
}
