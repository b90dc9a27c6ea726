/*
 * Declares Python symbol and type lookups: by AST node, by name from the current context, by full
 * name from the root scope, within a given scope, and for a tail or call against its parent
 * primary. It also reports whether a type is still pending and flattens union type names. It
 * re-declares the root scope, source and timeout members with new.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;

namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// Interface of a symbol resolver
/// </summary>
public interface IPySymbolResolver : ISymbolResolver
{

    Repository Repository { get; set; }

    bool Debugging { get; }

    new IScope RootScope { get; }

    new AstSource Source { get; set; }

    IPySymbol GetSymbol(IPyCompound node);

    IPySymbol[] GetSymbols(IPyCompound node);

    /// <summary>
    /// ctx is optional; the dotted-assignment loader calls this overload with null.
    /// </summary>
    IPySymbol GetSymbol(string name, PyResolverContext? ctx = null);

    IPySymbol GetSymbolBase(string name);

    IPySymbol GetSymbolFromRoot(string fullName, PyResolverContext? ctx = null);

    IPySymbol GetSymbolFromScope(IScope scope, string name);

    bool OpenScope(string name, ExceptionHandler exceptionHandler = null, System.Threading.CancellationToken cancellationToken = default);

    IPyTypeSymbol ResolveType(IPyCompound node);

    IPyTypeSymbol[] ResolveTypes(IPyCompound node);

    IPyTypeSymbol ResolveType(string name);

    IPyTypeSymbol ResolveType(IPySymbol symbol);

    IScope GetSymbolScope(string name);

    IPySymbol GetSymbolWithParent(PyTail node, PyPrimary parent);

    IPySymbol GetSymbolWithParent(PyFuncCall node, PyPrimary parent);

    bool IsTypePending(string typeFullName);

    bool IsTypePending(IPySymbol symbol);

    new TimeSpan TimeoutPerNode { get; set; }

    new long TimeoutOccursAt { get; set; }

    IEnumerable<string> FlatUnion(IEnumerable<string> types, bool isParentUnion);
}
