using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One connected component of composite-PK column cells, with a per-cell flag marking the FK-bound ones,
/// an optional maximum length, an optional numeric key domain and the values that must not be drawn.
/// </summary>
internal readonly record struct CompositeComponent(object[] Cells, bool[] FkBound, int? MaxLength = null, NumericKeyDomain? NumericDomain = null, IReadOnlyList<object> Forbidden = null);
