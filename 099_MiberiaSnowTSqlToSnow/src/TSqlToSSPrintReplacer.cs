/*
 * Rewrites a T-SQL PRINT node into a SYSTEM$LOG_INFO function call and is exported to both the Sy
 * and TSql to Snow pipelines. IsApplicable checks the context, and NewNode builds the call from
 * the printed expression.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Transforms T-SQL PRINT statements into Snowflake SYSTEM$LOG_INFO calls.
    /// 
    /// Applies inside procedural objects, or inside dynamic SQL embedded in a procedural block.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSPrintReplacer : TSqlSingleReplaceAstDelegate<TSqlPrint, SqlFunctionExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority { get => PriorityLevel.Normal; }

        protected override bool IsApplicable(TSqlPrint node, TSqlToSnowContext context)
        {
            // A null context never applies. Otherwise Snow script migration must be on, and the
            // PRINT must sit in a procedural object, or in dynamic SQL that is itself embedded in
            // a procedural block.
            return context != null
                && context.ShouldMigrateToSnowScript
                && (context.IsInsideProceduralObject || (context.IsEmbeddedInProceduralBlock && context.IsInsideDynamicSqlBlock));
        }

        protected override SqlFunctionExpr NewNode(TSqlPrint node, TSqlToSnowContext ctx)
        {
            // The PRINT expression is passed through unchanged as the only argument, so PRINT
            // 'done' becomes SYSTEM$LOG_INFO('done').
            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument(node.StringExpression)
            };

            var argList = Sql.ArgumentList(arguments);

            return Sql.FunctionExpr(
                TSql.SingleNameExpr("SYSTEM$LOG_INFO"),
                argList);
        }
    }
}
