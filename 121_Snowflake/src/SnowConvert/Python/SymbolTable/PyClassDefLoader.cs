/*
 * Loader for Python class definitions, exported for composition under the SymbolLoader contract.
 * The first pass creates or reuses the class symbol, records its base classes and type parameters,
 * opens it as a scope and pushes it on the parameter symbol stack. Its exit closes the scope and
 * pops that stack, so each Visit1 must be paired with ExitNode1. The later passes only look the
 * class up by name and reopen it as the scope, so they depend on the first pass having registered
 * it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// Represents a loader for PyClassDef nodes.
/// </summary>
[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class PyClassDefLoader : PyLoaderDelegate<PyClassDef>
{
    protected override bool IsScope => true;

    protected override void Visit1(
        PyClassDef node,
        IPyLoaderContext ctx)
    {
        var name = node.GetName();
        var qualifiedName = ctx.PrefixWithCurrentQualifiedName(name);
        // An existing symbol is reused only when it is a PyClassSymbol with exactly this qualified
        // name; otherwise a new one is built with the current package and origin. Only newly built
        // symbols get base class information.
        PyClassSymbol symbol = ctx.SymbolResolver.GetSymbolFromRoot(qualifiedName) as PyClassSymbol;
        if (symbol == null || symbol.FullName != qualifiedName)
        {
            symbol = new PyClassSymbol(
                name,
                qualifiedName,
                ctx.CurrentPackageName,
                ctx.Repository,
                ctx.CurrentOrigin
            );
            GetBaseClassInfo(node, symbol);
        }

        ctx.Open(symbol, IsScope);
        ctx.SymbolStackForParameters.Push(symbol);
        // A reused symbol supplies the TypeParameters recorded when it was first loaded. Each
        // parameter becomes a PyTypeParameterSymbol whose name and full name are both the bare
        // parameter name.
        AddTypeParameters(symbol.TypeParameters, ctx);
    }

    private void GetBaseClassInfo(
        PyClassDef node,
        PyClassSymbol symbol)
    {
        // Base names come from the class's argument list, with empty names dropped. For a base
        // written as Generic[T,K], GetNamePart puts "Generic" in the base list and
        // GetTypeParameters yields T and K. The HashSet keeps each parameter once even when
        // several bases repeat it, and IsGeneric is true when at least one parameter was found.
        // Without arguments the symbol keeps the values it was built with.
        if (HasTailArguments(node))
        {
            var baseClassNames = node.TailArguments.Value
                .GetNames()
                .Where(t => !string.IsNullOrEmpty(t));

            var baseClassNameList = new List<string>();
            var typeParameters = new HashSet<string>(); // Dedupped list of type parameters
            foreach (var name in baseClassNames)
            {
                var baseClassName = GenericsHelper.GetNamePart(name);
                baseClassNameList.Add(baseClassName);
                foreach (var typeParameter in GenericsHelper.GetTypeParameters(name))
                {
                    typeParameters.Add(typeParameter);
                }
            }

            symbol.BaseClassFullNameList = baseClassNameList.ToArray();
            symbol.TypeParameters = typeParameters.ToArray();
            symbol.IsGeneric = typeParameters.Count > 0;
        }
    }

    private void AddTypeParameters(string[] typeParameterNames, IPyLoaderContext ctx)
    {
        foreach (var typeParameterName in typeParameterNames)
        {
            var typeParameterSymbol = new PyTypeParameterSymbol(typeParameterName, typeParameterName,
                ctx.CurrentPackageName, ctx.CurrentOrigin);
            ctx.SymbolTableLoader.AddSymbol(typeParameterSymbol);
        }
    }

    /// <summary>
    /// Both the optional argument clause and its optional arguments must be present before Value is
    /// read.
    /// </summary>
    private bool HasTailArguments(PyClassDef node) =>
        node.TailArguments.HasValue && node.TailArguments.Value.Arguments.HasValue;

    protected override void ExitNode1(PyClassDef node, IPyLoaderContext ctx)
    {
        ctx.Close(IsScope);
        ctx.SymbolStackForParameters.Pop();
    }

    protected override void Visit2(
        PyClassDef node,
        IPyLoaderContext ctx)
    {
        var name = node.GetName();
        // The lookup uses the bare class name through the current scope rather than the qualified
        // name used in the first pass. A failed lookup or a result that is not a class symbol
        // passes null to Open.
        var classSymbol = ctx.SymbolResolver.GetSymbol(name) as PyClassSymbol;
        ctx.Open(classSymbol, IsScope);
    }

    protected override void ExitNode2(PyClassDef node, IPyLoaderContext ctx)
    {
        ctx.Close(IsScope);
    }

    /// <summary>
    /// The third, fourth and final passes behave exactly as the second pass.
    /// </summary>
    protected override void Visit3(
        PyClassDef node,
        IPyLoaderContext ctx)
    {
        Visit2(node, ctx);
    }

    protected override void ExitNode3(PyClassDef node, IPyLoaderContext ctx)
    {
        ExitNode2(node, ctx);
    }

    protected override void Visit4(
        PyClassDef node,
        IPyLoaderContext ctx)
    {
        Visit2(node, ctx);
    }

    protected override void ExitNode4(PyClassDef node, IPyLoaderContext ctx)
    {
        ExitNode2(node, ctx);
    }

    protected override void FinalVisit(
        PyClassDef node,
        IPyLoaderContext ctx)
    {
        Visit2(node, ctx);
    }

    protected override void FinalExitNode(PyClassDef node, IPyLoaderContext ctx)
    {
        ExitNode2(node, ctx);
    }
}
