namespace Snowflake.SnowConvert.Cli.Commands.Project;

/// <summary>
/// Row caps for status display tables (keep the cap constants in sync with other display limits).
/// </summary>
public static class ProjectStatusDisplayLimits
{
    /// <summary>
    /// Maximum rows for issue-code and top-objects tables in <c>status</c>.
    /// </summary>
    public const int TopIssueCodesAndObjectsLimit = 10;

    /// <summary>
    /// Maximum rows for the console-only Top Object Types table (wider breakdown).
    /// </summary>
    public const int TopObjectTypesConsoleLimit = 12;

    /// <summary>
    /// Maximum rows for the console-only Top Source Locations table.
    /// </summary>
    public const int TopSourceLocationsConsoleLimit = 12;
}
