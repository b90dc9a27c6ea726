/*
 * Rewrites a source CREATE EXTERNAL TABLE node into a target-dialect external table declaration,
 * unless the migration data service asks for external tables to become regular tables.
 * BeforeChildren resets the per-table fields on the shared ToSnowContext before the node's
 * children are visited. NewNode then reads those fields to build the result. The options are
 * LOCATION, AUTO_REFRESH, an optional FILE_FORMAT and the original options. When no contents
 * source exists, a USING TEMPLATE query over INFER_SCHEMA is built. Issue decorations (EWIs) are
 * attached wherever a value is a placeholder or a feature is unsupported.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.AnsiToSnow.CreateExternalTable;
/// <summary>
/// Replacer for SqlCreateExternalTable class
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
public class SqlCreateExternalTableReplacer
    : BaseTopLevelReplaceAstDelegate<
        SqlCreateExternalTable
        , SqlDataDefinitionLanguage
        , ToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
    private readonly IMigrationDataService conversionService;
    /// <summary>
    /// Column names returned by INFER_SCHEMA. Each one becomes a key/value pair in
    /// OBJECT_CONSTRUCT, so the list order is the argument order.
    /// </summary>
    private readonly List<string> inferSchemaColumns =
    [
        "COLUMN_NAME",
        "TYPE",
        "NULLABLE",
        "EXPRESSION",
    ];

    /// <summary>
    /// Create the <see cref="NewNode"/> for a SqlCreateExternalTable node.
    /// </summary>
    /// <param name="conversionService"> Data service for the database migration.</param>
    [ImportingConstructor]
    public SqlCreateExternalTableReplacer(IMigrationDataService conversionService)
    {
        this.conversionService = conversionService;
    }

    /// <returns> Returns true if TransformExternalTablesToRegular flag is false. </returns>
    protected override bool IsApplicable(SqlCreateExternalTable node, ToSnowContext context)
    {
        // When the service flag is set this replacer does nothing, and the node is left for other
        // handling.
        bool isApplicable = !conversionService.TransformExternalTablesToRegular;
        return isApplicable;
    }

    /// <summary>
    /// Traverse some nodes before their children
    /// </summary>
    /// <param name="node">The current AST node.</param>
    /// <param name="ctx">The context.</param>
    protected override void BeforeChildren(
        SqlCreateExternalTable node
        , ToSnowContext ctx)
    {

        // -1 marks the file type as unknown until it is resolved below. NewNode uses a negative
        // value to raise UnsupportedExternalTableFileType.
        ctx.ExternalTableFileType = -1;
        // Stays true only while the children are visited; NewNode clears it.
        ctx.TransformExternalTableColumns = true;
        int fileTypeNumber = Decorations.GetExternalTableFileType(node, ctx.ItemInstance);
        ctx.HasFileFormat = false;

        ctx.ExternalTableFileType = fileTypeNumber;

        // Determine if we need to add SKIP_HEADER to the File Format
        ctx.NeedsSkipHeader = ctx.ExternalTableFileType == 121
            && !node.TableContentsSource.HasValue;
        // These per-table values are reset so that nothing carries over from a previously
        // converted external table in the same context.
        ctx.ExternalTableColumnsCounter = 1;
        ctx.FilePathWithoutWildcard = string.Empty;
        ctx.CurrentExternalTableFileFormatName = string.Empty;
    }

    /// <returns> A <see cref="SqlDataDefinitionLanguage"/>, representing the create table </returns>
    protected override SqlDataDefinitionLanguage NewNode(SqlCreateExternalTable node, ToSnowContext ctx)
    {
        //Create the new AST node
        SqlDataDefinitionLanguage result = node;
        // Children have already been processed at this point, so the column-transformation flag
        // set in BeforeChildren is turned off.
        ctx.TransformExternalTableColumns = false;

        // Add the external stage and the file format options.
        var options = AddExternalTableOptions(node.CreateTableOptions, ctx);

        /* Add the TAG option to the table */
        var tagOption = ObjectTaggingProvider.GetObjectTagComment(ctx);
        // The tag comment goes after all the other options, so it is the last entry in the option
        // list.
        options.Add(tagOption);

        
        //Make the create new table replacement.
        result = Sql.CreateExternalTable(
            node.TableStart,
            node.TableName,
            null,
            GetTableContentsSource(node, ctx),
            new Sequence<ISqlCreateTableOption>(options)
        );

        // The EWIs below are attached to the new node, not the source node.
        if (Decorations.IsSpreadsheetsTable(node, ctx.ItemInstance))
        {
            this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SpreadsheetFileType);
        }

        if (node.GetShouldAddStoredAsNorvevexKey(ctx.ItemInstance))
        {
            this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.StoredAsFdkStatement);
        }
        // Still -1 (or negative) when GetExternalTableFileType did not resolve a file type in
        // BeforeChildren.
        if (ctx.ExternalTableFileType < 0)
        {
            this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedExternalTableFileType);
        }

        // Reset after use so that code running after this table sees no leftover file type.
        ctx.ExternalTableFileType = -1;
        return result;
    }

    private ISqlTableContentsSource GetTableContentsSource(
        SqlCreateExternalTable node
        , ToSnowContext context
    )
    {
        // An existing contents source is kept as is. Only a missing one triggers template
        // generation, which also sets CurrentExternalTableFileFormatName.
        return node.TableContentsSource.Value
            ?? CreateTemplateSource(node, context);
    }

    private List<ISqlCreateTableOption> AddExternalTableOptions(
        Sequence<ISqlCreateTableOption> options,
        ToSnowContext context)
    {
        // Without a LOCATION captured in the context, a placeholder stage name @EXTERNAL_STAGE is
        // used and flagged for the user.
        SqlNameExprValue locationOption = context.LocationOption ?? Sql.NameExprValue(
                Sql.SimpleName("LOCATION"), true, Sql.SingleNameExpr("@EXTERNAL_STAGE"));
        if (context.LocationOption is null)
        {
            EwiProcessor.AddEwiDecoration(locationOption, context, IssueName.UnknownSqlServerExternalLocation, default, "AN EXTERNAL LOCATION");
        }

        var autoRefresh = Sql.NameExprValue(Sql.SimpleName("AUTO_REFRESH"), true, Sql.LiteralExpr(Sql.Literal(false)));

        List<ISqlCreateTableOption> snowOptions =
        [
            locationOption,
            autoRefresh
        ];

        // FILE_FORMAT is only generated when the file type is known and no file format was
        // recorded. HasFileFormat starts false for each table.
        if (!context.HasFileFormat && context.ExternalTableFileType != -1)
        {
            // The stored int is cast straight to FileType, so the context value must match that
            // enum's numbering.
            FileType fileType = (FileType)context.ExternalTableFileType;
            var fileFormat = Sf.FileFormat(Sf.FileTypeKeyword(fileType), null);
            snowOptions.Add(
                Sf.FileFormatClause(fileFormat, true, true)
            );
        }
        // The original options follow the generated ones, so LOCATION and AUTO_REFRESH always
        // lead.
        snowOptions.AddRange(options);

        return snowOptions;
    }

    private SfUsingTemplateTableSource CreateTemplateSource(SqlCreateExternalTable node, ToSnowContext context)
    {
        // Dots and hyphens become underscores. For example, a name rendered as sales.raw-data
        // gives sales_raw_data, and so the format name SC_SALES_RAW_DATA_FORMAT.
        string tableName = node.TableName.GetName(NameFormat.SimpleQualified).Replace('.', '_').Replace('-', '_');
        context.CurrentExternalTableFileFormatName = $"SC_{tableName.ToUpper()}_FORMAT";

        SqlFunctionExpr objectConstructFunction = CreateObjectConstruct();

        List<SqlArgumentBase> aggFunctionArguments = [Sql.Argument(objectConstructFunction)];
        // ARRAY_AGG gathers one OBJECT_CONSTRUCT per inferred column into a single array, which is
        // the form the template query returns.
        SqlFunctionExpr aggFunction = Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_AGG"), Sql.ArgumentList(aggFunctionArguments)!);
        SqlTableFunctionFactor inferSchema = CreateInferSchema(context);

        var fromClis = Sql.FromClause(true, new List<SqlFromElement>() { inferSchema });
        SqlEmit _new = Sql;
        // Builds SELECT ARRAY_AGG(OBJECT_CONSTRUCT(...)) FROM TABLE(INFER_SCHEMA(...)) with no
        // other clauses.
        SqlSelect query = _new.Select(Sql.SelectBody(null, new Sequence<SqlExpr, SqlComma>(new List<SqlExpr>() { aggFunction }),
                          selectBodyClauses: new List<SqlSelectBodyClause>() { fromClis }));

        var template = Sf.UsingTemplateTableSource(query);
        // File type 121 gets an extra EWI on the template. It is the same value that sets
        // NeedsSkipHeader when no contents source exists.
        if (context.ExternalTableFileType == 121)
        {
            this.EwiProcessor.AddEwiDecoration(template, context, IssueName.UnknownExternalTableFileType);
        }

        return template;
    }

    private SqlFunctionExpr CreateObjectConstruct()
    {
        List<SqlArgumentBase> args = [];
        // With four columns this yields eight arguments, such as 'COLUMN_NAME', COLUMN_NAME, where
        // the string literal is the key and the bare name is the value.
        foreach (var element in inferSchemaColumns)
        {
            var colName = Sql.Argument(Sql.LiteralExpr(element));
            var variable = Sql.Argument(Sql.SingleNameExpr(element));
            args.Add(colName);
            args.Add(variable);

        }

        var snowObjectConstruct = Sql.FunctionExpr(
            Sql.SingleNameExpr("OBJECT_CONSTRUCT")
            , Sql.ArgumentList(args)!
        );
        return snowObjectConstruct;
    }

    private SqlTableFunctionFactor CreateInferSchema(ToSnowContext context)
    {
        // An empty path falls back to the placeholder FILE_PATH, giving @EXTERNAL_STAGE/FILE_PATH,
        // and an OmittedFilePath EWI is added below.
        string filePath = string.IsNullOrEmpty(context.FilePathWithoutWildcard) ? "FILE_PATH" : context.FilePathWithoutWildcard;
        string location = $"@EXTERNAL_STAGE/{filePath}";

        SqlLiteral literal = location;

        List<SqlArgumentBase> inferArguments =
        [
            Sql.NamedArgument(Sql.SimpleName("LOCATION"), Sql.LiteralExpr(literal))
            , Sql.NamedArgument(Sql.SimpleName("FILE_FORMAT"), Sql.LiteralExpr(context.CurrentExternalTableFileFormatName))
        ];
        // FILE_FORMAT refers by name to the format set in CreateTemplateSource, so that method
        // must run before this one.
        SqlFunctionExpr inferSchemaFunction = Sql.FunctionExpr(Sql.SingleNameExpr("INFER_SCHEMA"), Sql.ArgumentList(inferArguments)!);
        var inferSchema = Sql.TableFunctionFactor(Sql.ParenthesizedExpr(new Sequence<SqlExpr, SqlComma>(new List<SqlExpr> { inferSchemaFunction })));
        if (string.IsNullOrEmpty(context.FilePathWithoutWildcard))
        {
            this.EwiProcessor.AddEwiDecoration(inferSchema, context, IssueName.OmittedFilePath);
        }
        return inferSchema;
    }
}
