/*
 * Turns a parenthesized query whose inner set operation begins with a SELECT ... INTO into one
 * create-table node. It reuses the helpers of TSqlSelectIntoSetOperationReplacer, which itself
 * skips set operations whose parent is a parenthesized select. IsApplicable checks the shape and
 * leaves the INTO test to TSqlSelectIntoTransformer. BeforeChildren passes the target name and the
 * local context by reference to CheckTemporaryTable, and CreateTableAs later reads IsTemporal from
 * that context. NewNode builds the table and attaches issue decorations.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Tables;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Select
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlParenthesizedSelectIntoSetOperationReplacer
        : TSqlSingleReplaceAstDelegate<TSqlParenthesizedSelect, SqlCreateTable, TSqlToSnowContext, CreateTableContextStruct>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void BeforeChildren(
            TSqlParenthesizedSelect node,
            TSqlToSnowContext ctx,
            ref CreateTableContextStruct localCtx
        )
        {
            // Apart from the cast of SetQuery, the lookup uses ?. and as, so a left operand that
            // is not a select, or an INTO argument that is not a SqlArgument holding an ISqlName,
            // hands null to CheckTemporaryTable.
            TSqlToSnowTransformationUtilities.CheckTemporaryTable(
                (TSqlSelectIntoSetOperationReplacer
                    .GetLeftSelect((SqlSetOperation)node.SetQuery)
                    ?.SelectBody.IntoClause.Arguments.First
                    as SqlArgument
                            )?.Expr
                    as ISqlName,
                ref localCtx
            );
        }

        protected override bool IsApplicable(
            TSqlParenthesizedSelect node,
            TSqlToSnowContext context,
            out CreateTableContextStruct localCtx
        )
        {
            // An out parameter must be assigned on every path, including those that return false.
            localCtx = default(CreateTableContextStruct);
            if (node.SetQuery as SqlSetOperation is { } operation
                && TSqlSelectIntoSetOperationReplacer.GetLeftSelect(operation) is { } select)
            {
                return TSqlSelectIntoTransformer.Instance.IsApplicable(select);
            }

            return false;
        }

        protected override SqlCreateTable NewNode(
            TSqlParenthesizedSelect node,
            TSqlToSnowContext ctx,
            ref CreateTableContextStruct localCtx
        )
        {
            var operation = (SqlSetOperation)node.SetQuery;
            var createTable = TSqlSelectIntoSetOperationReplacer.CreateTableAs(operation, ctx, ref localCtx);
            // This is the same lookup as in BeforeChildren, but written with hard casts, so an
            // INTO target of another shape throws instead of yielding null.
            var name = (ISqlName)((SqlArgument)TSqlSelectIntoSetOperationReplacer
                .GetLeftSelect(operation).SelectBody.IntoClause.Arguments.First).Expr;

            if (TSqlToSnowTransformationUtilities.IsGlobalTemporaryTable(name))
            {
                EwiProcessor.AddEwiDecoration(
                    createTable,
                    ctx,
                    Issues.IssueName.GlobalTemporaryTable
                );
            }

            // Only the last part of the name is checked, for example T in a name written as
            // db.dbo.T.
            if (ctx.SessionTableScope.IsCreationMarked(name.Names.LastOrDefault()))
            {
                EwiProcessor.AddEwiDecoration(
                    createTable,
                    ctx,
                    Issues.IssueName.SessionTableScopeQualification
                );
            }

            return createTable;
        }
    }
}
