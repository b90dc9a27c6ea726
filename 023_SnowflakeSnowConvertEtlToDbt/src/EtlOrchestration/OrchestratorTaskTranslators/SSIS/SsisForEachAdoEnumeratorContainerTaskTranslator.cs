using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS
{
    /// <summary>
    /// Translator for SSIS Foreach ADO Enumerator Container Task.
    /// Converts SSIS Foreach ADO loop containers to Snowflake Scripting CURSOR (FOR) loop statements.
    /// </summary>
    [Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
    public class SsisForEachAdoEnumeratorContainerTaskTranslator : SsisForEachLoopContainerTaskTranslatorBase<SsisForEachAdoEnumeratorContainerTask, IOrchestratorTaskTranslationContext>
    {
        private readonly IEtlSqlProcessor sqlProcessor;
        /// <summary>
        /// Set by GetCursorDeclaration and read by GetForLoopStatement and
        /// GetForLoopBodyStatements, so those two rely on the cursor declaration being built first
        /// for the same task; it is never cleared, so a later task overwrites it.
        /// </summary>
        private CursorResolutionResult? currentResolution;

        [ImportingConstructor]
        public SsisForEachAdoEnumeratorContainerTaskTranslator(
            IIssueCommentGenerator issueCommentGenerator,
            [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
            ITaskVariableWrapperService variableWrapperService,
            [Import("SsisToDbt")] IEmbeddedOrchestrationTasksConverter embeddedTasksConverter,
            IEtlSqlProcessor sqlProcessor
         ) : base(issueCommentGenerator, createTaskEmitter, variableWrapperService, embeddedTasksConverter) {
            this.sqlProcessor = sqlProcessor;
        }

        /// <summary>
        /// FOREACH ADO ENUMERATOR does not require a pre-cursor setup statement,
        /// so return null.
        /// </summary>
        protected override ISqlStatement GetPreCursorStatements(
            SsisForEachAdoEnumeratorContainerTask task,
            IOrchestratorTaskTranslationContext context)
        {
            return null;
        }

        /// <summary>
        /// Emits {@code ... CURSOR_{id}_1 CURSOR FOR <converted source query>;}.
        ///
        /// <para>Preference order:
        /// 1. If the SourceQuery is available and convertible, inline it with variable
        ///    mappings mapped to the cursor's SELECT columns.
        /// 2. Otherwise fall back to a {@code SELECT NULL} placeholder combined with an
        ///    EWI comment directing the user to fill in the real query.</para>
        /// </summary>
        protected override ISqlStatement GetCursorDeclaration(
            SsisForEachAdoEnumeratorContainerTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // Resolution is stored on the instance because the FOR loop issue text and the body's
            // column mapping both depend on it.
            currentResolution = ResolveCursorQuery(task, context);
            var cursorName = GetCursorName(task);

            // If we resolved a cursor query, emit a DECLARE CURSOR with the query inline.
            if (currentResolution.CursorQuery != null)
            {
                SfCursorDeclaration cursorDeclaration = Sf.CursorDeclaration(
                    Sql.SimpleName(cursorName),
                    Sql.CursorSetQueryOrName(new Choice<ISqlQuery, SqlName>(currentResolution.CursorQuery)));
                return Sf.Stat(Sf.InlineDeclaration(cursorDeclaration), true);
            }

            // Fallback: SELECT NULL — the EWI comment added to the FOR loop
            // explains what the user must fill in.
            var nullLiteral = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
            var selectBody = Sql.SelectBody(
                columns: new List<SqlExpr> { nullLiteral });
            var selectStatement = Sql.Select(selectBody);
            SfCursorDeclaration nullCursorDeclaration = Sf.CursorDeclaration(
                Sql.SimpleName(cursorName), Sql.CursorSetQueryOrName(selectStatement));
            return Sf.Stat(Sf.InlineDeclaration(nullCursorDeclaration), true);
        }

        /// <summary>
        /// Build FOR loop statement.
        /// When the cursor query could not be resolved (SELECT NULL fallback), adds an EWI comment
        /// telling the user which query to put in place of the placeholder.
        /// </summary>
        protected override ISqlStatement GetForLoopStatement(
            SsisForEachAdoEnumeratorContainerTask task,
            IOrchestratorTaskTranslationContext context,
            List<ISqlStatement> convertedNestedTasks)
        {
            ISqlStatement forLoopStatement = base.GetForLoopStatement(task, context, convertedNestedTasks);
            // A resolved query needs no issue; an unresolved or never-computed resolution always
            // gets one.
            if (currentResolution?.Resolved == true)
            {
                return forLoopStatement;
            }

            var adoSourceVariable = SsisVariableReferenceUtils.ConvertToDbtConstantReference(task.AdoSourceVariableName);
            if (!string.IsNullOrWhiteSpace(currentResolution?.ConvertedSql))
            {
                // The SQL is embedded inside a single-quoted issue string, so quotes are doubled
                // and line breaks removed to keep it one valid literal; for example "a = 'x'"
                // becomes "a = ''x''".
                var escapedSql = currentResolution.ConvertedSql.Replace("'", "''")
                    .Replace("\n", " ")
                    .Replace("\r", string.Empty);
                return AddTaskIssue(
                    forLoopStatement,
                    IssueName.ForEachLoopWithVariableMapping,
                    task,
                    context,
                    $"'FOREACH ADO ENUMERATOR - Replace SELECT null above with: {escapedSql}'"
                );
            }

            // Reached when there is no source query, parsing failed, or conversion produced
            // nothing printable, so the message points at the source variable instead.
            return AddTaskIssue(
                forLoopStatement,
                IssueName.ForEachLoopWithVariableMapping,
                task,
                context,
                $"'FOREACH ADO ENUMERATOR - cursor source variable: {adoSourceVariable}. Replace SELECT null with the query from the upstream Execute SQL Task that populates this variable.'"
            );
        }

        /// <summary>
        /// Build FOR loop body statements.
        /// ADO enumerator needs variable assignments from cursor columns to task variables.
        /// Column names are extracted from the SELECT in the resolved cursor SQL.
        /// </summary>
        protected override List<ISqlStatement> GetForLoopBodyStatements(
            SsisForEachAdoEnumeratorContainerTask task,
            IOrchestratorTaskTranslationContext context,
            List<ISqlStatement> convertedNestedTasks)
        {
            List<ISqlStatement> bodyStatements = new List<ISqlStatement>();

            var rowVariableName = GetRowVariableName(task);

            // Extract column names from the resolved SQL query's SELECT clause
            var resolvedCursorColumns = currentResolution?.ColumnNames;

            for (int i = 0; i < task.VariableMappings.Count; i++)
            {
                var mappingName = task.VariableMappings[i];
                var variableName = SsisVariableReferenceUtils.ConvertToDbtConstantReference(mappingName);
                // Mappings pair with SELECT columns by position: mapping 0 reads column 0 and so
                // on. Mappings beyond the column count, or all mappings when nothing resolved,
                // fall back to the converted variable name as the column.
                var cursorColumnName = resolvedCursorColumns != null && i < resolvedCursorColumns.Count
                  ? resolvedCursorColumns[i]
                  : variableName;
                SsisForEachVariableAssignmentUtils.AddVariableAssignmentWithControlTableSync(
                  bodyStatements, variableName, rowVariableName, cursorColumnName, context);
            }

            // Add nested task statements for complete loop body execution
            bodyStatements.AddRange(convertedNestedTasks);

            return bodyStatements;
        }

        /// <summary>
        /// Extracts column names or their aliases from the SELECT list of the given query.
        /// For example, "cursor_query.sql_script_name" yields "sql_script_name",
        /// and "script_name AS sql_script_name" yields the alias "sql_script_name".
        /// </summary>
        /// <param name="query">The parsed SQL query AST</param>
        /// <returns>List of column names or aliases matching the SELECT order</returns>
        private static List<string> ExtractColumnNames(ISqlQuery query)
        {
            var columnNames = new List<string>();
            if (query is SqlSelect selectStmt)
            {
                foreach (var col in selectStmt.SelectBody.Columns)
                {
                    // Only an alias that is present wins; an alias node without a value falls
                    // through to the printed text.
                    if (col is SqlExprAlias aliasExpr && aliasExpr.Alias.HasValue)
                    {
                        columnNames.Add(aliasExpr.Alias.Value.Name.GetName(NameFormat.Real));
                    }
                    else
                    {
                        // Keeps only the text after the last dot, so "t.col" yields "col"; an
                        // expression whose printed form contains a dot elsewhere is cut at that
                        // dot as well.
                        var colText = col.PrettyPrint().Trim();
                        var dotIdx = colText.LastIndexOf('.');
                        columnNames.Add(dotIdx >= 0 ? colText.Substring(dotIdx + 1).Trim() : colText);
                    }
                }
            }
            return columnNames;
        }

        /// <summary>
        /// Best-effort resolution of the cursor query:
        ///   1. Parse the SourceQuery as Snowflake SQL (if flagged) and use its first query directly
        ///   2. Otherwise run through the SSIS→Snowflake transformation pipeline
        ///   3. Replace the bound parameter markers with references to the bound variables
        ///   4. Extract the first ISqlQuery descendant and return it
        /// Returns a resolution result with the cursor query or the converted SQL as fallback.
        /// </summary>
        private CursorResolutionResult ResolveCursorQuery(
            SsisForEachAdoEnumeratorContainerTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // Null, empty or whitespace source queries go straight to the unresolved result, which
            // yields the SELECT NULL cursor.
            if (string.IsNullOrWhiteSpace(task.SourceQuery))
            {
                return new CursorResolutionResult(Resolved: false, null, null, CursorQuery: null);
            }

            try
            {
                // Queries already written as Snowflake SQL skip the transformation pipeline and
                // parameter substitution entirely.
                if (task.SourceQueryIsSnowflakeSql)
                {
                    // Direct Snowflake SQL inline — parse it directly as a Snowflake SQL query
                    var snowflakeSql = task.SourceQuery;
                    var parsed = this.sqlProcessor.ParseSqlQuery(snowflakeSql, "cursor_query.sql");
                    var firstQuery = parsed?.Root?.DescendentCompounds()?.OfType<ISqlQuery>().FirstOrDefault();
                    if (firstQuery == null)
                        return new CursorResolutionResult(Resolved: false, null, null, CursorQuery: null);

                    var columnNames = ExtractColumnNames(firstQuery);
                    return new CursorResolutionResult(Resolved: true, columnNames, null, firstQuery);
                }

                // SSIS source — run through the transformation pipeline
                var transformResult = this.sqlProcessor.TransformSqlQuery(
                    task.SourceQuery, context.FileName, implicitLineageContext: context.GetLineageIdForTask(task));

                if (transformResult.output?.Root == null)
                    return new CursorResolutionResult(Resolved: false, null, null, CursorQuery: null);

                // Dynamic parameter substitution: use the already-extracted SourceParameterBindings.
                if (task.SourceParameterBindings.Count > 0)
                {
                    // Substitution works on printed text, so the rewritten SQL must be parsed
                    // again below before it can become the cursor query.
                    var convertedSqlForParams = transformResult.output.Root.PrettyPrint().Trim();
                    // Replace SSIS parameter markers with dbt variable references
                    // so the transformed SQL still contains the original dynamic value
                    foreach (var binding in task.SourceParameterBindings)
                    {
                        var paramMarker = binding.ParameterName ?? string.Empty;
                        var varRef = binding.ReferencedVariable.ConstantReference;
                        if (!string.IsNullOrWhiteSpace(paramMarker))
                        {
                            // The negative lookahead stops a marker from matching the start of a
                            // longer name, so "@p1" does not rewrite inside "@p10". Each match
                            // becomes a ":"-prefixed variable reference.
                            convertedSqlForParams = Regex.Replace(
                                convertedSqlForParams,
                                $"{Regex.Escape(paramMarker)}(?!\\w)",
                                $":{varRef}");
                        }
                    }
                    var parsedParams = this.sqlProcessor.ParseSqlQuery(convertedSqlForParams, "cursor_query.sql");
                    // If the substituted text does not reparse into a query, this falls through to
                    // the untouched transformed query below, which keeps the original markers.
                    if (parsedParams?.Root != null)
                    {
                        var query = parsedParams.Root.DescendentCompounds()?.OfType<ISqlQuery>().FirstOrDefault();
                        if (query != null)
                        {
                            return new CursorResolutionResult(Resolved: true, ExtractColumnNames(query), null,
                                query);
                        }
                    }
                }

                // Plain SQL — find first ISqlQuery (SqlSelect, SqlSet, etc.)
                var firstPlainQuery = transformResult.output.Root.DescendentCompounds()?.OfType<ISqlQuery>().FirstOrDefault();
                if (firstPlainQuery != null)
                {
                    return new CursorResolutionResult(Resolved: true, ExtractColumnNames(firstPlainQuery), null,
                        firstPlainQuery);
                }
                // The transformed root has no query node; its printed text is kept only so the FOR
                // loop issue can show it.
                var convertedSql = transformResult.output.Root.PrettyPrint().Trim();
                return new CursorResolutionResult(Resolved: false, null, convertedSql, CursorQuery: null);
            }
            catch (Exception)
            {
                return new CursorResolutionResult(Resolved: false, null, null, CursorQuery: null);
            }
        }

        /// <summary>
        /// Result of cursor query resolution.
        /// - Resolved: true if we found a parseable query
        /// - ColumnNames: column names from the SELECT clause (for variable assignment)
        /// - ConvertedSql: the converted SQL text (fallback if CursorQuery is null)
        /// - CursorQuery: the parsed AST query for cursor declaration (preferred)
        /// </summary>
        private record CursorResolutionResult(
            bool Resolved,
            IReadOnlyList<string>? ColumnNames,
            string? ConvertedSql,
            ISqlQuery? CursorQuery);
    }
}
