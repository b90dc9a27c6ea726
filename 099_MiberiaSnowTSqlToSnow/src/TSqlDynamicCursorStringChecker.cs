using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Recognizes the Transact-SQL idiom that builds a dynamic cursor query from
    /// the character-converted text of its record's fields:
    /// <c>@sql = @sql + ''''+convert(varchar(20),@Field)+''''</c>.
    /// </summary>
    public static class TSqlDynamicCursorStringChecker
    {
        private const char Quote = '\'';
        private const char Backslash = '\\';
        private const string VariablePrefix = "@";
        private const string OpenParenthesis = "(";
        private const string CloseParenthesis = ")";
        private const long UnsizedDeclaredLength = 1;
        private const long UnsizedCastLength = 30;

        /// <summary>
        /// Keywords the unquoted text of an append may contain besides the record's columns.
        /// </summary>
        private static readonly HashSet<string> AppendedKeywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "WHERE", "AND", "OR", "NOT", "IN", "IS", "NULL",
            "BETWEEN", "ORDER", "BY", "ASC", "DESC",
        };

        /// <summary>
        /// Two-character operators come before their one-character prefixes so that "&lt;=" is read
        /// as one symbol rather than "&lt;" followed by "=".
        /// </summary>
        private static readonly Regex AppendedToken = new Regex(
            @"\G\s*(?:(?<name>[A-Za-z_][A-Za-z0-9_]*)|(?<number>[0-9]+(?:\.[0-9]+)?)|(?<symbol><>|!=|<=|>=|=|<|>|,|\(|\)))",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private static readonly Regex TrailingBlanks = new Regex(
            @"\G\s*$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Returns true when every assignment to <paramref name="variable"/> either initializes
        /// it with a literal while declaring the given cursor, or appends literals, quoted values
        /// and character conversions of integer variables whose unquoted text is made only of
        /// the keywords above, operators, numbers and the record's columns.
        /// </summary>
        public static bool IsBuiltFromConvertedText(string variable, IReadOnlyCollection<TSqlSetLocalVariableStatement> assignments, Dictionary<string, SqlDataType> declaredTypes, string cursorName, IReadOnlyCollection<string> fieldNames, AstLocatorToken locator)
        {
            // Column lookups use the same name comparison as the cursor declaration, so a field
            // matches regardless of its case.
            var columns = new HashSet<string>(fieldNames, TSqlDynamicCursorDeclarationRecognizer.TransactNames);
            // An empty list of assignments satisfies All and returns true.
            return assignments.All(assignment => IsConvertedAssignment(assignment, variable, cursorName, columns, declaredTypes, locator));
        }

        /// <summary>
        /// Returns the single variable an <c>EXEC</c> executes: every branch of the dynamic
        /// SQL block must be the same simple variable, as in <c>exec (@Query)</c>.
        /// Returns null otherwise.
        /// </summary>
        public static string GetExecutedVariable(SqlDynamicSqlBlockExpr block, AstLocatorToken locator)
        {
            string executed = null;
            foreach (var branch in block.Branches)
            {
                // Each branch is printed back to text and rebuilt, so a branch that is not a
                // single bare variable yields null.
                string bareVariable = DynamicSqlBlockAssembler
                    .From(CommonUtils.PrettyPrint(branch, locator), null, null)
                    .GetBareVarName();
                if (bareVariable == null)
                {
                    return null;
                }
                bareVariable = TSqlRuntimeAssembledSqlPlanner.NormalizeName(bareVariable);
                // A name that is not a regular identifier, such as a bracketed name, is declined.
                if (!TSqlCursorRecordFieldNames.IsRegularIdentifier(bareVariable))
                {
                    return null;
                }
                if (executed == null)
                {
                    executed = bareVariable;
                }
                else if (!TSqlDynamicCursorDeclarationRecognizer.TransactNames.Equals(executed, bareVariable))
                {
                    return null;
                }
            }
            // With no branches, null is returned, the same as a declined block.
            return executed;
        }

        /// <summary>
        /// Checks one assignment: an initializer must declare this cursor, and every operand
        /// must be readable by <see cref="AssembledTextReader"/>; appends must also be portable.
        /// </summary>
        private static bool IsConvertedAssignment(TSqlSetLocalVariableStatement assignment, string variable, string cursorName, HashSet<string> columns, Dictionary<string, SqlDataType> declaredTypes, AstLocatorToken locator)
        {
            bool isAppend;
            List<SqlExpr> operands;
            if (!TryReadOperands(assignment, variable, out isAppend, out operands))
            {
                return false;
            }

            if (!isAppend)
            {
                // The initializer must be a literal and declare this cursor.
                string initializer;
                // The initializer must be a single literal and declare the same cursor; otherwise
                // the query would not belong to this cursor.
                if (!TSqlRuntimeAssembledSqlPlanner.TryReadLiteralText(operands[0], locator, out initializer)
                    || !TSqlDynamicCursorDeclarationRecognizer.IsSameCursor(TSqlDynamicCursorDeclarationRecognizer.GetDeclaredCursorText(assignment), cursorName))
                {
                    return false;
                }
            }

            // Each assignment gets a new reader, so every assignment must open and close its own
            // quotes.
            var reader = new AssembledTextReader(declaredTypes, locator, isAppend);
            foreach (var operand in operands)
            {
                // The variable must not appear again after the leading operand; otherwise its
                // text, which can't be checked here, would be pasted into the query.
                if (IsVariable(operand, variable) || !reader.Read(operand))
                {
                    return false;
                }
            }

            // Only appends are checked for portability; an initializer's unquoted text is
            // discarded by the reader, and IsSameCursor checks it instead.
            return reader.TryFinish() && (!isAppend || IsPortable(reader.Segments, columns));
        }

        /// <summary>
        /// Splits the right-hand side of a plain assignment into its operands. The assignment
        /// is an append when its first operand is the variable itself, which is then dropped.
        /// </summary>
        private static bool TryReadOperands(TSqlSetLocalVariableStatement assignment, string variable, out bool isAppend, out List<SqlExpr> operands)
        {
            isAppend = false;
            operands = new List<SqlExpr>();
            if (!assignment.Expr.HasValue || !assignment.Operator.HasValue
                || assignment.Operator.Value.Kind != Operator.Assignment)
            {
                return false;
            }

            Flatten(assignment.Expr.Value, operands);
            // Flatten always adds at least one operand, so operands[0] exists here.
            if (IsVariable(operands[0], variable))
            {
                isAppend = true;
                operands.RemoveAt(0);
            }
            // An assignment that only repeats the variable, as in @sql = @sql, has no operands
            // left and is declined.
            return operands.Count > 0;
        }

        /// <summary>
        /// Collects the operands of a concatenation in order, recursing into both sides.
        /// </summary>
        private static void Flatten(SqlExpr expression, List<SqlExpr> operands)
        {
            // Concatenation is assumed to be parsed as SqlPlus; recursing left before right keeps
            // the textual order that quote tracking depends on.
            if (expression is SqlPlus concatenation)
            {
                Flatten(concatenation.Left, operands);
                Flatten(concatenation.Right, operands);
                return;
            }

            operands.Add(expression);
        }

        private static bool IsVariable(SqlExpr operand, string variable)
        {
            return operand is TSqlAtNameExpr atName
                && TSqlDynamicCursorDeclarationRecognizer.TransactNames.Equals(TSqlRuntimeAssembledSqlPlanner.NormalizeName(atName.GetName(NameFormat.AtPrefix)), variable);
        }

        /// <summary>
        /// Names in the unquoted text must be known keywords or the record's columns, and a
        /// column name may not be followed by an opening parenthesis, so no function call
        /// is accepted.
        /// </summary>
        private static bool IsPortable(List<(SegmentKind Kind, string Text)> segments, HashSet<string> columns)
        {
            string precedingName = null;
            foreach (var segment in segments)
            {
                if (segment.Kind == SegmentKind.Name)
                {
                    // Keywords are compared without regard to case, and columns with TransactNames
                    // comparison.
                    if (!AppendedKeywords.Contains(segment.Text) && !columns.Contains(segment.Text))
                    {
                        return false;
                    }
                    precedingName = segment.Text;
                    continue;
                }
                // A column name directly followed by "(" is declined, so something like col(1)
                // can't pass as a function call; a keyword before "(", as in IN (, is still
                // allowed.
                if (segment.Kind == SegmentKind.Symbol && segment.Text == OpenParenthesis
                    && precedingName != null && columns.Contains(precedingName))
                {
                    return false;
                }
                // Any segment other than a name clears the preceding name, so only a directly
                // adjacent "(" counts.
                precedingName = null;
            }
            return true;
        }

        private static bool IsIntegerType(SqlDataType type)
        {
            var kind = type == null ? (SqlType?)null : type.Value;
            return kind == SqlType.Bigint ||
                kind == SqlType.Int ||
                kind == SqlType.Integer ||
                kind == SqlType.Smallint ||
                kind == SqlType.Tinyint;
        }

        /// <summary>
        /// The longest text an integer variable converts to, or the declared length of a
        /// character variable.
        /// </summary>
        private static bool TryGetTextWidth(SqlDataType type, out long width)
        {
            var kind = type.Value;
            // Widths are the longest text of each integer type, sign included:
            // -9223372036854775808 has 20 characters, -2147483648 has 11, -32768 has 6 and 255 has
            // 3.
            width = kind == SqlType.Bigint
                ? 20
                : kind == SqlType.Int || kind == SqlType.Integer
                    ? 11
                    : kind == SqlType.Smallint
                        ? 6
                        : kind == SqlType.Tinyint
                            ? 3
                            : 0;
            // A width of 0 means the type is not an integer, so only then is a declared character
            // length tried.
            return width > 0
                || ((kind == SqlType.Char || kind == SqlType.NChar || kind == SqlType.NVarchar || kind == SqlType.Varchar)
                    && TSqlDataTypeSizeUtils.TryGetDeclaredLength(type, UnsizedDeclaredLength, out width));
        }

        private enum SegmentKind
        {
            Name,
            Number,
            Symbol,
            Value
        }

        /// <summary>
        /// Reads the operands of one assignment in order, tracking whether the text is inside
        /// a quoted value and splitting the unquoted text into segments.
        /// </summary>
        private sealed class AssembledTextReader
        {
            private readonly Dictionary<string, SqlDataType> declaredTypes;
            private readonly AstLocatorToken locator;
            private readonly bool tokenizesUnquotedText;
            private readonly StringBuilder unquoted = new StringBuilder();
            private bool isInsideQuotes;
            private bool quotedHasContent;
            private bool justClosed;

            public AssembledTextReader(Dictionary<string, SqlDataType> declaredTypes, AstLocatorToken locator, bool tokenizesUnquotedText)
            {
                this.declaredTypes = declaredTypes;
                this.locator = locator;
                this.tokenizesUnquotedText = tokenizesUnquotedText;
            }

            public List<(SegmentKind Kind, string Text)> Segments { get; } = new List<(SegmentKind Kind, string Text)>();

            /// <summary>
            /// Succeeds when no quote is left open and the remaining unquoted text tokenizes.
            /// </summary>
            public bool TryFinish()
            {
                // An open quote left at the end of an assignment declines it, so every value must
                // close within its own assignment.
                return !isInsideQuotes && FlushUnquoted();
            }

            /// <summary>
            /// Reads one operand: a literal, a value inside quotes, or a character conversion
            /// of an integer variable outside them.
            /// </summary>
            public bool Read(SqlExpr operand)
            {
                string literal;
                if (TSqlRuntimeAssembledSqlPlanner.TryReadLiteralText(operand, locator, out literal))
                {
                    return ReadLiteral(literal);
                }

                if (isInsideQuotes)
                {
                    if (!IsQuotedValue(operand))
                    {
                        return false;
                    }
                    // A value inside quotes counts as content, so the closing quote that follows
                    // it is accepted.
                    quotedHasContent = true;
                    return true;
                }

                string integerVariable = GetIntegerText(operand);
                // The unquoted text before the integer must be tokenized first, so that segments
                // keep the order in which the text is appended.
                if (integerVariable == null || !FlushUnquoted())
                {
                    return false;
                }

                // An integer conversion outside quotes ends the run after a closing quote, so a
                // later quote opens a new value instead of counting as a doubled quote.
                justClosed = false;
                Segments.Add((SegmentKind.Value, integerVariable));
                return true;
            }

            /// <summary>
            /// A value inside quotes is a variable, or a character conversion of a declared
            /// variable whose cast is at least as wide as the variable's text. A VARCHAR
            /// conversion may not take a national character variable.
            /// </summary>
            private bool IsQuotedValue(SqlExpr operand)
            {
                if (operand is TSqlAtNameExpr)
                {
                    return true;
                }

                SqlCastSpecification cast = operand as SqlCastSpecification;
                if (cast == null || cast.CastOperand == null || !cast.CastOperand.Operand.HasValue1)
                {
                    return false;
                }
                var variable = cast.CastOperand.Operand.Value1 as TSqlAtNameExpr;
                var target = cast.Target as SqlCastTargetType;
                if (variable == null || target == null || target.TypeTarget == null)
                {
                    return false;
                }
                SqlDataType castType = target.TypeTarget;
                if (castType.Value != SqlType.NVarchar && castType.Value != SqlType.Varchar)
                {
                    return false;
                }

                SqlDataType declared;
                long width;
                long castWidth;
                // An unsized cast target counts as 30 characters and an unsized declared character
                // type as 1, per the constants passed here.
                if (!declaredTypes.TryGetValue(TSqlRuntimeAssembledSqlPlanner.NormalizeName(variable.GetName(NameFormat.AtPrefix)), out declared) || declared == null
                    || !TryGetTextWidth(declared, out width)
                    || !TSqlDataTypeSizeUtils.TryGetDeclaredLength(castType, UnsizedCastLength, out castWidth)
                    || castWidth < width)
                {
                    return false;
                }
                // A VARCHAR cast takes only non-national variables; an NVARCHAR cast takes any
                // variable that fits.
                return castType.Value == SqlType.NVarchar
                    || (declared.Value != SqlType.NChar && declared.Value != SqlType.NVarchar);
            }

            private string GetIntegerText(SqlExpr operand)
            {
                SqlCastSpecification cast = operand as SqlCastSpecification;
                if (cast == null || cast.CastOperand == null || !cast.CastOperand.Operand.HasValue1)
                {
                    return null;
                }
                var variable = cast.CastOperand.Operand.Value1 as TSqlAtNameExpr;
                if (variable == null || cast.Target == null)
                {
                    return null;
                }
                var castType = cast.Target.GetDataType();
                if (castType != SqlType.Char && castType != SqlType.NChar
                    && castType != SqlType.NVarchar && castType != SqlType.Varchar)
                {
                    return null;
                }

                SqlDataType declared;
                string name = TSqlRuntimeAssembledSqlPlanner.NormalizeName(variable.GetName(NameFormat.AtPrefix));
                var target = cast.Target as SqlCastTargetType;
                long width;
                long castWidth;
                // The cast must be at least as wide as the integer's longest text; an unsized cast
                // target counts as 30 characters.
                if (!declaredTypes.TryGetValue(name, out declared) || !IsIntegerType(declared)
                    || target == null || target.TypeTarget == null
                    || !TryGetTextWidth(declared, out width)
                    || !TSqlDataTypeSizeUtils.TryGetDeclaredLength(target.TypeTarget, UnsizedCastLength, out castWidth)
                    || castWidth < width)
                {
                    return null;
                }
                return name;
            }

            private bool ReadLiteral(string literal)
            {
                foreach (char character in literal)
                {
                    if (character == Quote)
                    {
                        if (!ReadQuote())
                        {
                            return false;
                        }
                        continue;
                    }

                    justClosed = false;
                    if (!isInsideQuotes)
                    {
                        // Unquoted characters are kept until the next quote or integer conversion,
                        // so a token split across two literals is still read as one token.
                        unquoted.Append(character);
                        continue;
                    }

                    // A backslash inside a quoted value is declined.
                    if (character == Backslash)
                    {
                        return false;
                    }
                    quotedHasContent = true;
                }

                return true;
            }

            /// <summary>
            /// Opens or closes a quoted value. An empty quoted value, or a quote directly after
            /// a closing one, is declined; opening a value first tokenizes the unquoted text.
            /// </summary>
            private bool ReadQuote()
            {
                if (isInsideQuotes)
                {
                    // An empty pair such as '' is declined because it would be an empty value, or
                    // the start of an escaped quote.
                    if (!quotedHasContent)
                    {
                        return false;
                    }
                    isInsideQuotes = false;
                    justClosed = true;
                    // The closed value is recorded with empty text; IsPortable only looks at its
                    // kind, which breaks a column name followed by a parenthesis.
                    Segments.Add((SegmentKind.Value, string.Empty));
                    return true;
                }

                // A quote right after a closing quote is a doubled quote, an escaped quote inside
                // the value, so it is declined instead of being read as a new value.
                if (justClosed || !FlushUnquoted())
                {
                    return false;
                }

                isInsideQuotes = true;
                quotedHasContent = false;
                return true;
            }

            /// <summary>
            /// Splits the unquoted text gathered so far into names, numbers and symbols.
            /// Only appends are tokenized; otherwise the text is just discarded.
            /// </summary>
            private bool FlushUnquoted()
            {
                string text = unquoted.ToString();
                unquoted.Clear();
                // Outside appends the text is only cleared, so an initializer's text never reaches
                // the segments.
                if (!tokenizesUnquotedText)
                {
                    return true;
                }

                int position = 0;
                // Each match is anchored at position by \G, so text that does not start a token
                // fails instead of being skipped; the loop stops once only whitespace remains, so
                // "a = 1 " yields Name, Symbol, Number.
                while (!TrailingBlanks.IsMatch(text, position))
                {
                    Match match = AppendedToken.Match(text, position);
                    if (!match.Success)
                    {
                        return false;
                    }

                    if (match.Groups["name"].Success)
                    {
                        Segments.Add((SegmentKind.Name, match.Groups["name"].Value));
                    }
                    else if (match.Groups["number"].Success)
                    {
                        Segments.Add((SegmentKind.Number, match.Groups["number"].Value));
                    }
                    else
                    {
                        Segments.Add((SegmentKind.Symbol, match.Groups["symbol"].Value));
                    }
                    // Advancing past the match, which begins with any leading whitespace, always
                    // moves forward, because every alternative consumes at least one character.
                    position = match.Index + match.Length;
                }

                return true;
            }
        }
    }
}
