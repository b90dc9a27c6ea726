/*
 * Turns a T-SQL string expression into one flat text template and tests emitted SQL for row
 * results. TryBuildStringTemplate walks the expression with an explicit stack, peeling parentheses
 * and scalar subqueries and splitting + and concatenation nodes. It appends literal text,
 * templates of known variables, and characters from CHAR or NCHAR calls. Unknown operands become a
 * placeholder, or end the attempt when they lead the text, follow a comment opener, or sit inside
 * an open quoted string. ReturnsRows looks only at the final text, not at any expression tree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Builds static text templates of dynamic SQL string expressions and tells whether emitted
/// dynamic SQL returns rows. Unknown operands become a placeholder or produce no template.
/// </summary>
public static class TSqlDynamicSqlEmittedRowsHelper
{
    /// <summary>
    /// Emitted text containing this marker anywhere, in any letter case, counts as returning rows.
    /// </summary>
    private const string ReturnTable = "RETURN TABLE(";

    private const string UnknownOperandPlaceholder = "SSC_DYNAMIC_SQL_OPERAND";

    /// <summary>
    /// Checked after each popped element, so a builder that passes this many characters ends the
    /// attempt with no template.
    /// </summary>
    private const int MaxTemplateLength = 32000;

    /// <summary>
    /// CHAR and NCHAR codes are accepted only from 1 up to this value.
    /// </summary>
    private const int MaxAsciiCodePoint = 127;

    /// <summary>
    /// Null or empty text returns false. For "'  select 1", the leading quote is dropped and the
    /// spaces trimmed, so the SELECT prefix matches.
    /// </summary>
    public static bool ReturnsRows(string emittedString)
    {
        if (string.IsNullOrEmpty(emittedString))
        {
            return false;
        }

        // Source text may begin with an assignment/EXEC-string quote. Inspect its actual
        // SQL body rather than the first lexical character.
        return (emittedString[0] == '\'' ? emittedString.Substring(1) : emittedString).TrimStart().StartsWith(
                   "SELECT",
                   StringComparison.OrdinalIgnoreCase)
               || emittedString.Contains(ReturnTable, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Parentheses are peeled first, so a doubly parenthesized subquery still counts.
    /// </summary>
    public static bool IsSubQueryValue(SqlExpr value)
    {
        return Ungroup(value) is SqlSubQuery;
    }

    public static bool TryBuildStringTemplate(
        SqlExpr value,
        IReadOnlyDictionary<string, string> variableTemplates,
        out string template)
    {
        // On every failure path the out value stays empty, because it is assigned only at the end.
        template = string.Empty;
        if (value == null)
        {
            return false;
        }

        var builder = new StringBuilder();
        var stack = new Stack<SqlExpr>();
        stack.Push(value);

        while (stack.Count > 0)
        {
            SqlExpr current = Ungroup(stack.Pop());

            switch (current)
            {
                case SqlSubQuery subQuery when subQuery.GetScalarProjection() is { } projection:
                    stack.Push(projection);
                    continue;
                case SqlPlus plus:
                    // Right is pushed before Left so Left is popped first, keeping the operands in
                    // source order.
                    stack.Push(plus.Right);
                    stack.Push(plus.Left);
                    continue;
                case SqlConcatenation concatenation:
                    stack.Push(concatenation.Right);
                    stack.Push(concatenation.Left);
                    continue;
                default:
                    // Doubled quotes in the literal value collapse to one, so the template holds
                    // the text as it would run.
                    if (TSqlStringLiteral.TryGetValue(current, out string literal))
                    {
                        builder.Append(literal.Replace("''", "'"));
                    }
                    else if (TryGetVariableName(current, out string name)
                             && variableTemplates.TryGetValue(name, out string variable))
                    {
                        builder.Append(variable);
                    }
                    else if (current is SqlFunctionExpr character && IsCharacterFunction(character))
                    {
                        // CHAR/NCHAR of a literal ASCII code point contributes that character.
                        if (!TryReadCharacter(character, out char expected))
                        {
                            return false;
                        }

                        builder.Append(expected);
                    }
                    else if (builder.Length == 0)
                    {
                        return false;
                    }
                    // An unknown operand after a comment opener, or a non-variable operand inside an
                    // open string literal, makes the template unreliable; otherwise it becomes a
                    // placeholder.
                    else if (OpensComment(builder) || !TryGetVariableName(current, out _) && InsideOpenString(builder))
                    {
                        return false;
                    }
                    else
                    {
                        builder.Append(UnknownOperandPlaceholder);
                    }

                    break;
            }

            // The check also covers the placeholder and variable templates, which can be long.
            if (builder.Length > MaxTemplateLength)
            {
                return false;
            }
        }

        template = builder.ToString();
        // An expression that adds up to no text, such as an empty literal, still counts as a
        // failure.
        return template.Length > 0;
    }

    private static bool IsCharacterFunction(SqlFunctionExpr call)
    {
        return FunctionArgumentUtils.CompareFunctionName(call, "CHAR", StringComparison.OrdinalIgnoreCase)
               || FunctionArgumentUtils.CompareFunctionName(call, "NCHAR", StringComparison.OrdinalIgnoreCase);
    }

    private static bool TryReadCharacter(SqlFunctionExpr call, out char character)
    {
        character = '\0';
        // Exactly one literal argument is required, and NumberStyles.None admits digits only, so
        // "-1" or "65.0" is rejected. CHAR(65) gives 'A'.
        if (call.ArgumentList?.Arguments is not { Count: 1 }
            || call.ArgumentList.Arguments.First is not SqlArgument argument
            || argument.Expr is not SqlLiteralExpr { Literal: { } literal }
            || literal.Kind is not (LiteralKind.Integer or LiteralKind.Decimal or LiteralKind.Money)
            || !int.TryParse(literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out int code)
            || code < 1
            || code > MaxAsciiCodePoint)
        {
            return false;
        }

        character = (char)code;
        return true;
    }

    private static bool InsideOpenString(StringBuilder builder)
    {
        // Doubling an escaped quote keeps it in the same literal; otherwise a quote toggles state.
        string text = builder.ToString();
        bool insideQuote = false;
        // For x = 'it''s, the first quote opens a string, the doubled quote is skipped, and the
        // loop ends still inside the string.
        for (int index = 0; index < text.Length; index++)
        {
            if (text[index] == '\'')
            {
                if (insideQuote && index + 1 < text.Length && text[index + 1] == '\'')
                {
                    index++;
                }
                else
                {
                    insideQuote = !insideQuote;
                }
            }
        }

        return insideQuote;
    }

    private static bool OpensComment(StringBuilder builder)
    {
        string text = builder.ToString();
        // A match anywhere, even inside quoted text, counts as an opened comment.
        return text.Contains("--", StringComparison.Ordinal)
               || text.Contains("/*", StringComparison.Ordinal);
    }

    private static bool TryGetVariableName(SqlExpr expression, out string name)
    {
        switch (expression)
        {
            // Host parameters and @ names both give the name without its @.
            case SqlHostParameterName host:
                name = NameManipulationUtils.RemoveAtCharacterFromName(host);
                return true;
            case TSqlAtNameExpr at:
                name = NameManipulationUtils.RemoveAtCharacterFromName(at);
                return true;
            default:
                name = string.Empty;
                return false;
        }
    }

    private static SqlExpr Ungroup(SqlExpr value)
    {
        SqlExpr current = value;
        // Only parentheses around a single expression are peeled, repeated for nesting.
        while (current is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
        {
            current = parenthesized.Expr.First;
        }

        return current;
    }
}
