/*
 * Builds a short-lived, in-memory symbol scope that holds the typed local variables and
 * executed-string parameters a dynamic SQL string can refer to. Create gathers these into one
 * case-insensitive dictionary, and GetSymbol answers bare-name lookups from it. Callers should
 * pair Push and Pop: Push puts the scope on the resolver's scope stack, and Pop takes it off only
 * while it is still on top. The scope has no child scopes and a default id, serializes to null,
 * and its builder ignores every change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenletia.Common.Store;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public sealed class TSqlDynamicSqlStringScope : IScope
{
    private const string Name = "dynamic-sql-string";

    private readonly Dictionary<string, ISymbol> symbols;

    private TSqlDynamicSqlStringScope(Dictionary<string, ISymbol> symbols)
    {
        this.symbols = symbols;
    }

    public string ScopeName => Name;

    string IRepositoryItem.Name => Name;

    public IEnumerable<ISymbol> Symbols => symbols.Values;

    public UniqueId Id => default;

    public static TSqlDynamicSqlStringScope Create(
        IEnumerable<TSqlLocalVariableDeclare> declarations,
        TSqlExecutedStringParameters parameters,
        IAnsiSymbolResolver resolver)
    {
        // Every symbol needs a key from the resolver's key factory, so without one the method
        // returns null rather than an empty scope.
        if (resolver?.KeyFactory == null)
        {
            return null;
        }

        // Names are matched ignoring case, so "@Id" and "@ID" share one entry. A later Add
        // overwrites an earlier one, so a local variable overrides a parameter of the same name.
        var symbols = new Dictionary<string, ISymbol>(StringComparer.OrdinalIgnoreCase);
        // Parameters are added before local variables. A null parameters object or null
        // Declarations counts as no parameters.
        foreach (var parameter in parameters?.Declarations ?? Array.Empty<TSqlSpExecuteSqlNativeLowering.ParameterDeclaration>())
        {
            Add(symbols, resolver, parameter.Name, ParameterType(parameter.Kind));
        }

        foreach (var variableDeclaration in declarations)
        {
            var declaration = (SqlLocalVariableDeclare)variableDeclaration;
            // sqlType stays null when the declaration has no data type attribute, and Add then
            // drops those names, so untyped variables never enter the scope.
            SqlSymbolType sqlType = null;
            var dataType = declaration.DataType;
            if (dataType.HasValue && dataType.Value is SqlDataTypeAttribute data)
            {
                sqlType = TSqlTypeAnalyzer.Instance.CreateType(data.DataType);
            }

            // One declaration can name several variables, and all of them get the same type.
            foreach (var variableName in declaration.VariablesNames.Names)
            {
                Add(symbols, resolver, variableName.GetName(NameFormat.Value), sqlType);
            }
        }

        // Returns null when nothing typed was found, for example when the only parameter has a
        // kind that ParameterType does not map.
        if (symbols.Count == 0)
        {
            return null;
        }

        return new TSqlDynamicSqlStringScope(symbols);
    }

    public void Push(IAnsiSymbolResolver resolver)
    {
        // The scope is pushed with an empty enumerator of child scope refs. Nothing happens when
        // the resolver has no stack.
        resolver.ScopeStack?.Push((this, GetEnumerator()));
    }

    public void Pop(IAnsiSymbolResolver resolver)
    {
        var stack = resolver.ScopeStack;
        // The pop happens only when the top entry is this exact instance, so an extra Pop, or
        // another scope pushed above this one, leaves the stack as it is.
        if (stack != null && stack.TryPeek(out var current) && ReferenceEquals(current.Item1, this))
        {
            stack.Pop();
        }
    }

    public ISymbol GetSymbol(ISymbolKey symbolKey, SymbolResolutionContext context = null, ExceptionHandler exceptionHandler = null, System.Threading.CancellationToken cancellationToken = default)
    {
        // Qualified keys never match here. A bare key is looked up by its Key string, ignoring
        // case.
        if (symbolKey is IQualifiedSymbolKey || !symbols.TryGetValue(symbolKey.Key, out var symbol))
        {
            return null;
        }

        return symbol;
    }

    public IEnumerable<ISymbol> NamedSymbols() => symbols.Values;

    public IEnumerable<IScope> GetScopes() => Array.Empty<IScope>();

    public object Serialize(bool isRoot = false) => null;

    /// <summary>
    /// The stored flag is ignored; every builder wraps this same instance.
    /// </summary>
    public IScopeBuilder ToBuilder(bool stored) => new UnstoredBuilder(this);

    public string GetItemName() => Name;

    public void SetRepository(Repository repo)
    {
    }

    public IEnumerator<ScopeRef> GetEnumerator() => Enumerable.Empty<ScopeRef>().GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// A null type means the name is left out, so unmapped parameters and untyped variables cannot
    /// be resolved.
    /// </summary>
    private static void Add(Dictionary<string, ISymbol> symbols, IAnsiSymbolResolver resolver, string name, SqlSymbolType type)
    {
        if (type != null)
        {
            symbols[name] = new LocalVariableSymbol(resolver.KeyFactory.CreateKey(name), name, type, false, null);
        }
    }

    /// <summary>
    /// Integer maps to the predefined Integer type, and both Varchar and Nvarchar map to String.
    /// Every other kind gives null, so those parameters are left out.
    /// </summary>
    private static SqlSymbolType ParameterType(TSqlSpExecuteSqlNativeLowering.ParameterKind kind)
    {
        return kind switch
        {
            TSqlSpExecuteSqlNativeLowering.ParameterKind.Integer => SqlPredefinedTypes.Integer,
            TSqlSpExecuteSqlNativeLowering.ParameterKind.Varchar => SqlPredefinedTypes.String,
            TSqlSpExecuteSqlNativeLowering.ParameterKind.Nvarchar => SqlPredefinedTypes.String,
            _ => null
        };
    }

    /// <summary>
    /// Read members forward to the wrapped scope. AddSymbol, RemoveSymbol and Close do nothing, and
    /// the Try and Add methods return false, so the contents stay exactly as Create built them.
    /// </summary>
    private sealed class UnstoredBuilder : IScopeBuilder
    {
        private readonly TSqlDynamicSqlStringScope scope;

        public UnstoredBuilder(TSqlDynamicSqlStringScope scope)
        {
            this.scope = scope;
        }

        public string ScopeName => scope.ScopeName;

        string IRepositoryItem.Name => ((IRepositoryItem)scope).Name;

        public IEnumerable<ISymbol> Symbols => scope.Symbols;

        public UniqueId Id => scope.Id;

        public ISymbol GetSymbol(ISymbolKey symbolKey, SymbolResolutionContext context = null, ExceptionHandler exceptionHandler = null, System.Threading.CancellationToken cancellationToken = default)
            => scope.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);

        public IEnumerable<ISymbol> NamedSymbols() => scope.NamedSymbols();

        public object Serialize(bool isRoot = false) => null;

        public IEnumerable<IScope> GetScopes() => scope.GetScopes();

        /// <summary>
        /// Returns the wrapped instance itself, not a copy, so ToScope after any builder calls
        /// gives back the original symbols.
        /// </summary>
        public IScope ToScope() => scope;

        public T As<T>() where T : class => scope as T;

        public IScopeBuilder ToBuilder(bool stored) => this;

        public void AddSymbol(ISymbol symbol)
        {
        }

        public void AddSymbol(ISymbol symbol, bool addToHardRefs)
        {
        }

        public bool TryAddScopeSymbol(IScopeSymbol scope) => false;

        public void AddScope(IScope newScope)
        {
        }

        public bool AddScope(IScopeBuilder child) => false;

        public void RemoveSymbol(ISymbol symbol)
        {
        }

        public void Close(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default, bool ignoreChanges = false, bool closeNestedScopes = false)
        {
        }

        public string GetItemName() => scope.GetItemName();

        public void SetRepository(Repository repo)
        {
        }

        public IEnumerator<ScopeRef> GetEnumerator() => scope.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
