using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.SymbolTable.Extensions;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Handles explicit <c>CONCAT(a, b)</c> calls where at least one argument is not
    /// a non-null string-like literal. For those, Snowflake's <c>CONCAT</c> only
    /// accepts text/binary inputs, so we wrap the non-literal argument as
    /// <c>COALESCE(CAST(x AS STRING), '')</c>.
    /// <para>
    /// Non-null literals (including those in parenthesized contexts such as
    /// <c>(N'text')</c>) are left untouched so that Snowflake's CONCAT returns
    /// them unchanged.
    /// </para>
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlConcatNullCoalesceReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// The raw literal text for the empty string. Used to recognise a
        /// previously emitted <c>COALESCE(CAST(x AS STRING), '')</c> so that
        /// re-runs do not produce nested output.
        /// </summary>
        private const string EmptyStringLiteralText = "''";
        public override PriorityLevel SCPriority => PriorityLevel.TransactSqlCustom;

        protected override object SelectionKey => "CONCAT";

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Only touch CONCAT calls that have at least one argument which
            // could be null (i.e. is not a non-null string-like literal).
            return node.ArgumentList.Arguments.Any(NeedsWrapping);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Every argument goes through WrapArgument, including literals that need nothing,
            // because the rebuilt list must keep the original argument order and count.
            var newArguments = node.ArgumentList.Arguments.Select(WrapArgument).ToList();

            var newArgumentList = BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sql.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(newArguments));

            // Only the argument list is replaced, so the function name and the rest of the call
            // are kept from the original node.
            return node.Copy(null, newArgumentList, ctx);
        }

        /// <summary>
        /// Returns <see langword="true"/> when the argument should be wrapped
        /// in <c>COALESCE(CAST(x AS STRING), '')</c>. This is the case for
        /// any argument that is <b>not</b> a non-null string-like literal
        /// and has not already been wrapped by this replacer.
        /// </summary>
        private static bool NeedsWrapping(SqlArgumentBase arg)
        {
            var expr = arg.GetExpression();
            // Both checks are needed: without the second, a CONCAT whose only non-literal
            // arguments were already wrapped would stay applicable and be wrapped again on every
            // pass.
            return !IsNonNullStringLikeLiteral(expr)
                   && !IsAlreadyWrappedByThisReplacer(expr);
        }

        /// <summary>
        /// Wraps a single argument so that it satisfies Snowflake's
        /// <c>CONCAT</c> type requirements:
        /// <list type="bullet">
        /// <item>Non-null string-like literals pass through unchanged.</item>
        /// <item><c>NULL</c> literals are replaced by an empty-string literal.</item>
        /// <item>Arguments already wrapped by this replacer pass through unchanged.</item>
        /// <item>Any other argument is wrapped as
        /// <c>COALESCE(CAST(x AS STRING), '')</c>. This is cast-safe
        /// regardless of the source type and preserves SQL Server's null
        /// semantics (NULL → empty string).</item>
        /// </list>
        /// </summary>
        private static SqlArgumentBase WrapArgument(SqlArgumentBase arg)
        {
            var expr = arg.GetExpression();

            if (IsNonNullStringLikeLiteral(expr))
            {
                return arg;
            }

            // Replace NULL literal arguments with an empty-string literal.
            if (expr is SqlLiteralExpr nullLiteral
                && nullLiteral.Literal.Kind == LiteralKind.Null)
            {
                // NULL is handled before the generic wrap so it becomes a plain '' instead of
                // COALESCE(CAST(NULL AS STRING), '').
                return BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sql.Argument(
                    BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sql.LiteralExpr(string.Empty));
            }

            // Idempotency guard: if this replacer has already wrapped the
            // argument, leave it untouched to avoid nesting.
            if (IsAlreadyWrappedByThisReplacer(expr))
            {
                return arg;
            }

            // The cast wraps the original argument node, so an alias or other argument-level
            // syntax stays inside the cast.
            var stringCast = BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sql.Argument(
                BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sql.ExplicitCast(
                    arg,
                    BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sf.StringType()));

            var emptyStringFallback = BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sql.Argument(
                BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sql.LiteralExpr(string.Empty));

            // The result has the exact shape IsAlreadyWrappedByThisReplacer looks for; changing
            // either slot here means changing that check as well.
            var innerCoalesce = BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sql.Argument(
                BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sql.FunctionExpr(
                    BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sql.SingleNameExpr("COALESCE"),
                    BaseReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>.Sql.ArgumentList(
                        Sequence.Create<SqlArgumentBase, SqlComma>(stringCast, emptyStringFallback))));

            return innerCoalesce;
        }

        /// <summary>
        /// Detects an argument that was already wrapped into
        /// <c>COALESCE(CAST(x AS STRING), '')</c> by this replacer. The check
        /// only recognises the exact two-argument COALESCE shape with a
        /// string cast in the first slot and an empty-string literal
        /// in the second slot, so a user-written
        /// <c>COALESCE(nullable_col, 0)</c> or <c>COALESCE(a, b)</c> is still wrapped.
        /// </summary>
        private static bool IsAlreadyWrappedByThisReplacer(SqlExpr expr)
        {
            if (expr is not SqlFunctionExpr coalesce)
            {
                return false;
            }

            if (!coalesce.GetFunctionName().Equals("COALESCE", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var arguments = coalesce.ArgumentList.Arguments;
            // An exact count of two keeps COALESCE(a, b, '') and other longer calls from being
            // mistaken for this replacer's output.
            if (arguments.Count != 2)
            {
                return false;
            }

            // First argument must be a cast to STRING (CAST(x AS STRING)).
            if (arguments[0].GetExpression() is not SqlExplicitCast explicitCast
                || !explicitCast.DataType.Value.IsString())
            {
                return false;
            }

            // Second argument must be an empty-string literal ('').
            if (arguments.Last.GetExpression() is not SqlLiteralExpr emptyStringLiteral
                || !IsEmptyStringLiteralText(emptyStringLiteral.Literal.Text))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns <see langword="true"/> when the literal is a non-null
        /// string-like literal (regular string or national string).
        /// </summary>
        private static bool IsNonNullStringLikeLiteral(SqlExpr expr)
        {
            if (expr is not SqlLiteralExpr literal)
            {
                return false;
            }

            // LiteralKind.Null is not in this list, so a NULL literal is never treated as a
            // non-null string and always goes through wrapping.
            return literal.Literal.Kind is
                LiteralKind.String or
                LiteralKind.NationalString;
        }

        /// <summary>
        /// Returns <see langword="true"/> when the given literal text is an
        /// empty string literal. Handles both the plain <c>''</c> form and
        /// the national-chars prefix forms <c>N''</c> / <c>n''</c>.
        /// </summary>
        private static bool IsEmptyStringLiteralText(string text)
        {
            var span = text.AsSpan();
            // Only a single leading N or n is removed, so N'' and n'' both match but a text such
            // as NN'' does not.
            if (span.Length > 0 && (span[0] == 'N' || span[0] == 'n'))
            {
                span = span[1..];
            }
            // The comparison is ordinal and exact, so a literal that holds only spaces, such as '
            // ', is not treated as empty.
            return span.SequenceEqual(EmptyStringLiteralText.AsSpan());
        }
    }
}
