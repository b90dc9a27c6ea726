namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// A model-level macro whose sidecar content is emitted verbatim
/// instead of being rendered with <see cref="DbtMacro.FormatLines" />. The
/// content arrives fully wrapped (<c>{% macro … %}</c> … <c>{% endmacro %}</c>) in a single line,
/// so the writer's <c>GetContent().EnumerateLines()</c> round trip is inert.
/// </summary>
public sealed class DbtVerbatimMacro(string name, string content) : DbtMacro(name, [], string.Empty)
{
    /// <summary>
    /// Returns the sidecar text unchanged, so the empty line list given to the base is never used
    /// in the output.
    /// </summary>
    public override string GetContent() => content;
}
