/*
 * Loads the dotted target of a PyAssignSingleSubs node as a variable of the class that its object
 * part resolves to. Visit1 resolves the object path to a symbol and then to that symbol's type.
 * When the type is a scope symbol, the variable is added directly to it rather than opened on the
 * context. Visit2 passes the whole dotted name to the type update and opens nothing, so both exit
 * hooks stay empty.
 */
using System;
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;
using System.ComponentModel.Composition;
namespace Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable
{
    [Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyAssignSingleSubsLoader: PyVariableLoader<PyAssignSingleSubs>
    {
        protected override void
        Visit1(PyAssignSingleSubs node, IPyLoaderContext ctx)
        {
            // For "self.count", objectPath is "self" and varName is "count". A name without a dot
            // leaves objectPath empty.
            var nameParts = node.GetName().Split('.');
            var objectPath = string.Join(".", nameParts.Take(nameParts.Length - 1));
            var varName = nameParts.LastOrDefault();

            IPySymbol objectSymbol = ctx.SymbolResolver.GetSymbol(objectPath, null);
            IPyScopeSymbol classScope = ctx.SymbolResolver.ResolveType(objectSymbol) as IPyScopeSymbol;
            // If the resolved type isn't an IPyScopeSymbol, the target is skipped and no symbol is
            // added.
            if (classScope == null)
            {
                return;
            }
            string fullName = classScope.FullName + "." + varName;
            var typeHint = GetTypeHintName(node, ctx);
            var varKind = GetVariableKind(classScope);

            PyVariableSymbol variableSymbol = new PyVariableSymbol(varName, fullName, classScope.PackageName, classScope.Origin, typeHint, varKind);
            classScope.AddSymbol(variableSymbol);
        }

        protected override void
        ExitNode1(PyAssignSingleSubs node, IPyLoaderContext ctx)
        {

        }

        protected override void
        Visit2(PyAssignSingleSubs node, IPyLoaderContext ctx)
        {
            var typeFullName = node.GetName();
            ctx.UpdateTypeFullName(node, new PyVariableInfo(typeFullName));
        }

        protected override void
        ExitNode2(PyAssignSingleSubs node, IPyLoaderContext ctx)
        {
        }

        protected override string
        GetTypeHintName(PyAssignSingleSubs node, IPyLoaderContext ctx)
        {
            if (ctx.Phase == PyLoaderPhase.Visit_1)
            {
                return node.TypeHint.GetName();
            }
            throw new InvalidOperationException("This method should be used just at Visit1");
        }
    }
}
