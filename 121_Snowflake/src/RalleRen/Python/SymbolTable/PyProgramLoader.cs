/*
 * Opens and closes the module scopes of a Python source file for each symbol-loading phase. Visit1
 * walks the scoped package names of the current package, reuses module symbols already in the
 * table or creates PyModuleSymbols, enters each name in both the loader and the resolver, and
 * pushes each module onto SymbolStack, which relative imports read. Later phases only reopen those
 * scopes through the context. Exits unwind by counts rather than by what was opened, closing all
 * but one scope and clearing SymbolStack, so the Visit error paths can call them as well.
 */
using System;
using System.ComponentModel.Composition;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    [Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyProgramLoader : PyLoaderDelegate<PyProgram>
    {
        protected override bool IsScope => true;

        protected override void Visit1(PyProgram node, IPyLoaderContext ctx)
        {
            var scopedNames = NamesHelper.GetScopedPackageNames(ctx.CurrentPackageName);

            // Existing modules are reused only until the first missing one; once a module is
            // created, every later package name also gets a new module even if a symbol with that
            // name exists.
            bool hasModuleCreated = true;
            // For the moment just the root file and qualified names are opened here. Inner files are opened after the current package has been processed.
            foreach (var packageName in scopedNames)
            {
                string fullName = ctx.PrefixWithCurrentQualifiedName(packageName);
                if (ctx.SymbolResolver.GetSymbolFromRoot(fullName) is IPyScopeSymbol pyModuleSymbol && hasModuleCreated)
                {
                    ctx.SymbolTableLoader.OpenScope(pyModuleSymbol);
                }
                else
                {
                    pyModuleSymbol = new PyModuleSymbol(packageName, fullName, ctx.CurrentPackageName, ctx.Repository, ctx.CurrentOrigin);
                    ctx.SymbolTableLoader.AddSymbol(pyModuleSymbol);
                    hasModuleCreated = false;
                }

                // The resolver must enter the same name; on failure the loader scope is closed
                // first, then ExitNode1 unwinds the rest before the exception is thrown.
                if (!ctx.SymbolResolver.OpenScope(packageName))
                {
                    ctx.SymbolTableLoader.CloseScope();
                    ExitNode1(node, ctx);
                    throw new InvalidOperationException($"Scope with name '{pyModuleSymbol.Name}' could not be opened.");
                }

                try
                {
                    // If the push fails, both the loader and resolver scopes for this name are
                    // closed and the rest unwound before rethrowing.
                    ctx.SymbolStack.Push(pyModuleSymbol);
                }
                catch (Exception)
                {
                    ctx.SymbolTableLoader.CloseScope();
                    ctx.SymbolResolver.CloseScope();
                    ExitNode1(node, ctx);
                    throw;
                }
            }
        }

        protected override void ExitNode1(PyProgram node, IPyLoaderContext ctx)
        {
            // ScopeStack contains one level less 'ScopeStack.Count'
            if (ctx.Phase == PyLoaderPhase.Visit_1)
            {
                // Loader scopes are only entered in Visit_1, so they are only closed then;
                // subtracting one keeps the outermost scope open.
                var loadersCount = ctx.SymbolTableLoader.ScopeStackCount - 1;
                for (int index = 0; index < loadersCount; index++)
                {
                    ctx.SymbolTableLoader.CloseScope();     
                }
            }
            var resolverCount = ctx.SymbolResolver.ScopeStackCount - 1;
            for (int index = 0; index < resolverCount; index++)
            {
                ctx.SymbolResolver.CloseScope();
            }
            // SymbolStack is cleared entirely rather than popped once per module.
            ctx.SymbolStack.Clear();
        }

        protected override void Visit2(PyProgram node, IPyLoaderContext ctx)
        {
            // Begin stage resolution pass
            foreach (var packageName in NamesHelper.GetScopedPackageNames(ctx.CurrentPackageName))
            {
                // A child program can threw a InvalidOperationException when searching a symbol, but we need to close scope
                try
                {
                    // Any exception unwinds through ExitNode2 before rethrowing, so scopes opened
                    // for earlier package names are closed.
                    var symbol = ctx.SymbolResolver.GetSymbol(packageName);
                    ctx.Open(symbol, IsScope);
                }
                catch (Exception)
                {
                    ExitNode2(node, ctx);
                    throw;
                }
            }
        }

        // Keep in mind that these are pop actions, we need to avoid popping out the last module element
        protected override void ExitNode2(PyProgram node, IPyLoaderContext ctx) => ExitNode1(node, ctx);
        
        /// <summary>
        /// Phases 3, 4 and the final phase reuse Visit2 and its exit unchanged.
        /// </summary>
        protected override void Visit3(PyProgram node, IPyLoaderContext ctx) => Visit2(node, ctx);

        protected override void ExitNode3(PyProgram node, IPyLoaderContext ctx) => ExitNode2(node, ctx);

        protected override void Visit4(PyProgram node, IPyLoaderContext ctx) => Visit2(node, ctx);

        protected override void ExitNode4(PyProgram node, IPyLoaderContext ctx) => ExitNode2(node, ctx);

        #region Final phase

        protected override void FinalVisit(PyProgram node, IPyLoaderContext ctx) => Visit2(node, ctx);

        protected override void FinalExitNode(PyProgram node, IPyLoaderContext ctx) => ExitNode2(node, ctx);

        #endregion
    }
}
