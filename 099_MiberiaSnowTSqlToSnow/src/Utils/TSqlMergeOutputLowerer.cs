/*
 * Turns a T-SQL MERGE that has an OUTPUT clause into a series of Snowflake statements.
 * GetAdmittedKind and the IsXxx checks decide which lowering applies. One path captures the rows
 * the merge will touch into MERGE_OUT with CREATE OR REPLACE ... AS SELECT; a following INSERT or
 * consumer query then reads that table, so the capture has to run before the MERGE it describes.
 * The other path runs after the MERGE and rebuilds one row per affected row from the counts that
 * RESULT_SCAN(LAST_QUERY_ID()) exposes. Every builder returns null when the statement shape falls
 * outside what it handles, and callers take null as "not lowerable".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Lowers a T-SQL MERGE with an OUTPUT clause to Snowflake statements. Output
    /// rows are either captured into a temporary MERGE_OUT table and inserted into
    /// the OUTPUT INTO target, or rebuilt per merge action from the affected-row
    /// counts returned by RESULT_SCAN(LAST_QUERY_ID()).
    /// </summary>
    public static class TSqlMergeOutputLowerer
    {
        /// <summary>
        /// Fixed capture-table name shared by BuildCapture, BuildCapturedRowsInsert and
        /// BuildComposableConsumer. Because it is always the same name and created with OR REPLACE,
        /// each capture overwrites the previous one.
        /// </summary>
        private const string MergeOut = "MERGE_OUT";
        private const string ActionOut = "ACTION_OUT";
        private const string ColumnPrefix = "COLUMN";
        /// <summary>
        /// Constant TRUE column added to every target row in the composable capture. After the left
        /// join it is NULL exactly for source rows that found no target match, which is how WHEN
        /// NOT MATCHED branches are distinguished from WHEN MATCHED ones.
        /// </summary>
        private const string MatchedFlag = "SSC_MATCHED";
        private const string ResultAlias = "r";
        /// <summary>
        /// Quoted names of the count columns in the result set of a Snowflake MERGE, read back
        /// through RESULT_SCAN in BuildActionRowsSelect.
        /// </summary>
        private const string RowsInsertedColumn = "\"number of rows inserted\"";
        private const string RowsUpdatedColumn = "\"number of rows updated\"";
        private const string RowsDeletedColumn = "\"number of rows deleted\"";
        private const string AllColumns = "*";
        private const string TrueLiteral = "TRUE";

        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Returns None unless an OUTPUT clause exists and the context is migrating to Snowflake
        /// Scripting inside a procedural object. Only then does it consult the lowering kind
        /// recorded on the clause as a decoration.
        /// </summary>
        public static TSqlMergeOutputLoweringKind GetAdmittedKind(SqlOutputClause? sourceOutput, TSqlToSnowContext ctx)
        {
            if (sourceOutput == null || !ctx.ShouldMigrateToSnowScript || !ctx.IsInsideProceduralObject)
            {
                return TSqlMergeOutputLoweringKind.None;
            }

            return TSqlDecorations.GetMergeOutputLoweringKind(sourceOutput, ctx.ItemInstance);
        }

        /// <summary>
        /// True for an OUTPUT INTO that the generic positional insert handling can take: the clause
        /// exists and is applicable, no dedicated lowering was admitted, and it is not marked
        /// non-positional.
        /// </summary>
        public static bool IsLegacyPositionalOutputInto(TSqlMergeStatement merge, TSqlToSnowContext context)
        {
            return merge.OutputClause.HasValue
                && TSqlInsertIntoWithDmlFactorUtilities.IsOutputIntoApplicable(merge)
                && GetAdmittedKind(merge.OutputClause.Value, context)
                    == TSqlMergeOutputLoweringKind.None
                && !TSqlDecorations.IsNonPositionalMergeOutputInto(merge.OutputClause.Value, context.ItemInstance);
        }

        public static void MarkOutputClauseUnsupported(
            TSqlMergeStatement merge,
            TSqlToSnowContext context,
            IEwiProcessor ewiProcessor)
        {
            // A MERGE without OUTPUT has nothing to flag, so it gets no EWI.
            if (!merge.OutputClause.HasValue)
            {
                return;
            }

            ewiProcessor.AddEwiDecoration(
                merge.OutputClause.Value,
                context,
                IssueName.UnsupportedMergeOutputClause,
                CommentPos.Above,
                "OUTPUT CLAUSE");
        }

        /// <summary>
        /// Returns a copy of the MERGE without its OUTPUT clause.
        /// </summary>
        public static TSqlMergeStatement WithoutOutput(TSqlMergeStatement merge)
        {
            // An empty Option drops the clause; this is the form of the MERGE that actually runs
            // in Snowflake, where OUTPUT has no equivalent.
            return merge.Copy(outputClause: Option<SqlOutputClause>.Empty);
        }

        public static SqlInsertStatement? BuildActionRowsInsert(
            TSqlMergeStatement sourceMerge,
            TSqlToSnowContext ctx)
        {
            // Without an OUTPUT INTO target there is nowhere to insert the rebuilt rows.
            if (!sourceMerge.OutputClause.HasValue
                || !TSqlMergeOutputShape.TryGetIntoTarget(sourceMerge.OutputClause.Value, out var target, out var columns)
                || target == null)
            {
                return null;
            }

            // The SortedSet drops duplicate actions and fixes their order by enum value. Two
            // UPDATE clauses produce one UPDATE select, because Snowflake reports a single updated
            // count per statement, not one per clause.
            var actions = new SortedSet<MergeAction>();
            // Only operations of type SqlMergeWhenMatchedClause contribute an action; any other
            // operation type is skipped.
            foreach (var operation in sourceMerge.MergeOperation)
            {
                if (operation is SqlMergeWhenMatchedClause matched)
                {
                    actions.Add(matched.MergeQuerySpecification.Type);
                }
            }

            var selects = new List<SqlSelect>();
            foreach (var action in actions)
            {
                selects.Add(BuildActionRowsSelect(action));
            }

            var query = selects
                .Skip(1)
                .Select<SqlSelect, ISqlQuery>(select => Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), select))
                .ToList();
            // The first select starts the query, and each later one is chained with UNION ALL. ALL
            // matters here: every output row stands for one affected row, so identical rows must
            // not be merged. For example, {INSERT, UPDATE} becomes SELECT 'INSERT' ... UNION ALL
            // SELECT 'UPDATE' ....
            ISqlQuery rows = selects[0];
            if (query.Any())
            {
                rows = Sql.SetOperation(selects[0], query);
            }

            return BuildInsert(GetTargetName(target, ctx), columns, rows);
        }

        /// <summary>
        /// Handles only the case where both the source MERGE and its translation consist of a
        /// single WHEN MATCHED UPDATE with the same number of SET items. The two lists are then
        /// paired by index, source item i with translated item i.
        /// </summary>
        public static SqlCreateTable? BuildUpdatedRowsCapture(
            TSqlMergeStatement sourceMerge,
            TSqlMergeStatement merge)
        {
            if (!sourceMerge.OutputClause.HasValue
                || !merge.OutputClause.HasValue
                || sourceMerge.MergeOperation.Count != 1
                || sourceMerge.MergeOperation[0] is not SqlMergeWhenMatchedClause sourceMatched
                || sourceMatched.MergeQuerySpecification is not SqlMergeUpdateSpecification sourceUpdate
                || merge.MergeOperation.Count != 1
                || merge.MergeOperation[0] is not SqlMergeWhenMatchedClause targetMatched
                || targetMatched.MergeQuerySpecification is not SqlMergeUpdateSpecification targetUpdate
                || sourceUpdate.SetClauseList.Count != targetUpdate.SetClauseList.Count
                || merge.Target is not SqlMergeTargetName targetName
                || GetSourceFactor(merge) is not { } sourceFactor)
            {
                return null;
            }

            // Maps each assigned column name to its translated right-hand side, compared
            // case-insensitively. TryAdd keeps the first assignment if a column is set twice.
            var redundantAssignments = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);
            for (var index = 0; index < sourceUpdate.SetClauseList.Count; index++)
            {
                // Any SET item that is not a plain column = expression makes the whole capture
                // unavailable.
                if (sourceUpdate.SetClauseList[index] is not SqlEql sourceEql ||
                    sourceEql.Left is not SqlExprName leftName ||
                    targetUpdate.SetClauseList[index] is not SqlBinaryOperation targetEql)
                {
                    return null;
                }

                redundantAssignments.TryAdd(
                    TSqlMergeOutputShape.NormalizeColumnName(
                        NameManipulationUtils.GetExpressionName(leftName, NameFormat.Unqualified)),
                    targetEql.Right);
            }

            var outputColumns = sourceMerge.OutputClause.Value.ColumnList;
            var capturedColumns = merge.OutputClause.Value.ColumnList;
            // The source and translated OUTPUT columns are paired by position below, so their
            // counts must match.
            if (outputColumns.Count != capturedColumns.Count)
            {
                return null;
            }

            // Translated target columns are qualified with the MERGE alias, or with the target's
            // multipart name when there is no alias.
            var targetAlias = GetCorrelationName(merge.AsCorrelationName)
                ?? targetName.Name.GetName(NameFormat.ExplicitMultipartNameWithoutServer);
            var sequence = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var actionColumns = new List<SqlExpr>();
            for (var index = 0; index < outputColumns.Count; index++)
            {
                var column = outputColumns[index];
                SqlExpr expression;
                string alias;
                // With a single UPDATE clause every captured row has the action UPDATE, so $action
                // becomes a constant.
                if (TSqlMergeOutputShape.IsActionColumn(column))
                {
                    expression = Sql.LiteralExpr("UPDATE");
                    alias = ActionOut;
                }
                else if (TSqlMergeOutputShape.TryGetInsertedColumn(column, out var source))
                {
                    var normalized = TSqlMergeOutputShape.NormalizeColumnName(source);
                    alias = CommonUtils.ToSnowflakeIdentifier(source, null, false, true, null);
                    if (redundantAssignments.TryGetValue(normalized, out var finalExpression))
                    {
                        expression = finalExpression;
                    }
                    else
                    {
                        expression = Sql.QualifiedNameExpr(
                            Sql.SingleNameExpr(targetAlias),
                            Sql.SingleNameExpr(alias));
                    }
                }
                else
                {
                    // Any other column, such as deleted.col, already means the pre-merge value, so
                    // the translated expression is used as is, under its own alias.
                    expression = TSqlMergeOutputShape.Unalias(capturedColumns[index]);
                    alias = TSqlMergeOutputShape.GetAlias(capturedColumns[index]);
                }

                // GetUniqueName keeps the column names of the created table distinct, including
                // unnamed expressions.
                actionColumns.Add(Sql.ExprAlias(
                    expression,
                    Sql.AsClause(Sql.SimpleName(GetUniqueName(alias, index, sequence)), true)));
            }

            // An inner join of the target to the source on the MERGE condition gives exactly the
            // matched rows, the same rows the WHEN MATCHED clause sees.
            var join = Sql.NaturalQualifiedJoin(
                null,
                null,
                null,
                sourceFactor,
                null,
                Sql.OnCondition(merge.SearchCondition));
            var targetFactor = Sql.TableOrQueryFactor(targetName.Name, GetCorrelationOptions(merge.AsCorrelationName));
            var clauses = new List<SqlSelectBodyClause>
            {
                Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(Sql.JoinedTable(targetFactor, join)))
            };
            // The clause's extra AND condition becomes a WHERE, so only rows the update really
            // changes are captured.
            if (targetMatched.SearchCondition.HasValue)
            {
                clauses.Add(Sql.WhereClause(targetMatched.SearchCondition.Value));
            }

            var capturedRows = Sql.Select(Sql.SelectBody(
                columns: Sequence.Create<SqlExpr, SqlComma>(actionColumns),
                selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(clauses)));

            return BuildCapture(capturedRows);
        }

        public static SqlInsertStatement? BuildCapturedRowsInsert(
            SqlOutputClause sourceOutput,
            TSqlToSnowContext ctx)
        {
            // Returns null without an OUTPUT INTO target.
            if (!TSqlMergeOutputShape.TryGetIntoTarget(sourceOutput, out var target, out var columns) || target == null)
            {
                return null;
            }

            // SELECT * is positional, so the capture's column order must line up with the OUTPUT
            // INTO column list, or with the target's columns when that list is empty.
            var rows = Sql.Select(Sql.SelectBody(
                columns: Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr(AllColumns)),
                selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(
                    Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(
                        Sql.TableOrQueryFactor(Sql.SimpleName(MergeOut))))))
            );
            return BuildInsert(GetTargetName(target, ctx), columns, rows);
        }

        /// <summary>
        /// Predicts, before the merge runs, which clause each source row will hit. The source is
        /// left-joined to the target, and a CASE with one WHEN per clause, in clause order, gives
        /// the first branch whose condition holds, the same way MERGE picks a clause. Rows where no
        /// branch applies get a NULL action and are filtered out.
        /// </summary>
        public static SqlCreateTable? BuildComposableCapture(
            TSqlMergeStatement sourceMerge,
            TSqlMergeStatement merge)
        {
            if (!sourceMerge.OutputClause.HasValue
                || !merge.OutputClause.HasValue
                || sourceMerge.OutputClause.Value.ColumnList.Count != merge.OutputClause.Value.ColumnList.Count
                || merge.Target is not SqlMergeTargetName targetName
                || GetSourceFactor(merge) is not { } sourceFactor)
            {
                return null;
            }

            // Uses an unqualified name here, because it becomes the correlation name of the
            // derived table built below.
            var alias = GetCorrelationName(merge.AsCorrelationName) ?? targetName.Name.GetName(NameFormat.Unqualified);
            var targetMatched = Sql.QualifiedNameExpr(Sql.SingleNameExpr(alias), Sql.SingleNameExpr(MatchedFlag));
            var branches = new List<SqlCaseOption>();
            foreach (var operation in merge.MergeOperation)
            {
                // Only WHEN [NOT] MATCHED clauses can be expressed in the CASE; anything else
                // aborts.
                if (operation is not SqlMergeWhenMatchedClause matched)
                {
                    return null;
                }

                // A matched branch tests flag IS NOT NULL; a NOT MATCHED branch (Not present)
                // tests flag IS NULL.
                SqlExpr predicate = Sql.NullPredicate(targetMatched, Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
                if (matched.Not.HasValue)
                {
                    predicate = Sql.NullPredicate(targetMatched, Sql.NullPredicateIsNotNull(null));
                }
                if (matched.SearchCondition.HasValue)
                {
                    // The clause condition is parenthesized so that an OR inside it cannot bind
                    // across the added AND.
                    predicate = Sql.And(predicate, Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(matched.SearchCondition.Value)));
                }

                // The branch yields the action name as text, for example 'INSERT' from
                // MergeAction.INSERT.
                branches.Add(Sql.CaseWhen(predicate, Sql.LiteralExpr(matched.MergeQuerySpecification.Type.ToString())));
            }

            string? action = null;
            var capturedColumns = new List<SqlExpr>();
            for (var index = 0; index < sourceMerge.OutputClause.Value.ColumnList.Count; index++)
            {
                var column = merge.OutputClause.Value.ColumnList[index];
                // The $action test is made on the source column, since only the source OUTPUT
                // still shows it; the CASE takes the translated column's alias. The first such
                // alias is kept for the filter.
                if (TSqlMergeOutputShape.IsActionColumn(sourceMerge.OutputClause.Value.ColumnList[index]))
                {
                    var actionAlias = TSqlMergeOutputShape.GetAlias(column);
                    action ??= actionAlias;
                    capturedColumns.Add(Sql.ExprAlias(
                        Sql.CaseExpr(null, Sequence.Create<SqlCaseOption>(branches)),
                        Sql.AsClause(Sql.SimpleName(actionAlias))));
                }
                else
                {
                    capturedColumns.Add(column);
                }
            }

            // Without an action column there is no way to drop unaffected rows, so this lowering
            // does not apply.
            if (action == null)
            {
                return null;
            }

            // SELECT TRUE AS SSC_MATCHED, * FROM target, aliased with the target alias so that the
            // flag and the MERGE condition's target references both resolve against it.
            var rawRows = Sql.Select(Sql.SelectBody(
                columns: Sequence.Create<SqlExpr, SqlComma>(
                    Sql.ExprAlias(Sql.SingleNameExpr(TrueLiteral), Sql.AsClause(Sql.SimpleName(MatchedFlag), true)),
                    Sql.SingleNameExpr(AllColumns)),
                selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(
                    Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(
                        Sql.TableOrQueryFactor(targetName.Name))))));
            var left = Sql.DerivedTableFactor(
                Sql.SubQuery(rawRows, true, true),
                Sequence.Create<ISqlTableFactorOption>(Sql.AsCorrelationName(null, Sql.SimpleName(alias))));
            var leftOuterJoin = Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left));
            // The source is the preserved side of the left join, so a source row with no match
            // still appears, with the flag NULL, and can take a NOT MATCHED branch.
            var capture = Sql.Select(Sql.SelectBody(
                columns: Sequence.Create<SqlExpr, SqlComma>(capturedColumns),
                selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(
                    Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(Sql.JoinedTable(
                        sourceFactor,
                        Sql.NaturalQualifiedJoin(null, null, leftOuterJoin, left, null, Sql.OnCondition(merge.SearchCondition))))))));
            // Wraps the capture and keeps only rows whose action is not NULL. For example, a
            // source row matching nothing under WHEN MATCHED-only clauses yields NULL and is
            // dropped.
            var changedRows = Sql.Select(Sql.SelectBody(
                columns: Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr(AllColumns)),
                selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(
                    Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(
                        Sql.DerivedTableFactor(Sql.SubQuery(capture, true, true), null))),
                    Sql.WhereClause(Sql.NullPredicate(Sql.SingleNameExpr(action), Sql.NullPredicateIsNotNull(Sql.NotKeyword()))))));
            return BuildCapture(changedRows);
        }

        public static SqlInsertStatement? BuildComposableConsumer(SqlInsertStatement insert)
        {
            // Expects INSERT ... SELECT ... FROM (MERGE ... OUTPUT ...) with the DML factor as the
            // only FROM item; any other shape returns null.
            if (insert.Body is not TSqlInsertBodyStatement body
                || !body.IntoBody.InsertBody.HasValue
                || body.IntoBody.InsertBody.Value is not SqlInsertValuesSubQuery valuesSubQuery
                || valuesSubQuery.QueryExpression is not SqlSelect select
                || select.SelectBody.FromClause is not { } from
                || from.Tables.Count != 1
                || from.Tables[0] is not TSqlDmlTableFactor dmlFactor)
            {
                return null;
            }

            // Replaces the DML factor with MERGE_OUT but keeps the factor's options, such as its
            // alias, so the select's column references still resolve.
            var sourceFactor = Sql.TableOrQueryFactor(Sql.SimpleName(MergeOut), dmlFactor.Options);
            var copiedFrom = from.Copy(null, Sequence.Create<SqlFromElement, SqlComma>(sourceFactor));
            var clauses = new List<SqlSelectBodyClause>();
            foreach (var clause in select.SelectBody.SelectBodyClauses)
            {
                // Matched by reference, so only the FROM clause found above is swapped; WHERE and
                // the other clauses are reused unchanged.
                clauses.Add(ReferenceEquals(clause, from) ? copiedFrom : clause);
            }

            var copiedSelect = select.Copy(select.SelectBody.Copy(null, null, Sequence.Create<SqlSelectBodyClause>(clauses)));
            var copiedValues = Option.New<SqlInsertIntoValues>(valuesSubQuery.Copy(null, null, copiedSelect));
            SqlInsertIntoBody intoBody;
            // The two INSERT-INTO body types expose different Copy signatures, so each is rebuilt
            // with the new values sub-query.
            if (body.IntoBody is TSqlInsertIntoBodyStatement intoStatement)
            {
                intoBody = intoStatement.Copy(null, null, null, null, null, null, copiedValues);
            }
            else
            {
                intoBody = body.IntoBody.Copy(null, null, copiedValues);
            }

            return insert.Copy(null, body.Copy(null, null, intoBody));
        }

        public static bool IsComposableAdmitted(SqlInsertStatement? sourceInsert, TSqlToSnowContext ctx)
        {
            // Admitted only when the INSERT wraps a MERGE whose OUTPUT was decorated as
            // ComposableInsertUpdate.
            return sourceInsert != null
                   && TSqlInsertIntoWithDmlFactorUtilities.GetMergeStatement(sourceInsert) is { } merge
                   && merge.OutputClause.HasValue
                   && GetAdmittedKind(merge.OutputClause.Value, ctx)
                   == TSqlMergeOutputLoweringKind.ComposableInsertUpdate;
        }

        public static List<ISqlStatement>? BuildComposableStatements(
            SqlInsertStatement sourceInsert, SqlInsertStatement insert)
        {
            if (TSqlInsertIntoWithDmlFactorUtilities.GetMergeStatement(sourceInsert) is not { } sourceMerge
                || TSqlInsertIntoWithDmlFactorUtilities.GetMergeStatement(insert) is not { } mergeWithoutOutput
                || BuildComposableCapture(sourceMerge, mergeWithoutOutput) is not { } capture
                || BuildComposableConsumer(insert) is not { } consumer)
            {
                return null;
            }

            // The order is required. The capture reads the target before the merge changes it, the
            // merge then runs without OUTPUT, and the consumer reads MERGE_OUT afterwards.
            return
            [
                capture,
                WithoutOutput(mergeWithoutOutput),
                consumer
            ];
        }

        private static SqlSelect BuildActionRowsSelect(MergeAction action)
        {
            string countColumn;
            // Picks the count column of the MERGE result for this action; DELETE, and any other
            // value, falls to the deleted count.
            switch (action)
            {
                case MergeAction.INSERT:
                    countColumn = RowsInsertedColumn;
                    break;
                case MergeAction.UPDATE:
                    countColumn = RowsUpdatedColumn;
                    break;
                default:
                    countColumn = RowsDeletedColumn;
                    break;
            }

            // RESULT_SCAN(LAST_QUERY_ID()) reads the result of the immediately preceding query.
            // This select therefore gives the merge counts only when it runs right after the
            // MERGE.
            var lastQueryId = Sql.FunctionExpr(
                name: Sql.SingleNameExpr("LAST_QUERY_ID")
            );
            var resultScan = Sql.FunctionExpr(
                name: Sql.SingleNameExpr("RESULT_SCAN"),
                argumentList: Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(expr: lastQueryId)
                })
            );
            var tableCall = Sql.TableValuedFunctionCall(
                name: Sql.SimpleName("TABLE"),
                argumentList: Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(expr: resultScan)
                }),
                options: Sequence.Create<ISqlTableFactorOption>(
                    Sql.AsCorrelationName(null, Sql.SimpleName(ResultAlias))
                )
            );
            var countExpr = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(ResultAlias),
                Sql.SingleNameExpr(countColumn)
            );
            // ARRAY_GENERATE_RANGE(0, n) produces n elements, and FLATTEN turns them into n rows.
            // Joined by comma with the single-row scan, this repeats the action literal n times.
            // For example, 2 updated rows give [0,1] and two 'UPDATE' rows; a count of 0 gives no
            // rows.
            var array = Sql.FunctionExpr(
                name: Sql.SingleNameExpr("ARRAY_GENERATE_RANGE"),
                argumentList: Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(expr: Sql.LiteralExpr(0)),
                    Sql.Argument(expr: countExpr)
                })
            );
            var flatten = Sql.FunctionExpr(
                name: Sql.SingleNameExpr("FLATTEN"),
                argumentList: Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(expr: array)
                })
            );
            var actionRows = Sql.TableValuedFunctionCall(
                name: Sql.SimpleName("TABLE"),
                argumentList: Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(expr: flatten)
                })
            );

            return Sql.Select(Sql.SelectBody(
                columns: Sequence.Create<SqlExpr, SqlComma>(
                    Sql.LiteralExpr(action.ToString())
                ),
                selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(
                    Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(tableCall, actionRows))
                )
            ));
        }

        private static SqlInsertStatement BuildInsert(SqlName target, List<string> columns, ISqlQuery query)
        {
            // With no column list the insert is positional against the target's columns.
            SqlInsertColumnList? columnList = null;
            if (columns.Any())
            {
                columnList = Sql.InsertColumnList(
                    Sequence.Create<SqlExpr, SqlComma>(columns
                        .Select(column => (SqlExpr)Sql.SingleNameExpr(CommonUtils.ToSnowflakeIdentifier(column, null, false, true, null)))
                        .ToList())
                );
            }

            return Sql.InsertStatement(
                insertStart: Sql.InsertStartKeyword(),
                body: Sql.InsertIntoBody(
                    Sql.InsertionTargetName(target),
                    into: true,
                    insertBody: Sql.InsertValuesSubQuery(query, columnList)
                )
            );
        }

        private static SqlCreateTable? BuildCapture(SqlSelect select)
        {
            // Builds CREATE OR REPLACE with the scope keyword from Sf.TableScope, so re-running
            // the capture replaces any earlier MERGE_OUT.
            var start = Sql.CreateTableStart(
                Sql.OrReplace(),
                Sf.TableScope()
            );
            return Sql.CreateTable(
                tableStart: start,
                tableName: Sql.SimpleName(MergeOut),
                tableContentsSource: Sql.AsSubqueryClause(Sql.SubQuery(select), null, true)
            );
        }

        private static SqlName GetTargetName(ISqlName target, TSqlToSnowContext ctx)
        {
            // Qualifies the OUTPUT INTO target using the context's custom schema and database
            // settings, so it names the same object as other translated references.
            var nameProvider = new TSqlNameProvider(
                ctx.CustomSchemaName,
                ctx.CustomDatabaseName,
                string.Empty,
                ctx.UseExistingNameQualification,
                ctx.IsUsingDatabase,
                ctx.CurrentUseDatabaseName);
            return nameProvider.GetNewName(target);
        }

        private static SqlTableReference? GetSourceFactor(TSqlMergeStatement merge)
        {
            // Rebuilds the MERGE source as a FROM item, whether a sub-query, a name (each keeping
            // its alias) or a table reference. Any other shape gives null, which makes both
            // capture builders return null.
            return merge.MergeUsing switch
            {
                SfMergeUsing { Expression: SqlSubQuery subQuery } sfUsing =>
                    Sql.DerivedTableFactor(subQuery, GetCorrelationOptions(sfUsing.AsName)),
                SfMergeUsing { Expression: SqlExprName name } sfUsing =>
                    Sql.TableOrQueryFactor(
                        Sql.SimpleName(NameManipulationUtils.GetExpressionName(
                            name, NameFormat.ExplicitMultipartNameWithoutServer)),
                        GetCorrelationOptions(sfUsing.AsName)),
                SqlMergeUsingTableReference tableReference => tableReference.TableReference,
                _ => null
            };
        }

        private static Sequence<ISqlTableFactorOption> GetCorrelationOptions(Option<SqlAsCorrelationName> correlationName)
        {
            return correlationName.HasValue
                ? Sequence.Create<ISqlTableFactorOption>(correlationName.Value)
                : Sequence<ISqlTableFactorOption>.Empty;
        }

        private static string? GetCorrelationName(Option<SqlAsCorrelationName> correlationName)
        {
            // Returns null when there is no alias, letting callers fall back to the target name.
            if (!correlationName.HasValue)
            {
                return null;
            }

            return correlationName.Value.CorrelationName.HasValue
                ? correlationName.Value.CorrelationName.Value.GetName(NameFormat.ExplicitMultipartNameWithoutServer)
                : null;
        }

        /// <summary>
        /// An empty name becomes COLUMN plus the 1-based position, and a repeated name gets
        /// _position appended. For example, two columns named ID at indexes 0 and 2 become ID and
        /// ID_3, and an unnamed column at index 1 becomes COLUMN2.
        /// </summary>
        private static string GetUniqueName(string name, int index, HashSet<string> names)
        {
            var candidate = name;
            if (string.IsNullOrEmpty(candidate))
            {
                candidate = ColumnPrefix + (index + 1);
            }

            if (!names.Add(candidate))
            {
                candidate = candidate + '_' + (index + 1);
                names.Add(candidate);
            }

            return candidate;
        }
    }
}
