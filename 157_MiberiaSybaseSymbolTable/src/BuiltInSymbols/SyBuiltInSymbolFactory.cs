/*
 * Two MEF-exported factories, one for built-in and one for user-provided symbols, override
 * NonAnsiProviders so the composition container fills it with every ISymbolProvider exported under
 * the "Sybase" contract name.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Transact.SymbolTable.BuiltInSymbols;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Sybase.SymbolTable.BuiltInSymbols;

[Export]
public class SyBuiltInSymbolFactory : TSqlBuiltInSymbolFactory
{
    [ImportMany("Sybase")]
    protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
}

[Export]
public class SyUserProvidedSymbolFactory : TSqlUserProvidedSymbolFactory
{
    [ImportMany("Sybase")]
    protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
}
