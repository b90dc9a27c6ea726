using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.Common.SymbolTable;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Symbol for a column defined by an expression in the select list.
/// Create symbols from lazy column expression symbols and cache the result!!
/// Eg. NumRecords: select count(*) as NumRecords from Products
/// </summary>
public interface ILazyColumnExpressionSymbol : ILazyColumn, ISqlLazyTypeSymbol
{
    /// <summary>
    /// Expression node whose type is computed lazily, for example count(*) in the select list.
    /// </summary>
    ICompound NodeReference { get; }
}
