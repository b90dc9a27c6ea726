using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.SnowFlake.SqlSymbolTable;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.SnowFlake.SymbolTable;

/// <summary>
/// Symbol table for SnowFlake source code analysis.
/// </summary>
[Export("Snowflake", typeof(ISqlSymbolTable))]
public class SfSymbolTable : AnsiSymbolTable
{
    /// <summary>
    /// Database names differing only in case count as one entry.
    /// </summary>
    private readonly HashSet<string> databaseNames;

    /// <summary>
    /// Load an instance of SF symbol table. This requires a repository (cache) and an instance of a factory to load
    /// the initial SF built-in symbols.
    /// </summary>
    /// <param name="repository"></param>
    /// <param name="factory"></param>
    [ImportingConstructor]
    public SfSymbolTable(Repository repository, SnowBuiltInSymbolFactory factory, UserProvidedSymbolLoader userProvidedLoader) : base(repository, factory, userProvidedLoader)
    {
        // OrdinalIgnoreCase makes "Db1" and "DB1" the same key, independent of culture.
        this.databaseNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Dialect name reported by this table.
    /// </summary>
    public override string Language => "Snowflake";

    /// <summary>
    /// Shared singleton, so every table instance uses the same analyzer.
    /// </summary>
    protected override SqlTypeAnalyzer TypeAnalyzer => SfTypeAnalyzer.Instance;

    /// <summary>
    /// A new mappings object is built on every read of this property.
    /// </summary>
    protected override ILanguageMappings Mappings => new SfMappings();

    /// <summary>
    /// Shared singleton, so every table instance uses the same solver.
    /// </summary>
    protected override AnsiTypeSolver TypeSolver => SfTypeSolver.Instance;

    /// <inheritdoc/>
    public override IScopeLoader CreateScopeLoader() => new SfScopeLoader(Repository, RootScope, KeyFactory);

    /// <inheritdoc/>
    public override ISymbolResolver CreateSymbolResolver() => new SfSymbolResolver(RootScope, Repository, KeyFactory, logger);
}
