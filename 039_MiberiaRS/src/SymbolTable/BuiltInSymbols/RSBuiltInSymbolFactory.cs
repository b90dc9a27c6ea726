/*
 * Pg built-in symbol factory exported through MEF, whose non-ANSI providers are all
 * ISymbolProvider exports under the "RedShift" contract.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Pg.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

namespace Miberia.RS.SymbolTable.BuiltInSymbols;

[Export]
public class RsBuiltInSymbolFactory : PgBuiltInSymbolFactory
{
    [ImportMany("RedShift", AllowRecomposition = true)]
    protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; } = null!;
}
