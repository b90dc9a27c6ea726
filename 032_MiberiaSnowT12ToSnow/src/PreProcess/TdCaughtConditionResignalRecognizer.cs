using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Recognizes a RESIGNAL inside an exception handler that re-signals the condition caught by
    /// that handler: either a RESIGNAL without condition and without SET clause, or one whose
    /// only SET item is MESSAGE_TEXT = variable, where the variable was filled by
    /// GET DIAGNOSTICS EXCEPTION 1 variable = MESSAGE_TEXT earlier in the handler, only
    /// declarations precede that capture, and no statement between the capture and the RESIGNAL
    /// may assign the variable. The recognizer is AST-only and fails closed.
    /// </summary>
    public static class TdCaughtConditionResignalRecognizer
    {
        private const string FirstCondition = "1";

        /// <summary>
        /// True when the statement is a RESIGNAL that re-signals the
        /// condition caught by the enclosing exception handler.
        /// </summary>
        public static bool KeepsCaughtCondition(SqlResignal node, T12PreProcessContext ctx)
        {
            // A RESIGNAL naming a condition or SQLSTATE raises a different condition, so it never
            // keeps the caught one.
            if (node.ConditionNameOrSqlState.HasValue)
            {
                return false;
            }

            // A bare RESIGNAL always re-raises the caught condition unchanged.
            if (!node.SignalSet.HasValue)
            {
                return true;
            }

            if (!TryGetMessageVariable(node.SignalSet.Value, out string variable))
            {
                return false;
            }

            return HoldsCaughtMessage(node, variable, ctx);
        }

        /// <summary>
        /// True for the canonical SET MESSAGE_TEXT = variable shape.
        /// </summary>
        private static bool TryGetMessageVariable(SqlSignalSet signalSet, out string variable)
        {
            variable = string.Empty;
            // Only a single MESSAGE_TEXT item whose value is a plain name qualifies; any other SET
            // shape is rejected.
            if (signalSet.Items.Count != 1 || !signalSet.Items[0].Left.Text.Equals("MESSAGE_TEXT", StringComparison.OrdinalIgnoreCase)
                || !(signalSet.Items[0].Right is SqlSingleNameExpr name))
            {
                return false;
            }

            variable = NameKey(name.GetName(NameFormat.SingleName));
            // A name that folds to an empty key is rejected, so an empty variable never matches.
            return variable.Length > 0;
        }

        /// <summary>
        /// True when a handler statement catches the message into the variable and no later
        /// statement may overwrite it.
        /// </summary>
        private static bool HoldsCaughtMessage(SqlResignal node, string variable, T12PreProcessContext ctx)
        {
            Sequence<ISqlStatement> statements = FindHandlerActionStatements(ctx);
            if (statements == null)
            {
                return false;
            }

            // Walks backward from the RESIGNAL; if it is not found, IndexOf gives -1, the loop
            // starts at -2 and the result is false.
            for (int index = IndexOf(statements, node) - 1; index >= 0; index--)
            {
                if (IsMessageTextDiagnostics(statements[index].GetStatement(), variable))
                {
                    // The nearest capture decides; statements before it are checked only for being
                    // declarations.
                    return PrecededOnlyByDeclarations(statements, index);
                }

                // Any possible assignment between the capture and the RESIGNAL means the message
                // may no longer be the caught one.
                if (MayAssign(statements[index], variable))
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// The statements of the nearest enclosing handler: the statements of a multiple-statement
        /// handler, or those of the compound statement of a single-statement handler. A handler
        /// with more than one statement entry is skipped.
        /// </summary>
        private static Sequence<ISqlStatement> FindHandlerActionStatements(T12PreProcessContext ctx)
        {
            foreach (Compound ancestor in ctx.GetParents())
            {
                if (ancestor is not SqlExceptionHandler handler)
                {
                    continue;
                }

                // Only the nearest handler is examined; more than one statement entry gives null,
                // and no outer handler is tried.
                if (handler.Statements.Count != 1)
                {
                    return null;
                }

                // A single-statement handler qualifies only when its action is a compound
                // statement; any other action gives null.
                Sequence<ISqlStatement> actions = handler.Statements[0].GetStatement() switch
                {
                    TdHandlerMultipleStatements condition => condition.HandlerStatements,
                    TdHandlerSingleStatement single => single.HandlerStatement is { } action
                        && action.GetStatement() is SqlCompoundStat literal ? literal.Statements : null,
                    _ => null
                };
                return actions;
            }

            return null;
        }

        /// <summary>
        /// The diagnostics capture GET DIAGNOSTICS EXCEPTION 1 variable = MESSAGE_TEXT.
        /// </summary>
        private static bool IsMessageTextDiagnostics(ISqlStatement statement, string variable)
        {
            if (statement is not SqlGetDiagnosticsStatement diagnostics
                || diagnostics.DiagnosticsInformation?.Count != 1
                || diagnostics.DiagnosticsInformation[0] is not SqlGetDiagnosticsException exception
                || exception.ConditionNumber is not SqlSimpleValueSpecificationLiteral number
                || exception.InformationItem is not { } item
                || item.Left is not SqlSimpleValueSpecificationName target)
            {
                return false;
            }

            // The condition number is compared as trimmed literal text, so only the spelling 1 is
            // accepted, not an equal value written another way.
            return number.Literal.Literal.Text.Trim().Equals(FirstCondition, StringComparison.Ordinal)
                && item.Right.GetName(NameFormat.SingleName).Equals("MESSAGE_TEXT", StringComparison.OrdinalIgnoreCase)
                && SameName(target.ParameterReference.GetName(NameFormat.SingleName), variable);
        }

        /// <summary>
        /// Only declarations may precede the diagnostics capture.
        /// </summary>
        private static bool PrecededOnlyByDeclarations(Sequence<ISqlStatement> statements, int index)
        {
            for (int position = 0; position < index; position++)
            {
                ISqlStatement statement = statements[position].GetStatement();
                // Earlier GET DIAGNOSTICS statements also pass, since they count alongside
                // declarations here.
                if (statement is not SqlDeclareStatement
                    && statement is not SqlLocalVariableDeclare
                    && statement is not SqlGetDiagnosticsStatement)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Fail-closed overestimate: a statement that contains a parse error, a Unicode literal,
        /// a name of an unsupported shape or a name that may denote the variable may modify it.
        /// INSERT statements are treated as not assigning.
        /// </summary>
        private static bool MayAssign(ISqlStatement statement, string variable)
        {
            // A statement that is not a syntax-tree node, or that contains a parse error, is
            // assumed to assign.
            if (statement is not Compound parsed || !ParsedWithoutError(parsed))
            {
                return true;
            }

            // INSERT is exempt before any name is inspected, so names inside it are never checked.
            if (statement.GetStatement() is SqlInsertStatement)
            {
                return false;
            }

            foreach (IAst node in parsed.Descendants())
            {
                if (node is SqlUnicodeEscapeSpecifier or SqlUnicodeCharacterStringLiteral)
                {
                    return true;
                }

                // A node is skipped only when it is not an unusual name shape and none of its name
                // parts could denote the variable.
                if ((node is not SqlName name || IsPlainSpelling(name))
                    && (node is not ISqlName sqlName || !NamesVariable(sqlName, variable)))
                {
                    continue;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// True when neither the statement nor any of its descendants is an error node.
        /// </summary>
        private static bool ParsedWithoutError(Compound statement)
        {
            if (statement.IsError)
            {
                return false;
            }

            foreach (IAst node in statement.Descendants())
            {
                if (node is Compound compound && compound.IsError)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True for the plain spelling shapes: exactly SqlSimpleName, SqlDotName,
        /// SqlReferencedName and TdSetVariablesDotName. Any other name shape may touch the
        /// variable, so it must not pass silently.
        /// </summary>
        private static bool IsPlainSpelling(SqlName name) =>
            name.GetType() == typeof(SqlSimpleName) || name is SqlDotName || name is SqlReferencedName
                or TdSetVariablesDotName;

        private static bool NamesVariable(ISqlName name, string variable)
        {
            foreach (string part in name.Names)
            {
                if (MayNameVariable(part, variable))
                {
                    return true;
                }
            }

            return false;
        }

        private static int IndexOf(Sequence<ISqlStatement> statements, ISqlStatement statement)
        {
            for (int position = 0; position < statements.Count; position++)
            {
                // Matches either the sequence entry itself or the statement it wraps, since a
                // caller may pass either form.
                if (ReferenceEquals(statements[position], statement)
                    || ReferenceEquals(statements[position].GetStatement(), statement))
                {
                    return position;
                }
            }

            return -1;
        }

        /// <summary>
        /// Both sides are folded with the same key, so comparison follows the canonicalizer's case
        /// and trailing-space rules.
        /// </summary>
        private static bool SameName(string name, string variable) =>
            TdDerivedTableColumnAliasCanonicalizer.HasFoldKey(NameKey(name), variable);

        private static string NameKey(string name) =>
            TdDerivedTableColumnAliasCanonicalizer.FoldKey(name).TrimEnd();

        /// <summary>
        /// True when a name part could be the plain identifier named by the variable — exact
        /// match or a match followed only by non-identifier characters, never a shared prefix
        /// inside a longer identifier. Non-ASCII keys cannot be compared by ordinal
        /// case-insensitive comparison and stay conservative.
        /// </summary>
        private static bool MayNameVariable(string name, string variable)
        {
            string key = TdDerivedTableColumnAliasCanonicalizer.FoldKey(name);
            // Non-ASCII keys return true, so they are always treated as possible matches.
            if (!System.Text.Ascii.IsValid(key.AsSpan()) || !System.Text.Ascii.IsValid(variable.AsSpan()))
            {
                return true;
            }

            // An unquoted name holding non-identifier characters is treated as a possible match.
            if (!TdDerivedTableColumnAliasCanonicalizer.IsQuoted(name) && !IsPlainIdentifier(key))
            {
                return true;
            }

            if (!key.StartsWith(variable, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Example: with variable msg, key msg.x has tail .x and matches, while msgs has tail s
            // and does not.
            string tail = key.Substring(variable.Length);
            for (int position = 0; position < tail.Length; position++)
            {
                if (IsIdentifierCharacter(tail[position]))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsPlainIdentifier(string key)
        {
            foreach (char character in key)
            {
                if (!IsIdentifierCharacter(character))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Letters, digits and the identifier characters '#', '$' and '_'.
        /// </summary>
        private static bool IsIdentifierCharacter(char character) =>
            char.IsLetterOrDigit(character) || character is '#' or '$' or '_';
    }
}
