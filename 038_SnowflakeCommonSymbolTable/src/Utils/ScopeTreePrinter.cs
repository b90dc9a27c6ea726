using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;

namespace Snowflake.Common.SymbolTable.Utils
{
    /// <summary>
    /// Prints a scope as one line, then its symbols, named scopes and child scopes one level
    /// deeper, each level indented by a single space.
    /// </summary>
    public class ScopeTreePrinter
    {
        private Repository repository;
        private Func<ISymbol, string> formatter;
        private Predicate<ISymbol> filter;

        /// <summary>
        /// The default formatter adds nothing, so each line shows only the runtime type name
        /// followed by a space.
        /// </summary>
        private static Func<ISymbol, string> DefaultFormatter = (symbol) => string.Empty;
        private static Predicate<ISymbol> DefaultFilter = (symbol) => true;

        /// <summary>
        /// Holds the ids of scopes already printed, so a scope reached twice is printed once; it is
        /// cleared after each top-level call so the instance can be reused.
        /// </summary>
        private IList<UniqueId> processedNodes;
        private readonly bool shouldSkipDuplicates;

        public ScopeTreePrinter(Repository repository, Func<ISymbol, string> formatter = null, Predicate<ISymbol> filter = null, bool shouldSkipDuplicates = true)
        {
            this.processedNodes = new List<UniqueId>();
            this.formatter = formatter == null ? DefaultFormatter : formatter;
            this.filter = filter == null ? DefaultFilter : filter;
            this.repository = repository;
            this.shouldSkipDuplicates = shouldSkipDuplicates;
        }


        public void SerializeScopeTree(Scope scope, string outputFileLocation)
        {
            try
            {
                // File.OpenWrite does not truncate, so a longer existing file keeps its trailing
                // bytes after the new text.
                using (TextWriter writer = new StreamWriter(File.OpenWrite(outputFileLocation)))
                {
                    PrintScopeTree(scope, writer, 0);
                }
            }
            finally
            { 
                // Cleared even when writing fails, so a later call does not skip scopes recorded
                // by the failed one.
                processedNodes.Clear(); 
            }
        }

        public string SerializeScopeTree(Scope scope)
        {
            try
            {
                using (var writer = new StringWriter())
                {
                    PrintScopeTree(scope, writer, 0);

                    return writer.GetStringBuilder().ToString();
                }
            }
            finally
            {
                processedNodes.Clear();
            }
        }


        private void PrintScopeTree(Scope current, TextWriter writer, int currentIdentationLevel)
        {
            ISymbol? curScopeSymbol = current as ISymbol;
            // A scope that is also a symbol and is rejected by the filter is skipped along with
            // its whole subtree. The filter is not applied to plain symbols, only to scopes.
            if ((curScopeSymbol != null && !this.filter(curScopeSymbol)) ||
                (shouldSkipDuplicates && processedNodes.Contains(current.Id)))
                return;

            // The id is recorded even when duplicates are not skipped, but it is only read when
            // skipping is on.
            this.processedNodes.Add(current.Id);

            PrintWithIdentation(PrintScope(current), writer, currentIdentationLevel);
            foreach (var symbol in current.Symbols)
                PrintWithIdentation(PrintSymbol(symbol), writer, currentIdentationLevel + 1);

            foreach (var namedScope in current.GetNamedScopes())
                PrintScopeTree((Scope)namedScope, writer, currentIdentationLevel + 1);

            foreach (var scopeRef in current)
            {
                // A reference may hold the scope directly or only its id; in the second case it is
                // loaded from the repository given to the constructor.
                var childScope = (Scope)scopeRef.Item;
                if (childScope == null)
                    childScope = (Scope)scopeRef.GetItem(this.repository);
                
                PrintScopeTree(childScope, writer, currentIdentationLevel + 1);
            }
        }


        private string PrintSymbol(ISymbol symbol)
        {
            return symbol.GetType().Name + " " + formatter(symbol);
        }

        private string PrintScope(Scope scope)
        {
            string toRet = scope.GetType().Name;
            ISymbol? scopeAsSymbol = scope as ISymbol;
            if (scopeAsSymbol != null) toRet += " " + this.formatter(scopeAsSymbol);

            return toRet;
        }

        private void PrintWithIdentation(string str, TextWriter builder, int currentIdentationLevel)
        {
            // Indentation is one space per level: level 3 gives three leading spaces.
            builder.WriteLine(new string(' ', currentIdentationLevel) + str);
        }
    }
}
