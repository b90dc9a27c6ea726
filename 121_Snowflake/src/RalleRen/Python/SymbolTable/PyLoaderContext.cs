using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// Carries the shared state of every loader pass: the phase, the stack of open symbols, the stack
/// of parameter kinds and the change flags that decide whether another iteration is run.
/// </summary>
public class PyLoaderContext : SearchContext, IPyLoaderContext
{

    public PyLoaderContext(ExceptionHandler exceptionHandler) : base(exceptionHandler)
    {
        // Initial values
        HasAnyTypeBeenInferred = false;
        HasTypeFullNameChanged = false;
        Iteration = 0;
        ErrorList = new List<string>();
        Phase = PyLoaderPhase.Visit_1;
        ParameterKindStack = new Stack<PyParameterKind>();
        UsagesInventory = new PyUsagesInventory();
        ScopeStackCount = new Stack<int>();
        SymbolStack = new Stack<IPySymbol>();
        SymbolStackForParameters = new Stack<IPySymbol>();
    }

    /// <summary>
    /// Used by Clone. The lists and stacks passed in are shared with the source context, not
    /// copied.
    /// </summary>
    public PyLoaderContext(
        ExceptionHandler exceptionHandler,
        bool hasAnyTypeBeenInfered,
        bool hasTypeFullNameChanged,
        int iteration,
        ILogger logger,
        IList<string> errorList,
        Stack<PyParameterKind> parameterKindStack,
        PyLoaderPhase phase,
        PyUsagesInventory usagesInventory,
        Stack<int> scopeStackCount,
        IPySymbolResolver symbolResolver,
        Stack<IPySymbol> symbolStack,
        Stack<IPySymbol> symbolStackForParameters,
        IPyScopeLoader symbolTableLoaderStartPhases,
        IPyScopeLoader symbolTableLoaderFinalPhase,
        Origin currentOrigin,
        Repository repository
    ) : base(exceptionHandler)
    {
        HasAnyTypeBeenInferred = hasAnyTypeBeenInfered;
        HasTypeFullNameChanged = hasTypeFullNameChanged;
        Iteration = iteration;
        Logger = logger;
        ErrorList = errorList;
        ParameterKindStack = parameterKindStack;
        Phase = phase;
        UsagesInventory = usagesInventory;
        ScopeStackCount = scopeStackCount;
        SymbolResolver = symbolResolver;
        SymbolStack = symbolStack;
        SymbolStackForParameters = symbolStackForParameters;
        SymbolTableLoaderStartPhases = symbolTableLoaderStartPhases;
        SymbolTableLoaderFinalPhase = symbolTableLoaderFinalPhase;
        CurrentOrigin = currentOrigin;
        Repository = repository;
    }

    public Repository Repository { get; set; }

    /// <summary>
    ///  This flags helps to determine whether at least any type was infered
    /// </summary>
    public bool HasAnyTypeBeenInferred { get; set; }
    /// <summary>
    ///  This flags helps to determine whether the last visit of the AST modified typeFullNames
    /// </summary>
    public bool HasTypeFullNameChanged { get; set; }
    public int Iteration { get; set; }
    public ILogger Logger { get; set; }
    public IList<string> ErrorList { get; }
    public Stack<PyParameterKind> ParameterKindStack { get; }
    public PyLoaderPhase Phase { get; set; }
    public PyUsagesInventory UsagesInventory { get; }
    public Stack<int> ScopeStackCount { get; }
    public IPySymbolResolver SymbolResolver { get; set; }
    public Stack<IPySymbol> SymbolStack { get; }
    public Stack<IPySymbol> SymbolStackForParameters { get; }
    public IPyScopeLoader SymbolTableLoaderStartPhases { private get; set; }
    public IPyScopeLoader SymbolTableLoaderFinalPhase { private get; set; }
    /// <summary>
    /// The final visit writes through its own loader. Every earlier phase shares the start loader.
    /// </summary>
    public IPyScopeLoader SymbolTableLoader
    {
        get
        {
            IPyScopeLoader symbolTableLoader;
            if (Phase == PyLoaderPhase.Final_Visit)
            {
                symbolTableLoader = this.SymbolTableLoaderFinalPhase;
            }
            else
            {
                symbolTableLoader = this.SymbolTableLoaderStartPhases;
            }
            return symbolTableLoader;
        }
    }

    /// <summary>
    /// The stack is enumerated from the top down, so this is the innermost scope symbol.
    /// </summary>
    public IPyScopeSymbol CurrentScopeSymbol =>
        SymbolStack.OfType<IPyScopeSymbol>().FirstOrDefault();

    public IPySymbol CurrentSymbol => SymbolStack.FirstOrDefault();

    public IPyScopeSymbol CurrentModuleSymbol =>
        SymbolStack.OfType<PyModuleSymbol>().FirstOrDefault();

    /// <summary>
    /// The stack enumerates from the top, so the names are reversed to go from the outermost to the
    /// innermost. A module m holding function f gives "m.f".
    /// </summary>
    public string CurrentQualifiedName
    {
        get
        {
            var names = SymbolStack.Select(x => x.Name).ToArray();
            Array.Reverse(names);
            return string.Join(".", names);
        }
    }

    public string CurrentPackageName { get; private set; }

    /// <summary>
    /// Outside any star_etc construct a parameter counts as Single.
    /// </summary>
    public PyParameterKind CurrentParameterKind
    {
        get
        {
            if (ParameterKindStack.Any())
            {
                return ParameterKindStack.Peek();
            }

            return PyParameterKind.Single;
        }
    }

    public AstLocatorToken CurrentLocatorToken { get; set; }

    public string GetLine(IPy node)
    {
        return node.GetLine(CurrentLocatorToken);
    }

    public string PrefixWithCurrentQualifiedName(string name)
    {
        return NamesHelper.ConcatQualifiedName(this.CurrentQualifiedName, name);
    }

    /// <summary>
    /// A new package starts from an empty symbol stack, so qualified names never carry over from
    /// the previous module.
    /// </summary>
    public void SetCurrentPackageName(string packageName)
    {
        this.CurrentPackageName = packageName;
        this.SymbolStack.Clear();
    }

    /// <summary>
    /// The change flag is raised only when the value really differs. That lets repeated passes stop
    /// once nothing changes.
    /// </summary>
    public IPySymbolWithType SetTypeFullName(
        IPySymbolWithType symbol,
        string typeFullName
    )
    {
        if (symbol.TypeFullName == typeFullName)
        {
            return symbol;
        }

        HasTypeFullNameChanged = true;
        symbol.TypeFullName = typeFullName;
        return symbol;
    }

    /// <summary>
    ///  Update the TypeFullName of the given symbol related to the compound expression
    ///  at visit 2, this is in order to resolve the type at visit3 if needed.
    /// </summary>
    /// <param name="node"> The compound node </param>
    /// <param name="varInfo"> The name of the symbol to update his TypeFullName </param>
    /// <returns> The updated symbol.</returns>
    public IPySymbol UpdateTypeFullName(IPyCompound node, PyVariableInfo varInfo)
    {
        var symbol = SymbolResolver.GetSymbol(varInfo.Name);
        if (symbol is IPySymbolWithType tSymbol)
        {
            // First check if it is pending, else UpdateTypeFullName
            if (SymbolResolver.IsTypePending(tSymbol))
            {
                // Set it too
                string typeName = GetResolvedTypeName(node, varInfo);
                SetTypeFullName(tSymbol, typeName);
            }
            else
            {
                UpdateTypeFullName(tSymbol);
            }
        }
        // For Non IPySymbolWithType we do nothing.
        return symbol;
    }

    /// <summary>
    /// Turns a short or partial type name into the full name of the symbol it resolves to. A name
    /// with a dot is looked up from the root, any other name from the current scope.
    /// </summary>
    public IPySymbolWithType UpdateTypeFullName(IPySymbolWithType symbol)
    {
        string typeFullName = symbol.TypeFullName ?? "any";

        // Full Type Name
        if (SymbolResolver.GetSymbol(typeFullName) is IPyTypeSymbol symbolFull)
        {
            SetTypeFullName(symbol, symbolFull.FullName);
        }
        // Static type check
        else
        {
            var anySymbol = typeFullName.Contains(".")
                ? SymbolResolver.GetSymbolFromRoot(typeFullName)
                : SymbolResolver.GetSymbol(typeFullName);
            if (anySymbol != null)
            {
                SetTypeFullName(symbol, anySymbol.FullName);
            }
            else if (SymbolResolver.Debugging)
            {
                throw new InvalidOperationException($"Can't get the type named '{symbol.TypeFullName}' for symbol '{symbol.Name}'");
            }
        }

        return symbol;
    }

    /// <summary>
    /// A wildcard import keeps its ".*" suffix. The suffix is stripped for the lookup and added
    /// back afterwards, so "a.b.*" becomes the resolved name of a.b followed by ".*".
    /// </summary>
    public PyImportedSymbol UpdateSourceFullNames(PyImportedSymbol symbol)
    {
        var key = ".*";

        for (var i = 0; i < symbol.SourceFullNames.Count; i++)
        {
            // in python it may import a module, like import os.path
            // we try to update the name in case it's actually a symbol
            var sourceFullName = symbol.SourceFullNames[i];

            var hasKey = sourceFullName.EndsWith(key);
            if(hasKey)
            {
                sourceFullName = sourceFullName.Remove(sourceFullName.Length - key.Length);
            }

            var actualSourceSymbol = SymbolResolver.GetSymbol(sourceFullName);

            if (actualSourceSymbol != null)
            {
                sourceFullName = actualSourceSymbol.FullName;
                // A source whose type is still pending is left unchanged for a later iteration.
                if (SymbolResolver.IsTypePending(sourceFullName))
                {
                    continue;
                }

                var newSourceFullName = hasKey ? sourceFullName + key : sourceFullName;

                // Only a real change sets the flag, so iterations can settle.
                if (symbol.SourceFullNames[i] != newSourceFullName)
                {
                    symbol.SourceFullNames[i] = newSourceFullName;
                    HasTypeFullNameChanged = true;
                }
            }
            else if (SymbolResolver.Debugging)
            {
                throw new InvalidOperationException($"Can't get the type named '{symbol.SourceFullNames[i]}' for symbol '{symbol.Name}'");
            }
        }

        return symbol;
    }

    /// <summary>
    /// Symbols are added to the table only in the first pass. Later passes just reopen the scope
    /// that already exists in the resolver.
    /// </summary>
    public bool Open(IPySymbol symbol, bool isScope)
    {
        bool wasSymbolLoaderOpened = false;
        try
        {
            if (Phase == PyLoaderPhase.Visit_1)
            {
                SymbolTableLoader.AddSymbol(symbol);
            }
            if (isScope)
            {
                wasSymbolLoaderOpened = SymbolResolver.OpenScope(symbol.Name);
                if (!wasSymbolLoaderOpened)
                {
                    throw new InvalidOperationException($"Scope with name '{symbol.Name}' could not be opened.");
                }

                SymbolStack.Push(symbol);
            }
        }
        catch (Exception)
        {
            // When a later step fails, an opened scope is closed again before the exception is
            // rethrown, so the resolver's scope depth stays balanced.
            if (wasSymbolLoaderOpened)
            {
                // The scope was opened before the failure, so it is closed again.
                SymbolResolver.CloseScope();
            }

            throw;
        }

        return wasSymbolLoaderOpened;
    }

    /// <summary>
    /// Must mirror Open with the same isScope value. Otherwise the loader, the resolver and the
    /// symbol stack fall out of step.
    /// </summary>
    public void Close(bool isScope)
    {
        if (isScope)
        {
            if (Phase == PyLoaderPhase.Visit_1)
                SymbolTableLoader.CloseScope();
            SymbolResolver.CloseScope();

            SymbolStack.Pop();
        }
    }

    /// <summary>
    /// The clone shares the lists, the stacks and the resolver. Setting the package name clears the
    /// shared symbol stack as well.
    /// </summary>
    public IPyLoaderContext Clone()
    {
        var context = new PyLoaderContext(null,
            HasAnyTypeBeenInferred,
            HasTypeFullNameChanged,
            Iteration,
            Logger,
            ErrorList,
            ParameterKindStack,
            Phase,
            UsagesInventory,
            ScopeStackCount,
            SymbolResolver,
            SymbolStack,
            SymbolStackForParameters,
            SymbolTableLoaderStartPhases,
            SymbolTableLoaderFinalPhase,
            CurrentOrigin,
            Repository);
        context.SetCurrentPackageName(CurrentPackageName);
        return context;
    }

    public Snowflake.SnowConvert.SparkCommon.Utils.Enums.Origin CurrentOrigin { get; set; }
        = (SparkCommon.Utils.Enums.Origin)2;

    /// <summary>
    /// Uses the symbol resolver to find the type fullname of the given compound node,
    /// based in the variable information of the provided node at visit 2, if there is something wrong
    /// it will return any.
    /// </summary>
    /// <param name="node">A compound node</param>
    /// <param name="varInfo">Varible information for the node.</param>
    /// <returns>A string representing the type fullname.</returns>
    private string GetResolvedTypeName(IPyCompound node, PyVariableInfo varInfo)
    {
        string typeName;
        // Resolve the type for the compound.
        var type = SymbolResolver.ResolveType(node);

        // If it is more than 1 variable we'll try to get the type of each variable.
        if (varInfo.Length > 1)
        {
            if (type is PyConcreteSymbol tupleType &&
                // Is a tuple?
                tupleType.FullName.StartsWith("tuple") &&
                // If the variable index exists?
                varInfo.Index < tupleType.TypeParameterNames.Length)
            {
                // A starred variable gets a list type built from the tuple types it may take.
                if (varInfo.IsStar)
                {
                    typeName = GetResolvedStarTypeName(tupleType, varInfo);
                }
                // if not * then get the type based on the position of the variable.
                else
                {
                    // a,b = value, a.type = tuple.type[0]
                    // a,b,c = value, a.type = tuple.type[0]
                    if (varInfo.FromStart)
                    {
                        typeName = tupleType.TypeParameterNames[varInfo.Index];
                    }
                    // a,b = value, b.type = tuple.type[1]
                    // a,b,c = value, b.type = tuple.type[1]
                    else
                    {
                        // Counts from the end of the tuple for variables after a star. With a, *b,
                        // c = (1, 2, 3, 4), the variable c has Index 2 and Length 3, giving 2 + (4
                        // - 3) = 3.
                        var toSustract = tupleType.TypeParameterNames.Length - varInfo.Length;
                        var index = varInfo.Index + toSustract;

                        typeName = tupleType.TypeParameterNames[index];
                    }
                }
            }
            else
            {
                typeName = type?.FullName ?? "any";
            }
        }
        else
        {
            typeName = type?.FullName ?? "any";
        }

        return typeName;
    }

    /// <summary>
    /// If the type is a tuple and the variable is starred, like 'a,*b = (1, 2.3, 'c')', this function
    /// computes the types the variable may take based on the position of the star and
    /// the number of variables, and returns a list of that type, or a list of any
    /// when there is more than one.
    /// </summary>
    /// <param name="tupleType"> A concrete tuple type</param>
    /// <param name="varInfo"> Information of the variable </param>
    /// <returns> A list type based on the star variable and the tuple.</returns>
    private string GetResolvedStarTypeName(PyConcreteSymbol tupleType, PyVariableInfo varInfo)
    {
        string[] possibleTypeParameters;

        // With the star first, all but the trailing Length - 1 elements can fall to it. Three
        // elements and two variables give Take(2).
        if (varInfo.Index == 0)
        {
            // 1,2.3,'c'
            possibleTypeParameters = tupleType.TypeParameterNames.ToArray();
            // 3 - (3 -1)  = 3 - 2 = 1
            var baseIndex = possibleTypeParameters.Length - (varInfo.Length - 1);
            // 1,2.3,'c'.take(1) => 1
            possibleTypeParameters = possibleTypeParameters.Take(baseIndex).Distinct().ToArray();
        }
        else
        {
            // Discard from the first variable to the position of star.
            // 1, 2.3, c, skip(1) = 2.3, 'c'
            possibleTypeParameters = tupleType.TypeParameterNames.Skip(varInfo.Index)
                .Take(tupleType.TypeParameterNames.Length - (varInfo.Length - 1)).Distinct().ToArray();
        }

        // Differing element types collapse to list of any. Identical ones are merged by Distinct
        // to a single parameter.
        if (possibleTypeParameters.Length > 1)
        {
            possibleTypeParameters = new[] { "any" };
        }

        var list = new PyConcreteSymbol(
            SymbolResolver.GetSymbol("list") as PyClassSymbol, possibleTypeParameters
        );

        return list.PrintFullName()!;
    }
}
