/*
 * Exports a built-in symbol factory whose non-Ansi providers are the symbol providers exported
 * under the "Teradata" contract name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

namespace Miberia.T12Data.SymbolTable.BuiltInSymbols;

[Export]
public class TdBuiltInSymbolFactory : SqlBuiltInSymbolFactory
{
    /// <summary>
    /// Recomposition lets MEF refresh this set when the container's exports change.
    /// </summary>
    [ImportMany("Teradata", AllowRecomposition = true)]
    protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
}
