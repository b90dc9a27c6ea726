/*
 * Helpers for the regexp replacer that rebuild expressions around a pattern from a map of
 * rewritten nodes, and locate the select item enclosing a regexp call. Each Rewrite method asks
 * RewrittenOrSame for a child and compares the answer to the original by reference. It returns the
 * original node untouched when nothing changed; otherwise it builds a copy and carries the old
 * node's decorations onto it through the current item's SourceBuilder. The walk helpers push
 * operands onto a PatternWalk's pending stack and record a per-node DoublesLiteral flag.
 * TrySubstringCall decides whether a SUBSTRING/SUBSTR source may be followed with that flag kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.TasksTests
{
    public partial class TdRegexpFunctionReplacer
        : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Picks the Copy overload by runtime type; when specificationChanged is false, null is
        /// passed in place of the specification argument, so the value given in that argument is
        /// then not used.
        /// </summary>
        private static SqlTrimOperands CopyTrimOperands(
            SqlTrimOperands operands,
            bool specificationChanged,
            Option<SqlTrimOperandsSpec> specification,
            SqlExpr source,
            T12ToSnowReplacerContext ctx)
        {
            // TdTrimOperands has its own Copy overload with an extra argument (passed null here),
            // so it is matched before the base SqlTrimOperands case.
            if (operands is TdTrimOperands tdTrimOperands)
            {
                return specificationChanged
                    ? tdTrimOperands.Copy(specification, null, source, ctx)
                    : tdTrimOperands.Copy(null, null, source, ctx);
            }

            return specificationChanged
                ? operands.Copy(specification, source, ctx)
                : operands.Copy(null, source, ctx);
        }

        /// <summary>
        /// Rebuilds a Snowflake TRIM when its source or its trim character changed. A rewritten
        /// character is taken only if it is a new SqlLiteralExpr; any other replacement is ignored
        /// and the old character is kept.
        /// </summary>
        private static SqlExpr RewriteSnowflakeTrim(
            SfTrim trim,
            SqlExpr source,
            Dictionary<SqlExpr, SqlExpr> rewritten,
            T12ToSnowReplacerContext ctx)
        {
            var hasTrimCharacterRewrite = false;
            SqlLiteralExpr rewrittenTrimCharacter = null;

            if (trim.Character.HasValue)
            {
                var trimCharacterExpr = RewrittenOrSame(trim.Character.Value, rewritten);
                // Reference comparison: a map entry that returns the same node counts as no
                // change.
                if (!ReferenceEquals(trimCharacterExpr, trim.Character.Value)
                    && trimCharacterExpr is SqlLiteralExpr trimCharacterLiteral)
                {
                    hasTrimCharacterRewrite = true;
                    rewrittenTrimCharacter = trimCharacterLiteral;
                }
            }

            // Nothing changed, so the original node is returned and no decorations are copied.
            if (ReferenceEquals(source, trim.Operands.Source) && !hasTrimCharacterRewrite)
            {
                return trim;
            }

            SqlTrimOperands newOperands;
            // Only the character changed, so the existing operands object is reused rather than
            // copied.
            if (ReferenceEquals(source, trim.Operands.Source))
            {
                newOperands = trim.Operands;
            }
            else
            {
                newOperands = CopyTrimOperands(trim.Operands, false, trim.Operands.Specification,
                    source, ctx);
            }

            SfTrim newTrim;
            if (hasTrimCharacterRewrite)
            {
                newTrim = trim.Copy(
                    newOperands,
                    null,
                    rewrittenTrimCharacter,
                    ctx);
            }
            else
            {
                newTrim = trim.Copy(
                    newOperands,
                    null,
                    null,
                    ctx);
            }

            // Copies the old node's decorations onto the new TRIM so the rebuilt node keeps them.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(newTrim, trim, true);
            return newTrim;
        }

        /// <summary>
        /// Skips null, a self-referencing child and nodes already entered, which keeps the walk
        /// from looping. The child's flag is the parent's flag AND doubles, so once false on a path
        /// it stays false below: parent true with doubles false gives false. A child pushed twice
        /// before it is entered keeps the flag of the later push.
        /// </summary>
        private static void PushOperand(SqlExpr child, SqlExpr parent, PatternWalk walk, bool doubles)
        {
            if (child == null || ReferenceEquals(child, parent) || walk.Entered.Contains(child))
            {
                return;
            }

            walk.DoublesLiteral[child] = walk.Doubles(parent) && doubles;
            walk.Pending.Push(child);
        }

        /// <summary>
        /// A substring proven to return its whole source passes the parent's flag through; an
        /// unproven one is followed only when InspectUnprovenSubstring is set, and then always with
        /// the flag false.
        /// </summary>
        private static void PushSubstringSource(
            SqlExpr source,
            SqlExpr parent,
            bool resultIsSource,
            PatternWalk walk)
        {
            if (resultIsSource)
            {
                PushOperand(source, parent, walk, true);
            }
            else if (walk.InspectUnprovenSubstring)
            {
                PushOperand(source, parent, walk, false);
            }
        }

        /// <summary>
        /// Returns true whenever a source is found, even without a start position; resultIsSource
        /// then comes out false because a missing start is not the integer literal 1.
        /// </summary>
        private static bool TrySubstringCall(SqlFunctionExpr function, out SqlExpr source,
            out bool resultIsSource)
        {
            source = null;
            resultIsSource = false;

            if (!FunctionArgumentUtils.CompareFunctionName(function, "SUBSTRING",
                    StringComparison.OrdinalIgnoreCase)
                && !FunctionArgumentUtils.CompareFunctionName(function, "SUBSTR",
                    StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (function.ArgumentList == null || function.ArgumentList.Arguments.Count == 0)
            {
                return false;
            }

            var arguments = function.ArgumentList.Arguments;
            SqlExpr start = null;
            SqlExpr length = null;

            // Keyword form SUBSTRING(x FROM s FOR n): the source is the composite's argument and
            // start and length come from its post-arguments; if a kind repeats, the last one wins.
            if (arguments[0] is SqlCompositeArgument leading)
            {
                if (leading.Argument.HasValue && leading.Argument.Value is SqlArgument leadingArg
                    && leadingArg.Expr != null)
                {
                    source = leadingArg.Expr;
                }

                if (leading.PostArguments != null)
                {
                    foreach (var post in leading.PostArguments)
                    {
                        if (post is SqlFromExprPostArgument fromPost)
                        {
                            start = fromPost.Expr;
                        }
                        else if (post is SqlForExprPostArgument forPost)
                        {
                            length = forPost.Expr;
                        }
                    }
                }
            }
            else if (arguments[0] is SqlArgument plain && plain.Expr != null)
            {
                source = plain.Expr;
                if (arguments.Count > 1 && arguments[1] is SqlArgument startArg && startArg.Expr != null)
                {
                    start = startArg.Expr;
                }

                if (arguments.Count > 2 && arguments[2] is SqlArgument lengthArg && lengthArg.Expr != null)
                {
                    length = lengthArg.Expr;
                }
            }

            if (source == null)
            {
                return false;
            }

            resultIsSource = SubstringResultEqualsSource(start, length, source);
            return true;
        }

        /// <summary>
        /// True only when start is the integer literal 1 and either no length is given or the
        /// source is a quoted string literal no longer than the length. Example: 'abc' FOR 5 gives
        /// 5 &gt;= 3, true; FOR 2 gives false; a column source with any length gives false.
        /// </summary>
        private static bool SubstringResultEqualsSource(SqlExpr start, SqlExpr length, SqlExpr source)
        {
            start = ValueExpression(start);
            source = ValueExpression(source);

            if (length != null)
            {
                length = ValueExpression(length);
            }

            int position;
            if (source == null || !IsIntegerLiteral(start, out position) || position != 1)
            {
                return false;
            }

            if (length == null)
            {
                // Without a length the call runs from position 1 to the end, which is the whole
                // source.
                return true;
            }

            int requestedLength;
            // A negative length fails here even though IsIntegerLiteral accepts signed text.
            if (!IsIntegerLiteral(length, out requestedLength) || requestedLength < 0)
            {
                return false;
            }

            if (!(source is SqlLiteralExpr sourceLiteral))
            {
                return false;
            }

            var text = sourceLiteral.Literal.Text;
            if (text.Length < 2 || text[0] != '\'' || text[^1] != '\'')
            {
                return false;
            }

            // Compares against the unquoted content, so the two surrounding quote characters do
            // not count toward the length.
            return requestedLength >= UnquoteSqlLiteral(text).Length;
        }

        /// <summary>
        /// Unwraps nested SqlArgument wrappers down to the inner expression; stops at a null or
        /// self-referencing Expr and returns the last wrapper in that case. A null input comes back
        /// null.
        /// </summary>
        private static SqlExpr ValueExpression(SqlExpr expr)
        {
            var current = expr;

            while (current is SqlArgument argument)
            {
                var inner = argument.Expr;
                if (inner == null || ReferenceEquals(inner, current))
                {
                    break;
                }

                current = inner;
            }

            return current;
        }

        /// <summary>
        /// An argument with no expression, or whose expression maps to itself, is returned as is;
        /// otherwise only the expression is replaced.
        /// </summary>
        private static SqlExpr RewriteArgument(SqlArgument argument,
            Dictionary<SqlExpr, SqlExpr> rewritten, T12ToSnowReplacerContext ctx)
        {
            if (argument.Expr == null)
            {
                return argument;
            }

            var expr = RewrittenOrSame(argument.Expr, rewritten);
            if (ReferenceEquals(expr, argument.Expr))
            {
                return argument;
            }

            var copy = argument.Copy(null, expr, ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(copy, argument, true);
            return copy;
        }

        /// <summary>
        /// Text starting with a quote is a string, so '1' is rejected even though its content is a
        /// number. int.TryParse also accepts a leading sign and surrounding whitespace, so text
        /// such as -1 yields true.
        /// </summary>
        private static bool IsIntegerLiteral(SqlExpr expr, out int value)
        {
            value = 0;

            if (!(expr is SqlLiteralExpr literal))
            {
                return false;
            }

            var text = literal.Literal.Text;
            if (text.Length == 0 || text[0] == '\'')
            {
                return false;
            }

            return int.TryParse(text, out value);
        }

        /// <summary>
        /// For a quoted literal only the content between the quotes is searched; any other text is
        /// searched raw.
        /// </summary>
        private static bool LiteralContainsBackslash(SqlLiteralExpr literal)
        {
            var text = literal.Literal.Text;
            if (text.Length < 2 || text[0] != '\'' || text[^1] != '\'')
            {
                return text.Contains('\\');
            }

            return UnquoteSqlLiteral(text).Contains('\\');
        }

        /// <summary>
        /// Handles two cast shapes: a standard cast specification whose operand holds its first
        /// alternative, and a Teradata cast. Any other shape is returned unchanged even when its
        /// operand was rewritten.
        /// </summary>
        private static SqlExpr RewriteCastOperand(SqlCast cast, Dictionary<SqlExpr, SqlExpr> rewritten,
            T12ToSnowReplacerContext ctx)
        {
            var castOperand = CastSpecificationUtils.ObtainCastOperandExpr(cast);
            if (castOperand == null)
            {
                return cast;
            }

            var rewrittenOperand = RewrittenOrSame(castOperand, rewritten);
            if (ReferenceEquals(rewrittenOperand, castOperand))
            {
                return cast;
            }

            if (cast is SqlCastSpecification castSpecification && castSpecification.CastOperand != null
                && castSpecification.CastOperand.Operand.HasValue1)
            {
                var newCast = castSpecification.Copy(BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr,
                    T12ToSnowReplacerContext>.Sql.CastOperand(rewrittenOperand), null, ctx);
                ctx.CurrentItem.SourceBuilder.CopyDecorations(newCast, castSpecification, true);
                return newCast;
            }

            if (cast is TdCast tdCast)
            {
                var newCast = tdCast.Copy(rewrittenOperand, null, ctx);
                ctx.CurrentItem.SourceBuilder.CopyDecorations(newCast, tdCast, true);
                return newCast;
            }

            return cast;
        }

        /// <summary>
        /// Replaces only the result expressions of WHEN and ELSE branches, keeping branch order;
        /// other option kinds pass through unchanged. A new CASE is built only if at least one
        /// result changed.
        /// </summary>
        private static SqlExpr RewriteCaseResults(SqlCaseExpr caseExpr,
            Dictionary<SqlExpr, SqlExpr> rewritten, T12ToSnowReplacerContext ctx)
        {
            if (caseExpr.CaseOption == null)
            {
                return caseExpr;
            }

            var changed = false;
            var options = new List<SqlCaseOption>();

            foreach (var option in caseExpr.CaseOption)
            {
                if (option is SqlCaseWhen when)
                {
                    var result = RewrittenOrSame(when.Expr, rewritten);
                    if (ReferenceEquals(result, when.Expr))
                    {
                        options.Add(when);
                    }
                    else
                    {
                        options.Add(when.Copy(null, result, ctx));
                        changed = true;
                    }
                }
                else if (option is SqlCaseElse els)
                {
                    var result = RewrittenOrSame(els.Expr, rewritten);
                    if (ReferenceEquals(result, els.Expr))
                    {
                        options.Add(els);
                    }
                    else
                    {
                        options.Add(els.Copy(result, ctx));
                        changed = true;
                    }
                }
                else
                {
                    options.Add(option);
                }
            }

            if (!changed)
            {
                return caseExpr;
            }

            var copy = caseExpr.Copy(null, Sequence.Create(options), ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(copy, caseExpr, true);
            return copy;
        }

        /// <summary>
        /// Rewrites only the aliased expression; the alias itself is copied as it stands.
        /// </summary>
        private static SqlExpr RewriteAliasedExpression(SqlExprAlias alias,
            Dictionary<SqlExpr, SqlExpr> rewritten, T12ToSnowReplacerContext ctx)
        {
            var expr = RewrittenOrSame(alias.Expr, rewritten);
            if (ReferenceEquals(expr, alias.Expr))
            {
                return alias;
            }

            var copy = alias.Copy(expr, null, ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(copy, alias, true);
            return copy;
        }

        /// <summary>
        /// Applies only to subqueries that TryScalarSelectProjection accepts and whose query is a
        /// SqlSelect with a body. The visited and source sets compare by reference and start
        /// holding just this subquery. RewriteSelectBody reports through changed whether any column
        /// moved.
        /// </summary>
        private static SqlExpr RewriteScalarSubqueryProjection(SqlSubQuery subquery,
            Dictionary<SqlExpr, SqlExpr> rewritten, T12ToSnowReplacerContext ctx)
        {
            if (!TryScalarSelectProjection(subquery, out _)
                || !(subquery.QueryExpression is SqlSelect select)
                || select.SelectBody == null)
            {
                return subquery;
            }

            var visited = new HashSet<SqlSubQuery>(ReferenceEqualityComparer.Instance);
            var selectSources = new HashSet<SqlFromElement>(ReferenceEqualityComparer.Instance);
            visited.Add(subquery);

            var rewrittenBody = RewriteSelectBody(select.SelectBody, rewritten, ctx, visited,
                selectSources, out var changed);
            if (!changed)
            {
                return subquery;
            }

            // The inner select is copied first because the subquery copy wraps it; both copies
            // then get the old decorations.
            var rewrittenSelect = select.Copy(rewrittenBody, null, null, null, ctx);
            var rewrittenSubquery = subquery.Copy(null, rewrittenSelect, null, ctx);

            ctx.CurrentItem.SourceBuilder.CopyDecorations(rewrittenSelect, select, true);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(rewrittenSubquery, subquery, true);
            return rewrittenSubquery;
        }

        /// <summary>
        /// Classifies the backslash of a regexp pattern through the select item
        /// that encloses the function, when there is one.
        /// </summary>
        internal static bool ClassifyConvertibleBackslash(
            SqlFunctionExpr function,
            ArrayList<Compound>.Array parents,
            IAnsiSymbolResolver resolver)
        {
            if (function == null)
            {
                return false;
            }

            // The boolean result is ignored: classification runs even when no enclosing item was
            // found, with select and selectItem left null or only partly filled.
            TryEnclosingRegexpItem(parents, function, out var select, out var selectItem);
            return IsPosixBackslashConcatenation(PatternExpression(function), select, selectItem, resolver);
        }

        /// <summary>
        /// Recovers the enclosing select item from the live search-state parent chain.
        /// </summary>
        private static bool TryEnclosingRegexpItem(T12ToSnowReplacerContext ctx, SqlFunctionExpr function,
            out SqlSelect select, out SqlExpr selectItem)
        {
            select = null;
            selectItem = null;

            // Missing context or function means there is nothing to search.
            if (ctx == null || function == null)
            {
                return false;
            }

            // GetParents can throw InvalidOperationException; that case is reported as no
            // enclosing item.
            try
            {
                return TryEnclosingRegexpItem(ctx.GetParents(), function, out select, out selectItem);
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Treats parents as ordered from the function outward: node holds the previous entry, so
        /// at the first SqlSelectBody it is the child through which the function was reached. That
        /// child counts only if it is itself one of the body's columns; a function inside an alias
        /// works only when the alias is the column. The next SqlSelect owning that body ends the
        /// search.
        /// </summary>
        private static bool TryEnclosingRegexpItem(ArrayList<Compound>.Array parents, SqlFunctionExpr function,
            out SqlSelect select, out SqlExpr selectItem)
        {
            select = null;
            selectItem = null;

            if (function == null)
            {
                return false;
            }

            Compound node = function;
            SqlSelectBody body = null;

            foreach (var candidate in parents)
            {
                // Only the first select body met is used; outer select bodies are ignored.
                if (body == null && candidate is SqlSelectBody selectBody)
                {
                    body = selectBody;
                    if (node is SqlExpr item && IsDirectSelectColumn(selectBody, item))
                    {
                        selectItem = item;
                    }
                }
                else if (body != null && candidate is SqlSelect parentSelect
                    && ReferenceEquals(parentSelect.SelectBody, body))
                {
                    select = parentSelect;
                    // Succeeds only when the function's branch was a direct column of this
                    // select's body.
                    return selectItem != null;
                }

                // Null entries are skipped without replacing the remembered child.
                if (candidate != null)
                {
                    node = candidate;
                }
            }

            // No owning SqlSelect was found; selectItem may still be set even though the result is
            // false.
            return false;
        }

        /// <summary>
        /// Identity check against each column reference; an equal but distinct node does not match,
        /// and a null body or column list gives false.
        /// </summary>
        private static bool IsDirectSelectColumn(SqlSelectBody body, SqlExpr item)
        {
            if (body?.Columns == null)
            {
                return false;
            }

            foreach (var column in body.Columns)
            {
                if (ReferenceEquals(column, item))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
