using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    /// <summary>
    /// Crates symbols for local import usage
    ///
    /// 1..N import [this] => import [mypackage] -> Creates a imported symbol for the [name] targeting [mypackage] as import source
    /// 1..N from [PyImpartName] import * [in this case it is rejected by the gramar]
    /// 1..N from [package] import [this] -> Creates an imported symbol FullName [PyImpartName], SouceFullName [package] for the [name after import] , 
    /// 1..N from [package] import module [this] as [alias] -> Creates an imported symbol FullName [aliasname], SouceFullName [package.alias]
    /// 1..N from [package] import module [this] as nada, [that] as [what] -> Creates an imported symbol FullName [nada], SouceFullName [package.nada], Creates another import symbol FullName [what], SouceFullName [package.what]
    /// 1..N from [package] import [this] as test, [that] -> Creates an imported symbol FullName [test], SouceFullName [package.this] , Creates another import symbol FullName [that], SouceFullName [package.that]
    /// 1..N from [package] import [this] as test -> Creates an imported symbol FullName [test], SouceFullName [package.this]
    /// 1..N [from .package] import [this] -> Creates imported symbol FullName [this], SouceFullName [package.this]
    /// 1..N [from ..package] import [this] -> Creates imported symbol FullName [this], SouceFullName [package.this] checking two levels up the hierarchy
    /// 1..N [from . import this] -> Creates imported symbol FullName [this], SouceFullName [package.this] checking the current scope
    /// 1..N [from mypackage.module import *] -> Creates imported symbols with all the content of the python module
    /// </summary>
    public abstract class PyImportFromBaseLoader<T> : PyLoaderDelegate<T> where T : PyImport
    {
        /// <summary>
        /// Returns the package scoped names for 'from . import [this]' or 'from .. import [this]'
        /// </summary>
        /// <returns> Just the first NameCount-1 names if there are more than one DotOrEllipsis </returns>
        protected abstract string GetRelativePrefixNames(T node, IPyLoaderContext ctx);

        /// <summary>
        /// One imported name: its from part, its target, an optional alias, and how many scopes up
        /// a relative import reaches.
        /// </summary>
        class ImportInfo
        {
            public ImportInfo(string from, string target, int stepsOut, string alias = null)
            {
                FromName = from;
                TargetName = target;
                StepsOut = stepsOut;
                AliasName = alias;
            }

            public string FromName { get; set; }
            public string TargetName { get; set; }
            public string AliasName { get; set; }
            public int StepsOut { get; set; }
        }

        #region Visit1 Phase

        /// <summary>
        /// Phase 1 opens a scope for each newly imported name and pushes the count so that
        /// ExitNode1 closes exactly that many.
        /// </summary>
        protected override void Visit1(T node, IPyLoaderContext ctx)
        {
            int openedScopes = 0;
            // open an imported section for evaluating types
            var importInfoList = GetImportInfoList(node, ctx);
            var scope = ctx.CurrentScopeSymbol ?? ctx.SymbolResolver.RootScope;
            // Start this node import info list
            foreach (var importInfo in importInfoList)
            {
                string importSourceName = NamesHelper.ConcatQualifiedName(importInfo.FromName, importInfo.TargetName);
                // If the importInfo.TargetName is for example A.B.C.D, then subAlias is To D, but when there is no targetName, this import is for the python module itself.
                string subAlias =  importInfo.TargetName.Split('.').Last();
                string importName = GetImportName(importInfo, importSourceName, subAlias);
                string fullImportName = ctx.PrefixWithCurrentQualifiedName(importName);
                // Inside an __init__ module, re-importing a name without an alias under its own
                // full name adds nothing.
                if (IsImportRedundant(subAlias, importName, importSourceName, fullImportName, ctx))
                {
                    continue;
                }

                // Import name could be in different scopes due to the import source.
                IPySymbol symbol = SymbolTableHelper.GetSymbol(scope, importName);
                // A second import under the same name only adds another source, with no
                // duplicates, and opens no scope.
                if (symbol is PyImportedSymbol importedSymbol)
                {
                    var alreadyExists = importedSymbol.SourceFullNames.Contains(importSourceName);
                    if (!alreadyExists)
                    {
                        importedSymbol?.SourceFullNames.Add(importSourceName);
                    }
                    continue;
                }
                else
                {
                    // For the first occurrence of the import scope name, we need to add another scope
                    symbol = new PyImportedSymbol(importName, fullImportName, ctx.CurrentPackageName, ctx.CurrentOrigin, [importSourceName]);
                    ctx.Open(symbol, IsScope);
                    // Count the opened scopes to close them later
                    openedScopes++;
                }
            }
            // The count is pushed even when it is zero, because ExitNode always pops one entry.
            ctx.ScopeStackCount.Push(openedScopes);
        }

        protected override void ExitNode1(T node, IPyLoaderContext ctx)
        {
            int openedScopes = ctx.ScopeStackCount.Pop();
            for (int index = 0; index < openedScopes; index++)
            {
                ctx.Close(IsScope);
            }
        }

        #endregion

        #region Visit2 Phase

        /// <summary>
        /// Phase 2 opens each existing imported symbol again and may rewrite its source to a module
        /// found by a relative lookup.
        /// </summary>
        protected override void Visit2(T node, IPyLoaderContext ctx)
        {
            int openedScopes = 0;
            var importInfoList = GetImportInfoList(node, ctx);
            var scope = ctx.CurrentScopeSymbol ?? ctx.SymbolResolver.RootScope;
            // Start this node import info list
            foreach (var importInfo in importInfoList)
            {
                string importSourceName = NamesHelper.ConcatQualifiedName(importInfo.FromName, importInfo.TargetName);
                // If the importInfo.TargetName is for example A.B.C.D, then subAlias is To D, but when there is no targetName, this import is for the python module itself.
                string subAlias =  importInfo.TargetName.Split('.').Last();
                string importName = GetImportName(importInfo, importSourceName, subAlias);
                // Import name could be in different scopes due to the import source.
                PyImportedSymbol importedSymbol = SymbolTableHelper.GetSymbol(scope, importName) as PyImportedSymbol;
                // When no imported symbol is found, an empty full name is compared, so the
                // redundancy test compares against nothing.
                string symbolFullName = importedSymbol?.FullName ?? string.Empty;
                if (IsImportRedundant(subAlias, importName, importSourceName, symbolFullName, ctx))
                {
                    continue;
                }
                var importSource = UpdateImportSourceFullName(importInfo, importedSymbol, ctx);
                ctx.Open(importSource, IsScope);
                // Count the opened scopes to close them later
                openedScopes++;
            }
            ctx.ScopeStackCount.Push(openedScopes);
        }

        protected override void ExitNode2(T node, IPyLoaderContext ctx)
        {
            ExitNode1(node, ctx);
        }

        #endregion

        /// <summary>
        /// Returns the import info list derived from the current node, all information should be collected here
        /// derived of what is on the program text
        /// </summary>
        /// <exception cref="System.InvalidOperationException"></exception>
        private ImportInfo[] GetImportInfoList(T node, IPyLoaderContext ctx)
        {
            var importsInfoList = new System.Collections.Generic.List<ImportInfo>();
            string from = GetFromName(node, ctx);
            string[] names = GetTargetNames(node, ctx);
            string[] asNames = node.GetAliasNames();
            // Relative imports of everything take the prefix from the enclosing packages
            if (string.IsNullOrEmpty(from))
            {
                // A from part that is missing or empty is filled from the enclosing packages only
                // for wildcard imports.
                if (names.Any(target => target == "*"))
                {
                    from = GetRelativePrefixNames(node, ctx);
                }
            }
            // According to the parser the length of names and asnames should be the same due to the possible sequence
            // from math import derp as d, cos as c
            if (asNames.Length == names.Length || !asNames.Any())
            {
                for (int namesIndex = 0; namesIndex < names.Length; namesIndex++)
                {
                    int stepsOutQuantity = GetStepsOutQuantity(node, ctx);
                    ImportInfo currentImportInfo = new(from, names[namesIndex], stepsOutQuantity, asNames.ElementAtOrDefault(namesIndex));
                    importsInfoList.Add(currentImportInfo);
                }
            }
            else 
            {
                throw new System.InvalidOperationException($"The length of names ({names.Length}) and asNames ({asNames.Length}) should be the same.");
            }
            return [.. importsInfoList];
        }

        /// <summary>
        /// An __init__ module resolves relative to itself (0). An import with no dots, or a
        /// non-dotted node, counts 1. Otherwise every dot counts, so ".." or "." plus "." gives 2,
        /// and "..." gives 3.
        /// </summary>
        private int GetStepsOutQuantity(T node, IPyLoaderContext ctx)
        {
            if(NamesHelper.IsInitModule(ctx.CurrentPackageName))
            {
                return 0;
            }

            var importFromDotName = node as PyImportFromDotName;
            if(importFromDotName is null || importFromDotName.DotOrEllipsis.Count <= 0)
            {
                return 1;
            }
            // The '..' symbols represent a 'StepsOut' of 2 scopes.
            int symbolsCount = 0;
            foreach(var dotOrEllipsis in importFromDotName.DotOrEllipsis)
            {
                symbolsCount += dotOrEllipsis.GetName().Length;
            }
            return symbolsCount;
        }

        /// <summary>
        /// An import is redundant when all of the following hold:
        /// 1. It is inside an __init__.py file.
        /// 2. The import name is not an alias of the imported name.
        /// 3. The import source full name is the same as the symbol full name.
        /// Otherwise, it is an import to another module and should be accepted.
        /// </summary>
        private bool IsImportRedundant(string subAlias, string name, string sourceFullName, string symbolFullName, IPyLoaderContext ctx)
        {
            var initModule = NamesHelper.IsInitModule(ctx.CurrentPackageName);
            var hasAlias = subAlias != name;
            var sameImport = sourceFullName == symbolFullName;
            // used for determining if the import is redundant
            return  initModule && !hasAlias && sameImport;
        }

        private string GetImportName(ImportInfo importInfo, string importSourceName, string subAlias)
        {
            // A wildcard import is registered under its whole source name instead of a last
            // segment.
            var importName = importInfo.TargetName == "*"
                ? importSourceName
                : subAlias;
            return importInfo.AliasName ?? importName;
        }

        private IPySymbol UpdateImportSourceFullName(ImportInfo importInfo, PyImportedSymbol importedSymbol,
            IPyLoaderContext ctx)
        {
            // Only the first recorded source is checked and possibly replaced.
            string importSource = importedSymbol?.SourceFullNames[0] ?? string.Empty;
            // Check if we can get the import source symbol and if not, try to resolve scope for the specific symbol searching in relative paths
            if (ctx.SymbolResolver.GetSymbolFromRoot(importSource) is null && importedSymbol is not null)
            {
                // StepsOut indexes the resolver's scope stack from the top, so 0 is the current
                // scope.
                var importScope = ctx.SymbolResolver.ScopeStack.ElementAt(importInfo.StepsOut).Item1;
                var fileScopeSymbol = ctx.SymbolResolver.GetSymbolFromScope(importScope, importSource);
                if (fileScopeSymbol is not null)
                {
                    // An import from symbol was found. We replace the import full name with the module full name
                    importedSymbol.SourceFullNames.Remove(importSource);
                    importedSymbol.SourceFullNames.Add(fileScopeSymbol.FullName);
                    // Signals that a source changed so that later passes re-resolve types that
                    // depend on it.
                    ctx.HasTypeFullNameChanged = true;
                }
            }

            return importedSymbol;
        }

        protected abstract string GetFromName(T node, IPyLoaderContext ctx);

        protected abstract string[] GetTargetNames(T node, IPyLoaderContext ctx);
    }
}
