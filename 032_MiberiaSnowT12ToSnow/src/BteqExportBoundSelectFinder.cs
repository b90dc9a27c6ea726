using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow;

/// <summary>Finds the SELECT whose rows an export writes.</summary>
public static class BteqExportBoundSelectFinder
{
    /// <summary>
    /// The one SELECT in the export's window and its wrapper; a decline kind when the window holds
    /// more than one SELECT; all null when it holds none.
    /// </summary>
    public static (ISqlSelect? BoundSelect, TdsStatementSColon? Wrapper, BteqExportDeclineKind? DeclineKind) Find(
        IReadOnlyList<TdsStatementSColon> statementWrappers, int exportIndex, IDecorable instance)
    {
        var selects = BteqExportWindowWalker.Statements(statementWrappers, exportIndex)
            .Where(wrapper => wrapper.Statement is ISqlSelect).Take(2).ToList();
        return selects.Count switch
        {
            0 => (null, null, null),
            1 => ((ISqlSelect)selects[0].Statement, selects[0], null),
            _ => (null, null, BteqExportDeclineKind.MultiSelect),
        };
    }
}
