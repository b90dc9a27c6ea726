/*
 * Recognizes the Oracle idiom that splits a comma-separated value into rows with
 * REGEXP_SUBSTR(src, '[^,]+', 1, LEVEL) under CONNECT BY, and produces a plan whose projections
 * refer to VALUE and to a ROW_NUMBER() over INDEX. TryMatch first checks the clause set, then
 * reads the split source from the CONNECT BY condition, then requires every projected split call
 * to use that same source, and finally rewrites each column. Sources are compared through Key, a
 * string built from the expression tree, so parentheses and the case of unquoted names do not
 * affect equality. RewriteLevel, ContainsLevel and the ROW_NUMBER builders are internal helpers
 * that other code can use on its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    internal static class OraCommaListSplitIdiom
    {
        /// <summary>
        /// Regex literals are matched by exact ordinal spelling, so an equivalent pattern written
        /// another way is not recognized.
        /// </summary>
        private const string CommaClass = "[^,]+";
        private const string Comma = ",";

        /// <summary>
        /// Every node built in this class comes from this single shared builder.
        /// </summary>
        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>
        /// Recognizes a SELECT body that splits a comma-separated source with
        /// REGEXP_SUBSTR(src, '[^,]+', 1, LEVEL) driven by its CONNECT BY condition.
        /// Only FROM, CONNECT BY, ORDER BY, WHERE and GROUP BY clauses are accepted, and at
        /// least one projection must map to the split token.
        /// </summary>
        public static bool TryMatch(SqlSelectBody body, [NotNullWhen(true)] out OraCommaListSplitPlan? plan)
        {
            // The plan stays null on every false return, as the NotNullWhen contract requires.
            plan = null;
            foreach (SqlSelectBodyClause clause in body.SelectBodyClauses)
            {
                // A HAVING clause or any other clause outside this list rejects the body before
                // its condition is looked at.
                if (clause is not (SqlFromClause or SqlHierarchicalQueryClause or SqlOrderBy or SqlWhereClause or SqlGroupBy))
                {
                    return false;
                }
            }

            // Unwrap returns null unchanged, so a body without CONNECT BY arrives here as null and
            // is rejected on the next line.
            SqlExpr condition = Unwrap(body.HierarchicalClause?.ConnectBy?.Condition);
            if (condition is null || !TryGetSplitSource(condition, body, out SqlExpr? source, out bool separatorBound))
            {
                return false;
            }

            var columns = new List<SqlExpr>();
            bool projectsToken = false;
            // The loop is all-or-nothing: one column that is not LEVEL, the split call or a TRIM
            // of those, such as a plain id column, rejects the whole body.
            foreach (SqlExpr column in body.Columns)
            {
                if (!TryRewriteColumn(column, source, out SqlExpr? rewritten) || rewritten is null)
                {
                    return false;
                }

                projectsToken |= ProjectsToken(rewritten);
                columns.Add(rewritten);
            }

            // A projection of LEVEL alone maps cleanly but yields no token, so it is not treated
            // as this idiom.
            if (!projectsToken)
            {
                return false;
            }

            // separatorBound records which bound form matched. For 'a,,b', REGEXP_COUNT with
            // '[^,]+' gives 2, while the comma count plus one gives 3, because the empty position
            // between the two commas is counted.
            plan = new OraCommaListSplitPlan(source, columns, separatorBound);
            return true;
        }

        /// <summary>
        /// Searches parentheses of any arity, both sides of every binary operation, a TRIM source
        /// and every function argument for a LEVEL reference; any other node counts as having none.
        /// </summary>
        internal static bool ContainsLevel(SqlExpr expr)
        {
            expr = Unwrap(expr);
            if (IsLevel(expr))
            {
                return true;
            }

            return expr switch
            {
                SqlParenthesizedExpr parenthesized => parenthesized.Expr.Any(ContainsLevel),
                SqlBinaryOperation binary => ContainsLevel(binary.Left) || ContainsLevel(binary.Right),
                SqlTrimFunction trim => ContainsLevel(trim.Operands.Source),
                SqlFunctionExpr function => function.ArgumentList.Arguments.Any(argument => ContainsLevel(argument.GetExpr())),
                _ => false,
            };
        }

        /// <summary>
        /// Replaces every LEVEL reference with the expression produced by <paramref name="level"/>,
        /// descending through parentheses, comparisons, AND and OR. Other shapes are returned unchanged.
        /// </summary>
        internal static SqlExpr RewriteLevel(SqlExpr expr, Func<SqlExpr> level)
        {
            // IsLevel unwraps parentheses itself, so (LEVEL) is replaced as a whole.
            if (IsLevel(expr))
            {
                // The factory is called once for each LEVEL occurrence rather than once per call.
                return level();
            }

            switch (expr)
            {
                case SqlParenthesizedExpr parenthesized:
                    // Only a single-element parenthesis is rebuilt; a list such as (LEVEL, 1) is
                    // returned untouched.
                    if (parenthesized.Expr.Count != 1)
                    {
                        return expr;
                    }
                    return parenthesized.Copy(Sequence.Create<SqlExpr, SqlComma>(RewriteLevel(parenthesized.Expr[0], level)), null);
                case SqlEql eql:
                    return eql.Copy(RewriteLevel(eql.Left, level), default, RewriteLevel(eql.Right, level), null);
                case SqlNotEq notEq:
                    return notEq.Copy(RewriteLevel(notEq.Left, level), default, RewriteLevel(notEq.Right, level), null);
                case SqlLtEq ltEq:
                    return ltEq.Copy(RewriteLevel(ltEq.Left, level), default, RewriteLevel(ltEq.Right, level), null);
                case SqlGtEq gtEq:
                    return gtEq.Copy(RewriteLevel(gtEq.Left, level), default, RewriteLevel(gtEq.Right, level), null);
                case SqlLt lt:
                    return lt.Copy(RewriteLevel(lt.Left, level), default, RewriteLevel(lt.Right, level), null);
                case SqlGt gt:
                    return gt.Copy(RewriteLevel(gt.Left, level), default, RewriteLevel(gt.Right, level), null);
                case SqlAnd and:
                    return and.Copy(RewriteLevel(and.Left, level), RewriteLevel(and.Right, level), null);
                case SqlOr or:
                    return or.Copy(RewriteLevel(or.Left, level), RewriteLevel(or.Right, level), null);
                // Arithmetic is not descended into, so LEVEL + 1 <= 3 comes back unchanged.
                default:
                    return expr;
            }
        }

        /// <summary>
        /// Rewrites one projection column: the split call maps to VALUE, LEVEL to
        /// ROW_NUMBER() OVER (ORDER BY INDEX), and a TRIM whose operand mapped is rebuilt as
        /// TRIM around the mapped operand. The column alias is kept. Any other expression
        /// defers the plan.
        /// </summary>
        public static bool TryRewriteColumn(SqlExpr column, SqlExpr source, [NotNullWhen(true)] out SqlExpr? rewritten)
        {
            rewritten = null;
            SqlAsClause? alias = null;
            SqlExpr expr = column;
            // An alias node whose alias is empty is handled like a bare expression.
            if (column is SqlExprAlias aliased && aliased.Alias.HasValue)
            {
                alias = aliased.Alias.Value;
                expr = aliased.Expr;
            }

            if (!TryRewriteExpr(expr, source, out SqlExpr? mapped) || mapped is null)
            {
                return false;
            }

            if (alias is null)
            {
                rewritten = mapped;
            }
            else
            {
                // The original alias is reattached to the mapped expression, so
                // TRIM(REGEXP_SUBSTR(s, '[^,]+', 1, LEVEL)) AS tok becomes TRIM(VALUE) AS tok.
                rewritten = Sql.ExprAlias(mapped, alias);
            }

            return true;
        }

        /// <summary>
        /// Accepts `split-call IS NOT NULL`, `LEVEL &lt;= bound` or `bound &gt;= LEVEL` as the
        /// CONNECT BY condition, and yields the split source when all projections agree on it.
        /// </summary>
        private static bool TryGetSplitSource(SqlExpr condition, SqlSelectBody body, [NotNullWhen(true)] out SqlExpr? source, out bool separatorBound)
        {
            source = null;
            separatorBound = false;
            condition = Unwrap(condition);

            // The IS NOT NULL form carries the split call, and with it the source, inside the
            // condition itself.
            if (condition is SqlNullPredicate nullPredicate && nullPredicate.IsNegated()
                && TryGetCommaSplitCall(Unwrap(nullPredicate.RowValuePredicand), out source))
            {
                return ProjectionAgrees(body, source);
            }

            // Only a non-strict comparison is accepted; LEVEL < bound fails every branch and
            // returns false.
            if (condition is SqlLtEq lessOrEqual
                && IsLevel(lessOrEqual.Left)
                && TryGetBoundSource(Unwrap(lessOrEqual.Right), out source, out separatorBound))
            {
                return ProjectionAgrees(body, source);
            }

            if (condition is SqlGtEq greaterOrEqual
                && IsLevel(greaterOrEqual.Right)
                && TryGetBoundSource(Unwrap(greaterOrEqual.Left), out source, out separatorBound))
            {
                return ProjectionAgrees(body, source);
            }

            return false;
        }

        /// <summary>
        /// Every split call in the projection must split the same source; rewriting only one
        /// of several disagreeing sources would silently change the result.
        /// </summary>
        private static bool ProjectionAgrees(SqlSelectBody body, SqlExpr source)
        {
            string sourceKey = Key(source);
            foreach (SqlExpr column in body.Columns)
            {
                // Aliases and parentheses are removed first, so they don't hide a split call in a
                // column.
                if (!ProjectionAgrees(UnwrapAlias(column), sourceKey))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool ProjectionAgrees(SqlExpr expr, string sourceKey)
        {
            expr = Unwrap(expr);
            if (TryGetCommaSplitCall(expr, out SqlExpr? splitSource))
            {
                return Key(splitSource) == sourceKey;
            }

            // A column that is neither a split call nor a TRIM, such as LEVEL, passes here;
            // TryRewriteColumn decides later whether it can be mapped.
            return !TryUnwrapTrim(expr, out SqlExpr? inner) || ProjectionAgrees(inner, sourceKey);
        }

        /// <summary>
        /// The bound is either `REGEXP_COUNT(src, '[^,]+')`, or a separator count plus one
        /// (`REGEXP_COUNT(src, ',') + 1` or the LENGTH/REPLACE form), which sets <paramref name="separatorBound"/>.
        /// </summary>
        private static bool TryGetBoundSource(SqlExpr bound, [NotNullWhen(true)] out SqlExpr? source, out bool separatorBound)
        {
            source = null;
            separatorBound = false;
            bound = Unwrap(bound);

            // The literal 1 may appear on either side: both REGEXP_COUNT(s, ',') + 1 and 1 +
            // REGEXP_COUNT(s, ',') are accepted.
            if (bound is SqlPlus plus)
            {
                SqlExpr counted;
                if (IsOne(plus.Left))
                {
                    counted = Unwrap(plus.Right);
                }
                else if (IsOne(plus.Right))
                {
                    counted = Unwrap(plus.Left);
                }
                else
                {
                    return false;
                }

                if (TryGetRegexpCountSource(counted, Comma, out source) || TryGetLengthMinusReplaceSource(counted, out source))
                {
                    separatorBound = true;
                    return true;
                }

                return false;
            }

            // Without a + 1 the bound has to count tokens directly, so a comma count alone is
            // rejected.
            return TryGetRegexpCountSource(bound, CommaClass, out source);
        }

        private static bool TryGetRegexpCountSource(SqlExpr expr, string pattern, [NotNullWhen(true)] out SqlExpr? source)
        {
            // The call must have exactly two arguments; a REGEXP_COUNT with a start position or
            // match flags does not match.
            if (TryGetCall(expr, "REGEXP_COUNT", 2, out List<SqlExpr>? args) && IsLiteral(args[1], pattern))
            {
                source = args[0];
                return true;
            }

            source = null;
            return false;
        }

        /// <summary>
        /// `LENGTH(src) - LENGTH(REPLACE(src, ',', ''))` - the separator form of the same idiom.
        /// </summary>
        private static bool TryGetLengthMinusReplaceSource(SqlExpr expr, [NotNullWhen(true)] out SqlExpr? source)
        {
            source = null;
            if (expr is not SqlMinus minus)
            {
                return false;
            }

            // The left operand gives the full length and the right the length with commas removed.
            // For 'a,b,c' that is 5 - 3 = 2 separators, and the caller adds 1 to get 3 tokens.
            if (!TryGetCall(Unwrap(minus.Left), "LENGTH", 1, out List<SqlExpr>? fullLength)
                || !TryGetCall(Unwrap(minus.Right), "LENGTH", 1, out List<SqlExpr>? strippedLength))
            {
                return false;
            }

            if (!TryGetCall(Unwrap(strippedLength[0]), "REPLACE", 3, out List<SqlExpr>? replaceArgs)
                || !IsLiteral(replaceArgs[1], Comma)
                || !IsLiteral(replaceArgs[2], string.Empty)
                || Key(fullLength[0]) != Key(replaceArgs[0]))
            {
                return false;
            }

            source = fullLength[0];
            return true;
        }

        private static bool TryRewriteExpr(SqlExpr expr, SqlExpr source, [NotNullWhen(true)] out SqlExpr? rewritten)
        {
            rewritten = null;
            expr = Unwrap(expr);
            if (IsLevel(expr))
            {
                rewritten = RowNumberOverIndex();
                return true;
            }

            // A split call over a different source is not mapped, even after ProjectionAgrees has
            // passed.
            if (TryGetCommaSplitCall(expr, out SqlExpr? splitSource) && Key(splitSource) == Key(source))
            {
                rewritten = Sql.SingleNameExpr((SqlIdent)"VALUE");
                return true;
            }

            // TRIM(LEVEL) is also accepted and becomes TRIM over the ROW_NUMBER expression, but it
            // does not count as projecting the token.
            if (TryUnwrapTrim(expr, out SqlExpr? trimmed) && TryRewriteExpr(trimmed, source, out SqlExpr? mappedOperand) && mappedOperand is not null)
            {
                var arguments = (Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase>
                {
                    Sql.Argument(mappedOperand, default(bool?), default(Comments)),
                };
                // Both TRIM syntaxes are rebuilt as a plain one-argument TRIM function call.
                rewritten = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"TRIM"), Sql.ArgumentList(arguments, default(Comments)));
                return true;
            }

            return false;
        }

        /// <summary>
        /// LEVEL mapping: ROW_NUMBER() OVER (ORDER BY INDEX).
        /// </summary>
        internal static SqlCompositeFunction RowNumberOverIndex()
        {
            return RowNumberOverColumn("INDEX");
        }

        /// <summary>
        /// ROW_NUMBER() OVER (ORDER BY <paramref name="column"/>); the column name is a parameter
        /// so a caller can order by its own seed column.
        /// </summary>
        internal static SqlCompositeFunction RowNumberOverColumn(string column)
        {
            // The order-by list holds one bare column with no direction and no nulls ordering.
            var orderValues = Sequence.Create<SqlOrderByValue, SqlComma>(
                new List<SqlOrderByValue>
                {
                    Sql.OrderDirection(Sql.SingleNameExpr((SqlIdent)column), null, null),
                },
                null,
                false);
            SqlOrderBy orderBy = Sql.OrderBy(orderValues, default(Comments));
            // The window specification holds only the ORDER BY; it has no partition and no frame.
            SqlWindowNameOrSpecification window = Sql.WindowNameOrSpecification(
                (Choice<SqlName, SqlWindowSpecification>)Sql.WindowSpecification(
                    null,
                    null,
                    orderBy,
                    null,
                    default(Comments)));

            // ROW_NUMBER gets an empty argument list, and OVER is attached as its only
            // post-function.
            return Sql.CompositeFunction(
                Sql.SingleNameExpr(Sql.Ident("ROW_NUMBER", default(Comments))),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>(), null, false), default(Comments)),
                (Sequence<ISqlPostFunction>)new List<ISqlPostFunction> { Sql.OverExpression(window, default(Comments)) });
        }

        /// <summary>
        /// Recognizes the VALUE name that TryRewriteExpr produces, case-insensitively and through
        /// any TRIM wrappers, so the check depends on that method's output shape.
        /// </summary>
        private static bool ProjectsToken(SqlExpr rewritten)
        {
            SqlExpr expr = UnwrapAlias(rewritten);
            if (expr is SqlExprName name)
            {
                return string.Equals(name.GetName(NameFormat.Unquoted), "VALUE", StringComparison.OrdinalIgnoreCase);
            }

            return TryUnwrapTrim(expr, out SqlExpr? inner) && ProjectsToken(inner);
        }

        /// <summary>
        /// Unwraps a TRIM to its trimmed operand: a TRIM without a trim specification, or a
        /// TRIM function call with a single argument.
        /// </summary>
        private static bool TryUnwrapTrim(SqlExpr expr, [NotNullWhen(true)] out SqlExpr? inner)
        {
            // A TRIM that carries a specification is not unwrapped, so a column using one fails to
            // map and the match is rejected.
            if (expr is SqlTrimFunction trim && !trim.Operands.Specification.HasValue)
            {
                inner = trim.Operands.Source;
                return true;
            }

            if (expr is SqlFunctionExpr function && IsNamed(function, "TRIM") && function.ArgumentList.Arguments.Count == 1)
            {
                inner = function.ArgumentList.Arguments[0].GetExpr();
                return true;
            }

            inner = null;
            return false;
        }

        private static bool TryGetCommaSplitCall(SqlExpr expr, [NotNullWhen(true)] out SqlExpr? source)
        {
            source = null;
            // Exactly four arguments are required; the position must be the literal 1 and the
            // occurrence must be LEVEL, so a call with a match-parameter argument is rejected.
            if (!TryGetCall(Unwrap(expr), "REGEXP_SUBSTR", 4, out List<SqlExpr>? args)
                || !IsLiteral(args[1], CommaClass)
                || !IsOne(args[2])
                || !IsLevel(args[3]))
            {
                return false;
            }

            source = args[0];
            return true;
        }

        private static bool TryGetCall(SqlExpr expr, string name, int argumentCount, [NotNullWhen(true)] out List<SqlExpr>? args)
        {
            args = null;
            // The argument count has to match exactly, which lets callers index args without
            // checking bounds.
            if (expr is not SqlFunctionExpr function || !IsNamed(function, name) || function.ArgumentList.Arguments.Count != argumentCount)
            {
                return false;
            }

            args = new List<SqlExpr>(argumentCount);
            foreach (SqlArgumentBase argument in function.ArgumentList.Arguments)
            {
                args.Add(argument.GetExpr());
            }

            return true;
        }

        private static bool IsNamed(SqlFunctionExpr function, string name)
        {
            // Names are compared unquoted and without regard to case, so regexp_substr matches
            // REGEXP_SUBSTR.
            return string.Equals(FunctionArgumentUtils.GetFunctionName(function, NameFormat.Unquoted), name, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsLevel(SqlExpr expr)
        {
            expr = Unwrap(expr);
            if (expr is SqlExprName name)
            {
                // A name without a rendering is passed on as an empty string rather than null.
                return OraHierarchicalPseudocolumns.IsLevel(name.GetName(NameFormat.Full) ?? string.Empty);
            }

            return false;
        }

        private static bool IsOne(SqlExpr expr)
        {
            expr = Unwrap(expr);
            // The literal text is trimmed before it is compared, but 1.0 or 01 still does not
            // count as one.
            return expr is SqlLiteralExpr literal && literal.GetLiteral(default(LiteralFormat)).Trim() == "1";
        }

        private static bool IsLiteral(SqlExpr expr, string text)
        {
            expr = Unwrap(expr);
            // Unlike IsOne, the literal text is not trimmed here.
            return expr is SqlLiteralExpr literal && string.Equals(literal.GetLiteral(default(LiteralFormat)), text, StringComparison.Ordinal);
        }

        /// <summary>
        /// Removes an alias only when one is present, then strips single-element parentheses from
        /// what remains.
        /// </summary>
        private static SqlExpr UnwrapAlias(SqlExpr expr)
        {
            if (expr is SqlExprAlias aliased && aliased.Alias.HasValue)
            {
                return Unwrap(aliased.Expr);
            }

            return Unwrap(expr);
        }

        private static SqlExpr Unwrap(SqlExpr expr)
        {
            // Peels any depth of single-element parentheses, so ((x)) becomes x; a multi-element
            // list stops the loop.
            while (expr is SqlParenthesizedExpr parenthesized && parenthesized.Expr.Count == 1)
            {
                expr = parenthesized.Expr[0];
            }

            return expr;
        }

        /// <summary>
        /// Delimited renderings are kept as written because Snowflake folds unquoted names but
        /// not quoted ones; other names are uppercased.
        /// </summary>
        private static string NameKey(SqlExprName name)
        {
            string rendered = name.GetName(NameFormat.Full) ?? string.Empty;
            // A rendering containing any double quote is kept exactly as written, so "src" and src
            // get different keys while src and SRC share one.
            if (rendered.Contains('"'))
            {
                return rendered;
            }

            return rendered.ToUpperInvariant();
        }

        /// <summary>
        /// Structural key for equality tests. Literals are keyed by exact spelling, names by
        /// <see cref="NameKey"/>, function calls by name plus recursive argument keys, binary
        /// operations by node type plus operand keys; any other shape by its type name and text.
        /// </summary>
        private static string Key(SqlExpr expr)
        {
            expr = Unwrap(expr);
            // The L:, N:, F:, B: and O: prefixes keep the categories apart, so a literal and a
            // name with the same text never produce equal keys.
            return expr switch
            {
                SqlLiteralExpr literal => "L:" + literal.GetLiteral(default(LiteralFormat)),
                SqlExprName name => "N:" + NameKey(name),
                SqlFunctionExpr function => FunctionKey(function),
                SqlBinaryOperation binary => "B:" + binary.GetType().Name + "(" + Key(binary.Left) + "," + Key(binary.Right) + ")",
                _ => "O:" + expr.GetType().Name + ":" + expr?.ToString(),
            };
        }

        private static string FunctionKey(SqlFunctionExpr function)
        {
            var argumentKeys = new List<string>();
            foreach (SqlArgumentBase argument in function.ArgumentList.Arguments)
            {
                argumentKeys.Add(Key(argument.GetExpr()));
            }

            // The function name goes into the key as rendered, without case folding, while each
            // argument key is built recursively through Key.
            return "F:" + FunctionArgumentUtils.GetFunctionName(function, NameFormat.Unquoted) + "(" + string.Join(",", argumentKeys) + ")";
        }
    }
}
