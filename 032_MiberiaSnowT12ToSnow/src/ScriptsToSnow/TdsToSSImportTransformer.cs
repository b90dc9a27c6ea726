using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow.ScriptsToSnow
{
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSImportTransformer :
        TdBaseTransformAstDelegate<TdsMLImport, T12ScriptsToSnowTransformerContext>
    {
        private readonly ITdsToSSDmlLabelTransformer DmlLabelQueryTransformer;
        private readonly ITdsToSSLayoutFieldTransformer LayoutFieldTransformer;
        private readonly ITdsLocalVariableHelper LocalVariableHelper;

        private const string StagingSuffix = "_staging";
        private const string StagingTablePrefix = "sc_";

        public override PriorityLevel SCPriority => PriorityLevel.EmitStatements;

        [ImportingConstructor]
        public TdsToSSImportTransformer(
            ITdsToSSDmlLabelTransformer dmlLabelQueryTransformer,
            ITdsToSSLayoutFieldTransformer layoutFieldTransformer,
            [Import(AllowDefault = true)] ITdsLocalVariableHelper localVariableHelper)
        {
            DmlLabelQueryTransformer = dmlLabelQueryTransformer;
            LayoutFieldTransformer = layoutFieldTransformer;
            LocalVariableHelper = localVariableHelper;
        }

        /// <summary>
        /// Main transformation orchestrator that processes TdsMLImport nodes by:
        /// - Creating COPY INTO statements for file loading
        /// - Handling DML labels and their corresponding statements
        /// - Managing staging tables for WHERE clause support
        /// - Supporting various statement types (INSERT, DELETE, UPDATE)
        /// </summary>
        protected override void Transform(
            TdsMLImport node,
            IBuilderSlot target,
            T12ScriptsToSnowTransformerContext ctx)
        {
            // Build the SQL statement sequence
            var sequenceBuilder = target.AddSqlStatToBuilder<SfCompoundStat, SfCompoundStat.Builder>(
                SfCompoundStat.Factory).StatementsBuilder;

            // Add an initial empty statement
            var pathInfo = TdsPathTranslator
                .Translate(node.CommonImport.InFileNode.Value.InfileValue.FullOriginalPath);
            // An empty statement comes first, ahead of everything emitted for the labels.
            var copyIntoEmptyStatement = Sf.Stat(Sf.EmptyQuery());
            sequenceBuilder.Add(copyIntoEmptyStatement);

            // Process each DML label and its associated statements
            ReplaceDmlLabel(node, pathInfo, ctx, sequenceBuilder);
        }

        /// <summary>
        /// Processes all DML labels within the import statement.
        /// </summary>
        private void ReplaceDmlLabel(
            TdsMLImport node,
            TdsPathInformation pathInfo,
            T12ScriptsToSnowTransformerContext ctx,
            SequenceBuilder<ISqlStatement> sequenceBuilder)
        {
            var importInfo = TdDecorations.GetImportScriptInformation(node, ctx.ItemInstance);
            // The stage reference is built once and shared by every label and statement of this
            // import.
            var fromElements = Sequence.Create<SqlFromElement, SqlComma>(
                CreateStageReference(node, pathInfo, ctx));
            // A missing FROM clause turns into an empty file name, not null.
            var fromFileName = node.CommonImport.ImportFrom?.FromValue.Text ?? string.Empty;
            var delimiter = ResolveDelimiter(node, importInfo);

            foreach (var labelInfo in importInfo.DmlLabels)
            {
                // Only labels of type TdsMLDmlLabel are converted; any other label emits nothing.
                if (labelInfo.TdsLabel is TdsMLDmlLabel tdsDmlLabel)
                {
                    // Labels are matched to APPLY entries by name, ignoring case; the first match
                    // wins, and a label with no APPLY gets no filter.
                    var applyNode = node.CommonImport.ApplyNode?.FirstOrDefault(n =>
                        n.Label.Text.Equals(labelInfo.GetLabelName(), StringComparison.OrdinalIgnoreCase));
                    var whereClauseBuilder = CreateWhereClauseBuilder(applyNode, ctx);
                    var copyIntoInfo = new TdsCopyIntoInfo(
                        importInfo,
                        fromElements,
                        delimiter,
                        fromFileName,
                        pathInfo,
                        tdsDmlLabel,
                        whereClauseBuilder);

                    ProcessLabelStatements(labelInfo, copyIntoInfo, ctx, sequenceBuilder);
                }
            }
        }

        /// <summary>
        /// Creates the file staging reference that feeds into the COPY INTO statement.
        /// </summary>
        private static SqlTableOrQueryFactor CreateStageReference(
            TdsMLImport node,
            TdsPathInformation pathInfo,
            T12ScriptsToSnowTransformerContext ctx)
        {
            var copyFromStageReference = pathInfo.CopyFromStage;
            var inFileNode = node.CommonImport.InFileNode.Value;

            // Paths that are only a shell variable cannot be resolved to a stage, so the reference
            // is commented out with an issue marker.
            if (pathInfo.IsOnlyBashVariable)
            {
                copyFromStageReference = (SqlTableOrQueryFactor)copyFromStageReference.CommentOutSqlNodeWithEwi(
                    inFileNode,
                    ctx,
                    IssueName.UnknownVariablePath);
            }

            // Both checks can apply, and then the second wraps the already commented-out reference
            // again.
            if (pathInfo.ContainsLocalVariables)
            {
                copyFromStageReference = (SqlTableOrQueryFactor)copyFromStageReference.CommentOutSqlNodeWithEwi(
                    inFileNode,
                    ctx,
                    IssueName.UnsupportedTranspilationCommand,
                    "COPY INTO");
            }

            return copyFromStageReference;
        }

        /// <summary>
        /// Resolves the field delimiter value from the import format specification.
        /// </summary>
        private static string ResolveDelimiter(TdsMLImport node, TdsImportInformation importInfo)
        {
            // Without a delimiter the empty string is returned; the layout transformer is also
            // told HasDelimiter, so no separator is used.
            if (!importInfo.HasDelimiter)
            {
                return string.Empty;
            }

            if (node.CommonImport.ImportFormat?.FormatSpecification is TdsCommonImportFormatVartext vartext)
            {
                var delimiterText = vartext.ImportFormatExpr?.Expr.Literal.Text;
                // Falls back to "|" when the VARTEXT format has no delimiter literal, and also
                // when the format is not VARTEXT at all.
                return delimiterText?.RemoveMultipleQuotes() ?? "|";
            }

            return "|";
        }

        /// <summary>
        /// Processes all SQL statements associated with a specific DML label.
        /// </summary>
        private void ProcessLabelStatements(
            DmlLabelInformation<ISqlTopLevelStatement> labelInfo,
            TdsCopyIntoInfo copyIntoInfo,
            T12ScriptsToSnowTransformerContext ctx,
            SequenceBuilder<ISqlStatement> sequenceBuilder)
        {
            foreach (var query in labelInfo.Statements)
            {
                ProcessSingleStatement(query, copyIntoInfo, ctx, sequenceBuilder);

                // Add a blank line after each statement for readability
                sequenceBuilder.Add(Sf.Stat(Sf.EmptyQuery()));
            }
        }

        /// <summary>
        /// Processes a single SQL statement, handling different types (INSERT, DELETE, UPDATE).
        /// </summary>
        private void ProcessSingleStatement(
            ISqlTopLevelStatement query,
            TdsCopyIntoInfo copyIntoInfo,
            T12ScriptsToSnowTransformerContext ctx,
            SequenceBuilder<ISqlStatement> sequenceBuilder)
        {
            // Supported INSERT statements become COPY INTO statements
            if (!TdDecorations.IsImportDmlNotSupported(query, ctx.ItemInstance)
                && query is SqlInsertStatement insertStatement)
            {
                ProcessSupportedInsertStatement(insertStatement, copyIntoInfo, ctx, sequenceBuilder);
                return;
            }

            // Default handling for non-INSERT or unsupported statements
            sequenceBuilder.Add(DmlLabelQueryTransformer.TransformLabelQuery(query, ctx));
        }

        /// <summary>
        /// Processes a supported INSERT statement by converting it to a COPY INTO statement.
        /// </summary>
        private void ProcessSupportedInsertStatement(
            SqlInsertStatement insertStatement,
            TdsCopyIntoInfo copyIntoInfo,
            T12ScriptsToSnowTransformerContext ctx,
            SequenceBuilder<ISqlStatement> sequenceBuilder)
        {
            // Initialize layout field column expressions
            ctx.T12ToSnowReplacerContext.LayoutFieldColumnExpressions =
                LayoutFieldTransformer.TransformLayoutFieldsToColumnExpressions(
                    copyIntoInfo.ImportInfo.Layout.Fields,
                    copyIntoInfo.ImportInfo.HasDelimiter);

            // Transform INSERT INTO to COPY INTO
            var copyIntoStatement = DmlLabelQueryTransformer.TransformInsertToCopyInto(
                insertStatement, copyIntoInfo, ctx);
            var copyIntoStat = copyIntoStatement.GetStatBuilder<SfCopyInto, SfCopyInto.Builder>(
                SfCopyInto.Factory);
            // The pre-transform object name is kept because the dynamic staging variable is
            // derived from the original name, not the translated one.
            var originalName = insertStatement.GetNonTopLevelObjectName();

            // A staging table is used only when the label has an APPLY condition; COPY INTO gets
            // no WHERE, so filtered loads copy into staging first, then insert the rows that pass
            // the condition.
            if (RequiresStagingTable(copyIntoInfo, copyIntoStat))
            {
                AddCopyIntoWithStagingTable(
                    copyIntoStat, originalName, copyIntoStatement,
                    copyIntoInfo, sequenceBuilder, ctx);
            }
            else
            {
                sequenceBuilder.AddWithBuilder(copyIntoStatement);
            }
        }

        /// <summary>
        /// Determines if a COPY INTO statement requires a staging table for WHERE support.
        /// </summary>
        private bool RequiresStagingTable(
            TdsCopyIntoInfo copyIntoInfo,
            SfCopyInto.Builder copyIntoStat)
        {
            return copyIntoInfo.WhereClauseBuilder != null;
        }

        /// <summary>
        /// Adds a COPY INTO statement wrapped with staging table creation and filtering.
        /// </summary>
        private void AddCopyIntoWithStagingTable(
            SfCopyInto.Builder copyIntoStat,
            string originalName,
            SfStat.Builder copyIntoStatement,
            TdsCopyIntoInfo copyIntoInfo,
            SequenceBuilder<ISqlStatement> sequenceBuilder,
            T12ScriptsToSnowTransformerContext ctx)
        {
            // Order matters: the real target name is read before TargetName is redirected, because
            // the CREATE ... LIKE and the final INSERT both need the original table.
            var tableName = copyIntoStat.TargetName;
            var stagingTableName = CreateStagingTableName(originalName, tableName, ctx);

            AddCreateStagingTable(tableName, stagingTableName, sequenceBuilder);
            // Redirects the same builder already obtained from copyIntoStatement, so the COPY INTO
            // added next loads the staging table instead of the target.
            copyIntoStat.TargetName = stagingTableName;

            // Statement order is CREATE staging, COPY INTO staging, INSERT filtered rows into the
            // target, DROP staging; moving the drop earlier would leave the insert reading a
            // missing table.
            sequenceBuilder.AddWithBuilder(copyIntoStatement);
            AddInsertFromStagingTable(tableName, stagingTableName, copyIntoInfo, sequenceBuilder);
            AddDropStagingTable(stagingTableName, sequenceBuilder);
        }

        /// <summary>
        /// Creates the appropriate staging table name based on the table name type.
        /// </summary>
        private SqlName CreateStagingTableName(
            string originalName,
            SqlName tableName,
            T12ScriptsToSnowTransformerContext ctx)
        {
            var tableNameString = tableName.GetName(NameFormat.FlattenedNameWithLocalComment);

            if (!IsDynamicTableName(tableNameString))
            {
                return CreateStaticStagingTableName(tableNameString);
            }

            return CreateDynamicStagingTableName(originalName, ctx);
        }

        /// <summary>
        /// Checks if the table name uses a dynamic identifier function.
        /// </summary>
        private bool IsDynamicTableName(string tableFullName)
        {
            // Dynamic targets come out flattened as an IDENTIFIER(...) call, and prefixing that
            // text would not give a valid table name, so they get a variable-based staging name
            // instead. The check is case-sensitive.
            return tableFullName.StartsWith("IDENTIFIER");
        }

        /// <summary>
        /// Creates a staging table name for dynamic table references (IDENTIFIER function).
        /// </summary>
        private SqlName CreateDynamicStagingTableName(
            string originalName,
            T12ScriptsToSnowTransformerContext ctx)
        {
            // For a dynamic target the staging name is a variable whose name is the normalized
            // original name plus "_staging"; its declaration is queued on the context rather than
            // emitted here.
            var stagingVariableName = GetNormalizedVariableName(originalName) + StagingSuffix;

            RegisterStagingVariableDeclaration(originalName, stagingVariableName, ctx);

            // LocalVariableHelper is an optional import (AllowDefault), so this path needs a
            // helper to be exported; when none is, this field is null and the call throws.
            return Sql.SimpleName(LocalVariableHelper.BuildIdentifierFunctionCall(stagingVariableName));
        }

        /// <summary>
        /// Gets the normalized variable name for use in staging tables.
        /// </summary>
        private string GetNormalizedVariableName(string originalName)
        {
            // Concatenated names get the set-variable form and single names the normalized local
            // variable form, so both produce a usable variable identifier.
            if (!LocalVariableHelper.IsNotConcatenated(originalName))
            {
                return LocalVariableHelper.BuildSetVariableIdentifier(originalName);
            }

            return LocalVariableHelper.BuildNormalizedLocalVariableName(originalName);
        }

        /// <summary>
        /// Registers a variable declaration for the staging table.
        /// </summary>
        private void RegisterStagingVariableDeclaration(
            string originalName,
            string stagingVariableName,
            T12ScriptsToSnowTransformerContext ctx)
        {
            // The declared value interpolates both constants around the original name; for an
            // original name "tbl" it is "sc_tbl_staging".
            var variableValue = $"{StagingTablePrefix}{originalName}{StagingSuffix}";
            var declarationItem = LocalVariableHelper.BuildVariableDeclaration(variableValue, stagingVariableName);
            ctx.T12ToSnowReplacerContext.GeneratedVariableDeclarations.Add(declarationItem);
        }

        /// <summary>
        /// Creates a staging table name for static table references (with sc_ prefix and _staging suffix).
        /// </summary>
        private SqlName CreateStaticStagingTableName(string tableFullName)
        {
            // For a target "db.orders" this gives "sc_db.orders_staging", built from the flattened
            // name as one simple name.
            return Sql.SimpleName(StagingTablePrefix + tableFullName + StagingSuffix);
        }

        /// <summary>
        /// Adds a CREATE OR REPLACE TEMP TABLE LIKE statement.
        /// </summary>
        private void AddCreateStagingTable(
            SqlName tableName,
            SqlName stagingTableName,
            SequenceBuilder<ISqlStatement> sequenceBuilder)
        {
            // TEMP with OR REPLACE lets the script run again, and the same staging name can be
            // reused within a session without a prior drop.
            var temporaryScope = Sql.TemporaryScope(TempOrTemporaryKeyword.Temp);

            var createTableStart = Sql.CreateTableStart(
                Sql.OrReplace(),
                temporaryScope);

            var tableLikeClause = Sql.TableLikeClause(tableName);
            var createTable = Sql.CreateTable(
                createTableStart,
                stagingTableName,
                tableContentsSource: tableLikeClause);

            sequenceBuilder.Add(Sql.StatementWithTermination(createTable, true));
        }

        /// <summary>
        /// Adds an INSERT INTO target_table SELECT * FROM staging_table WHERE ... statement.
        /// </summary>
        private void AddInsertFromStagingTable(
            SqlName tableName,
            SqlName stagingTableName,
            TdsCopyIntoInfo copyIntoInfo,
            SequenceBuilder<ISqlStatement> sequenceBuilder)
        {
            var insertStatement = new SqlStatementWithTermination.Builder { Semicolon = true };
            var insertBuilder = insertStatement.GetStatementBuilder<SqlInsertStatement, SqlInsertStatement.Builder>(
                SqlInsertStatement.Factory);

            BuildInsertStatement(insertBuilder, tableName);
            BuildInsertBody(insertBuilder, stagingTableName, copyIntoInfo);

            sequenceBuilder.AddWithBuilder(insertStatement);
        }

        /// <summary>
        /// Builds the basic INSERT INTO statement structure.
        /// </summary>
        private void BuildInsertStatement(
            SqlInsertStatement.Builder insertBuilder,
            SqlName tableName)
        {
            insertBuilder.InsertStart = Sql.InsertStartKeyword();
            var bodyBuilder = insertBuilder.GetBodyBuilder<SqlInsertIntoBody, SqlInsertIntoBody.Builder>(
                SqlInsertIntoBody.Factory);
            bodyBuilder.InsertionTarget = Sql.InsertionTargetName(tableName);
            bodyBuilder.Into = true;
        }

        /// <summary>
        /// Builds the SELECT FROM staging table WHERE ... clause.
        /// </summary>
        private void BuildInsertBody(
            SqlInsertStatement.Builder insertBuilder,
            SqlName stagingTableName,
            TdsCopyIntoInfo copyIntoInfo)
        {
            var selectBodyBuilder = insertBuilder
                .GetBodyBuilder<SqlInsertIntoBody, SqlInsertIntoBody.Builder>(SqlInsertIntoBody.Factory)
                .GetInsertBodyBuilder<SqlInsertValuesSubQuery, SqlInsertValuesSubQuery.Builder>(
                    SqlInsertValuesSubQuery.Factory)
                .GetQueryExpressionBuilder<SqlSelect, SqlSelect.Builder>(SqlSelect.Factory)
                .GetSelectBodyBuilder<SqlSelectBody, SqlSelectBody.Builder>(SqlSelectBody.Factory);

            // SELECT * relies on the staging table being created LIKE the target, so its columns
            // match the target one to one.
            selectBodyBuilder.Columns = new List<SqlExpr> { Sql.SingleNameExpr("*") };

            var selectBodyClausesBuilder = selectBodyBuilder.SelectBodyClausesBuilder;

            selectBodyClausesBuilder.Add(Sql.FromClause(
                true,
                new List<SqlFromElement> { Sql.TableOrQueryFactor(stagingTableName) }));

            // The same WHERE builder object is shared by every statement of the label, so it is
            // attached to each INSERT that reads from a staging table.
            selectBodyClausesBuilder.AddWithBuilder(copyIntoInfo.WhereClauseBuilder);
        }

        /// <summary>
        /// Adds a DROP TABLE statement for cleanup.
        /// </summary>
        private void AddDropStagingTable(SqlName stagingTableName, SequenceBuilder<ISqlStatement> sequenceBuilder)
        {
            var dropTableStatement = Sql.DropTableStatement(
                tableNames: Sequence.Create<SqlName, SqlComma>(new List<SqlName> { stagingTableName }));

            sequenceBuilder.Add(Sql.StatementWithTermination(dropTableStatement, true));
        }

        /// <summary>
        /// Creates a WHERE clause builder from the import ApplyNode condition.
        /// </summary>
        private SqlWhereClause.Builder CreateWhereClauseBuilder(
            TdsCommonImportApply applyNode,
            T12ScriptsToSnowTransformerContext ctx)
        {
            // With no APPLY node, or an APPLY node with no condition, null is returned; that null
            // is what makes RequiresStagingTable choose a plain COPY INTO.
            if (applyNode is not { Condition.HasValue: true })
                return null;

            var whereClauseBuilder = new SqlWhereClause.Builder();
            var literalExpr = Sql.LiteralExpr(false);
            // The literal false is passed into the condition's translation together with the WHERE
            // condition slot the condition is written into.
            applyNode.Condition.Value.SetTarget(whereClauseBuilder.GetConditionSlot(), literalExpr, ctx);

            return whereClauseBuilder;
        }
    }
}
