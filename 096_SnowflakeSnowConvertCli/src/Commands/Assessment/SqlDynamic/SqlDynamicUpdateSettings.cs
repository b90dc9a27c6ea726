using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>Settings for the <c>SqlDynamic update</c> command.</summary>
public sealed class SqlDynamicUpdateSettings : CommandSettings
{
    /// <summary>Path to the dynamic SQL analysis JSON file.</summary>
    [CommandArgument(0, "<JSON_FILE>")]
    [Description("Path to the dynamic SQL analysis JSON file")]
    public string JsonFile { get; set; } = string.Empty;

    /// <summary>Occurrence ID to update.</summary>
    [CommandOption("--id <ID>")]
    [Description("Occurrence ID to update")]
    public int? Id { get; set; }

    /// <summary>Line number of the occurrence.</summary>
    [CommandOption("--line <LINE>")]
    [Description("Line number of the occurrence")]
    public int? Line { get; set; }

    /// <summary>Review status to assign.</summary>
    [CommandOption("--status <STATUS>")]
    [Description("Review status (e.g. pending, reviewed)")]
    public string? Status { get; set; }

    /// <summary>Category tags to assign.</summary>
    [CommandOption("--category <CATEGORY>")]
    [Description("Category tags (pipe-separated)")]
    public string? Category { get; set; }

    /// <summary>Complexity level to assign.</summary>
    [CommandOption("--complexity <COMPLEXITY>")]
    [Description("Complexity level assigned to the occurrence")]
    public string? Complexity { get; set; }

    /// <summary>Free-form notes to store on the occurrence.</summary>
    [CommandOption("--notes <NOTES>")]
    [Description("Free-form review notes")]
    public string? Notes { get; set; }

    /// <summary>Generated SQL equivalent to store.</summary>
    [CommandOption("--generated-sql <SQL>")]
    [Description("Generated SQL equivalent for the occurrence")]
    public string? GeneratedSql { get; set; }

    /// <summary>SQL classification label to store.</summary>
    [CommandOption("--sql-classification <CLASSIFICATION>")]
    [Description("SQL classification label")]
    public string? SqlClassification { get; set; }
}
