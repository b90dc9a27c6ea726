/*
 * Holds the state that the Scala symbol-table loader carries while it walks the AST. This includes
 * stacks for scopes, scope names, qualified-name parts and access modifiers, the current origin,
 * package and library, and the inheritance dependencies collected for `EndLoading`. Which scope
 * loader is active depends on `Phase`. `Clone` hands out a fresh walking state that shares the
 * dependency map, resolver, loaders and error list.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.Common.SymbolTable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SclSymbolTableLoaderContext : SearchContext, ISclSymbolTableLoaderContext
{
    public SclSymbolTableLoaderContext(ExceptionHandler exceptionHandler) : base(exceptionHandler)
    {
        AccessModifierStack = new Stack<AccessModifier>();
        // `None` is pushed at the start so `CurrentAccessModifier` can peek before any modifier
        // has been pushed.
        AccessModifierStack.Push(AccessModifier.None);
        InheritanceDependencyDict = new Dictionary<string, SymbolDependencyInfo>();
        QualifiedNameStack = new();
        ScopeNameStack = new();
        ScopeSymbolStack = new();
        ErrorList = new();
        Iteration = 0;
    }

    public SclLoaderPhase Phase { get; set; } = SclLoaderPhase.Visit_1;
    public Snowflake.SnowConvert.SparkCommon.Utils.Enums.Origin CurrentOrigin { get; set; }  = Snowflake.SnowConvert.SparkCommon.Utils.Enums.Origin.User;
    public ISclScopeLoader SymbolTableLoaderStartPhases { private get; set; }
    public ISclScopeLoader SymbolTableLoaderFinalPhase { private get; set; }
    /// <summary>
    /// The final-phase loader is used only in `Final_Visit`; every other phase uses the start-phase
    /// loader. The setters are write-only from outside, so callers reach a loader only through this
    /// property.
    /// </summary>
    public ISclScopeLoader SymbolTableLoader => Phase == SclLoaderPhase.Final_Visit ? SymbolTableLoaderFinalPhase : SymbolTableLoaderStartPhases;

    public ISclSymbolResolver SymbolResolver { get; set; }

    public Stack<ISclScopeSymbol> ScopeSymbolStack { get; }

    public ISclScopeSymbol CurrentScopeSymbol => ScopeSymbolStack?.Count > 0 ? ScopeSymbolStack?.Peek() : null;

    public Stack<string> QualifiedNameStack { get; }
    public Stack<AccessModifier> AccessModifierStack { get; }

    public AccessModifier CurrentAccessModifier => AccessModifierStack.Peek();

    public string CurrentQualifiedName
    {
        get
        {
            // A stack enumerates from the top, so the parts are reversed to read outermost first.
            // For example, pushing "a", then "b", then "c" gives "a.b.c".
            var reversedArray = QualifiedNameStack.ToArray();
            System.Array.Reverse(reversedArray);
            return string.Join('.', reversedArray);
        }
    }

    public string CurrentLibraryName { get; private set; }

    public string CurrentPackageName { get; set; }

    public Dictionary<string, SymbolDependencyInfo> InheritanceDependencyDict { get; set; }

    public bool IsCurrentParamImplicit { get; set; }

    public Stack<string> ScopeNameStack { get; }

    public string CurrentScopeName
    {
        get
        {
            // The result is null unless both the scope-symbol stack and the scope-name stack are
            // non-empty.
            return ScopeSymbolStack.Count > 0
                ? ScopeNameStack.Count > 0
                    ? ScopeNameStack.Peek()
                    : null
                : null;
        }
    }

    /// <summary>
    /// Counts the scopes of whichever loader the current phase selects.
    /// </summary>
    public int ScopeStackCount => SymbolTableLoader.ScopeStack.Count;

    public bool IsCurrentTopStatImplicit { get; set; }

    public ISclScopeSymbol CurrentImplicitType { get; set; }
    public int Iteration { get; set; }
    public ILogger Logger { get; set; }
    public Zenletia.Common.AST.AstLocatorToken CurrentLocatorToken { get; set; }
    public List<string> ErrorList { get; set; }

    public string InputFolder { get; set; }

    public void SetCurrentLibraryName(string libraryName)
    {
        CurrentLibraryName = libraryName;
        // A new library starts with an empty qualified name.
        QualifiedNameStack.Clear();
    }

    public ISclSymbolTableLoaderContext Clone()
    {
        // The clone shares the same dependency map, error list, resolver and loader instances. It
        // gets new stacks, with the access modifier reset to `None`, and fields not listed here
        // keep their defaults.
        var newContext = new SclSymbolTableLoaderContext(null)
        {
            InheritanceDependencyDict = InheritanceDependencyDict,
            Phase = Phase,
            SymbolResolver = SymbolResolver,
            SymbolTableLoaderStartPhases = SymbolTableLoaderStartPhases,
            SymbolTableLoaderFinalPhase = SymbolTableLoaderFinalPhase,
            ErrorList = ErrorList,
            Iteration = Iteration,
            CurrentOrigin = CurrentOrigin
        };
        newContext.SetCurrentLibraryName(CurrentLibraryName);
        return newContext;
    }

    public string GetLine(ISclAst node)
    {
        if (node is null)
        {
            // A null node gives the placeholder text instead of a line.
            return "NoLine";
        }
        return node.GetLine(CurrentLocatorToken);
    }
}
