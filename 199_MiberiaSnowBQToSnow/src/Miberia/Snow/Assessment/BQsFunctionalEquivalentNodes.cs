using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Script-level node types counted as supported in the same way as the SQL set.
/// </summary>
public class BQsFunctionalEquivalentNodes
{
    /// <summary>
    /// A set of nodes in the AST that are equivalent to SQL
    /// </summary>
    public static ISet<string> BQsToSql = new HashSet<string>()
    {
        nameof(Miberia.BQ.Script.Ast.BQsEmptyStat),
        nameof(Miberia.BQ.Script.Ast.BQsStatWithTermination),
        nameof(Miberia.BQ.Script.Ast.BQsUnit),
    };
}
