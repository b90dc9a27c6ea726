/*
 * Extends the general symbol table loader contract with a settable BigQuery scope loader.
 */
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.Loader;
using Miberia.BQ.SymbolTable.Interfaces;

namespace Miberia.BQ.Loader
{
    public interface IBQSymbolTableLoader : ISymbolTableLoader
    {
        IBQScopeLoader SymbolTableLoader { get; set; }
    }
}
