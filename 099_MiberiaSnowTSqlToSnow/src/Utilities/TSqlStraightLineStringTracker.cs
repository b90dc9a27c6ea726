using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Tracks the strings a routine assigns to local variables as straight line text, so a later statement
    /// can resolve a variable to the literal it holds.
    /// </summary>
    /// <remarks>
    /// A local variable assigned a plain character literal is the only knowledge this tracker keeps. Any
    /// other assignment, and any statement the tracker cannot follow, clears knowledge rather than keeping
    /// it: a string that is not known is resolved nowhere.
    /// </remarks>
    public static class TSqlStraightLineStringTracker
    {
        /// <summary>Creates an empty knowledge dictionary.</summary>
        public static Dictionary<string, string> Create() =>
            new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Updates the straight line string knowledge with one parsed statement: recording
        /// <c>DECLARE &lt;name&gt; NVARCHAR(...) = '&lt;literal&gt;'</c>, recording
        /// <c>SET &lt;name&gt; = '&lt;literal&gt;'</c>, leaving the knowledge unchanged on an
        /// <c>sp_executesql</c> call, and clearing it on every other statement.
        /// </summary>
        public static void Observe(ICompound statement, Dictionary<string, string> knownStrings, AstLocatorToken locator)
        {
            // Each declared variable is recorded or dropped on its own, so one declaration of
            // several items updates each name separately.
            if (statement is SqlDeclareStatement declaration)
            {
                ObserveDeclarations(declaration, knownStrings, locator);
            }
            else if (statement is TSqlSetLocalVariableStatement assignment)
            {
                ObserveAssignment(assignment, knownStrings, locator);
            }
            else if (statement is SqlExecute execute && execute.ExecuteBody is TSqlExecuteSpExecSqlBody)
            {
                // An sp_executesql call leaves the known strings as they are.
            }
            else
            {
                // Any statement not followed here may change a variable, so all known strings are
                // dropped rather than kept stale.
                knownStrings.Clear();
            }
        }

        /// <summary>
        /// Resolves an expression to its string value when it is a plain character literal or a local
        /// variable already known to hold one.
        /// </summary>
        public static bool TryResolve(SqlExpr expression, IReadOnlyDictionary<string, string> knownStrings, AstLocatorToken locator, out string value)
        {
            if (TryReadLiteral(expression, locator, out value))
            {
                return true;
            }

            // Only a name is looked up; the dictionary compares without regard to case, as the
            // variable names do.
            if (expression is ISqlName name && knownStrings.TryGetValue(NormalizeName(name), out value))
            {
                return true;
            }

            value = string.Empty;
            return false;
        }

        /// <summary>A variable name without its leading at sign or colon, so the spellings resolve alike.</summary>
        public static string NormalizeName(ISqlName name) =>
            name.GetName(NameFormat.ANSI_SQL_2003).TrimStart('@', ':');

        /// <summary>
        /// Records the literal of <c>DECLARE @name NVARCHAR(...) = '&lt;literal&gt;'</c>, and clears a
        /// declaration whose initialiser is missing or not a literal.
        /// </summary>
        private static void ObserveDeclarations(SqlDeclareStatement statement, Dictionary<string, string> knownStrings, AstLocatorToken locator)
        {
            // A declaration without items, or of another shape, is not followed, so knowledge is
            // cleared as with an unknown statement.
            if (!statement.Value.HasValue || statement.Value.Value is not SqlDeclarationItemCommaList items)
            {
                knownStrings.Clear();
                return;
            }

            foreach (var item in items.List)
            {
                if (item is not TSqlLocalVariableDeclare local)
                {
                    // An item other than a local variable may be a table or cursor; knowledge is
                    // cleared and the remaining items still processed.
                    knownStrings.Clear();
                    continue;
                }

                var name = NormalizeName(local.VariablesNames.Names.First);
                if (local.AssignExpression.HasValue && TryReadLiteral(local.AssignExpression.Value.Value, locator, out var literal))
                {
                    knownStrings[name] = literal;
                }
                else
                {
                    // A redeclaration without a literal initialiser leaves the name holding no
                    // known string, so an old entry is dropped.
                    knownStrings.Remove(name);
                }
            }
        }

        /// <summary>
        /// Records a literal a plain assignment stores, and clears the target of any other assignment: a
        /// compound assignment concatenates onto whatever the variable already holds, which is not a
        /// straight line literal, so the entry is dropped rather than guessed.
        /// </summary>
        private static void ObserveAssignment(TSqlSetLocalVariableStatement assignment, Dictionary<string, string> knownStrings, AstLocatorToken locator)
        {
            var name = NormalizeName(assignment.VariableName);
            // No operator is treated as a plain assignment; any compound operator falls through to
            // the removal below.
            if (!assignment.Operator.HasValue || assignment.Operator.Value.Kind == Operator.Assignment)
            {
                if (assignment.Expr.HasValue && TryReadLiteral(assignment.Expr.Value, locator, out var literal))
                {
                    knownStrings[name] = literal;
                    return;
                }
            }

            // Reached by a compound assignment or a non-literal value, both of which end what is
            // known about the variable.
            knownStrings.Remove(name);
        }

        /// <summary>
        /// Reads the string of a character literal directly, and falls back to the rendered text of the
        /// expression when that text is a single quoted literal.
        /// </summary>
        /// <remarks>
        /// Direct reading goes through the literal's own <c>GetLiteral</c> contract, which unwraps the
        /// national prefix and the escaped quotes.
        /// </remarks>
        private static bool TryReadLiteral(ICompound expression, AstLocatorToken locator, out string value)
        {
            if (expression is ISqlLiteral literal)
            {
                value = literal.GetLiteral(LiteralFormat.Unquoted);
                return true;
            }

            // The rendered text is a fallback for expressions that are not literal nodes but still
            // print as one quoted string.
            var text = CommonUtils.PrettyPrint(expression, locator, true, false, null).Trim();

            // A rendered national literal: drop the prefix so the quoted text can be read below.
            if (text.Length >= 3 && (text[0] == 'N' || text[0] == 'n') &&
                text[1] == '\'' &&
                text[^1] == '\'')
            {
                // Only the prefix goes, leaving the quoted part, so N'ab' becomes 'ab'.
                text = text[1..];
            }

            // After removing doubled quotes the inside must hold no lone quote; 'a''b' passes,
            // while 'a' + 'b' is rejected as two literals.
            if (text.Length >= 2 && text[0] == '\'' && text[^1] == '\'' &&
                text[1..^1].Replace("''", string.Empty, StringComparison.Ordinal).Contains('\'') is false)
            {
                value = LiteralEmitterUtils.RemoveQuotes(text);
                return true;
            }

            value = string.Empty;
            return false;
        }
    }
}
