/*
 * Sets up the Snowflake loader context on the SQL base with the ANSI type solver and the Snowflake
 * type analyzer, and exposes the base scope loader through ISfScopeLoader.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.SnowFlake.SymbolTable;
using Miberia.SnowFlake.SymbolTable.Interfaces;

namespace Miberia.Snowflake.Loader;

/// <summary>
/// Loader context that exposes the SnowFlake scope loader.
/// </summary>
public class SfSymbolLoaderContext : SqlSymbolLoaderContext, ISfSymbolTableLoader
{
    public SfSymbolLoaderContext(ExceptionHandler exceptionHandler)
        : base(AnsiTypeSolver.Instance, SfTypeAnalyzer.Instance, exceptionHandler)
    {
    }

    public SfSymbolLoaderContext()
        : base(AnsiTypeSolver.Instance, SfTypeAnalyzer.Instance, null)
    {
    }

    public new ISfScopeLoader SymbolTableLoader
    {
        // The as cast yields null when the base loader does not implement ISfScopeLoader.
        get => base.SymbolTableLoader as ISfScopeLoader;
        // The direct cast throws if a non-null value is not also an IAnsiScopeLoader.
        set => base.SymbolTableLoader = (IAnsiScopeLoader)value;
    }
}
