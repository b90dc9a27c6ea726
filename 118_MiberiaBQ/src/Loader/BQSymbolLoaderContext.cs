/*
 * Symbol-loader context for BigQuery that hands the BigQuery type solver and type analyzer
 * singletons to the SQL base context and supplies a BigQuery symbol factory.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.SymbolTable;
using Miberia.BQ.SymbolTable.Interfaces;

namespace Miberia.BQ.Loader;
public class BQSymbolLoaderContext : SqlSymbolLoaderContext, IBQSymbolTableLoader
{

    /// <summary>
    /// Reads through an `as` cast, so this is null when the base loader does not implement
    /// IBQScopeLoader.
    /// </summary>
    public new IBQScopeLoader? SymbolTableLoader
    {
        get => base.SymbolTableLoader as IBQScopeLoader;
        set => base.SymbolTableLoader = value;
    }

    public override ISqlSymbolFactory Factory { get; } = new BqSymbolFactory();

    public BQSymbolLoaderContext(ExceptionHandler exceptionHandler) :
        base(BQTypeSolver.Instance, BQTypeAnalyzer.Instance, exceptionHandler)
    {
    }

    /// <summary>
    /// Same setup as the other constructor, but passes a null exception handler.
    /// </summary>
    public BQSymbolLoaderContext()
        : base(BQTypeSolver.Instance, BQTypeAnalyzer.Instance, null)
    {
    }

}
