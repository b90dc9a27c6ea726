/*
 * Rebuilds parts of a SQL syntax tree after individual expressions have been replaced, using a
 * dictionary that maps original nodes to their replacements. RewriteSelectBody walks a select
 * body's columns and FROM clause, and RewriteFromClause, RewriteFromElement and
 * SpliceDerivedSubquery carry the walk through joins, parenthesized joins and derived-table
 * subqueries. An ancestor is copied only when something beneath it changed, and source decorations
 * are copied onto each new node. Two hash sets, shared across the whole recursion, record the
 * subqueries and FROM elements already entered. Smaller helpers swap rewritten operands into
 * substring calls, escape backslashes in regexp patterns, and split regexp replacement literals
 * into concatenated pieces.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.TasksTests
{
    public partial class TdRegexpFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Queues a child for later processing, skipping null and any node that names itself as its
        /// own child, so a self reference cannot be pushed again and again.
        /// </summary>
        private static void PushReference(
            SqlExpr? child,
            SqlExpr parent,
            Stack<SqlExpr> pending)
        {
            if (child is null || ReferenceEquals(child, parent))
            {
                return;
            }

            pending.Push(child);
        }

        // Splices replacement Select bodies that live inside a FROM clause
        // composite path: TdSelectBody -> SqlFromClause -> SqlFromElement ->
        // SqlSubQuery -> SqlSelect -> TdSelectBody. Each ancestor is rebuilt
        // only when a descendant body actually changed. Recursion visits each
        // FROM element once per traversal; branches without a rewritten Select
        // body return the input instance unchanged.
        private static SqlSelectBody RewriteSelectBody(
            SqlSelectBody body,
            Dictionary<SqlExpr, SqlExpr> rewritten,
            T12ToSnowReplacerContext ctx,
            HashSet<SqlSubQuery> enteredSubqueries,
            HashSet<SqlFromElement> enteredElements,
            out bool changed)
        {
            // Rewritten columns are gathered here in their original order, with each column
            // swapped for its dictionary replacement when one exists; null entries are skipped.
            var columns = new List<SqlExpr>();
            var columnsChanged = false;
            if (body.Columns is not null)
            {
                foreach (var column in body.Columns)
                {
                    if (column is null)
                    {
                        continue;
                    }

                    var rewrittenColumn = RewrittenOrSame(column, rewritten);
                    if (!ReferenceEquals(rewrittenColumn, column))
                    {
                        columnsChanged = true;
                    }

                    columns.Add(rewrittenColumn);
                }

                // A count mismatch means at least one column was null. In that case every column
                // substitution is dropped and only the original non-null columns are kept. For
                // example, three columns with one null give two entries here, and neither of them
                // is replaced.
                if (columns.Count != body.Columns.Count)
                {
                    columnsChanged = false;
                    columns.Clear();
                    foreach (var column in body.Columns)
                    {
                        if (column is not null)
                        {
                            columns.Add(column);
                        }
                    }
                }
            }

            // Allocated on first use. Once allocated, it holds every clause in order, so a changed
            // FROM clause keeps its position among the untouched clauses.
            List<SqlSelectBodyClause>? clauses = null;
            var clausesChanged = false;
            if (body.SelectBodyClauses is not null)
            {
                foreach (var clause in body.SelectBodyClauses)
                {
                    if (clause is SqlFromClause from)
                    {
                        var rewrittenFrom = RewriteFromClause(
                            from,
                            rewritten,
                            ctx,
                            enteredSubqueries,
                            enteredElements,
                            out var fromChanged);
                        // Only a FROM clause whose subtree actually changed is swapped in; every
                        // other clause, including an unchanged FROM, is added as the original
                        // instance.
                        if (fromChanged)
                        {
                            clausesChanged = true;
                            (clauses ??= []).Add(rewrittenFrom);
                            continue;
                        }
                    }

                    (clauses ??= []).Add(clause);
                }
            }

            changed = columnsChanged || clausesChanged;
            // Returning the same instance lets callers detect "no change" by a reference
            // comparison rather than by walking the tree again.
            if (!changed)
            {
                return body;
            }

            SqlSelectBody rewrittenBody;
            // The Teradata body is copied through its own Copy. Both branches pass the column
            // list, and pass the clause list only when a FROM clause changed.
            if (body is TdSelectBody tdBody)
            {
                rewrittenBody = clausesChanged
                    ? tdBody.Copy(
                        null,
                        columns,
                        clauses,
                        ctx)
                    : tdBody.Copy(
                        null,
                        columns,
                        null,
                        ctx);
            }
            else if (clausesChanged)
            {
                rewrittenBody = body.Copy(
                    null,
                    columns,
                    clauses,
                    ctx);
            }
            else
            {
                rewrittenBody = body.Copy(
                    null,
                    columns,
                    null,
                    ctx);
            }

            // The copy takes over the decorations recorded on the original body, so later steps
            // that read them on the new node see the same data.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(rewrittenBody, body);
            return rewrittenBody;
        }

        private static SqlFromClause RewriteFromClause(
            SqlFromClause from,
            Dictionary<SqlExpr, SqlExpr> rewritten,
            T12ToSnowReplacerContext ctx,
            HashSet<SqlSubQuery> enteredSubqueries,
            HashSet<SqlFromElement> enteredElements,
            out bool changed)
        {
            // Reports a change only when at least one element came back as a different instance
            // from RewriteFromElement.
            changed = false;
            if (from.Tables is null)
            {
                // A FROM clause with no table list has nothing to descend into and is returned as
                // is.
                return from;
            }

            List<SqlFromElement>? elements = null;
            foreach (var element in from.Tables)
            {
                var rewrittenElement = RewriteFromElement(
                    element,
                    rewritten,
                    ctx,
                    enteredSubqueries,
                    enteredElements);
                if (!ReferenceEquals(rewrittenElement, element))
                {
                    changed = true;
                }

                (elements ??= []).Add(rewrittenElement);
            }

            if (!changed)
            {
                return from;
            }

            // The null-forgiving operator holds because changed can only be true after the loop
            // ran and filled the list.
            var rewrittenFrom = from.Copy(null, elements!, ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(rewrittenFrom, from);
            return rewrittenFrom;
        }

        private static SqlFromElement RewriteFromElement(
            SqlFromElement element,
            Dictionary<SqlExpr, SqlExpr> rewritten,
            T12ToSnowReplacerContext ctx,
            HashSet<SqlSubQuery> enteredSubqueries,
            HashSet<SqlFromElement> enteredElements)
        {
            // The shared set makes each element rewritten at most once per traversal. A later
            // visit to the same element, and a null element, return the input untouched, which
            // also stops cycles.
            if (element is null || !enteredElements.Add(element))
            {
                return element!;
            }

            switch (element)
            {
                // A join may have a left reference and an optional second reference, and each side
                // is rewritten on its own.
                case SqlJoinedTable join:
                    {
                        var rewrittenFirst = RewriteFromElement(
                            join.TableReference,
                            rewritten,
                            ctx,
                            enteredSubqueries,
                            enteredElements);
                        var rewrittenJoin = join.Join;
                        var joinChanged = false;
                        if (join.Join is not null && join.Join.TableReference2.HasValue)
                        {
                            var second = join.Join.TableReference2.Value;
                            var rewrittenSecond = RewriteFromElement(
                                second,
                                rewritten,
                                ctx,
                                enteredSubqueries,
                                enteredElements);
                            // A rewritten right side is used only if it is still a
                            // SqlTableReference; any other result leaves the original join part in
                            // place.
                            if (!ReferenceEquals(rewrittenSecond, second) && rewrittenSecond is SqlTableReference
                                {
                                } rewrittenSecondReference)
                            {
                                rewrittenJoin = join.Join.Copy(
                                    rewrittenSecondReference,
                                    ctx);
                                joinChanged = true;
                            }
                        }

                        // If neither side changed, the original join instance is kept.
                        if (ReferenceEquals(rewrittenFirst, join.TableReference) && !joinChanged)
                        {
                            return element;
                        }

                        // If the left side turned into something other than a table reference, the
                        // whole join stays as it was, and any right-side change is dropped with
                        // it.
                        if (rewrittenFirst is not SqlTableReference rewrittenFirstReference)
                        {
                            return element;
                        }

                        var rewrittenJoined = join.Copy(
                            rewrittenFirstReference,
                            rewrittenJoin,
                            ctx);
                        ctx.CurrentItem.SourceBuilder.CopyDecorations(rewrittenJoined, join);
                        return rewrittenJoined;
                    }
                // The inner element is rewritten, and the wrapper is rebuilt only when that inner
                // result changed and is a table reference.
                case SqlParenthesizedJoinedTable parenthesized:
                    {
                        var rewrittenInner = RewriteFromElement(
                            parenthesized.Element,
                            rewritten,
                            ctx,
                            enteredSubqueries,
                            enteredElements);
                        if (ReferenceEquals(
                            rewrittenInner,
                            parenthesized.Element))
                        {
                            return element;
                        }

                        if (rewrittenInner is not SqlTableReference rewrittenReference)
                        {
                            return element;
                        }

                        var rewrittenParenthesized = parenthesized.Copy(
                            rewrittenReference,
                            null,
                            ctx);

                        ctx.CurrentItem.SourceBuilder.CopyDecorations(rewrittenParenthesized, parenthesized);
                        return rewrittenParenthesized;
                    }
                // Only derived tables backed by a SqlSubQuery are descended into; other derived
                // table forms fall through to the default case.
                case SqlDerivedTableFactor factor
                    when factor.DerivedTable is SqlSubQuery subquery:
                    {
                        var rewrittenSubquery = SpliceDerivedSubquery(
                            subquery,
                            rewritten,
                            ctx,
                            enteredSubqueries,
                            enteredElements);
                        if (ReferenceEquals(rewrittenSubquery, subquery))
                        {
                            return element;
                        }

                        var rewrittenFactor = factor.Copy(
                            rewrittenSubquery,
                            null,
                            ctx);
                        ctx.CurrentItem.SourceBuilder.CopyDecorations(rewrittenFactor, factor);
                        return rewrittenFactor;
                    }
                // Any other kind of FROM element has no nested select to splice into and is
                // returned unchanged.
                default:

                    return element;
            }
        }

        private static SqlSubQuery SpliceDerivedSubquery(
            SqlSubQuery subquery,
            Dictionary<SqlExpr, SqlExpr> rewritten,
            T12ToSnowReplacerContext ctx,
            HashSet<SqlSubQuery> enteredSubqueries,
            HashSet<SqlFromElement> enteredElements)
        {
            // Each subquery is entered once per traversal. A repeated or null subquery is returned
            // as is, so shared or cyclic references do not recurse forever.
            if (subquery is null || !enteredSubqueries.Add(subquery))
            {
                return subquery!;
            }

            // A direct replacement for the whole subquery wins over rewriting its body. A
            // replacement of any other node type is ignored, and the code continues into the body.
            if (rewritten.TryGetValue(subquery, out var rewrittenSubquery)
                && rewrittenSubquery is SqlSubQuery rewrittenSubquerySubquery)
            {
                return rewrittenSubquerySubquery;
            }

            // Only a plain SqlSelect with a body is spliced; any other query expression is left
            // alone.
            if (subquery.QueryExpression is not SqlSelect
            {
                SelectBody: not null
            } select)
            {
                return subquery;
            }

            // Children already touched by an outer FROM clause are reused; the
            // shared Select body and this wrapper are the only new nodes.
            var body = RewriteSelectBody(
                select.SelectBody!,
                rewritten,
                ctx,
                enteredSubqueries,
                enteredElements,
                out var bodyChanged);
            // An unchanged body means the subquery itself is reused, and no copies are made.
            if (!bodyChanged)
            {
                return subquery;
            }

            // The select and its wrapper are rebuilt from the inside out, so the new wrapper
            // points at the new select, which points at the new body.
            var rewrittenSelect = select.Copy(body, null, null, null, ctx);
            var rewrittenWrapper = subquery.Copy(null, rewrittenSelect, null, ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(rewrittenSelect, select);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(rewrittenWrapper, subquery);
            return rewrittenWrapper;
        }

        /// <summary>
        /// Succeeds only for a subquery whose select has exactly one column that is not a star
        /// projection. SELECT x gives x, while SELECT * and SELECT a, b give false. The returned
        /// projection is the original column, not its rewrite.
        /// </summary>
        private static bool TryScalarSelectProjection(
            SqlSubQuery? subquery,
            out SqlExpr? projection)
        {
            projection = null;
            if (subquery?.QueryExpression is not SqlSelect
            {
                SelectBody: { Columns: { Count: 1 } columns }
            })
            {
                return false;
            }

            var candidate = columns.First;
            if (candidate is ISqlSelectAllColumns
            {
                HasAsterisk: true
            })
            {
                return false;
            }

            projection = candidate;
            return true;
        }

        /// <summary>
        /// Only the string operand is looked up in the dictionary; the other Copy arguments are
        /// passed as null. A missing operand, or one with no replacement, returns the original
        /// call.
        /// </summary>
        private static SqlExpr RewriteTeradataSubstring(
            TdCharacterSubstrFunctionExpr substring,
            Dictionary<SqlExpr, SqlExpr> rewritten,
            T12ToSnowReplacerContext ctx)

        {
            if (substring.StringExpression is null)
            {
                return substring;
            }

            var rewrittenString = RewrittenOrSame(
                substring.StringExpression,
                rewritten);
            if (ReferenceEquals(rewrittenString, substring.StringExpression))
            {
                return substring;
            }

            var rewrittenSubstring = substring.Copy(
                null,
                rewrittenString,
                null,
                null,
                null,
                null,
                ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(
                rewrittenSubstring,
                substring);
            return rewrittenSubstring;
        }

        /// <summary>
        /// Works the same way as the Teradata variant, but for the Snowflake substring node,
        /// substituting only its base expression.
        /// </summary>
        private static SqlExpr RewriteSnowflakeSubstring(
            SfCharacterSubstringFunctionExpr substring,
            Dictionary<SqlExpr, SqlExpr> rewritten,
            T12ToSnowReplacerContext ctx)
        {
            if (substring.BaseExpr is null)
            {
                return substring;
            }

            var rewrittenBase = RewrittenOrSame(substring.BaseExpr, rewritten);
            if (ReferenceEquals(rewrittenBase, substring.BaseExpr))
            {
                return substring;
            }

            var rewrittenSubstring = substring.Copy(
                rewrittenBase,
                null,
                null,
                ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(
                rewrittenSubstring,
                substring);
            return rewrittenSubstring;
        }

        /// <summary>
        /// Works the same way for the generic substring node, substituting only its character value
        /// expression.
        /// </summary>
        private static SqlExpr RewriteCharacterSubstring(
            SqlCharacterSubstringFunctionExpr substring,
            Dictionary<SqlExpr, SqlExpr> rewritten,
            T12ToSnowReplacerContext ctx)
        {
            if (substring.CharacterValueExpr is null)
            {
                return substring;
            }

            var rewrittenValue = RewrittenOrSame(
                substring.CharacterValueExpr,
                rewritten);
            if (ReferenceEquals(rewrittenValue, substring.CharacterValueExpr))
            {
                return substring;
            }

            var rewrittenSubstring = substring.Copy(
                rewrittenValue,
                null,
                null,
                null,
                ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(
                rewrittenSubstring,
                substring);
            return rewrittenSubstring;
        }

        /// <summary>
        /// Looks the node up in the dictionary; a node with no entry, or a null node, comes back as
        /// it was passed in.
        /// </summary>
        private static SqlExpr RewrittenOrSame(
            SqlExpr? node,
            Dictionary<SqlExpr, SqlExpr> rewritten)
        {
            return node is not null && rewritten.TryGetValue(node, out var replacement)
                ? replacement
                : node!;
        }

        /// <summary>
        /// Strips the outer quotes and doubles every backslash, then builds a new pattern literal.
        /// For example, the text 'a\d' becomes a\\d. A literal without a backslash is returned as
        /// the same instance.
        /// </summary>
        private static SqlExpr EscapePatternLiteral(SqlLiteralExpr literalExpr)
        {
            var content = UnquoteSqlLiteral(literalExpr.Literal.Text);
            return content.Contains('\\')
                ? PatternLiteral(content.Replace(
                    @"\",
                    @"\\",
                    StringComparison.Ordinal))
                : literalExpr;
        }

        /// <summary>
        /// Wraps the pattern in a two-argument REGEXP_REPLACE call whose second argument is a
        /// literal built from ScapedWhitespacePattern.
        /// </summary>
        private SqlExpr AddWhitespacesReplaceToPattern(SqlExpr pattern)
        {
            List<SqlArgumentBase> arguments =
            [
                Sql.Argument(pattern),
                Sql.Argument(Sql.LiteralExpr(ScapedWhitespacePattern))
            ];

            var newRegexp = Sql.SingleNameExpr((SqlIdent)"REGEXP_REPLACE");
            return Sql.FunctionExpr(newRegexp, Sql.ArgumentList(arguments));

        }


        /// <summary>
        /// Acts only on calls whose name matches RegexReplace, ignoring case. It also needs a third
        /// argument that is a plain literal; every other call is returned unchanged.
        /// </summary>
        private SqlFunctionExpr EscapeReplacementLiterals(
            SqlFunctionExpr node,
            T12ToSnowReplacerContext ctx,
            string functionName)
        {
            if (!functionName.Equals(
                RegexReplace,
                StringComparison.OrdinalIgnoreCase))
            {
                return node;
            }

            var arguments = new List<SqlArgumentBase>(
                node.ArgumentList.Arguments);
            if (arguments.Count <= 2
                || arguments[2] is not SqlArgument
                {
                    Expr: SqlLiteralExpr literalExpr
                })
            {
                return node;
            }

            var content = UnquoteSqlLiteral(literalExpr.Literal.Text);
            // A replacement with no backslash and no dollar sign needs no rewriting, so the
            // original node is kept.
            if (content.IndexOf('\\') < 0 && content.IndexOf('$') < 0)
            {
                return node;
            }

            // The capturing group count is taken from the full argument list before the third
            // argument is replaced, and it decides which backreferences survive.
            arguments[2] = Sql.Argument(RewriteReplacementLiteral(
                content,
                CapturingGroupCount(arguments)));

            return node.Copy(
                null,
                Sql.ArgumentList(arguments),
                ctx);
        }

        /// <summary>
        /// Removes one pair of surrounding single quotes only when both ends are quotes and the
        /// text has at least two characters. For example, 'ab' gives ab, a lone ' stays as it is,
        /// and doubled quotes inside the text are left untouched.
        /// </summary>
        private static string UnquoteSqlLiteral(string raw)
        {
            return raw.Length >= 2
                && raw[0] == '\''
                && raw[^1] == '\''
                ? raw[1..^1]
                : raw;
        }

        /// <summary>
        /// Scans the replacement text one character at a time. Plain characters gather in a buffer,
        /// each dollar sign breaks the buffer and becomes its own character piece, and backslashes
        /// are handled by AppendReplacementBackslash. The pieces are then concatenated.
        /// </summary>
        private static SqlExpr RewriteReplacementLiteral(
            string content,
            int? capturingGroupCount)
        {

            var pieces = new List<SqlExpr>();
            var literal = new System.Text.StringBuilder();
            var i = 0;
            while (i < content.Length)
            {
                var ch = content[i];
                if (ch == '\\')
                {
                    // The helper returns the index where scanning resumes, so it may use up one or
                    // two characters after the backslash, or none.
                    i = AppendReplacementBackslash(
                        content,
                        i,
                        literal,
                        pieces,
                        capturingGroupCount);
                    continue;
                }

                if (ch == '$')
                {
                    // The pending text is flushed first so the dollar piece lands in the right
                    // order. For example, a$b yields the text a, then the dollar character, then
                    // the text b.
                    FlushReplacementLiteral(literal, pieces);
                    pieces.Add(
                        SnowflakeCharacter(DollarCodePoint)
                    );
                    i++;
                    continue;
                }

                literal.Append(ch);
                i++;
            }

            // The final flush catches any text after the last special character.
            FlushReplacementLiteral(literal, pieces);
            return ConcatenateReplacement(pieces);
        }

        private static int AppendReplacementBackslash(
            string content,
            int index,
            System.Text.StringBuilder literal,
            List<SqlExpr> pieces,
            int? capturingGroupCount)
        {
            // index points at the backslash and i at the character after it; hasNext is false for
            // a trailing backslash.
            var i = index + 1;
            var hasNext = i < content.Length;
            // A doubled backslash followed by a digit becomes a separated backslash, and scanning
            // resumes at the digit, so the digit is read as plain text and not as a backreference.
            if (hasNext && content[i] == '\\')

            {
                var next = i + 1;
                if (next < content.Length
                    && char.IsAsciiDigit(content[next]))
                {
                    AppendSeparatedBackslash(literal, pieces);
                    return next;
                }

                // The verbatim string holds four backslash characters, emitted for a doubled
                // backslash; both input backslashes are consumed.
                literal.Append(@"\\\\");
                return next;
            }

            // A backreference to a group the pattern lacks is dropped, backslash and digit
            // together. A reference to a group that exists is kept as two backslashes plus the
            // digit, so \2 becomes \\2.
            if (hasNext && IsBackreferenceDigit(content[i]))
            {
                if (IsAbsentCapturingGroup(
                    content[i],
                    capturingGroupCount))
                {
                    return i + 1;
                }

                literal.Append(@"\\");
                literal.Append(content[i]);
                return i + 1;
            }

            // A backslash before a digit that is not a backreference digit becomes a separated
            // backslash, and the digit is left for the main loop to read as text.
            if (hasNext && char.IsAsciiDigit(content[i]))
            {
                AppendSeparatedBackslash(literal, pieces);
                return i;
            }

            // Any other backslash, including a trailing one, becomes four backslash characters,
            // and the next character is left for the main loop. For example, \n yields four
            // backslashes followed by n.
            literal.Append(@"\\\\");
            return i;
        }
    }
}
