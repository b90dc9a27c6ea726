/*
 * Declares the shared state that symbol loader delegates read and change while walking a Python
 * AST. It covers the current phase and iteration; stacks of open symbols, scope counts and
 * parameter kinds; and the current scope, module, package, origin and qualified name. It also
 * holds a repository, a logger, an error list and a usages inventory. Loaders build full names
 * with PrefixWithCurrentQualifiedName and record types through SetTypeFullName and
 * UpdateTypeFullName. Two settable flags tell whether any type was inferred or a type full name
 * changed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public interface IPyLoaderContext : IExtensibleAstDelegateContext, ICompositeAwareContext
{

    PyUsagesInventory UsagesInventory { get; }

    bool HasAnyTypeBeenInferred { get; set; }

    bool HasTypeFullNameChanged { get; set; }

    AstLocatorToken CurrentLocatorToken { get; set; }

    Zenletia.Common.Store.Repository Repository { get; set; }

    ILogger Logger { get; set; }

    IList<string> ErrorList { get; }

    IPyScopeLoader SymbolTableLoader { get; }

    IPySymbolResolver SymbolResolver { get; set; }

    PyLoaderPhase Phase { get; set; }

    int Iteration { get; set; }

    IPyScopeSymbol CurrentScopeSymbol { get; }

    IPySymbol CurrentSymbol { get; }

    IPyScopeSymbol CurrentModuleSymbol { get; }

    Origin CurrentOrigin { get; set; }

    Stack<int> ScopeStackCount { get; }

    Stack<IPySymbol> SymbolStack { get; }

    Stack<IPySymbol> SymbolStackForParameters { get; }

    string CurrentQualifiedName { get; }

    string CurrentPackageName { get; }

    Stack<PyParameterKind> ParameterKindStack { get; }

    PyParameterKind CurrentParameterKind { get; }

    string GetLine(IPy node);

    string PrefixWithCurrentQualifiedName(string name);

    void SetCurrentPackageName(string packageName);

    IPySymbolWithType SetTypeFullName(IPySymbolWithType symbol, string typeFullName);

    IPySymbol UpdateTypeFullName(IPyCompound node, PyVariableInfo varInfo);

    IPySymbolWithType UpdateTypeFullName(IPySymbolWithType symbol);

    PyImportedSymbol UpdateSourceFullNames(PyImportedSymbol symbol);

    /// <summary>
    /// Takes a symbol and an isScope flag. The base variable loader opens one symbol per name on
    /// each visit and closes one per name on the matching exit.
    /// </summary>
    bool Open(IPySymbol symbol, bool isScope);

    void Close(bool isScope);

    IPyLoaderContext Clone();

}
