/*
 * Describes any symbol that may have an enclosing scope, which is null when there is none.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;
public interface ISymbolWithParent
{
    IScope? Parent { get; }
}
