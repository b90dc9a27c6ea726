/*
 * Turns a source CREATE EXTERNAL TABLE into a Snowflake CREATE TABLE IF NOT EXISTS that keeps the
 * original table options plus an object-tag comment, and marks the result with an
 * unsupported-external-table issue. When the source has no column list, the columns come from a
 * USING TEMPLATE query that aggregates INFER_SCHEMA output over a stage location. When it has one,
 * partition columns held in the context are appended to it. A COPY INTO statement for loading the
 * files is also built and passed to the table manager. The context's file type, format name, file
 * path and partition columns are shared state read and written across these steps, and the
 * partition list is cleared once each table is done.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

using Miberia.Hv.Sql.Ast;

using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.HvToSnow
{
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvCreateExternalTableReplacer : BaseTopLevelReplaceAstDelegate<SqlCreateExternalTable, SqlDataDefinitionLanguage, HvToSnowContext>
    {
        /// <summary>
        /// The INFER_SCHEMA result columns that OBJECT_CONSTRUCT packs into key/value pairs; the
        /// list order sets the argument order.
        /// </summary>
        private readonly List<string> inferSchemaColumns = ["COLUMN_NAME", "TYPE", "NULLABLE", "EXPRESSION"];
        private readonly IMigrationDataService conversionService;
        private readonly IExternalTableManager externalTableManager;

        /// <summary>
        /// The table manager import allows a default, so it can be null; NewNode skips it when
        /// absent.
        /// </summary>
        [ImportingConstructor]
        public HvCreateExternalTableReplacer(
            IMigrationDataService conversionService,
            [Import(AllowDefault = true)] IExternalTableManager externalTableManager)
        {
            this.conversionService = conversionService;
            this.externalTableManager = externalTableManager;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// The node is replaced only when the migration service's setting to turn external tables
        /// into regular tables is on.
        /// </summary>
        protected override bool IsApplicable(SqlCreateExternalTable node, HvToSnowContext context)
        {
            return conversionService.TransformExternalTablesToRegular;
        }

        protected override SqlDataDefinitionLanguage NewNode(SqlCreateExternalTable node, HvToSnowContext ctx)
        {
            // The file type is stored on the context first because CreateTemplateSource and
            // CreateCopyInto read ctx.ExternalTableFileType instead of taking it as a parameter.
            var externalTableFileType = node.GetExternalTableFileType(ctx.ItemInstance);
            ctx.ExternalTableFileType = externalTableFileType;

            var replaced = (SqlDataDefinitionLanguage)node;
            // ToList gives a new list, so the tag comment is appended to it rather than to the
            // source node's option sequence.
            var tableOptions = node.CreateTableOptions.ToList();
            var comment = this.ObjectTaggingProvider.GetObjectTagComment(ctx);
            tableOptions.Add(comment);


            // Evaluating GetTableContentsSource here can set the context's format name and add
            // ALTER TABLE statements to ctx.ExtraNodes as side effects.
            replaced = Sql.CreateTable(
                Sql.CreateTableStart(
                    ifNotExists: Sql.IfNotExists()),
                node.TableName,
                tableContentsSource: GetTableContentsSource(node, ctx),
                createTableOptions: tableOptions);


            var ewiProcessorContext = (IReplacerEwiProcessorContext)ctx;
            this.EwiProcessor.AddEwiDecoration(replaced, ewiProcessorContext, Issues.IssueName.UnsupportedCreateExternalTableAsHv);

            // Built from the context's file type and location path.
            var copyIntoStatements = CreateCopyInto(ctx, node.TableName);

            this.externalTableManager?.AddCopyInto(copyIntoStatements);

            // Cleared only after the columns and COPY INTO are built, so this table's partition
            // columns do not carry over to the next external table handled with the same context.
            ctx.PartitionedColumns.Clear();

            return replaced;
        }

        /// <summary>
        /// Chooses one of three cases. With no column list, it returns a template source and first
        /// emits an ALTER TABLE for each partition column. A column list that is not a
        /// SqlTableElementList, or that has no partition columns, is returned unchanged. Otherwise
        /// the partition columns are appended to a copy of the element list.
        /// </summary>
        private ISqlTableContentsSource GetTableContentsSource(SqlCreateExternalTable node, HvToSnowContext context)
        {
            if (!node.TableContentsSource.HasValue)
            {
                if (context.PartitionedColumns.Count > 0)
                {
                    this.CreateAlterTableForPartitionedColumns(context, node.TableName);
                }

                return CreateTemplateSource(node, context);
            }

            var baseTableElements = node.TableContentsSource.Value as SqlTableElementList;

            if (baseTableElements is null || context.PartitionedColumns.Count == 0)
            {
                return node.TableContentsSource.Value;
            }

            // Example: source columns (a, b) with partition column p give (a, b, p), and p is
            // decorated with PartitionColumnsToAdd.
            var combinedColumns = baseTableElements.TableElements.ToList();
            context.PartitionedColumns.ForEach(item => this.EwiProcessor.AddEwiDecoration(
                item,
                context,
                Issues.IssueName.PartitionColumnsToAdd));

            combinedColumns.AddRange(context.PartitionedColumns);
            return baseTableElements.Copy(combinedColumns, context);
        }

        private SfUsingTemplateTableSource CreateTemplateSource(SqlCreateExternalTable node, HvToSnowContext context)
        {
            // Example: a simple qualified name db.my-tbl becomes db_my_tbl, so the format name is
            // SC_DB_MY_TBL_FORMAT.
            var tableName = node.TableName.GetName(NameFormat.SimpleQualified).Replace('.', '_').Replace('-', '_');
            // Set before CreateInferSchema runs, which reads it for the FILE_FORMAT argument.
            context.CurrentExternalTableFileFormatName = $"SC_{tableName.ToUpper()}_FORMAT";

            var objectConstruct = CreateObjectConstruct();

            List<SqlArgumentBase> arrayAggFunctionCallArguments =
            [
                Sql.Argument(objectConstruct),
            ];

            // The query aggregates one object per inferred column into a single array, with
            // INFER_SCHEMA as the FROM source.
            var arrayAggFunctionCall = Sql
                .FunctionExpr(Sql
                    .SingleNameExpr("ARRAY_AGG"), Sql.ArgumentList(arrayAggFunctionCallArguments));

            var inferSchemaFunctionCall = this.CreateInferSchema(
                context);

            var fromClause = Sql.FromClause(
                tables: [inferSchemaFunctionCall]);

            var selectStar = Sql.SelectBody(
                null,
                columns: [arrayAggFunctionCall],
                selectBodyClauses: [fromClause]);

            var select = Sql.Select(selectStar);

            var usingTemplateTableSource = Sf.UsingTemplateTableSource(
                select);

            // Avro files get an extra COPY INTO warning on the template source.
            if (context.ExternalTableFileType == (int)Miberia.SnowFlake.Sql.Ast.FileType.Avro)
            {
                this.EwiProcessor.AddEwiDecoration(usingTemplateTableSource, context, Issues.IssueName.CreateExternalTableCopyIntoWarning);
            }

            return usingTemplateTableSource;
        }

        private SqlFunctionExpr CreateObjectConstruct()
        {
            var elements = new List<SqlArgumentBase>();

            // Each name yields a string-literal key followed by a column reference of the same
            // name, for example 'TYPE' then TYPE, which gives eight arguments for the four names.
            foreach (var columnName in this.inferSchemaColumns)
            {
                SqlArgument argument1 = Sql.Argument(Sql.LiteralExpr(columnName));
                SqlArgument argument2 = Sql.Argument(Sql.SingleNameExpr(columnName));
                elements.Add(argument1);
                elements.Add(argument2);
            }

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
                Sql.ArgumentList(elements));
        }

        private SqlTableFunctionFactor CreateInferSchema(
            HvToSnowContext context)
        {
            // A missing path falls back to the placeholder FILE_PATH, which gives the location
            // @EXTERNAL_STAGE/FILE_PATH, and the factor is then flagged with
            // MissingFilePathAtCreateExternalTable below.
            var filePathWithoutWildcard = string.IsNullOrEmpty(context.FilePathWithoutWildcard) ? "FILE_PATH" : context.FilePathWithoutWildcard;
            var parentheses = $"@EXTERNAL_STAGE/{filePathWithoutWildcard}";

            // A null format name becomes an empty string literal.
            List<SqlArgumentBase> createFileFormatFunctionCallArguments =
            [
                Sql.NamedArgument(Sql.SimpleName("LOCATION"), Sql.LiteralExpr(parentheses)),
                Sql.NamedArgument(Sql.SimpleName("FILE_FORMAT"), Sql.LiteralExpr(context.CurrentExternalTableFileFormatName ?? string.Empty))
            ];

            var createFileFormatFunctionCall = Sql.FunctionExpr(
                Sql.SingleNameExpr("INFER_SCHEMA"),
                Sql.ArgumentList(createFileFormatFunctionCallArguments));

            var tableFunctionFactor = Sql.TableFunctionFactor(
                Sql.ParenthesizedExpr([createFileFormatFunctionCall]));

            if (string.IsNullOrEmpty(context.FilePathWithoutWildcard))
            {
                this.EwiProcessor.AddEwiDecoration(tableFunctionFactor, context, Issues.IssueName.MissingFilePathAtCreateExternalTable);
            }

            return tableFunctionFactor;
        }

        private SfCopyInto CreateCopyInto(
            HvToSnowContext context,
            SqlName TableName)
        {
            // -1 marks a file type with no known mapping and becomes placeholder text; any other
            // value is cast to FileType and its member name is used in upper case.
            var fileType = context.ExternalTableFileType == -1 ? "UNSUPPORTED_FILE_FORMAT" : ((FileType)context.ExternalTableFileType).ToString().ToUpper();

            // Quotes are stripped from the location, and a missing location becomes placeholder
            // text inside the FROM literal.
            var filePath = string.IsNullOrEmpty(context.LocationPath) ? "NOT LOCATION PATH FOUND" : context.LocationPath.RemoveQuotes();

            SqlName tableName = TableName;

            // Create file path element.
            var fileLocationPath = Sf.CopyIntoFromLiteral(filePath);

            // Create eql expression.
            SqlEql sqlEql = Sql.Eql(
                Sql.SingleNameExpr("TYPE"),
                Sql.SingleNameExpr(fileType));

            // Create parentheses expression.
            SqlParenthesizedExpr parentheses = Sql.ParenthesizedExpr([sqlEql]);

            // Create FILE_FORMAT option.
            SfNameExprValue fileFormatOption = Sf.NameExprValue(Sql.SimpleName("FILE_FORMAT"), equal: true, parentheses);

            // Create MATCH_BY_COLUMN_NAME option.
            SfNameExprValue matchByColumnNameOption = Sf.NameExprValue(Sql.SimpleName("MATCH_BY_COLUMN_NAME"), equal: true, Sql.SingleNameExpr("CASE_INSENSITIVE"));

            // FILE_FORMAT = (TYPE = fileType) and MATCH_BY_COLUMN_NAME = CASE_INSENSITIVE, so
            // loaded fields are matched to table columns by name rather than by position.
            var options = new List<ISfCopyIntoOption>() { fileFormatOption, matchByColumnNameOption };

            return Sf.CopyInto(
                TableName,
                fileLocationPath,
                colNames: null,
                options: options);
        }

        /// <summary>
        /// Called only when the source had no column list, since partition columns cannot be merged
        /// into an inferred template. It builds one ALTER TABLE ADD COLUMN statement per partition
        /// column, decorates each one, and appends them to context.ExtraNodes in list order.
        /// </summary>
        private void CreateAlterTableForPartitionedColumns(HvToSnowContext context, SqlName TableName)
        {
            var addPartitionedColumnsStatement = new List<IScriptTopLevelElement>();

            foreach (var item in context.PartitionedColumns)
            {
                var target = Sql.AlterTableStatement(
                    tableName: [ TableName ],
                    alterTableAction: [
                        Sql.AddTableElement(
                            true,
                            null,
                            elements: [ Sql.AddColumnTableElement(item) ])]);

                this.EwiProcessor.AddEwiDecoration(target, context, IssueName.PartitionColumnsToAdd);

                addPartitionedColumnsStatement.Add(target);
            }

            context.ExtraNodes.AddRange(addPartitionedColumnsStatement);
        }
    }
}
