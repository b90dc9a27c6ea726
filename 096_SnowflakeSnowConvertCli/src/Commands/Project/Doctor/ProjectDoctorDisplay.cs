/*
 * Turns finding IDs and severities into the Area and Status cells that the console writer shows.
 */
using System;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Friendly labels and markup used by <see cref="ProjectDoctorWriter"/> for end users.
/// </summary>
internal static class ProjectDoctorDisplay
{
    /// <summary>
    /// Matches ID prefixes with ordinal comparison in a fixed order and returns the first match, so
    /// project.metadata.sourceDialect maps to Project and project.layout.logs to Folder layout. Any
    /// ID with no known prefix gets Other.
    /// </summary>
    public static string GetArea(string findingId)
    {
        if (findingId.StartsWith("project.metadata", StringComparison.Ordinal))
        {
            return "Project";
        }

        if (findingId.StartsWith("project.layout", StringComparison.Ordinal))
        {
            return "Folder layout";
        }

        if (findingId.StartsWith("codeUnitRegistry", StringComparison.Ordinal))
        {
            return "Code unit registry";
        }

        if (findingId.StartsWith("connections.", StringComparison.Ordinal))
        {
            return "Connections";
        }

        return "Other";
    }

    /// <summary>
    /// Maps technical severities to short, readable labels.
    /// </summary>
    public static string FormatStatusMarkup(DoctorSeverity severity)
    {
        // Returns Spectre markup, which the writer inserts without escaping. A severity outside
        // the four named values falls back to its plain enum name.
        return severity switch
        {
            DoctorSeverity.Fail => "[red]Problem[/]",
            DoctorSeverity.Warn => "[yellow]Warning[/]",
            DoctorSeverity.Info => "[blue]Note[/]",
            DoctorSeverity.Pass => "[green]OK[/]",
            _ => severity.ToString()
        };
    }
}
