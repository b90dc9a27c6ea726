using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testing.Coverage.Walkers.Converted;

/// <summary>
/// Normalized source text together with the original source offset of each of its positions and the end of the body.
/// </summary>
internal readonly record struct NormalizedSource(string Text, IReadOnlyList<int> OriginalOffsets, int BodyEnd);
