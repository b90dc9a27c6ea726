/*
 * Records a per-file failure kind together with its messages.
 */
namespace Snowflake.SnowConvert.Arrange;

public sealed record TSqlFileError(string File, TSqlFileErrorKind Kind, IReadOnlyList<string> Messages);
