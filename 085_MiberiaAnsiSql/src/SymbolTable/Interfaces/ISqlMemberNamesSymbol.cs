/*
 * Exposes the ordered, immutable list of element names that belong to a type or table.
 */
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

public interface ISqlMemberNamesSymbol
{
    ImmutableList<string> TypeElementNameList { get; }
}
