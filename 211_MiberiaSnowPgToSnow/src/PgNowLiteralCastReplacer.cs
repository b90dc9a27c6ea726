using AST = Zenletia.Common.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Common;
using System;
using Atom = Zenletia.Common.AST.Atom;
using LiteralEmitterUtils = Miberia.Snow.Common.LiteralEmitterUtils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Intercepts a cast to a temporal type whose inner-most operand is the literal
    /// string 'now' (possibly wrapped in additional string-type casts or parentheses)
    /// and replaces the whole expression with the current-time function
    /// matching the target type: DATE -> CURRENT_DATE,
    /// any other temporal type -> CURRENT_TIMESTAMP.
    /// </summary>
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgNowLiteralCastReplacer
        : SingleReplaceAstDelegate<SqlCast, SqlExpr, PgToSnowContext>
    {
        private const string NowLiteral = "now";

        protected override bool IsApplicable(SqlCast node, PgToSnowContext context)
        {
            // Applies only when the target is a datetime type and the innermost operand is 'now'.
            // Any other cast to a timestamp is left as it is.
            return GetTargetSnowflakeFunction(GetTargetSqlType(node)) != null
                   && InnermostIsNowLiteral(GetCastOperand(node));
        }

        protected override SqlExpr NewNode(SqlCast node, PgToSnowContext ctx)
        {
            var function = GetTargetSnowflakeFunction(GetTargetSqlType(node));
            // The whole cast chain is replaced, so 'now'::text::date becomes CURRENT_DATE and the
            // text cast is dropped with it.
            var output = Sql.FunctionExpr(Sql.SingleNameExpr(function));

            return output;
        }

        private static string GetTargetSnowflakeFunction(SqlType? sqlType)
        {
            // DATE maps to CURRENT_DATE. Every other datetime type, including time-only types,
            // maps to CURRENT_TIMESTAMP.
            if (sqlType is SqlType targetType && PgTypeSolver.Instance.IsDatetimeType(targetType))
                return targetType == SqlType.Date ? "CURRENT_DATE" : "CURRENT_TIMESTAMP";
            return null;
        }

        private static SqlType? GetTargetSqlType(SqlCast cast)
        {
            switch (cast)
            {
                // An explicit cast is the :: form. A cast specification is the CAST(x AS t) form.
                // Any other cast kind yields null, so it never applies.
                case SqlExplicitCast explicitCast: return explicitCast.DataType.Value;
                case SqlCastSpecification castSpecification: return castSpecification.Target.GetDataType();
                default: return null;
            }
        }

        private static SqlExpr GetCastOperand(SqlCast cast)
        {
            switch (cast)
            {
                case SqlExplicitCast explicitCast: return explicitCast.Expr;
                case SqlCastSpecification castSpecification:
                    return castSpecification.CastOperand.Operand.Value1;
                default: return null;
            }
        }

        /// <summary>
        /// Walks down the operand through any parentheses and any nested string-type casts
        /// (e.g. 'now'::text::timestamp) until reaching a string literal.
        /// Returns true when the innermost literal is the string "now".
        /// </summary>
        private static bool InnermostIsNowLiteral(SqlExpr expr)
        {
            var current = Unwrap(expr);
            // Only string-like casts are descended. 'now'::date::timestamp stops at the date cast
            // and does not match.
            while (current is SqlCast nestedCast
                && GetTargetSqlType(nestedCast) is SqlType nestedType
                && PgTypeSolver.Instance.IsStringAlikeType(nestedType))
            {
                current = Unwrap(GetCastOperand(nestedCast));
            }
            if (current is SqlLiteralExpr literalExpr && literalExpr.Literal != null)
            {
                // Quotes and surrounding blanks are removed and case is ignored, so ' NOW '
                // matches.
                return LiteralEmitterUtils.RemoveQuotes(literalExpr.Literal.Text).Trim()
                    .Equals(NowLiteral, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        /// <summary>
        /// Strips extraneous parenthesization around an expression.
        /// </summary>
        private static SqlExpr Unwrap(SqlExpr expr)
        {
            // Only parentheses holding exactly one expression are removed. A parenthesized list
            // stays, so it cannot match.
            while (expr is SqlParenthesizedExpr parenthesized && parenthesized.Expr.Count == 1)
                expr = parenthesized.Expr.First;
            return expr;
        }
    }
}
