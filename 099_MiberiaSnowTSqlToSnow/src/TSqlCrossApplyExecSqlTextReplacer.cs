/*
 * Rewrites a T-SQL CROSS or OUTER APPLY that the lookup in TSqlExecSqlTextApplyDecorations
 * recognises into an inner join against a lateral subquery over a query history view. IsApplicable
 * and NewNode run the same lookup. The first uses only its success, and the second reads the
 * requests alias, the APPLY alias and the view name from it. NewNode marks the original function
 * call as transformed, builds the subquery, attaches a warning naming the view and returns the
 * join.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces an APPLY that reads the SQL text of executing requests
    /// with a lateral lookup of the query text in a query history view.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCrossApplyExecSqlTextReplacer
        : TSqlSingleReplaceAstDelegate<TSqlCrossOuterApplyClause, SqlJoinElement, TSqlToSnowContext>
    {
        /// <summary>
        /// QUERY_ID serves as the WHERE key, the correlation to the requests alias and the GROUP BY
        /// key, while "text" is the output column name.
        /// </summary>
        private const string QueryIdColumn = "QUERY_ID";
        private const string QueryTextColumn = "QUERY_TEXT";
        private const string TextColumn = "text";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Applicability rests only on whether the lookup succeeds, and its three outputs are
        /// discarded here.
        /// </summary>
        protected override bool IsApplicable(
            TSqlCrossOuterApplyClause node,
            TSqlToSnowContext ctx
        ) => TSqlExecSqlTextApplyDecorations.TryGetExecSqlTextQueryHistoryLookup(
            node,
            ctx.ItemInstance,
            out _,
            out _,
            out _
        );

        protected override SqlJoinElement? NewNode(
            TSqlCrossOuterApplyClause node,
            TSqlToSnowContext ctx
        )
        {
            // The return value is not checked, so the aliases and view come from the same lookup
            // IsApplicable relied on.
            TSqlExecSqlTextApplyDecorations.TryGetExecSqlTextQueryHistoryLookup(
                node,
                ctx.ItemInstance,
                out var requestsAlias,
                out var inputBufferAlias,
                out var queryHistoryView
            );

            // Sets the migration status on the original APPLY's function call before the
            // replacement node is built.
            MarkOriginalCallAsTransformed(ctx);

            var derivedTable = Sql.SubQuery(
                Sql.Select(
                    BuildTextLookup(
                        requestsAlias,
                        queryHistoryView
                    )
                ),
                true,
                true
            );

            // Lateral, so the subquery's WHERE can refer to the requests alias from the outer
            // FROM; the correlation name is the APPLY's own alias, keeping outer references to it
            // and its text column resolvable.
            var lookupFactor = Sql.LateralTableFactor(
                derivedTable,
                true,
                TableFactorOptionEmitter.CreateSequence(
                    Sql.AsCorrelationName(
                        true,
                        Sql.SimpleName(inputBufferAlias)
                    )
                )
            );

            // The warning is placed before the wrapped lateral factor and carries the view name.
            EwiProcessor.AddEwiDecoration(
                lookupFactor,
                ctx,
                IssueName.ExecSqlTextReadsQueryHistoryText,
                CommentPos.BeforeWrap,
                queryHistoryView
            );

            // No join condition is given, because the correlated WHERE already does the matching;
            // with no matching history row the grouped subquery yields no rows, so the inner join
            // drops that outer row.
            return Sql.NaturalQualifiedJoin(
                null,
                null,
                Sql.Inner(),
                lookupFactor
            );
        }

        /// <summary>
        /// For alias r and view V this builds SELECT ANY_VALUE(QUERY_TEXT) AS text FROM V WHERE
        /// QUERY_ID = r.QUERY_ID GROUP BY QUERY_ID, giving at most one row even if V holds several
        /// rows for that id.
        /// </summary>
        private static SqlSelectBody BuildTextLookup(
            string requestsAlias,
            string queryHistoryView
        )
        {
            var queryTextLookup = Sql.FunctionExpr(
                Sql.SingleNameExpr("ANY_VALUE"),
                Sql.ArgumentList(
                    Sequence.Create<SqlArgumentBase, SqlComma>([
                        Sql.Argument(Sql.SingleNameExpr(QueryTextColumn))
                    ])
                )
            );

            return Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>([
                    Sql.ExprAlias(
                        queryTextLookup,
                        Sql.AsClause(Sql.SimpleName(TextColumn), true)
                    )
                ]),
                Sequence.Create<SqlSelectBodyClause>(
                    Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(
                        Sql.TableOrQueryFactor(
                            Sql.SimpleName(queryHistoryView)
                        )
                    )),
                    Sql.WhereClause(Sql.Eql(
                        Sql.SingleNameExpr(QueryIdColumn),
                        Sql.QualifiedNameExpr(
                            Sql.SingleNameExpr(requestsAlias),
                            Sql.SingleNameExpr(QueryIdColumn)
                        )
                    )),
                    Sql.GroupBy(Sequence.Create<SqlGroupingElement, SqlComma>([
                        Sql.GroupingExpr(Sql.SingleNameExpr(QueryIdColumn))
                    ]))
                )
            );
        }

        /// <summary>
        /// Reads the original node through a ReplaceState cast and acts only when its second table
        /// reference is present and is a signature call; otherwise nothing is marked.
        /// </summary>
        private static void MarkOriginalCallAsTransformed(TSqlToSnowContext ctx)
        {
            if (((ReplaceState)ctx).OriginalNode is TSqlCrossOuterApplyClause originalNode
                && originalNode.TableReference2.HasValue
                && originalNode.TableReference2.Value is ISqlNodeWithSignatureCall originalFunctionCall)
            {
                AssessmentDecorations.SetMigrationStatus(
                    originalFunctionCall,
                    ctx.ItemInstance,
                    Assessment.FunctionMigrationStatus.Transformation
                );
            }
        }
    }
}
