/*
 * Rewrites an EXECUTE of the XP_LOGININFO procedure as a SELECT * FROM TABLE(...) over a call to
 * the XP_LOGININFO_UDF function, and attaches a redesign marker to the result. Callers must check
 * IsApplicable before calling Replace, because Replace casts the execute body to TSqlExecuteBody
 * without checking it.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;


namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Utility for replacing XP_LOGININFO
    /// REPLACING
    /// "EXECUTE                       [master.dbo].[XP_LOGININFO] 'account';"
    /// WITH
    /// "SELECT * FROM TABLE(XP_LOGININFO_UDF('account'));"
    /// </summary>
    public class TSqlXpLogingInfoUtility
    {
        private const string XPLOGININFO = "XP_LOGININFO";
        private const string XPLOGININFOUDF = "XP_LOGININFO_UDF";
        private const string TABLE = "TABLE";
        public static bool IsApplicable(SqlExecute node)
        {
            // The name comparison ignores case, so xp_logininfo and XP_LOGININFO both match. Any
            // body that is not a TSqlExecuteBody is rejected.
            return (node.ExecuteBody is TSqlExecuteBody executeBody &&
                    executeBody.ModuleName.Name.GetName(NameFormat.OriginalName)
                        .Equals(XPLOGININFO, StringComparison.OrdinalIgnoreCase));
        }

        public static ISqlQuery Replace(SqlExecute node, TSqlToSnowContext ctx, IEwiProcessor ewiProcessor)
        {
            var sql = SqlEmit.Instance;
            var arguments = new List<SqlArgumentBase>();
            // This direct cast is valid only because IsApplicable has already confirmed the body
            // type.
            var parameters = ((TSqlExecuteBody)node.ExecuteBody).Parameters;
            if (parameters.Count > 0)
            {
                // Only the first procedure parameter is forwarded to the UDF, and any later ones
                // are dropped. With no parameters, the UDF is invoked with an empty argument list.
                var argumentValue = (parameters[0] as TSqlExecuteProcedureArg).Value;
                arguments.Add(sql.Argument(argumentValue));
            }

            var xpLogininfoUdf = ctx.UdfManager?.GetUdfInvocation(XPLOGININFOUDF, sql.ArgumentList(arguments), ctx);
            var tableFactorExpression = sql.SingleNameExpr(TABLE);
            var tableFunctionInvocation = sql.FunctionExpr(
                tableFactorExpression,
                sql.ArgumentList([
                    sql.Argument(xpLogininfoUdf)
                ]));

            var selectBody = sql.SelectBody(
                columns: [
                    sql.SingleNameExpr("*")
                ],
                selectBodyClauses: [
                    sql.FromClause(
                        tables: [
                            sql.TableOrQueryFactorExpression(tableFunctionInvocation)
                        ])
                ]);

            var select = sql.Select(selectBody);

            // The marker is attached to the SELECT node itself, so it travels with the query that
            // is returned to the caller.
            ctx.EwiProcessor.AddEwiDecoration(
                select,
                ctx,
                IssueName.XpLogininfoRedesignRequired);

            return select;
        }
    }
}
