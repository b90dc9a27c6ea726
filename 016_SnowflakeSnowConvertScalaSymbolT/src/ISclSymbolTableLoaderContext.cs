/*
 * Holds the shared state of a symbol-table load. It has four stacks, for scope names, scope
 * symbols, qualified names and access modifiers, and each stack has a matching Current property.
 * It also holds the loader and resolver, the current phase and iteration, the origin, library and
 * package, the implicit flags, an error list and the input folder. Clone returns another context
 * of the same type.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public interface ISclSymbolTableLoaderContext : IExtensibleAstDelegateContext, ISearchContext
{
    Stack<AccessModifier> AccessModifierStack { get; }
    Stack<string> ScopeNameStack { get; }
    string CurrentScopeName { get; }
    ILogger Logger { get; set; }
    int ScopeStackCount { get; }
    ISclScopeLoader SymbolTableLoader { get; }
    ISclSymbolResolver SymbolResolver { get; set; }
    AstLocatorToken CurrentLocatorToken { get; set; }
    /// <summary>
    /// Takes the SclLoaderPhase values Visit_1, Visit_2 and Final_Visit.
    /// </summary>
    SclLoaderPhase Phase { get; set; }
    Stack<ISclScopeSymbol> ScopeSymbolStack { get; }
    ISclScopeSymbol CurrentScopeSymbol { get; }
    /// <summary>
    /// The explicit public is the same access that interface members already have by default.
    /// </summary>
    public AccessModifier CurrentAccessModifier { get; }
    Origin CurrentOrigin { get; set; }
    Dictionary<string, SymbolDependencyInfo> InheritanceDependencyDict { get; }
    Stack<string> QualifiedNameStack { get; }
    string CurrentQualifiedName { get; }
    string CurrentLibraryName { get; }
    string CurrentPackageName { get; set; }
    bool IsCurrentParamImplicit { get; set; }
    bool IsCurrentTopStatImplicit { get; set; }
    ISclScopeSymbol CurrentImplicitType { get; set; }
    List<string> ErrorList { get; set; }
    string InputFolder { get; set; }
    int Iteration { get; set; }

    /// <summary>
    /// The library name is set through this method, while the package name has a property setter.
    /// </summary>
    void SetCurrentLibraryName(string libraryName);
    ISclSymbolTableLoaderContext Clone();
    string GetLine(ISclAst node);
}
