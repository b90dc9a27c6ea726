using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class PyForLoader : PyLoaderDelegate<PyFor>
{
    /// <summary>
    /// The loop variable is registered with type any in the first pass. Only the first name is
    /// used, so for a, b in x records only a.
    /// </summary>
    protected override void Visit1(PyFor node, IPyLoaderContext ctx)
    {
        string name = node.GetNames().FirstOrDefault();
        string key = ctx.PrefixWithCurrentQualifiedName(name);
        string type = "any";

        var variableSymbol = new PyVariableSymbol(name, key, ctx.CurrentPackageName, ctx.CurrentOrigin, type, PyVariableKind.Local);
        ctx.Open(variableSymbol, IsScope);
    }

    protected override void ExitNode1(PyFor node, IPyLoaderContext ctx)
    {
        ctx.Close(IsScope);
    }

    /// <summary>
    /// In the second pass the symbol from the first pass is looked up again and its type is either
    /// inferred from the iterable or normalised to a full name.
    /// </summary>
    protected override void Visit2(PyFor node, IPyLoaderContext ctx)
    {
        string name = node.GetNames().FirstOrDefault();
        var symbol = ctx.SymbolResolver.GetSymbol(name);

        if (symbol is IPySymbolWithType tSymbol)
        {
            if (ctx.SymbolResolver.IsTypePending(tSymbol))
            {
                string typeName = ResolveTypeName(node, ctx);
                ctx.SetTypeFullName(tSymbol, typeName);
            }
            else
            {
                ctx.UpdateTypeFullName(tSymbol);
            }

            // The scope is opened only when a typed symbol was found. Close in ExitNode2 still
            // pops, so a missing symbol leaves the open and close calls uneven.
            ctx.Open(symbol, IsScope);
        }
    }

    protected override void ExitNode2(PyFor node, IPyLoaderContext ctx)
    {
        ctx.Close(IsScope);
    }

    /// <summary>
    /// Resolve the type name of the variables at for
    /// example var a,b and the expression is c then
    /// this method will return a string that could be
    /// str,any depending of the type of 'c' variable.
    /// </summary>
    /// <param name="node">For node</param>
    /// <param name="ctx">Loader context</param>
    /// <returns>Type of the variables.</returns>
    /// <exception cref="InvalidOperationException">
    /// This method should be used just in Visit2.
    /// </exception>
    private string ResolveTypeName(PyFor node, IPyLoaderContext ctx)
    {
        if (ctx.Phase == PyLoaderPhase.Visit_2)
        {
            string iteratorName = node.StarExprs.GetNames().FirstOrDefault();
            string iteratorType = (ctx.SymbolResolver.GetSymbol(iteratorName, null)
                as IPySymbolWithType)
                ?.TypeFullName
                ?? "any";

            // A generic iterable gives its type parameters joined by commas. For example, a type
            // with parameters str and int yields "str,int".
            if (GenericsHelper.IsGeneric(iteratorType))
            {
                return string.Join(",", GenericsHelper.GetTypeParameters(iteratorType)) ?? "any";
            }

            return iteratorType;
        }
        else
        {
            // The iterable's symbol only has a type from the second pass onward, so any other
            // phase is rejected.
            throw new InvalidOperationException("This method should be used just at Visit2");
        }
    }
}
