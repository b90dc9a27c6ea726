using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed;

/// <summary>
/// What relates a fact's evidence rows to one another within every group, in the order the
/// single absorption dispatcher accepts it.
/// </summary>
internal static class ContractFactRows
{
    /// <summary>Some evidence group satisfies the predicate.</summary>
    internal const string Some = "some";

    /// <summary>Every evidence group satisfies it.</summary>
    internal const string All = "all";

    /// <summary>Every row relation, in dispatcher order.</summary>
    internal static readonly IReadOnlyList<string> Ordered = [Some, All];
}
