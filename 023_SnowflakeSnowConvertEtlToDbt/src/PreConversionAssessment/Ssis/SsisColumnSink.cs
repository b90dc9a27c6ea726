namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// What a destination component does with one input column: optionally caps
/// its width (<see cref="Width"/>) and optionally persists it to a column on
/// <see cref="Table"/>. Either half may be missing on its own.
/// </summary>
/// <remarks>
/// <paramref name="Table"/> is the declared table identifier, or <c>null</c> when
/// none is declared.
/// </remarks>
public sealed record SsisColumnSink(int? Width, string Table, string Column);
