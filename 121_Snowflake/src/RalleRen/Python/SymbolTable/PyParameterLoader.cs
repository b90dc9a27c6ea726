using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    [Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyParameterLoader : PyLoaderDelegate<PyParam>
    {
        /// <summary>
        /// Creates the parameter and pushes it above its function on the parameter stack.
        /// </summary>
        protected override void Visit1(PyParam node, IPyLoaderContext ctx)
        {
            string name = node.GetName();
            string typeName = GetTypeHintName(node, ctx);
            PyParameterSymbol symbol = new(name, ctx.PrefixWithCurrentQualifiedName(name), ctx.CurrentPackageName, ctx.CurrentOrigin, ctx.CurrentParameterKind, typeName);
            ctx.Open(symbol, IsScope);

            ctx.SymbolStackForParameters.Push(symbol);

            // Assign self type if needed
            if (!(ctx.CurrentSymbol is PyFunctionSymbol functionSymbol && functionSymbol.IsStatic))
            {
                string currentTypeName = GetOwnerClassName(ctx);
                // The first parameter of a non-static method inside a class is typed as that
                // class, whatever its name.
                var isSelf = ParameterIndex(ctx) == 1 && currentTypeName is not null;
                if (isSelf)
                {
                    ctx.SetTypeFullName(symbol, currentTypeName);
                }
            }
        }

        protected override void ExitNode1(PyParam node, IPyLoaderContext ctx)
        {
            ctx.Close(IsScope);
        }

        protected override void Visit2(PyParam node, IPyLoaderContext ctx)
        {
            string name = node.GetName();
            // Phase 2 updates the parameter's type through a lookup descriptor built from its
            // name.
            IPySymbol symbol = ctx.UpdateTypeFullName(node, new(name, false, 0, 1, true));
            ctx.Open(symbol, IsScope);
        }

        protected override void ExitNode2(PyParam node, IPyLoaderContext ctx) => ctx.Close(IsScope);

        /// <summary>
        /// Counts the parameters from the top of the stack down to the function, so the current
        /// parameter is 1.
        /// </summary>
        private int ParameterIndex(IPyLoaderContext ctx)
        {
            // Top symbol is the parameter symbol itself so parameterIndex starts at one
            int parameterIndex = 0;
            
            foreach (var symbol in ctx.SymbolStackForParameters)
            {
                if (symbol is not PyParameterSymbol)
                {
                    break;
                }
                parameterIndex++;
            }
            return parameterIndex;
        }

        /// <summary>
        /// Walks past the parameters to the function; the entry just below it must be a class,
        /// otherwise the result is null.
        /// </summary>
        private string GetOwnerClassName(IPyLoaderContext ctx)
        {
            var functionSymbolImpact = false;
            foreach (var symbol in ctx.SymbolStackForParameters)
            {
                if (functionSymbolImpact)
                {
                    return symbol is PyClassSymbol ? symbol.FullName : null;
                }

                if (symbol is PyFunctionSymbol)
                {
                    functionSymbolImpact = true;
                }
                else if (symbol is not PyParameterSymbol)
                {
                    break;
                }
            }
            return null;
        }

        private string GetTypeHintName(PyParam node, IPyLoaderContext ctx)
        {
            if (ctx.Phase != PyLoaderPhase.Visit_1)
            {
                throw new InvalidOperationException("This method should be used just at Visit1");
            }
            
            string typeName = node.GetTypeName();
            if (typeName is null)
            {
                return null;
            }

            // At this point, the parent is the class symbol of the function
            // Inner funcdef classes could not follow this rule
            // We need to use templates to indicate the correct class in this situation
            if (typeName.Contains("Self"))
            {
                var ownerClassName = GetOwnerClassName(ctx);
                // When there is no owning class, ownerClassName is null and Replace removes
                // "Self".
                typeName = typeName.Replace("Self", ownerClassName);
            }

            // As with return types, sorting of unions can not be ensured
            if (typeName.Contains('|'))
            {
                // At this moment no so many members were used in unions.
                // If this could change we should consider a sort-type helper.
                string[] sortedMemberNames = [.. typeName.Split('|').OrderBy(t => t)];
                // Members are sorted so that "int | str" and "str | int" produce the same
                // typing.Union name.
                typeName = GenericsHelper.BuildGenericName("typing.Union", sortedMemberNames);
            }

            return typeName;
        }
    }
}
