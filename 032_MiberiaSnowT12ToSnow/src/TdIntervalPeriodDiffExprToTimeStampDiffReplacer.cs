/*
 * Rewrites an INTERVAL function over a period difference into a TIMESTAMPDIFF call, and does so
 * only when period datatypes are disabled. IsApplicable requires three things: a period-diff first
 * argument, a leading interval qualifier with no TO part, and a start unit other than SECOND.
 * NewNode puts that unit first, then wraps the original operand in begin and end UDF calls whose
 * names it registers with the context. Comments cut from the operand are attached again to the
 * resulting call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Python.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext>;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdIntervalPeriodDiffExprToTimeStampDiffReplacer
        : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string TimeStampDiff = "TIMESTAMPDIFF";
        private const string And = " AND ";
        private const string PeriodBeginUdf = "PERIOD_BEGIN_UDF";
        private const string PeriodEndUdf = "PERIOD_END_UDF";
        /// <summary>
        /// Prefixed to each UDF name for the emitted call, for example PUBLIC.PERIOD_BEGIN_UDF,
        /// while the bare name is what gets registered.
        /// </summary>
        private const string Public = "PUBLIC.";
        private const string Seconds = "SECOND";


        protected override object SelectionKey => "INTERVAL";
        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            var sourceOperatorExpr = node.GetPostFunctionAt<SqlIntervalQualifier>(0);
            // A missing qualifier gives an empty start text, so the SECOND comparison below never
            // dereferences null.
            var sourceOperatorExprStart = sourceOperatorExpr?.Start.Keyword.Value.Text ?? string.Empty;
            //When there is a mix of Period and VARCHAR on the same period difference, we need to apply
            //the replacement to avoid errors in Snowflake execution.
            if (!context.UsePeriodDatatype &&
                node.GetArgumentAt(0)?.GetExpression() is TdPeriodDiffFunctionExpr &&
                sourceOperatorExpr != null &&
                !sourceOperatorExpr.To.HasValue &&
                !sourceOperatorExprStart.Equals(Seconds, StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // No null check here, because the code depends on IsApplicable having already found
            // this qualifier.
            var start = node.GetPostFunctionAt<SqlIntervalQualifier>(0)
                .Start.Keyword.Value.Text;

            var PeriodBeginUDF = PeriodBeginUdf;
            var PeriodEndUDF = PeriodEndUdf;
            var sqlPeriodBeginUDF = CommonUtils.EmitSqlExprName(Public + PeriodBeginUDF);
            var sqlPeriodEndUDF = CommonUtils.EmitSqlExprName(Public + PeriodEndUDF);
            // Registration is skipped when UdfManager is null, but the calls are still emitted.
            ctx.UdfManager?.AddUDF(PeriodBeginUDF, ctx);
            ctx.UdfManager?.AddUDF(PeriodEndUDF, ctx);

            var argument = node.GetArgumentAt(0)?.GetExpression();

            // CutNodeComments takes argument by ref, so the operand used below may be a node with
            // its comments removed; those comments return on the outer call.
            var comments = argument == null ? null : CommentUtils.CutNodeComments(ref argument, EmbeddedCommentsBehavior.All);
            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument(argument)
            };

            // The same arguments list backs both UDF calls.
            var periodBeginUdfExpr = Sql.FunctionExpr(sqlPeriodBeginUDF, Sql.ArgumentList(arguments));
            var periodEndUdfExpr = Sql.FunctionExpr(sqlPeriodEndUDF, Sql.ArgumentList(arguments));

            // For a period-diff operand d with unit MONTH, this builds TIMESTAMPDIFF(MONTH,
            // PUBLIC.PERIOD_BEGIN_UDF(d), PUBLIC.PERIOD_END_UDF(d)).
            var myArguments = new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr((SqlLiteral)start)),
                Sql.Argument(periodBeginUdfExpr),
                Sql.Argument(periodEndUdfExpr)
            };

            var targetAppOperatorExpr =
                Sql.FunctionExpr(
                        Sql.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)TimeStampDiff),
                        Sql.ArgumentList(myArguments)
                    );

            return NodeCommentsUtils.AddOriginalComments(targetAppOperatorExpr, comments);
        }
    }
}
