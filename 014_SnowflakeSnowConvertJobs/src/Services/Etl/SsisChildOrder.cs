namespace Snowflake.SnowConvert.Jobs.Services.Etl;

using System.Collections.Generic;

/// <summary>The known order among child tasks relative to a parent's child-sibling task IDs.</summary>
internal sealed record SsisChildOrder(IReadOnlyList<IReadOnlyList<int>>? Predecessors, string? Refusal)
{
    /// <summary>
    /// Neither an order nor a refusal is known; callers can tell this apart from Known by both
    /// fields being null.
    /// </summary>
    public static readonly SsisChildOrder Unknown = new(null, null);

    public static SsisChildOrder Known(IReadOnlyList<IReadOnlyList<int>> predecessors) => new(predecessors, null);

    public static SsisChildOrder Refused(string reason) => new(null, reason);
}
