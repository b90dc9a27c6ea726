namespace Miberia.Snow.Assessment
{
    using System.Collections.Generic;

    /// <summary>
    /// Gets the list of AST node types that should support the equivalent of Sys Stat in SQL.
    /// </summary>
    public class SysFunctionalEquivalentNodes
    {
        // List of SysStat nodes that are considered functionally equivalent to their SQL counterparts and should be supported even if not explicitly handled in the translation rules
        public static ISet<string> SysToSql = new HashSet<string>
        {
            nameof(Miberia.Sybase.Script.Ast.SysEmptyStat),
            nameof(Miberia.Sybase.Script.Ast.SysStatWithTermination),
            nameof(Miberia.Sybase.Script.Ast.SysUnit)
        };
    }
}
