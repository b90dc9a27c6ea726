namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One report from the progress hook on a <see cref="GenerateSamples"/> pass: the phase it is in, how far it has got out of
/// <see cref="Total"/>, and the table it is on where one is named.
/// </summary>
public readonly record struct GenerateProgress(
    GeneratePhase Phase,
    int Completed,
    int Total,
    string? Table = null);
