/*
 * Handles a global statement in Visit1 by tying each listed name to a module-level variable. A
 * name missing from the current module is created as a module variable typed any and added to the
 * module scope without being opened; an existing one is opened on the context. An imported symbol,
 * named within the current scope and sourced from that variable's full name, is then opened with
 * isScope false. Visit2 and ExitNode2 are empty, so the second phase does nothing.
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
    public class PyGlobalStatLoader: PyVariableLoader<PyGlobalStat>
    {
        protected override void
        Visit1(PyGlobalStat node, IPyLoaderContext ctx)
        {
            var parts = GetVariableNames(node);
            foreach (var varInfo in parts)
            {
                var varName = varInfo.Name;
                // A found symbol that isn't a PyVariableSymbol becomes null through the as cast
                // and is handled like a missing one.
                var primaryVariable = ctx.CurrentModuleSymbol.GetInnerSymbol(varName, ctx.SymbolResolver) as PyVariableSymbol;
                var moduleFullName = ctx.CurrentModuleSymbol.FullName;
                if (primaryVariable is null)
                {
                    var primaryFullName = NamesHelper.ConcatQualifiedName(moduleFullName, varName);
                    primaryVariable = new PyVariableSymbol(varName, primaryFullName, ctx.CurrentPackageName, ctx.CurrentOrigin, TypingHelper.AnyTypeName, PyVariableKind.Module);
                    AddSymbolToModuleScope(primaryVariable, ctx);
                }
                else
                {
                    ctx.Open(primaryVariable, IsScope);
                }
                var secondaryFullName = ctx.PrefixWithCurrentQualifiedName(primaryVariable.Name);
                var secondaryVariable = new PyImportedSymbol(primaryVariable.Name, secondaryFullName, ctx.CurrentPackageName, ctx.CurrentOrigin, new string[] { primaryVariable.FullName });
                ctx.Open(secondaryVariable, false);
            }           
        }

        protected override void
        Visit2(PyGlobalStat node, IPyLoaderContext ctx)
        {
        }

        protected override void
        ExitNode2 (PyGlobalStat node, IPyLoaderContext ctx)
        {
        }

        protected override PyVariableInfo[]
        GetVariableNames(PyGlobalStat node)
        {
            var variableNames = node.GetNames().Where(n => !string.IsNullOrEmpty(n)).Select(n => BuildVariableInfo(n)).ToArray();
            if (variableNames.Length > 0)
            {
                // Index counts only the non-empty names, unlike the star-assignment loader, which
                // keeps original positions.
                var reverse = !variableNames[0].IsStar;
                for (int i = 0; i < variableNames.Length; i++)
                {
                    variableNames[i].FromStart = reverse;
                    variableNames[i].Index = i;
                    variableNames[i].Length = variableNames.Length;
                }
            }
            return variableNames;
        }

        private void AddSymbolToModuleScope(IPySymbol symbol, IPyLoaderContext ctx)
        {
            // Stack enumeration starts at the top, so the most recently opened module symbol is
            // used. If there is none, the variable isn't added.
            var moduleScope = ctx.SymbolStack.FirstOrDefault(a => a is PyModuleSymbol) as PyModuleSymbol;
            moduleScope?.AddSymbol(symbol);         
        }
    }
}
