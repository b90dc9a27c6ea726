/*
 * Builds and revisits function symbols across the multi-phase Python symbol loading. Visit1
 * creates a PyFunctionSymbol with its return-type hint and static flag, opens it as a scope and
 * pushes it on the parameter stack, where parameter loaders push their own symbols on top;
 * ExitNode1 pops those parameters and then the function. Later phases look the symbol up again and
 * reopen its scope: Visit2 settles its type name, and Visit4 fills parameters still typed "any"
 * from types recorded at call sites. Each Visit opens one scope that the matching exit closes, so
 * nested nodes resolve inside the function.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    [Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyFunDefLoader : PyLoaderDelegate<PyFuncDef>
    {
        /// <summary>
        /// True makes each Open and Close in this loader push and pop a scope, so names defined
        /// inside the function are qualified under it.
        /// </summary>
        protected override bool IsScope => true;

        protected override void Visit1(PyFuncDef node, IPyLoaderContext ctx)
        {
            string name = node.GetName();
            string returnType = GetReturnTypeHintName(node, ctx);
            // A static method in Python is a class-level method that does not operate on a class instance
            bool isStaticMethod = node.Decorators.HasValue && node.Decorators.Value.Decorator.Any(x => x.GetName() == "staticmethod");
            // The full name is the function name prefixed with the enclosing qualified name, and
            // the static flag is set only by a decorator named exactly "staticmethod".
            PyFunctionSymbol symbol = new(name, ctx.PrefixWithCurrentQualifiedName(name), ctx.CurrentPackageName, ctx.Repository, ctx.CurrentOrigin, returnType, isStaticMethod);
            ctx.Open(symbol, IsScope);

            // Keep track of all parameters
            ctx.SymbolStackForParameters.Push(symbol);
        }

        protected override void ExitNode1(PyFuncDef node, IPyLoaderContext ctx)
        {
            ctx.Close(IsScope);

            // Remove the parameter stack
            PopWhileType<PyParameterSymbol>(ctx);
            // After PopWhileType the function symbol pushed in Visit1 is on top, so popping it
            // leaves the stack as the enclosing node found it.
            ctx.SymbolStackForParameters.Pop();
        }

        protected override void Visit2(PyFuncDef node, IPyLoaderContext ctx)
        {
            // Visit2 looks the symbol up by node, so it depends on Visit1 having registered one
            // for this node.
            IPySymbol symbol = ctx.SymbolResolver.GetSymbol(node);
            ctx.Open(symbol, IsScope);

            // Assign TypeFullName
            if (symbol is IPySymbolWithType symbolWithType)
            {
                if (ctx.SymbolResolver.IsTypePending(symbolWithType))
                {
                    // A pending type is resolved from the node itself; when resolution yields
                    // nothing the type becomes "any".
                    string symbolType = ctx.SymbolResolver.ResolveType(node)?.FullName ?? "any";
                    ctx.SetTypeFullName(symbolWithType, symbolType);
                }
                else
                {
                    ctx.UpdateTypeFullName(symbolWithType);
                }
            }
        }

        /// <summary>
        /// Shared exit for phases 2, 3, 4 and the final phase; it only closes the scope the
        /// matching Visit reopened.
        /// </summary>
        protected override void ExitNode2(PyFuncDef node, IPyLoaderContext ctx) => ctx.Close(IsScope);

        protected override void Visit3(PyFuncDef node, IPyLoaderContext ctx)
        {
            // Phase 3 only reopens the function scope so names in the body resolve relative to it.
            IPySymbol symbol = ctx.SymbolResolver.GetSymbol(node);
            ctx.Open(symbol, IsScope);
        }

        protected override void ExitNode3(PyFuncDef node, IPyLoaderContext ctx) => ExitNode2(node, ctx);

        protected override void Visit4(PyFuncDef node, IPyLoaderContext ctx)
        {
            // Infer types for parameters and return type
            string name = node.GetName();
            // Unlike Visit2 and Visit3 the symbol is looked up by name, and a miss throws with the
            // name, phase and node type.
            IPySymbol symbol = ctx.SymbolResolver.GetSymbol(name);
            if (symbol is null)
            {
                throw new InvalidOperationException($"Can not resolve symbol with name '{name}' at Phase '{ctx.Phase}' for node of type '{node.GetType().FullName}'.");
            }

            // Inference runs only for functions that have at least one recorded usage.
            if (symbol is PyFunctionSymbol functionSymbol && ctx.UsagesInventory.GetUsages(symbol.FullName).Any())
            {
                // Only update parameters with 'any' type
                IList<PyParameterSymbol> paramSymbols = GetParameterSymbols(functionSymbol);
                // If every parameter already has a concrete type the usages inventory is not
                // queried.
                if (paramSymbols.Any(s => s.TypeFullName == "any"))
                {
                    string[] inferredTypeNames = ctx.UsagesInventory.GetInferredParameterTypes(functionSymbol.FullName, ctx);
                    UpdateParameterTypes(paramSymbols, inferredTypeNames, ctx);
                }
            }
            ctx.Open(symbol, IsScope);
        }

        protected override void ExitNode4(PyFuncDef node, IPyLoaderContext ctx) => ExitNode2(node, ctx);

        #region Final phase

        /// <summary>
        /// The final phase behaves like phase 3 and only reopens the scope.
        /// </summary>
        protected override void FinalVisit(PyFuncDef node, IPyLoaderContext ctx) => Visit3(node, ctx);

        protected override void FinalExitNode(PyFuncDef node, IPyLoaderContext ctx) => ExitNode2(node, ctx);

        #endregion

        /// <summary>
        /// Used with PyParameterSymbol to drop the parameter symbols sitting above the function
        /// symbol on the parameter stack.
        /// </summary>
        private void PopWhileType<T>(IPyLoaderContext ctx)
        {
            // Remove the parameter stack
            while (ctx.SymbolStackForParameters.Peek() is T)
            {
                ctx.SymbolStackForParameters.Pop();
            }
        }

        /// <summary>
        /// Takes the type from the "-&gt;" annotation first, then from a function type comment,
        /// else returns "any"; it throws outside Visit_1 because "Self" is replaced using the
        /// current scope symbol at that moment.
        /// </summary>
        private string GetReturnTypeHintName(PyFuncDef node, IPyLoaderContext ctx)
        {
            if (ctx.Phase != PyLoaderPhase.Visit_1)
            {
                throw new InvalidOperationException("This method should be used just at Visit1");
            }

            if (node.ArrowExpr.HasValue)
            {
                string typeName = node.ArrowExpr.Value.GetName();
                // At this point, the parent is the class symbol of the function
                if (typeName.Contains("Self"))
                {
                    // For example, with current scope "pkg.Shape", "Self" becomes "pkg.Shape" and
                    // "list[Self]" becomes "list[pkg.Shape]".
                    typeName = typeName.Replace("Self", ctx.CurrentScopeSymbol.FullName);
                }
                else if (typeName.Contains("TypeGuard"))
                {
                    // Any annotation containing TypeGuard, such as "TypeGuard[int]", is reduced to
                    // "bool".
                    typeName = "bool";
                }
                return typeName;
            }

            // Infer the type from the type comment
            if (node.FuncTypeComment.HasValue)
            {
                return node.FuncTypeComment.Value.GetTypeName();
            }
            return "any";
        }

        private IList<PyParameterSymbol> GetParameterSymbols(PyFunctionSymbol symbol)
        {
            // The order of this list is matched positionally against inferred call-argument types
            // in UpdateParameterTypes.
            return symbol.NamedSymbols().OfType<PyParameterSymbol>().ToList();
        }

        /// <summary>
        /// Matches inferred types to parameters by position while skipping "self", since recorded
        /// call arguments do not include it. Trace: parameters [self, a, b] typed "any" with
        /// inferred ["int", "None"]; self drops the index to -1 and the loop step brings it back to
        /// 0, a takes "int", and b meets "None" and stays "any". Parameters beyond the inferred
        /// array keep their type.
        /// </summary>
        private void UpdateParameterTypes(IList<PyParameterSymbol> paramSymbols, string[] inferredTypeNames, IPyLoaderContext ctx)
        {
            int defaultTypeIndex = 0;
            for (int paramsIndex = 0; paramsIndex < paramSymbols.Count; paramsIndex++, defaultTypeIndex++)
            {
                PyParameterSymbol paramSymbol = paramSymbols[paramsIndex];
                if (paramSymbol.Name == "self")
                {
                    defaultTypeIndex--;
                    continue;
                }
                if (defaultTypeIndex >= inferredTypeNames.Length)
                {
                    continue;
                }
                string inferredTypeName = inferredTypeNames[defaultTypeIndex];
                if (string.Equals(inferredTypeName, "None"))
                {
                    continue;
                }
                // Only parameters still typed "any" are overwritten.
                if (paramSymbol.TypeFullName != "any" || paramSymbol.TypeFullName == inferredTypeName)
                {
                    continue;
                }
                paramSymbol.TypeFullName = inferredTypeName;
                ctx.HasAnyTypeBeenInferred = true;
            }
        }
    }
}
