namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// The structured result of interpreting one <c>Parameters:</c> shell-header
/// comment block under the key=value form.
/// </summary>
/// <param name="Values">Every left-hand key mapped to the right-hand side it
/// was bound to.</param>
/// <param name="ReferencedArgPositions">Every <c>&lt;argN&gt;</c> argument
/// position (1-based) that appears as some entry's right-hand side — the
/// subject-detection complement of <see cref="Values"/>.</param>
internal sealed record ShellBindingsParse(
    IReadOnlyDictionary<string, ParsedValue> Values,
    IReadOnlySet<int> ReferencedArgPositions)
{
    /// <summary>A parse that extracted nothing.</summary>
    public static ShellBindingsParse Empty { get; } = new(
        new Dictionary<string, ParsedValue>(StringComparer.Ordinal),
        new HashSet<int>());
}
