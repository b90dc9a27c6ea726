/*
 * A symbol type that also names the element it refers to.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
  public interface IOraAccessSymbol: ISqlSymbolType
  {
    string ReferenceElement { get; }
  }
}
