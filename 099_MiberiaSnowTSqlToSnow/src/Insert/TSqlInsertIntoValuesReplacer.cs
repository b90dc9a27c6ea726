/*
 * Rewrites a T-SQL INSERT INTO ... VALUES into an insert fed by a subquery that
 * TSqlInsertValuesToSelectEmitter builds. It applies only when TSqlDecorations marks the node as
 * one of the insert-values queries for the current item. Values are passed through unchanged, so
 * only the statement's shape changes.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System.ComponentModel.Composition;
using AnsiAst = Miberia.AnsiSql.AST;
using AstUtils = Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Insert
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlInsertIntoValuesReplacer : TSqlSingleReplaceAstDelegate<TSqlInsertIntoValues, AnsiAst.SqlInsertValuesSubQuery, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(TSqlInsertIntoValues node, TSqlToSnowContext context)
        {
            return TSqlDecorations.IsInsertIntoValuesQueries(node, context.ItemInstance);
        }

        protected override AnsiAst.SqlInsertValuesSubQuery NewNode(TSqlInsertIntoValues node, TSqlToSnowContext ctx)
        {
            // The projection ignores the row position and returns each row's expressions in their
            // original order. TSqlInsertIntoValuesXmlColumnReplacer uses the same emitter but
            // wraps some of the values.
            return AstUtils.TSqlInsertValuesToSelectEmitter.Emit(node, (_, row) => row.Expr.ToList());
        }
    }
}
