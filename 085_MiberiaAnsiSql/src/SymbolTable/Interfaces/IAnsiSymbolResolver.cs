using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Generic;
using System.Threading;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

public interface IAnsiSymbolResolver : ISymbolResolver
{
    SqlSymbolKeyFactory KeyFactory { get; }
    string DefaultSchema { get; }
    string CurrentSchema { get; set; }
    string CurrentDatabase { get; set; }
    string TempDatabase { get; }
    string SourceFileName { get; set; }

    bool IsTemporaryTable(string tableName);

    /// <summary>
    /// Default interface members: resolvers without per-file temporary tables or case-sensitive
    /// collations can keep the false and null results.
    /// </summary>
    public bool IsPerFileTemporaryTable(string tableName) => false;

    public string GetPerFileTemporaryTableSchema(string fileName) => null;

    public bool IsCaseSensitiveCollation(string collationName) => false;

    IEnumerable<string> BuiltInSchemas { get; }
    /// <summary>
    /// Returns whether a scope was opened; callers such as SqlUseScopeHandler close only the scopes
    /// for which this returned true.
    /// </summary>
    bool OpenScope(string key, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default);
    bool OpenScope(ISqlNodeWithSignatureDefinition node, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default);
    bool IsDatabase(string name);
    bool IsSchema(string name);
    bool IsView(string name);
    bool IsTable(string name);
    bool IsProcedure(string name);
    bool IsFunction(string name);
    bool IsColumn(string name);
    bool IsMacro(string name);
    /// <summary>
    /// The generic lookups return a symbol of type T, by plain name, by named node, or by name node
    /// with an optional signature lookup.
    /// </summary>
    T GetSymbol<T>(string name) where T : ISymbol;
    T GetSymbol<T>(ISqlNamedElement node) where T : ISymbol;
    T GetSymbol<T>(ISqlName node, bool tryGetSymbolWithSignature = false) where T : ISymbol;
    /// <summary>
    /// Returns any overload of an overloaded object, for callers that do not need one particular
    /// signature.
    /// </summary>
    T GetAnyOverload<T>(string name) where T : ISymbol;
    bool IsObjectWithSignatureName(string name);

    /// <summary>
    /// Resolves the symbol called by a function-call expression written through a package synonym.
    /// </summary>
    IDdlSymbol ResolvePackageSynonymFunctionCall(SqlFunctionExpr functionExpr);

    /// <summary>
    /// Resolves an unqualified name to a unique synonym target across schemas.
    /// </summary>
    ISqlSynonymSymbol ResolveUniqueCrossSchemaTarget(string unqualifiedName);

    /// <summary>
    /// Resolves an unqualified table name registered under exactly one other database.
    /// Returns null when there is no match or the match is ambiguous.
    /// </summary>
    IDdlSymbol ResolveUnboundTableAcrossDatabases(string unqualifiedName);

    /// <summary>
    /// Whether a common table expression may reference its own name without an explicit RECURSIVE keyword.
    /// </summary>
    bool AreCommonTableExpressionsImplicitlyRecursive { get; }

    /// <summary>
    /// Defaults to false, so tables created inside procedures are not linked unless a resolver
    /// overrides this.
    /// </summary>
    public bool LinksTablesCreatedInProcedures => false;
}
