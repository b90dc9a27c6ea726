/*
 * Turns Teradata-script DML labels into Python functions that run SQL against a temporary table.
 * TransformLabelsWithInsert picks the ML labels, or the TPump labels when there are no ML labels.
 * It sends each label's queries through the T12-to-Snow orchestrator and renders them as exec
 * calls over f-string SQL. The results go into ctx.PatternTransformationState.DmlLabelStatements.
 * An update followed by an insert becomes one MERGE. Labels added to ctx.FunctionLabels along the
 * way get an extra queryConditions parameter when GenerateFunctionForDmlLabel later builds the
 * def, so the label transformation must run first.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Snow.T12ToPython
{
    public sealed partial class TdsDmlLabelStatementTransformer
    {
        /// <summary>
        /// Single shared instance; the private constructor keeps callers on Instance.
        /// </summary>
        private static readonly TdsDmlLabelStatementTransformer InstanceValue = new();
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly PyEmit Py = PyEmit.Instance;
        private TdsDmlLabelStatementTransformer()
        {
        }

        public static TdsDmlLabelStatementTransformer Instance => InstanceValue;

        /// This method receives the script statements and transforms the
        /// dml labels formed by them
        public void TransformLabelsWithInsert(Sequence<IScriptStat> stats, SequenceBuilder<PyStat> target, T12ToPythonContext ctx)
        {
            // The ML labels and the TPump labels are both collected up front from the same TDS
            // statements, but at most one of the two lists is transformed.
            var dmlLabelInfoList = DmlLabelStatement.Instance.ObtainsMLLabelsWithQueries(stats.OfType<ITdsScriptStatement>().ToFragment());

            var tpDmlLabelInfoList = DmlLabelStatement.Instance.ObtainsTPLabelsWithQueries(stats.OfType<ITdsScriptStatement>().ToFragment());

            // ML labels take priority: TPump labels are handled only when no ML label was found.
            if (dmlLabelInfoList is not null && dmlLabelInfoList.Any())
            {
                this.TransformLabelStatementsToFunctionParts(dmlLabelInfoList, ctx);
            }
            else if (tpDmlLabelInfoList is not null && tpDmlLabelInfoList.Any())
            {
                this.TransformLabelStatementsToFunctionParts(tpDmlLabelInfoList, ctx);
            }
        }

        public void GenerateFunctionForDmlLabel(TdsCompound node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // When no Python statements are stored for this node, no function is emitted at all.
            if (ctx.PatternTransformationState.PopPythonStatementsForNode(node, out var transformedQueries))
            {
                // Any node that is not a TPump label is treated as an ML label.
                var dmlLabelName = node is TdsTPumpDmlLabel ? ((TdsTPumpDmlLabel)node).LabelName : ((TdsMLDmlLabel)node).LabelName;

                // Every generated function takes tempTableName first, with no default, because
                // each emitted query reads from that table.
                var parameters = new List<PyDefParameter>
                {
                    Py.DefParameter(Py.Parameter("tempTableName"), null),
                };

                // FunctionLabels is shared state and is always accessed under a lock on itself,
                // including where labels are added during query transformation.
                lock (ctx.FunctionLabels)
                {
                    // Labels that produced an insert, update or upsert get queryConditions,
                    // defaulting to an empty string. With the default, the placeholder in their
                    // f-string SQL expands to nothing.
                    if (ctx.FunctionLabels.Contains(dmlLabelName.Text))
                    {
                        parameters.Add(
                            Py.DefParameter(
                                Py.Parameter("queryConditions"),
                                PyEmit.Instance.AssignExpr("\"\"")));
                    }
                }
                // The def has no return annotation, and its body is the label's stored statements
                // in order.
                var funcDef = Py.FuncDef2(
                    Py.Name(dmlLabelName.Text),
                    Py.ParameterList(parameters),
                    null,
                    Py.Block(transformedQueries.ToSeq()));

                TargetUtils.Add(target, funcDef);
            }
        }


        /// This method receives a list of DmlLabelInformation objects and transforms
        /// their queries to PyStat objects
        private void TransformLabelStatementsToFunctionParts(IList<DmlLabelInformation<ISqlTopLevelStatement>> dmlLabelInfoList, T12ToPythonContext ctx)
        {
            foreach (var dmlLabel in dmlLabelInfoList)
            {
                // A label tied to a layout exposes that layout's field names to the replacer while
                // its queries are transformed.
                if (ctx.PatternTransformationState.LabelLayoutRelations.TryGetValue(dmlLabel.GetLabelName(), out string layoutInformation))
                {
                    HashSet<string> fieldsNames = ctx.PatternTransformationState.GetLayoutFieldNames(layoutInformation);
                    ctx.T12ToSnowReplacerContext.ScriptLayoutFieldNames = fieldsNames;
                }

                // Exactly an update followed by an insert is treated as an upsert. Any other
                // shape, including insert then update, goes through the per-query path.
                if (dmlLabel.Statements.Count == 2 &&
                    dmlLabel.Statements is
                    [
                        TdUpdateStatement updateStatement,
                        SqlInsertStatement insertStatement
                    ])
                {
                    TransformDmlLabelUpsertQueries(dmlLabel, updateStatement, insertStatement, ctx);
                }
                else
                {
                    TransformDmlLabelQueries(dmlLabel, ctx);
                }

                // The field names are cleared after each label so the next label does not inherit
                // a layout it does not have.
                ctx.T12ToSnowReplacerContext.ScriptLayoutFieldNames = null;
            }
        }

        private void TransformDmlLabelQueries(DmlLabelInformation<ISqlTopLevelStatement> dmlLabel, T12ToPythonContext ctx)
        {
            List<PyStat> transformedQueries = [];

            foreach (ISqlTopLevelStatement query in dmlLabel.Statements)
            {
                // The orchestrator result is cast back to a script element so TransformQueries can
                // switch on its concrete kind.
                var transformedQuery = (IScriptTopLevelElement)ExecuteT12Orchestrator(query, ctx);

                // The label name is passed so that insert and update queries can register it in
                // FunctionLabels.
                var partialQueries = TransformQueries(transformedQuery, ctx, dmlLabel.GetLabelName());

                // Only queries that produced Python output get their original Teradata query
                // decorated. Statement kinds other than insert, update and delete yield an empty
                // list and are dropped.
                if (partialQueries.Count > 0)
                {
                    Decorations.SaveDecorationTdQuery(query, ctx.ItemInstance);
                    transformedQueries.AddRange(partialQueries);
                }
            }

            // A label whose queries all produced nothing is not recorded, so no function can later
            // be generated for it.
            if (transformedQueries.Any())
            {
                ctx.PatternTransformationState.DmlLabelStatements.Add(new DmlLabelInformation<PyStat>(dmlLabel.TdsLabel, transformedQueries));
            }
        }

        private void TransformDmlLabelUpsertQueries(DmlLabelInformation<ISqlTopLevelStatement> dmlLabel, TdUpdateStatement updateStatement, SqlInsertStatement insertStatement, T12ToPythonContext ctx)
        {
            // The upsert label is registered before transforming so that its function always gets
            // the queryConditions parameter.
            lock (ctx.FunctionLabels) ctx.FunctionLabels.Add(dmlLabel.GetLabelName());

            // These casts rely on the orchestrator keeping the statement kinds as update and
            // insert.
            var transformedUpdateStatement = (SqlUpdateStatement)ExecuteT12Orchestrator(updateStatement, ctx);
            var transformedInsertStatement = (SqlInsertStatement)ExecuteT12Orchestrator(insertStatement, ctx);

            var transformedQueries = TransformQueries(transformedUpdateStatement, transformedInsertStatement);

            if (transformedQueries.Any())
            {
                Decorations.SaveDecorationTdQuery(updateStatement, ctx.ItemInstance);
                Decorations.SaveDecorationTdQuery(insertStatement, ctx.ItemInstance);
                ctx.PatternTransformationState.DmlLabelStatements.Add(new DmlLabelInformation<PyStat>(dmlLabel.TdsLabel, transformedQueries.ToList()));
            }

            ctx.T12ToSnowReplacerContext.ScriptLayoutFieldNames = null;
        }

        /// <summary>
        /// The orchestrator works through a ref and may replace the node, so the possibly new tree
        /// is returned rather than the input.
        /// </summary>
        private IAst ExecuteT12Orchestrator(IScriptTopLevelElement query, T12ToPythonContext context)
        {
            IAst astToTransform = query;

            new T12ToSnowOrchestrator(context.T12ToSnowReplacerContext).ExecuteAndReportEwis(
                ref astToTransform,
                context,
                isSubTraversal: true);
            return astToTransform;
        }

        /// <summary>
        /// Insert and update register the label, but delete does not, so a label with only deletes
        /// gets no queryConditions parameter.
        /// </summary>
        private IList<PyStat> TransformQueries(IScriptTopLevelElement query, T12ToPythonContext ctx, string label)
        {
            if (query is SqlInsertStatement insQuery)
            {
                lock (ctx.FunctionLabels)
                {
                    ctx.FunctionLabels.Add(label);
                }
                return TransformSqlInsertStatement(insQuery);
            }
            else if (query is SqlUpdateStatement updateQuery)
            {
                lock (ctx.FunctionLabels)
                {
                    ctx.FunctionLabels.Add(label);
                }
                return TransformSqlUpdatetStatement(updateQuery);
            }
            else if (query is TdDelete deleteQuery)
            {
                return TransformTdDeleteStatement(deleteQuery, ctx);
            }

            return [];
        }

        private IList<PyStat> TransformQueries(SqlUpdateStatement updquery, SqlInsertStatement insquery)
        {
            return TransformUpsertCase(updquery, insquery);
        }

        private IList<PyStat> TransformSqlInsertStatement(SqlInsertStatement stat)
        {
            List<PyStat> transformedQueries = [];
            var finalExecuteSql = GetStringFromInsertStatement(stat);
            if (!string.IsNullOrEmpty(finalExecuteSql))
            {
                // The SQL is wrapped in a triple-quoted Python f-string so that multi-line text is
                // allowed and the braced placeholders are filled at run time.
                var SqlExprPyExpr = Py.SingleAccess("f\"\"\"" + finalExecuteSql + "\"\"\"");
                transformedQueries.Add(this.SnowConvertHelperExecuteSqlStatement(SqlExprPyExpr));
            }
            return transformedQueries;
        }

        private IList<PyStat> TransformSqlUpdatetStatement(SqlUpdateStatement stat)
        {
            List<PyStat> transformedQueries = [];
            // The options are copied into a new list so that WHERE and FROM can be removed and
            // re-emitted at the end without altering the original statement.
            var updateOptions = stat.UpdateOptions.ToList();

            var whereOption = this.ExtractUpdateOption<SqlUpdateWhereOption>(updateOptions);
            var fromOption = this.ExtractUpdateOption<SqlUpdateFromOption>(updateOptions);

            var whereString = GetStringFromUpdateWhereOption(whereOption);
            var fromString = GetStringFromUpdateFromOption(fromOption);

            // The layout is the printed UPDATE without WHERE and FROM, then a FROM that reads the
            // temp table as SRC plus the query conditions, then the original WHERE.
            var preparedQuery =
                NodePrinter.PrettyPrint(
                            stat.Copy(updateOptions: updateOptions),
                            null) +
                fromString +
                whereString;

            if (!string.IsNullOrEmpty(preparedQuery))
            {
                // Removing the "TGT." prefix leaves column references unqualified in the final
                // SQL.
                var SqlExprPyExpr = Py.SingleAccess("f\"\"\"" + preparedQuery.Replace("TGT.", string.Empty) + "\"\"\"");
                transformedQueries.Add(this.SnowConvertHelperExecuteSqlStatement(SqlExprPyExpr));
            }

            return transformedQueries;
        }

        /// <summary>Takes the first option of type <typeparamref name="T"/> out of <paramref name="options"/>; null when there is none.</summary>
        private T ExtractUpdateOption<T>(List<SqlUpdateOption> options) where T : SqlUpdateOption
        {
            var option = options.OfType<T>().FirstOrDefault();
            options.Remove(option);
            return option;
        }

        private string GetStringFromUpdateWhereOption(SqlUpdateWhereOption whereOption)
        {
            if (whereOption is null)
            {
                return string.Empty;
            }

            var condition = whereOption.WhereClause.Condition;
            // The doubled braces print as single braces, so Python chooses at run time: with
            // non-empty query conditions the condition is joined with AND, otherwise it starts the
            // WHERE.
            var start = $" {{'AND' if len({ToPythonConstants.QueryConditions}) > 0 else 'WHERE'}} ";
            return start + NodePrinter.PrettyPrint(condition, null);
        }

        private string GetStringFromUpdateFromOption(SqlUpdateFromOption fromOption)
        {
            // The temp table is aliased SRC and followed directly by the query-conditions
            // placeholder.
            var fromPyVar = $"{{{ToPythonConstants.TempTableName}}} AS SRC {{{ToPythonConstants.QueryConditions}}}";
            // When the update already has a FROM with tables, the temp table is appended as one
            // more source after a comma instead of replacing them.
            if (fromOption is not null && fromOption.FromClause.Tables.Any())
            {
                return Environment.NewLine + NodePrinter.PrettyPrint(fromOption, null) + ", " + fromPyVar;
            }

            return Environment.NewLine + "FROM " + fromPyVar;
        }

        private string GetStringFromInsertStatement(SqlInsertStatement stat)
        {
            // The insert body is expected to be an INSERT INTO form.
            var insertIntoBody = (SqlInsertIntoBody)stat.Body;

            // Only column-and-values inserts are rewritten. Any other form returns an empty
            // string, and TransformSqlInsertStatement then emits nothing.
            if (insertIntoBody.InsertBody.Value is ISqlInsertColumnsAndValues columnsAndValues)
            {
                var values = columnsAndValues.GetValues();
                var columnList = columnsAndValues.GetColumnList();

                // The VALUES expressions become the select list of a SELECT, so the insert reads
                // each row from SRC instead of inserting literal rows.
                var insertionStatNewSelectBody = Sql
                .SelectBody(null, values, null);

                var insertionStatNewSelect = Sql.Select(insertionStatNewSelectBody, null, null, null);

                var insertionStatNewInsertBody = Sql.InsertIntoBody(insertIntoBody.InsertionTarget, true, Sql.InsertValuesSubQuery(insertionStatNewSelect, columnList));

                var insertStatNew = Sql.InsertStatement(stat.InsertStart, insertionStatNewInsertBody);

                var insertStatNewQuery = NodePrinter.PrettyPrint(insertStatNew, null);

                // The FROM clause is appended as text because the built SELECT has none.
                var completeQuery = insertStatNewQuery +
                    Environment.NewLine +
                    "FROM " +
                    $"{{{ToPythonConstants.TempTableName}}} SRC {{{ToPythonConstants.QueryConditions}}}";

                return completeQuery.Replace("TGT.", string.Empty);
            }

            return string.Empty;
        }

        private IList<PyStat> TransformTdDeleteStatement(TdDelete stat, T12ToPythonContext ctx)
        {
            List<PyStat> transformedQueries = [];

            // Deletes are turned into Python through the shared SQL-sentence utility rather than
            // by building f-string text here.
            PyExpr pyExpr = Utilities.TransformSqlSentenceToPyExpr(stat, ctx);
            transformedQueries.Add(this.SnowConvertHelperExecuteSqlStatement(pyExpr));

            return transformedQueries;
        }

        private IList<PyStat> TransformUpsertCase(SqlUpdateStatement updStat, SqlInsertStatement insStat)
        {
            List<PyStat> transformedQueries = [];
            var mergeSqlExpr = this.CreateMergeStatement(updStat, insStat);
            transformedQueries.Add(this.SnowConvertHelperExecuteSqlStatement(mergeSqlExpr));
            return transformedQueries;
        }

        private PyExpr CreateMergeStatement(SqlUpdateStatement updateStatement, SqlInsertStatement insertStatement)
        {
            SqlInsertIntoValues insertValues = ((SqlInsertIntoBody)insertStatement.Body).InsertBody.Value;

            var tableName = ((SqlUpdateTargetName)updateStatement.TargetTable.First).NameTarget.GetName(NameFormat.SimpleQualified);
            // The update is expected to carry a WHERE option; its condition becomes the MERGE ON
            // condition.
            var whereCondition = ((SqlUpdateWhereOption)updateStatement.UpdateOptions.FirstOrDefault(x => x is SqlUpdateWhereOption)).WhereClause.Condition;

            var mergeToString = this.BuildMergeString(tableName, whereCondition, updateStatement.SetClause, insertValues);
            return Py.SimpleLiteralExpr(Py.LiteralString(mergeToString.ToLString("f")));
        }

        private string BuildMergeString(string tableName, SqlExpr whereCondition, SqlUpdateSetClause setClause, SqlInsertIntoValues insertValues)
        {
            // use a query to compose the table instead of a temporary table
            var query = $"SELECT * FROM {{{ToPythonConstants.TempTableName}}} {{{ToPythonConstants.QueryConditions}}}";

            var stringBuilder = new StringBuilder();

            // The result reads MERGE INTO table Tgt USING (SELECT * FROM {temp} {conditions}) Src
            // ON condition, with UPDATE and INSERT branches on the following lines.
            stringBuilder.Append($"MERGE INTO {tableName} {ToPythonConstants.Tgt} USING ({query}) {ToPythonConstants.Src} ON ");
            stringBuilder.AppendLine(NodePrinter.PrettyPrint(whereCondition));

            stringBuilder.Append($"WHEN MATCHED THEN UPDATE ");
            stringBuilder.AppendLine(NodePrinter.PrettyPrint(setClause));

            stringBuilder.Append($"WHEN NOT MATCHED THEN INSERT ");
            stringBuilder.Append(NodePrinter.PrettyPrint(insertValues));

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Every generated statement is a bare exec(sql) call with no receiver.
        /// </summary>
        private PyStat SnowConvertHelperExecuteSqlStatement(PyExpr SqlExpr)
        {
            return Utilities.CreateFunctionCall(
                null,
                "exec",
                [SqlExpr]);
        }
    }
}
