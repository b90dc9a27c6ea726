/*
 * Symbol loader context preset with the ANSI type solver and SQL type analyzer singletons and its
 * own SqlSymbolFactory; the parameterless constructor passes no exception handler.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.AnsiSql.Loader;

public class AnsiSymbolLoaderContext(ExceptionHandler exceptionHandler) : SqlSymbolLoaderContext(AnsiTypeSolver.Instance, SqlTypeAnalyzer.Instance, exceptionHandler)
{
    public AnsiSymbolLoaderContext() : this(null)
    {
    }

    public override ISqlSymbolFactory Factory { get; } = new SqlSymbolFactory();
}
