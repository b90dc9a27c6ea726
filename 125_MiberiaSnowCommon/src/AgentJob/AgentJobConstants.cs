namespace Miberia.Snow.Common.AgentJob;

/// <summary>
/// Constants for SQL Server Agent Job system stored procedures and their parameters.
/// </summary>
public static class AgentJobConstants
{
    // System stored procedures
    public const string ProcSpAddJob = "sp_add_job";
    /// <summary>
    /// Bare msdb procedure names, with no schema or database prefix.
    /// </summary>
    public const string ProcSpAddJobstep = "sp_add_jobstep";
    public const string ProcSpAddJobschedule = "sp_add_jobschedule";
    public const string ProcSpAddSchedule = "sp_add_schedule";
    public const string ProcSpAttachSchedule = "sp_attach_schedule";
    public const string ProcSpAddJobserver = "sp_add_jobserver";
    public const string ProcSpStartJob = "sp_start_job";
    public const string ProcSpStopJob = "sp_stop_job";
    public const string ProcSpUpdateJob = "sp_update_job";
    public const string ProcSpDeleteJob = "sp_delete_job";
    public const string ProcSpUpdateJobstep = "sp_update_jobstep";
    public const string ProcSpDeleteJobstep = "sp_delete_jobstep";
    public const string ProcSpUpdateSchedule = "sp_update_schedule";
    public const string ProcSpDeleteSchedule = "sp_delete_schedule";
    public const string ProcSpSendDbmail = "sp_send_dbmail";
    public const string ProcSpDetachSchedule = "sp_detach_schedule";
    public const string ProcSpHelpJob = "sp_help_job";
    public const string ProcXpSqlagentEnumJobs = "xp_sqlagent_enum_jobs";
    public const string ProcSpAddCategory = "sp_add_category";

    // Common parameter names
    public const string ParamJobName = "@job_name";
    /// <summary>
    /// Parameter names keep the leading @ as written in T-SQL calls.
    /// </summary>
    public const string ParamJobId = "@job_id";
    public const string ParamCommand = "@command";
    public const string ParamStepId = "@step_id";
    public const string ParamStepName = "@step_name";
    public const string ParamSubsystem = "@subsystem";
    public const string ParamScheduleName = "@schedule_name";
    public const string ParamName = "@name";
    public const string ParamClass = "@class";
    /// <summary>
    /// freq_type values are 1 once, 4 daily, 8 weekly, 16 monthly, 32 monthly relative, 64 on
    /// startup and 128 on idle. AgentJobCronExpressionBuilder maps them.
    /// </summary>
    public const string ParamFreqType = "@freq_type";
    public const string ParamFreqInterval = "@freq_interval";
    public const string ParamDescription = "@description";
    public const string ParamEnabled = "@enabled";
    public const string ParamOnSuccessAction = "@on_success_action";
    public const string ParamOnSuccessStepId = "@on_success_step_id";
    public const string ParamOnFailAction = "@on_fail_action";
    public const string ParamOnFailStepId = "@on_fail_step_id";
    public const string ParamRetryAttempts = "@retry_attempts";
    public const string ParamRetryInterval = "@retry_interval";
    /// <summary>
    /// A freq_subday_type above 1 means repetition within the day; the CRON builder only warns
    /// about it.
    /// </summary>
    public const string ParamFreqSubdayType = "@freq_subday_type";
    public const string ParamFreqSubdayInterval = "@freq_subday_interval";
    public const string ParamFreqRelativeInterval = "@freq_relative_interval";
    public const string ParamFreqRecurrenceFactor = "@freq_recurrence_factor";
    /// <summary>
    /// Times are HHMMSS integers, e.g. 143000 for 14:30:00. ParseTime keeps only the hour and
    /// minute.
    /// </summary>
    public const string ParamActiveStartTime = "@active_start_time";
    public const string ParamActiveEndTime = "@active_end_time";
    public const string ParamActiveStartDate = "@active_start_date";
    public const string ParamActiveEndDate = "@active_end_date";
    public const string ParamCategoryName = "@category_name";
    public const string ParamOwnerLoginName = "@owner_login_name";
    public const string ParamNotifyLevelEmail = "@notify_level_email";
    public const string ParamNotifyEmailOperatorName = "@notify_email_operator_name";

    // Display name for dynamic jobs whose name cannot be determined at conversion time
    public const string DynamicJobDisplayName = "<dynamic>";

    // Object name prefixes — generated objects (Task, Stored Procedure) are named with
    // deterministic prefixes + sanitized job name.
    public const string TaskPrefix = "TASK_";
    /// <summary>
    /// Sanitizing only replaces spaces and dashes and uppercases the name, so other characters pass
    /// through unchanged. Names that differ only in case, or in space versus dash versus
    /// underscore, share identifiers: 'Nightly load' and 'nightly-LOAD' both give
    /// TASK_NIGHTLY_LOAD, SP_NIGHTLY_LOAD and file name NIGHTLY_LOAD.
    /// </summary>
    public const string SpPrefix = "SP_";

    /// <summary>
    /// Sanitizes an SQL Agent job name to a valid Snowflake identifier:
    /// replaces spaces and dashes with underscores, uppercases the entire name.
    /// </summary>
    /// <param name="name">Raw job name from @job_name</param>
    /// <returns>Sanitized identifier safe for use inside Snowflake object names</returns>
    public static string SanitizeToSnowflakeIdentifier(string name) =>
        name.Replace(" ", "_").Replace("-", "_").ToUpperInvariant();

    /// <summary>
    /// Builds the Task identifier for a given SQL Agent job name.
    /// Format: TASK_{SANITIZED_NAME}
    /// </summary>
    public static string GetTaskIdentifier(string jobName) => TaskPrefix + SanitizeToSnowflakeIdentifier(jobName);

    /// <summary>
    /// Builds the Stored Procedure identifier for a given SQL Agent job name.
    /// Format: SP_{SANITIZED_NAME}
    /// </summary>
    public static string GetSpIdentifier(string jobName) => SpPrefix + SanitizeToSnowflakeIdentifier(jobName);

    /// <summary>
    /// Builds the output .sql filename (no extension) for the orchestration artifact.
    /// Uses only the sanitized job name.
    /// </summary>
    public static string GetOrchestrationFileName(string jobName) =>
        SanitizeToSnowflakeIdentifier(jobName);
}
