/*
 * Contract for a single arranger: Type names the statement type it handles, and Arrange turns one
 * statement into an ArrangedElement, sharing a visited-key set passed by reference.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections.Generic;

namespace Miberia.Snow.Arrange.Interfaces
{
    public interface IObjectArranger
    {
        System.Type Type { get; }

        ArrangedElement Arrange(TSqlStatement node, string destinationFolder, string currentSource, ref HashSet<ArrangedItemKey> visitedElements,
           DatabaseInfo dbInfo = default, TSqlStatement printedStatement = null);
    }
}
