using System;
using System.Collections.Generic;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Resolves names and nodes to symbols against the loaded scopes.
/// </summary>
public interface ISclSymbolResolver : ISymbolResolver
{
    bool DebugMode { get; set; }
    AstSource Source { get; set; }
    IScope RootScope { get; }
    /// <summary>
    /// Time limit for resolving a single node.
    /// </summary>
    TimeSpan TimeoutPerNode { get; set; }

    ISclSymbol GetSymbol(ISclCompound node);
    /// <summary>
    /// When generateIfGeneric is true, a generic match may be returned as a concrete symbol.
    /// </summary>
    /// <remarks>With <paramref name="supportUnresolved"/> false, an unresolved placeholder found for the name counts as not found.</remarks>
    ISclSymbol GetSymbol(string name, bool generateIfGeneric = true, bool supportUnresolved = true);
    ISclSymbol GetSymbolFromFullName(string fullName);
    /// <summary>
    /// Returns whether the named scope was found and opened.
    /// </summary>
    bool OpenScope(string name, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default);
    ISclTypeSymbol ResolveType(ISclCompound node);
    /// <summary>
    /// Picks an overload by parameter types, and optionally by names, scope and number of parameter
    /// lists; a single list is the default.
    /// </summary>
    ISclFunctionSymbol GetFunctionSymbol(string name, IList<ISclSymbol> paramTypes, IList<string> paramNames = null,
        ISclScopeSymbol scope = null, int paramListCount = 1);
    /// <summary>
    /// Makes the default imports visible before resolving user code.
    /// </summary>
    void ImportDefaults();
    IScope GetSymbolScope(string name);
    /// <summary>
    /// Resolves a member relative to the expression or path it is accessed on.
    /// </summary>
    ISclSymbol GetSymbolWithParent(SclTailExpr tail, SclSimpleExprBase parent);
    ISclSymbol GetSymbolWithParent(SclPath1Id path1Id, SclPath parent);
}
