namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One value that must reach a generated column: the literal as it was written and its
/// <see cref="Canonical" /> cell form.
/// </summary>
internal sealed record RequiredValue(string Literal, string Canonical);
