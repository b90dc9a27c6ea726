/*
 * Pg user-provided symbol factory exported through MEF, with non-ANSI providers imported from the
 * "RedShift" contract and recomposable.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Pg.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

namespace Miberia.RS.SymbolTable.BuiltInSymbols;

[Export]
public class RsUserProvidedSymbolFactory : PgUserProvidedSymbolFactory
{
    [ImportMany("RedShift", AllowRecomposition = true)]
    protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; } = null!;
}
