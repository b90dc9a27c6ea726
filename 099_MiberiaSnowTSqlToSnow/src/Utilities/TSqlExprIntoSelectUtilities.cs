/*
 * Wraps one T-SQL expression in a SELECT body whose select list holds only that expression, so the
 * expression can run as a query from generated JavaScript. Both public methods build the body
 * through CreateSelectBody, which also changes the shared context. They differ only in how the
 * statement is emitted. One hands it to the Snow transformation with the JS context. The other
 * first derives an embedded T-SQL context and adds the statement as a JS statement with parameter
 * checking.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    public class TSqlExprIntoSelectUtilities
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        public static readonly TSqlExprIntoSelectUtilities Instance
            = new TSqlExprIntoSelectUtilities();

        /// <summary>
        ///    <para>
        ///        Methods thought to wrap expressions into a select clause in order to convert them into a runnable javascript.
        ///    </para> 
        /// </summary>

        public void PutExpressionIntoSelect(SqlExpr node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            TSqlToSnowTransformationUtilities
            .TransformNodeToSnowAndAddJSStat(
                CreateSelectBody(node, ctx),
                target,
                ctx);
        }


        public void CreateSelectWithSnowflakeExpression(SqlExpr node, IBuilderSlot target, TSqlToJSContext context)
        {
            var selectBodyQuery = CreateSelectBody(node, context);

            var embeddedContext = TSqlToSnowTransformationUtilities.CreateTSqlEmbeddedContextFromJsContext(context);
            TSqlToJsTransformationUtilities.Instance.AddJsStatementCheckingParameters(selectBodyQuery, target, embeddedContext);
        }

        /// <summary>
        /// Both public methods call this first, so the helper registration and the scalar flag on
        /// the context are in place before the statement is emitted.
        /// </summary>
        private static SqlSelectBody CreateSelectBody(SqlExpr expression, TSqlToJSContext context)
        {
            // Register the SELECT helper.
            context.HelpersManager.AddHelperAdderMethod<TSqlToJSContext>("SELECT", TSqlExecHelperGenerator.Instance.EmitSelectHelper);
            context.HasScalarValue = true;
            var exprs = new List<SqlExpr> { expression };
            // The default arguments leave the other parts of the SELECT body at their defaults, so
            // the result selects only the one expression.
            return Sql.SelectBody(default, exprs, default);
        }
    }
}
