namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// One output projection in a SSIS merge join.
/// <para>
/// <paramref name="FromLeft"/> selects which input the source column originates from;
/// when <c>false</c> the right input is used. <paramref name="InputName"/> is the
/// source column name (as it exists on the source) and <paramref name="OutputName"/> is the
/// target alias in the resulting CTE.
/// </para>
/// </summary>
public sealed record SsisMergeJoinProjection(
    bool FromLeft,
    string InputName,
    string OutputName);
