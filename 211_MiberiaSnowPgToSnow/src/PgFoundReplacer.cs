/*
 * Converts a procedural IF whose condition is the bare name FOUND, or NOT FOUND, into a Snowflake
 * IF that calls the FOUND_UDF function. IsApplicable looks only at the statement wrapped in a
 * PgStat. NewNode first registers FOUND_UDF with the context's UDF manager and then builds the new
 * IF.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Constants;
using Miberia.Snow.Common;
using Miberia.Pg.Script.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Sql.Ast;
using System.Linq;
using System;

namespace Miberia.Snow.PgToSnow
{
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgFoundReplacer : SingleReplaceAstDelegate<PgStat, SfIfStatement, PgToSnowContext>
    {
        private const string FoundUDF = "FOUND_UDF";
        private const string FoundKW = "FOUND";

        protected override bool IsApplicable(PgStat node, PgToSnowContext context)
            => node.Stat is SqlIfStatement ifStat && IsFoundExpr(ifStat);

        protected override SfIfStatement NewNode(PgStat node, PgToSnowContext ctx)
        {
            // The null-conditional skips registration when the context has no UDF manager, but the
            // IF is still rewritten.
            ctx.UdfManager?.AddUDF(FoundUDF, ctx);
            return IfDefinition((SqlIfStatement)node.Stat);
        }

        private bool IsFoundExpr(SqlIfStatement ifStat)
        {
            // A single NOT is stripped, so FOUND and NOT FOUND both match. A condition such as NOT
            // FOUND AND x does not.
            var expr = ifStat.ConditionalExpression is SqlNot ? ((SqlNot)ifStat.ConditionalExpression).Expr : ifStat.ConditionalExpression;
            return HasFoundKeyword(expr);
        }

        private bool IsNotFound(SqlExpr conditionalExpr)
            => conditionalExpr is SqlNot && HasFoundKeyword(((SqlNot)conditionalExpr).Expr);

        /// <summary>
        /// Only a single-name expression matches, and the case is ignored, so found and Found both
        /// count.
        /// </summary>
        private bool HasFoundKeyword(SqlExpr expr)
            => expr is SqlSingleNameExpr name && name.Name.Text.Equals(FoundKW, StringComparison.OrdinalIgnoreCase);

        private SfIfStatement IfDefinition(SqlIfStatement ifStat)
        {
            SqlExpr expression = Sql.FunctionExpr(Sql.SingleNameExpr(FoundUDF));
            // Negation is kept when the condition is a bare or parenthesised NOT FOUND.
            if (IsNotFound(ifStat.ConditionalExpression) || ifStat.ConditionalExpression is SqlParenthesizedExpr pExpr && IsNotFound(pExpr.Expr.First))
            {
                expression = Sql.Not(expression);
            }
            // The statements, ELSE IF branches and ELSE body are carried over unchanged, and only
            // the condition is replaced.
            return Sf.IfStatement(expression, ifStat.Statements, ifStat.ElseIf, ifStat.Else.Value);
        }
    }
}
