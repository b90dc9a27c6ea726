/*
 * Base loader for nodes that declare variables, with a visit hook and an exit hook for each of two
 * phases. In Visit1, every name from GetVariableNames becomes a PyVariableSymbol, qualified by the
 * current scope and tagged with its type hint and kind, and is opened on the context. Visit2 opens
 * whatever symbol the context's type update returns. Each exit hook calls GetVariableNames again
 * and closes once per name, so it must yield the same count on every call for a given node.
 */
using System;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.SymbolTable;

namespace Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable
{
    public abstract class PyVariableLoader<T> : PyLoaderDelegate<T> where T : class, IPyVariableDecl
    {
        protected override void
        Visit1(T node, IPyLoaderContext ctx)
        {

            foreach (var varInfo in GetVariableNames(node))
            {
                var varName = varInfo.Name;
                var nameFullName = ctx.PrefixWithCurrentQualifiedName(varName);
                // Read only during Visit_1. The base version returns null, and derived loaders may
                // supply a hint.
                var typeHintName = GetTypeHintName(node, ctx);
                var varKind = GetVariableKind(ctx.CurrentScopeSymbol);
                var variable = new PyVariableSymbol(varName, nameFullName, ctx.CurrentPackageName, ctx.CurrentOrigin, typeHintName, varKind);
                ctx.Open(variable, IsScope);
            }
        }

        protected override void
        ExitNode1(T node, IPyLoaderContext ctx)
        {
            foreach (var varInfo in GetVariableNames(node))
            {
                ctx.Close(IsScope);
            }
        }

        protected override void
        Visit2(T node, IPyLoaderContext ctx)
        {

            foreach (var varInfo in GetVariableNames(node))
            {
                // Every T handled here must also implement IPyCompound, or this cast throws
                // InvalidCastException.
                IPySymbol symbol = ctx.UpdateTypeFullName((IPyCompound)node, varInfo);
                ctx.Open(symbol, IsScope);
            }
        }

        protected override void
        ExitNode2(T node, IPyLoaderContext ctx)
        {
            foreach (var varInfo in GetVariableNames(node))
            {
                ctx.Close(IsScope);
            }
        }

        protected virtual PyVariableInfo[] GetVariableNames(T node)
        {
            string name = node.GetName();
            if (!string.IsNullOrEmpty(name))
            {
                return new PyVariableInfo[] { BuildVariableInfo(name) };
            }
            return new PyVariableInfo[0];
        }

        protected PyVariableInfo BuildVariableInfo(string name)
        {
            // For "*rest", IsStar is true and Name becomes "rest". "x" stays as is, with IsStar
            // false.
            var isStar = name.StartsWith("*");
            if (isStar)
            {
                name = name.Substring(1);
            }
            return new PyVariableInfo(name, isStar);
        }

        protected virtual string
        GetTypeHintName(T node, IPyLoaderContext ctx)
        {
            if (ctx.Phase == PyLoaderPhase.Visit_1)
            {
                return null;
            }
            throw new InvalidOperationException("This method should be used just at Visit1");
        }

        /// <summary>
        /// Class scopes give Class, module scopes or no scope give Module, and any other scope
        /// gives Local; Instance is never chosen here.
        /// </summary>
        protected PyVariableKind GetVariableKind(IPyScopeSymbol scope) =>
            scope switch
            {
                PyClassSymbol => PyVariableKind.Class,
                PyModuleSymbol or null => PyVariableKind.Module,
                _ => PyVariableKind.Local,
            };
    }

}
