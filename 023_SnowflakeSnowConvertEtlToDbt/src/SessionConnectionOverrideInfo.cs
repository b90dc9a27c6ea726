using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <param name="Displays">
///     Human-readable connection displays (e.g.,
///     <c>'TestRelationalConnection'</c> or <c>'DB_NAME.SCHEMA.*' IN SCHEMA</c>).
///     One per distinct (PairKey, ConnectionDisplay).
/// </param>
public record SessionConnectionOverrideInfo(IReadOnlyList<string> Displays);
