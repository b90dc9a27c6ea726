using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Contracts;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Shared recognition of a call to a function declared with a double-quoted name: the call's
    /// last name part is spelled without quotes, while the resolved overload was declared with
    /// double quotes.
    /// </summary>
    public static class RSQuotedFunctionBinding
    {
        /// <summary>
        /// Returns null when the call's last name part is already double-quoted, or when no
        /// overload resolves with a double-quote identifier character.
        /// </summary>
        public static Match? Find(SqlFunctionExpr node, RSToSnowContext context)
        {
            string? callName = node.GetName()?.Names.LastOrDefault();
            if (callName == null || callName.StartsAndEndsWithDoubleQuotes())
                return null;

            // Any overload is enough, because only the quote character and the declared name are
            // checked here.
            var symbol = context.SymbolResolver.GetAnyOverload<IFunctionSymbol>(node.GetNodeName());
            return symbol?.QuotedIdentifierCharacter == '"' ? new Match(symbol, callName) : null;
        }

        /// <summary>The decorated symbol declares a quoted name the call site actually spells.</summary>
        public static bool NameMatches(IFunctionSymbol symbol, string callName)
            => DeclaredQuotedName(symbol).RemoveQuotes().Equals(callName.RemoveQuotes(), StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The schema also declares distinct quoted functions with spellings that fold to the same
        /// unquoted identifier (e.g. <c>"n"</c> and <c>"N"</c>), so the call cannot be retargeted
        /// to one of them safely.
        /// </summary>
        public static bool HasCollidingQuotedSpellings(IFunctionSymbol symbol, RSToSnowContext context)
        {
            // Spellings are compared with the quotes removed, so "N" is looked up as N, matching
            // the keys built by CollectQuotedSpellings.
            string wanted = DeclaredQuotedName(symbol).RemoveQuotes();
            if (string.IsNullOrEmpty(wanted))
                return false;

            string? schemaName = symbol.SchemaName;
            // An unqualified function falls back to the resolver's current schema, and with no
            // schema at all no collision can be detected.
            if (string.IsNullOrEmpty(schemaName))
                schemaName = context.SymbolResolver.CurrentSchema;
            if (string.IsNullOrEmpty(schemaName))
                return false;

            // The per-schema result is cached on the context, so each schema's functions are
            // scanned once per context.
            if (!context.QuotedFunctionSpellings.TryGetValue(schemaName, out var spellings))
            {
                spellings = CollectQuotedSpellings(schemaName, context);
                context.QuotedFunctionSpellings[schemaName] = spellings;
            }
            // More than one entry means two declared spellings differ only by case, for example
            // "n" and "N" give {n, N}.
            return spellings.TryGetValue(wanted, out var distinct) && distinct.Count > 1;
        }

        /// <summary>
        /// The keys fold case while each set stays case-sensitive, so "f" and "F" share key f but
        /// add two members.
        /// </summary>
        private static Dictionary<string, HashSet<string>> CollectQuotedSpellings(string schemaName, RSToSnowContext context)
        {
            var spellings = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
            if (context.SymbolResolver.GetSymbol<IDataStorageSymbol>(schemaName) is not { } schema)
                return spellings;

            foreach (var symbol in schema.NamedSymbols())
            {
                // Only functions declared with double quotes count; unquoted or otherwise quoted
                // names are ignored.
                if (symbol is not IFunctionSymbol function || function.QuotedIdentifierCharacter != '"')
                    continue;
                string wanted = DeclaredQuotedName(function).RemoveQuotes();
                if (string.IsNullOrEmpty(wanted))
                    continue;
                if (!spellings.TryGetValue(wanted, out var distinct))
                {
                    distinct = new HashSet<string>(StringComparer.Ordinal);
                    spellings[wanted] = distinct;
                }
                distinct.Add(wanted);
            }
            return spellings;
        }

        /// <summary>
        /// The declared name of the function: when the object name holds a quoted token, that
        /// token; otherwise the object name up to its parameter list.
        /// </summary>
        public static string DeclaredQuotedName(IFunctionSymbol symbol)
        {
            // For an object name of x."Ab"(int) this returns "Ab" with its quotes. For Ab(int) it
            // returns Ab, and a name with no parenthesis is returned whole.
            string signature = symbol.ObjectName ?? string.Empty;
            int open = signature.IndexOf('"');
            int close = signature.IndexOf('"', open + 1);
            if (open >= 0 && close > open)
                return signature.Substring(open, close - open + 1);

            int paren = signature.IndexOf('(');
            return paren > 0 ? signature.Substring(0, paren) : signature;
        }

        public sealed record Match(IFunctionSymbol Symbol, string CallName);
    }
}
