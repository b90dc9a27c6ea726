using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// How a profile mined reference should be treated.
/// </summary>
internal sealed record TableResolution(
   TableResolutionKind Kind,
   IReadOnlyList<string> Candidates);
