using CsvHelper.Configuration.Attributes;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica;

/// <summary>
/// One row of the Informatica issue inventory:
/// an issue code attached to one named component in one source file.
/// </summary>
public sealed class InformaticaIssueRow
{
    /// <summary>The finding name; used as the description when none is given.</summary>
    [Optional]
    public string? Name { get; set; }

    /// <summary>
    /// The finding description; used as the issue description
    /// when it is available.
    /// </summary>
    [Optional]
    public string? Description { get; set; }

    /// <summary>The issue code.</summary>
    public string Code { get; set; } = string.Empty;

    /// <summary>The source file the component belongs to; half of the attaching key.</summary>
    public string ParentFileName { get; set; } = string.Empty;

    /// <summary>
    /// The fully-qualified name of the component, not the file the component is in;
    /// the other half of the attaching key.
    /// </summary>
    public string ComponentFullName { get; set; } = string.Empty;
}
