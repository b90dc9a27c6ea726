using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using Zenletia.Common.Store;

namespace Miberia.Common.SymbolTable.Utils
{
    /// <summary>
    /// Writes a scope tree as indented text, one line per scope or symbol with one extra space for
    /// each level of depth.
    /// </summary>
    public class ScopeTreePrinter
    {
        private readonly Repository repository;
        private readonly IScope rootScope;

        /// <summary>
        /// Without a formatter each line holds only the type name; without a filter every scope is
        /// printed.
        /// </summary>
        public ScopeTreePrinter(Repository repository, Func<ISymbol, string>? formatter = default, Predicate<ISymbol>? filter = default, bool shouldSkipDuplicates = true, IScope? rootScope = null)
        {
            this.rootScope = rootScope;
            // Holds the ids of scopes already written; it is cleared after each serialize call so
            // the instance can be reused.
            this.processedNodes = new List<UniqueId>();

            this.formatter = formatter ?? DefaultFormatter;
            this.filter = filter ?? DefaultFilter;
            this.repository = repository;
            this.shouldSkipDuplicates = shouldSkipDuplicates;
        }

        private static Func<ISymbol, string> DefaultFormatter = symbol => string.Empty;
        private static Predicate<ISymbol> DefaultFilter = symbol => true;

        private readonly Func<ISymbol, string> formatter;
        private readonly Predicate<ISymbol> filter;
        private IList<UniqueId> processedNodes;
        private readonly bool shouldSkipDuplicates;

        public void SerializeScopeTree(Scope scope, string outputFileLocation)
        {
            try
            {
                // File.OpenWrite does not truncate, so a shorter output leaves the tail of an
                // older, longer file in place.
                using (var file = new StreamWriter(File.OpenWrite(outputFileLocation)))
                {
                    this.PrintScopeTree(scope, file, 0);
                }
            }
            finally
            {
                this.processedNodes.Clear();
            }
        }

        public string SerializeScopeTree(Scope scope)
        {
            try
            {
                using (var file = new StringWriter())
                {
                    this.PrintScopeTree(scope, file, 0);

                    return file.GetStringBuilder().ToString();
                }
            }
            finally
            {
                this.processedNodes.Clear();
            }
        }

        private void PrintScopeTree(Scope current, TextWriter writer, int currentIdentationLevel, bool shouldBePrinted = false)
        {
            // When the parent is a scope whose type name is neither DATABASE nor SCHEMA, its
            // children skip the filter and the duplicate check and are always printed.
            if (!shouldBePrinted)
            {
                if (current is ISymbol symbol && !filter(symbol))
                {
                    return;
                }

                if (shouldSkipDuplicates && processedNodes.Contains(current.Id))
                {
                    return;
                }
            }

            // The id is recorded even on forced prints, so a later unforced visit of the same
            // scope is skipped.
            this.processedNodes.Add(current.Id);

            if (current is IRootAwareScope rootAwareScope)
            {
                rootAwareScope.SetRoot(this.rootScope);
            }

            this.PrintWithIdentation(PrintScope(current), writer, currentIdentationLevel);

            // False for symbols with no type name and for scopes that are not ISerializableSymbol,
            // so their nested scopes still go through the filter.
            var printDatabaseScopeContents = current is ISerializableSymbol serializableSymbol && !string.IsNullOrEmpty(serializableSymbol.SymbolTypeName) && !serializableSymbol.SymbolTypeName.Equals("DATABASE") && !serializableSymbol.SymbolTypeName.Equals("SCHEMA");

            foreach (var symbol in current.Symbols)
            {
                this.PrintWithIdentation(PrintSymbol(symbol), writer, currentIdentationLevel + 1);
            }

            foreach (var nestedScope in current.GetNamedScopes())
            {
                this.PrintScopeTree((Scope)nestedScope, writer, currentIdentationLevel + 1, printDatabaseScopeContents);
            }

            foreach (var scopeReference in current)
            {
                // Uses the already loaded item and fetches it from the repository only when it is
                // not in memory.
                var item = (Scope?)scopeReference.Item;
                item ??= (Scope?)scopeReference.GetItem(this.repository);

                this.PrintScopeTree(item, writer, currentIdentationLevel + 1, printDatabaseScopeContents);
            }
        }

        private string PrintSymbol(ISymbol symbol)
        {
            string result = symbol.GetType().Name + " " + this.formatter(symbol);

            return result;
        }

        private string PrintScope(Scope scope)
        {
            var result = scope.GetType().Name;

            if (scope is ISymbol symbol)
            {
                result += " " + formatter(symbol);
            }


            return result;
        }

        private void PrintWithIdentation(string str, TextWriter textWriter, int currentIdentationLevel)
        {
            var parsedStr = new string(' ', currentIdentationLevel) + str;
            textWriter.WriteLine(parsedStr);
        }
    }
}
