using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSForStatementReplacer : ScopeReplaceAstDelegate<SqlForStatement, SqlStat, T12ToSnowReplacerContext>
    {
        private const string CursorSuffix = "_CURSOR";
        private const string InvalidCursorSpec = "CURSOR SPECIFICATION IN FOR LOOP";

        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        public override bool AutoPreserveComments => false;

        protected override void EnterNode(SqlForStatement node, T12ToSnowReplacerContext ctx)
        {
            base.EnterNode(node, ctx);

            // Check if this is a query-based cursor (ForQueryBody), not a named cursor (ForCursorBody)
            if (!ctx.ShouldMigrateToSnowScript || node.ForBody is not SqlForQueryBody forBodyNode)
                return;

            var recordName = node.NameList.Names.First.GetName();
            // Saves the outer cursor name, with empty standing for none, so AfterChildren can
            // restore it once this loop's children are done.
            ctx.ForCursorBindingNames.Push(ctx.ParentCursorDeclarationName ?? string.Empty);
            ctx.ParentCursorDeclarationName = GetCursorName(forBodyNode, recordName);
            ctx.EnclosingForCursorRecordNames.Push(recordName);
            ctx.ForCursorRecordNames.Add(recordName);
        }

        protected override void AfterChildren(SqlForStatement node, T12ToSnowReplacerContext ctx)
        {
            // This condition matches the one in EnterNode, so each push made there gets exactly
            // one pop here.
            if (ctx.ShouldMigrateToSnowScript && node.ForBody is SqlForQueryBody)
            {
                // Popping empty stacks is avoided when EnterNode did not push for this node.
                if (ctx.ForCursorBindingNames.Count > 0)
                {
                    ctx.ParentCursorDeclarationName = ctx.ForCursorBindingNames.Pop();
                }

                if (ctx.EnclosingForCursorRecordNames.Count > 0)
                {
                    ctx.EnclosingForCursorRecordNames.Pop();
                }
            }

            base.AfterChildren(node, ctx);
        }

        protected override bool IsApplicable(SqlForStatement node, T12ToSnowReplacerContext context)
            => context.ShouldMigrateToSnowScript;

        protected override bool ReplaceScope(SqlForStatement node, T12ToSnowReplacerContext ctx, out SqlStat result)
        {
            var forNode = node;
            SqlForQueryBody body = (SqlForQueryBody) forNode.ForBody;
            SqlForDoLoopBody loopBody = (SqlForDoLoopBody) forNode.LoopBody;
            var forVariableName = forNode.NameList.Names.First.GetName();
            var cursorName = GetCursorName(body, forVariableName);
            ISqlSetQuery setQuery = QueryAsSetQuery(body.CursorSpecification);
            // A locking query wraps a query, so the inner value is tried as a set query when the
            // outer one is not.
            if (setQuery == null && body.CursorSpecification is TdLockingQuery tdLockingQuery)
            {
                var query = tdLockingQuery.Query;
                setQuery = QueryAsSetQuery(query.Value);
            }
            var newStatements = new List<ISqlStatement>();
            ISqlStatement declareCursor;

            // If the cursor specification is a valid Set Query
            if (setQuery != null)
            {
                // A query-based cursor is declared inline under the derived name. Its record
                // columns are then copied into the temp_ variables ahead of the loop body.
                declareCursor = Sf.Stat(Sf.InlineDeclaration(Sf.CursorDeclaration(Sql.SimpleName(cursorName), Sql.CursorSetQueryOrName(new Choice<ISqlQuery, SqlName>(setQuery)))), true);
                newStatements = CreateForDynamicAssignStatements(ctx, body, forVariableName);
            }

            // If it is not, then the cursor specification is a query variable.
            else
            {
                var decl = body.CursorSpecification;
                // The warning is tied to the cursor specification of the original node, while the
                // rewritten one becomes the statement body.
                var variable = ((SqlForQueryBody)((SqlForStatement)ctx.OriginalNode).ForBody).CursorSpecification;

                EwiProcessor.AddEwiDecoration(decl, variable, ctx, Issues.IssueName.SCConvertOpenForCursor,
                    default, InvalidCursorSpec);
                declareCursor = Sf.Stat(decl);
            }

            // The generated assignments come before the original loop statements, so the body sees
            // the current record's values.
            newStatements.AddRange(loopBody.Statements);

            // This keeps the loop body from being empty, for example when there are no assignments
            // and no statements.
            newStatements = EmptyBranchGuard.EnsureNonEmpty(newStatements, ctx.ItemInstance);

            var newFor = Sql.ForStatement(
                    asIn: AsInKeyword.In,
                    forBody: Sf.ForCursorBody(Sql.SimpleName(cursorName)),
                    loopBody: Sql.ForDoLoopBody(newStatements, end_: true),
                    nameList: Sql.NameList(new SqlName[] { Sql.SimpleName(forVariableName) })
                )
                .AddOriginalComments(CommentUtils.CopyNodeComments(node));

            EwiProcessor.AddEwiDecoration(newFor, ctx, Issues.IssueName.SCForSimulatedFromCursorTransformation);

            // The result is null when the cursor has no bound USING expressions. For example, a
            // bound list of two expressions gives an OPEN with two USING items.
            var openStatement = CreateOpenForBindings(ctx, cursorName);
            result = Sf.ForWithDeclarationStat(declareCursor, newFor, openStatement);
            return true;
        }

        private SqlStat CreateOpenForBindings(
            T12ToSnowReplacerContext ctx,
            string cursorName)
        {
            if (string.IsNullOrEmpty(cursorName)
                || !ctx.BindedVariablesForOpenCursor.TryGetValue(cursorName, out var forUsingExpressions)
                || (forUsingExpressions.Count == 0))
            {
                return null;
            }

            var usingList = new List<ISqlUsingItem>();
            foreach (var expressionUsing in forUsingExpressions)
            {
                usingList.Add(Sql.UsingItem(expressionUsing));
            }

            var sqlUsingItems = Sql.Using(true, usingList, true);
            return Sf.Stat(Sql.OpenStatement(Sql.SimpleName(cursorName), sqlUsingItems), true);
        }

        /// <summary>
        /// As FOR loop record is predefined, we need to find all those declares that are part of the record, and use them in our assignments.
        /// </summary>
        /// <param name="ctx">Replacer Context used during the walking over the tree.</param>
        /// <param name="forVariableName">Name of the variable defined in the FOR loop.</param>
        /// <param name="forStatements">Resulting list with assignments to substitute the FOR loop record.</param>
        private void CreateAssignsFromDefinedDeclares(T12ToSnowReplacerContext ctx, string forVariableName, List<ISqlStatement> forStatements)
        {
            // For record r the prefix is "temp_r_", so a declared temp_r_ID becomes temp_r_ID =
            // r.ID.
            var candidateVarPrefix = "temp_" + forVariableName + "_";
            foreach (var localVariable in ctx.ProcedureDeclarationItemTracker.GetCurrentDeclarations())
            {
                var localVarName = localVariable.Item.GetNonTopLevelObjectName();
                if (localVarName.StartsWith(candidateVarPrefix))
                {
                    var originalColumn = Sql.QualifiedNameExpr(Sql.SingleNameExpr(forVariableName), Sql.SingleNameExpr(localVarName.Substring(candidateVarPrefix.Length)));
                    forStatements.Add(Sf.Stat(
                        Sf.AssignStat(
                            name: Sql.SimpleName(localVarName),
                            expr: originalColumn), true));
                }
            }
        }

        /// <summary>
        /// As FOR loop record is predefined from our perspective, we need to create an variable and a defined assignment.
        /// </summary>
        /// <param name="ctx">Replacer Context used during the walking over the tree.</param>
        /// <param name="forVariableName">Name of the variable defined in the FOR loop.</param>
        /// <param name="forStatements">Resulting list with assignments to substitute the FOR loop record.</param>
        /// <param name="columns">Selected columns in the query.</param>
        private void CreateAssignsFromSelect(T12ToSnowReplacerContext ctx, string forVariableName, ICollection<ISqlStatement> forStatements, Sequence<SqlExpr, SqlComma> columns)
        {
            foreach (var col in columns)
            {
                var colName = col.GetNonTopLevelObjectName();
                var colAdapterName = Sql.SimpleName("temp_" + forVariableName + "_" + colName);
                var varList = new List<SqlName> { colAdapterName };
                // An assignment is emitted only for columns whose temp_ variable was created
                // dynamically, and other columns are skipped.
                if (ctx.WasDeclarationDynamicallyCreated(Sql.LocalVariableDeclare(Sql.NameList(varList))))
                {
                    var originalColumn = Sql.QualifiedNameExpr(Sql.SingleNameExpr(forVariableName), Sql.SingleNameExpr(colName));
                    forStatements.Add(Sf.Stat(Sf.AssignStat(name: colAdapterName, expr: originalColumn), true));
                }
            }
        }

        /// <summary>
        /// Creates Dynamic Assignments statements needed replacement of a FOR Loop record by multiple local variables
        /// </summary>
        /// <param name="ctx">Current T12 Replacer Context</param>
        /// <param name="forBody">FOR Loop body, needed to extract the for body selection information</param>
        /// <param name="forVariableName">Name of the loop counter in the FOR body</param>
        /// <returns>The list of declaration and assignment statements corresponding to the selected columns in the cursor select list</returns>
        private List<ISqlStatement> CreateForDynamicAssignStatements(T12ToSnowReplacerContext ctx, SqlForQueryBody forBody, string forVariableName)
        {
            var forStatements = new List<ISqlStatement>();
            // A non-select specification, such as a set operation or a CTE, or an empty column
            // list, gives no assignments.
            if (forBody.CursorSpecification is SqlSelect select && select.SelectBody.Columns.Any())
            {
                var columns = select.SelectBody.Columns;
                var firstColumn = columns.First;
                var firstColumnName = firstColumn.GetNonTopLevelObjectName();

                // Asterisk signals that there is a predefined record in the cursor query, that we don't know in advance.
                if (firstColumnName.Equals("*"))
                {
                    CreateAssignsFromDefinedDeclares(ctx, forVariableName, forStatements);
                }
                else
                {
                    CreateAssignsFromSelect(ctx, forVariableName, forStatements, columns);
                }
            }

            return forStatements;
        }

        private string GetCursorName(SqlForQueryBody node, string forVariableName)
        {
            if (node.CursorCall.HasValue)
            {
                var originalCursor = node.CursorCall.Value.Name.GetName();
                // Add a suffix if the cursor name matched the loop variable to avoid circular reference
                return originalCursor.Equals(forVariableName, System.StringComparison.OrdinalIgnoreCase) 
                    ? originalCursor + CursorSuffix 
                    : originalCursor; // Use original name if it doesn't match
            }
            else
            {
                // When there is no cursor call, record "r" gives the cursor name "r_CURSOR".
                return forVariableName + CursorSuffix;
            }
        }

        /// <summary>
        /// Any other node type returns null, which makes ReplaceScope treat the specification as a
        /// query variable.
        /// </summary>
        private ISqlSetQuery QueryAsSetQuery(ISqlStatement query)
            => query switch
            {
                SqlSelect select => select,
                SqlSetOperation setOp => setOp,
                SqlWithCte cte => cte,
                _ => null
            };
    }
}
