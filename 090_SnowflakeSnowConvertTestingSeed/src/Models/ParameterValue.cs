namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Entry for a single input parameter or input global on an Invoke step.
/// </summary>
internal class ParameterValue
{
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// RawValue keeps the text as given while Value holds the object form; both may be null.
    /// </summary>
    public string? RawValue { get; set; }

    public object? Value { get; set; }

    public bool IsNamed { get; set; }

    public bool IsOutput { get; set; }
}
