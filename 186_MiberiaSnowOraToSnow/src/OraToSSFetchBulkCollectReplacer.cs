/*
 * Rewrites an Oracle FETCH cursor BULK COLLECT INTO statement into several statements. The first
 * assigns the cursor variable a subquery that calls a helper procedure, passing the cursor as a
 * host parameter and the LIMIT value when there is one. Then each collection item in the INTO list
 * gets its own assignment, read from the RESULT field of the reassigned cursor. CustomIsApplicable
 * filters the statements, GetHelperName picks one of three helpers, and FetchResultSet with
 * AddResultSet appends the per-item assignments after the helper call.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSFetchBulkCollectReplacer : OraToSSMultiReplaceAstDelegate<OraStat, OraStat, OraToSnowContext>
    {
        /// <summary>
        /// GetHelperName picks among these three names: the first when BULK COLLECT has more than
        /// one argument, the second when the single target resolves to a record custom type, and
        /// the third otherwise.
        /// </summary>
        private const string FetchCollectionsHelperName = "FETCH_BULK_COLLECTIONS_UDP";
        private const string FetchRecordCollectionsHelperName = "FETCH_BULK_RECORD_COLLECTIONS_UDP";
        private const string FetchHCollectionRecordsHelperName = "FETCH_BULK_COLLECTION_RECORDS_UDP";

        private readonly UdfManager UdfManager;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        [ImportingConstructor]
        public OraToSSFetchBulkCollectReplacer([Import(AllowDefault = true)] UdfManager udfManager)
        {
            UdfManager = udfManager;
        }

        /// <summary>
        /// Only FETCH statements with a BULK COLLECT action, a plain-name fetch target and only
        /// named INTO targets qualify, and the unchecked casts in NewNodes depend on these checks.
        /// </summary>
        protected override bool CustomIsApplicable(OraStat node,
            OraToSnowContext context) =>

            node.Stat is SqlFetchStatement { } stmt &&
            IsApplicable(stmt);

        /// <summary>
        /// One FETCH becomes 1 + n statements. For example, FETCH c BULK COLLECT INTO a, b LIMIT 10
        /// yields an assignment of c from the helper called with c and 10, then a from element 0
        /// and b from element 1 of c's RESULT field.
        /// </summary>
        protected override OraStat[] NewNodes(OraStat node, OraToSnowContext ctx)
        {
            var newStatements = new List<OraStat>();
            var bulkCollectionBuilder = new SequenceBuilder<SqlArgumentBase, SqlComma>();

            var oldFetchStmt = (SqlFetchStatement)node.Stat;

            var target = (SqlFetchName)oldFetchStmt.FetchTarget;
            var bulkCollectAction = (OraFetchBulkCollect)oldFetchStmt.Action.Value;
            var helperName = GetHelperName(bulkCollectAction, ctx.SymbolResolver);

            // The upper-cased cursor name serves both as the assignment target and, wrapped as a
            // host parameter, as the helper's first argument.
            var targetName = target.Name.GetName(NameFormat.UpperInvariant);
            var cursorExpr = Sql.SingleNameExpr(targetName);
            var cursorTarget = Ora.PlExpressionTarget(cursorExpr);

            // Add cursor argument
            var hostParameterName = Sql.HostParameterName(cursorExpr);
            var cursorArgument = Sql.Argument(hostParameterName);
            bulkCollectionBuilder.Add(cursorArgument);

            // Add limit if declared as parameter to function call
            var limit = bulkCollectAction.NumericExpr.Value;
            // Without a LIMIT clause the helper gets only the cursor argument.
            if (limit is not null)
            {
                bulkCollectionBuilder.Add(Sql.Argument(limit));
            }

            var helperCall = ctx.UdfManager?.GetUdpInvocation(helperName, Sql.ArgumentList(bulkCollectionBuilder.Build()), ctx);
            var subQ = Sql.SubQuery(helperCall);

            var assignment = Ora.PlAssignmentStatement(cursorTarget, subQ);

            OraStat oraStatement = Ora.Stat(assignment);
            // The replacement keeps the original FETCH's decorations and also carries the
            // PlSql64055 issue.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(oraStatement, oldFetchStmt, false);
            EwiProcessor.AddEwiDecoration(oraStatement, ctx, IssueName.PlSql64055);
            newStatements.Add(oraStatement);

            // The result assignments read the cursor after the helper has reassigned it, so they
            // must follow the helper call in the list.
            FetchResultSet(cursorExpr, newStatements, bulkCollectAction.BulkCollect.Arguments);

            return [.. newStatements];
        }

        private void FetchResultSet(SqlExpr cursor,
            IList<OraStat> statements, Sequence<SqlArgumentBase, SqlComma> bulkCollectionItems)
        {
            // The index advances only for collection items, while the count passed along is of all
            // BULK COLLECT arguments.
            var index = 0;
            foreach (var armInto in bulkCollectionItems.OfType<OraPlBulkCollectionItem>())
            {
                AddResultSet(cursor, statements, armInto, bulkCollectionItems.Count, index++);
            }
        }

        private void AddResultSet(SqlExpr cursor,
            IList<OraStat> statements, OraPlBulkCollectionItem node, int bulkCollectionItemsCount, int index)
        {
            // An item that is not a plain name produces no assignment.
            if (node?.Item.Value is ISqlName name)
            {
                var target = Ora.PlExpressionTarget(
                    Sql.SingleNameExpr(name.GetName(NameFormat.UpperInvariant)));

                var resultColumnFieldName = Sql.SimpleName("RESULT");
                SqlExpr semiStructExpr = Sf.SemiStructuredAccessExpression(cursor, resultColumnFieldName);

                // With a single argument the target takes the whole RESULT field; with several,
                // each takes its position, so the second of three reads RESULT[1].
                if (bulkCollectionItemsCount > 1)
                {
                    var indexArray = Sql.DimsExpr(Sql.LiteralExpr(index));
                    semiStructExpr = Sql.ArrayAccess(semiStructExpr, indexArray);
                }

                semiStructExpr = Sql.HostParameterName(semiStructExpr);

                var value = Ora.PlAssignmentStatement(target, semiStructExpr);
                var oraStat = Ora.Stat(value);
                statements.Add(oraStat);
            }
        }

        private bool IsApplicable(SqlFetchStatement node)
        {
            return node.Action.Value is OraFetchBulkCollect trg &&
                   node.FetchTarget is SqlFetchName &&
                   trg.HasOnlyNamedTargets();
        }

        /// <summary>
        /// More than one INTO argument always selects the multi-collection helper without any
        /// symbol lookup.
        /// </summary>
        private string GetHelperName(OraFetchBulkCollect node, IAnsiSymbolResolver resolver)
        {
            var helperName = string.Empty;
            if (node.BulkCollect.Arguments.Count > 1)
            {
                helperName = FetchCollectionsHelperName;
            }

            if (string.IsNullOrEmpty(helperName))
            {
                var bulkArm = node.BulkCollect.Arguments.FirstOrDefault(x => x is OraPlBulkCollectionItem) as OraPlBulkCollectionItem;
                var bulkItem = bulkArm?.Item.Value as ISqlName;
                var name = bulkItem?.GetName(NameFormat.UpperInvariant) ?? string.Empty;
                // With a single argument, the type of the first collection item's symbol decides:
                // a record custom type selects the record-collections helper, anything else the
                // collection-records helper.
                var symbol = resolver.GetSymbol<ISqlTypeSymbol>(name);
                var typeName = symbol?.Type.Name ?? string.Empty;
                if (resolver.IsTypeOf<IOraRecordCustomTypeSymbol>(typeName, out var _))
                {
                    helperName = FetchRecordCollectionsHelperName;
                }
                else
                {
                    helperName = FetchHCollectionRecordsHelperName;
                }
            }

            return helperName;
        }
    }
}
