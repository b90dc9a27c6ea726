/*
 * Contract for a scope loader that registers scope, file and plain symbols through caller-supplied
 * creation delegates. It also adds columns, parameters and top-level database and schema objects,
 * looks symbols up, and opens and closes scopes. The two wildcard-projection members have default
 * bodies returning false, so an implementation overrides them only when it defers expanding a *
 * projection.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

public interface IAnsiScopeLoader : IScopeLoader
{
    IScopeBuilder Parent { get; }
    bool IsAtRoot { get; }
    internal Repository Repository { get; }
    string TempDatabase { get; }

    /// <summary>
    /// ScopeData is passed by ref, so the implementation can change the caller's copy. wasDuplicate
    /// tells the caller, through the out parameter, whether the node was treated as a duplicate.
    /// </summary>
    ISymbolKey AddScopeSymbol<TNode, TContext>(TNode node, TContext ctx, ref ScopeData data,
        CreateScopeDelegate<TNode, TContext> createScopeDelegate, out bool wasDuplicate)
        where TNode : class, ICompound where TContext : SqlSymbolLoaderContext;

    ISymbolKey AddFileSymbol<TNode, TContext>(TNode node, TContext ctx, ref ScopeData data,
        CreateScopeDelegate<TNode, TContext> createScopeDelegate)
        where TNode : class, ICompound where TContext : SqlSymbolLoaderContext;

    void AddSymbol<TNode, TContext>(TNode node, TContext ctx, IEnumerable<SymbolData> data,
        CreateSymbolDelegate<TNode, TContext> createSymbolDelegate) where TNode : class, ISqlCompound
        where TContext : SqlSymbolLoaderContext;

    /// <summary>
    /// The overloads add a column with a type, constraints and target, or a column bound to a named
    /// reference or to a reference expression. For the last two the parent scope is optional.
    /// </summary>
    void AddColumn(string columnName, SqlSymbolType columnType, ImmutableHashSet<string> columnConstraintTypes,
        string columnTarget, IScope parent, string originName = null);

    void AddColumn(string columnName, string referenceName, IScope parent = null);
    void AddColumn(string columnName, ICompound referenceExpression, IScope parent = null);
    internal void RemoveCurrentFileSymbolFromRootScope();
    void AddDataOriginColumn(string columnName, string referenceName);
    void AddDataOriginColumn(string columnName, ICompound referenceExpression);
    void AddParameter(string parameterName, SqlSymbolType parameterType, ParameterModeKind parameterMode, SqlExpr defaultValue = null);
    void AddColumns(string[] columnNames);
    void AddColumns();
    ISymbol GetSymbol(string symbolName, bool searchInDefaultSchema = false);
    void OpenScope(IScope scope);
    /// <summary>
    /// By default the scope is serialized, with no exception handler and no cancellation.
    /// </summary>
    void CloseScope(bool serialize = true, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default);
    bool AddTopLevelObject(IScopeSymbol scope, string databaseName, string schemaName);
    IScopeSymbol AddDatabase(string databaseName);
    IScopeSymbol AddSchema(string schemaName, string databaseName);
    IScopeSymbol AddSchemaToDatabase(string schemaName, string databaseName);

    /// <summary>
    /// Hook for loaders that defer expanding a <c>*</c> projection.
    /// Default no-op returning false.
    /// </summary>
    public bool DeferWildcardProjection(DeferredWildcardProjection projection) => false;

    /// <summary>
    /// Returns true if a deferred wildcard projection targets the given
    /// file and object. Default returns false.
    /// </summary>
    public bool IsWildcardProjectionTarget(string fileName, string objectName) => false;
}
