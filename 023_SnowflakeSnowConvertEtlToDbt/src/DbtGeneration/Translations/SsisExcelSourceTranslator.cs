/*
 * Turns an SSIS Excel source into a dbt staging model whose SQL is a WITH query built from three
 * parts. The excel_raw_data CTE reads a single data column from TABLE(excel_source_udf(path,
 * sheet, header row)). The parsed_data CTE projects each declared output column through a TRY_TO_*
 * cast chosen by its data type. A final SELECT * reads from parsed_data. Translate builds that
 * query first and then layers issues and a comment for unsupported features onto it, reassigning
 * the compound each time, before registering assessment information and returning one staging
 * result.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// MEF exports this class under the translator interface, and the importing constructor below
    /// receives the asset tracker from the container.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class SsisExcelSourceTranslator : BaseGenericTransformationTranslator<SsisExcelSourceTransformation>
    {
        /// <summary>
        /// The CTE names tie the builders together: excel_raw_data is defined by
        /// BuildExcelRawDataCte and read by BuildParsedDataCte, and parsed_data is defined by
        /// BuildParsedDataCte and read by BuildFinalSelect.
        /// </summary>
        const string ExcelRawDataCteName = "excel_raw_data";
        const string ParsedDataCteName = "parsed_data";
        const string ExcelSourceUdfName = "excel_source_udf";
        const string ConnectionStringProperty = "ConnectionString";

        /// <summary>
        /// Asset name registered with the tracker on every translation, including those that only
        /// end up carrying issues.
        /// </summary>
        public const string ExcelSourceUdfAssetName = "EXCEL_SOURCE_UDF";

        readonly IEtlConfigurationAssetTracker assetTracker;

        [ImportingConstructor]
        public SsisExcelSourceTranslator(IEtlConfigurationAssetTracker assetTracker)
        {
            this.assetTracker = assetTracker;
        }

        protected override ITranslationResult[] Translate(
            SsisExcelSourceTransformation transformation,
            IEtlIrToDbtContext ctx)
        {
            assetTracker.RegisterAsset(ExcelSourceUdfAssetName);

            // A blank or whitespace-only PackageName falls back to a segment derived from the
            // component's Id.
            var excelPackageSegment = string.IsNullOrWhiteSpace(transformation.PackageName)
                ? SsisNameUtilities.PackageNameFromComponentRefId(transformation.Id)
                : transformation.PackageName;
            var boundStageFilePath = FlatFileStageHelper.BuildSsisBoundExcelStageFilePath(
                excelPackageSegment, transformation.FileName);

            // The SQL is built from the sheet settings alone, so it stays the same whatever the
            // access mode; the steps below only annotate it.
            ICompound selectSql = BuildExcelSourceQuery(transformation, boundStageFilePath);

            // AddIssueToElement returns the annotated compound, so every issue call reassigns
            // selectSql and the next annotation wraps the previous one.
            if (transformation.HasRedirectRowDisposition)
            {
                selectSql = ctx.AddIssueToElement(selectSql, IssueName.RedirectDispositionNotSupported);
            }

            // Strips whitespace and then surrounding double quotes, so `  "User::Map" ` becomes
            // User::Map; a value of "" becomes empty and adds no issue.
            var paramMapping = transformation.ParameterMapping?.Trim().Trim('"');
            if (!string.IsNullOrEmpty(paramMapping))
            {
                selectSql = ctx.AddIssueToElement(selectSql, IssueName.ExcelParameterMappingConverted, paramMapping);
            }

            if (transformation.IsProjectLevelConnection)
            {
                // A project-level connection with no manager Id is reported as "Unknown".
                selectSql = ctx.AddIssueToElement(selectSql,
                    IssueName.SharedProjectConnectionManager,
                    transformation.ConnectionManagerId ?? "Unknown");
            }

            // A null FileName becomes empty so the suffix check never sees null; an empty name
            // matches neither suffix.
            var fileName = transformation.FileName ?? string.Empty;
            if (IsLegacyOrBinaryFormat(fileName))
            {
                selectSql = ctx.AddIssueToElement(selectSql, IssueName.ExcelLegacyOrBinaryFormat, fileName);
            }

            // The variable-based access modes 1 and 3 each raise an issue only when their matching
            // variable property is non-empty.
            if (transformation.AccessMode == 1 && !string.IsNullOrEmpty(transformation.OpenRowsetVariable))
            {
                selectSql = ctx.AddIssueToElement(selectSql,
                    IssueName.DynamicAccessModeNotSupported,
                    "Table from Variable (1)",
                    transformation.OpenRowsetVariable);
            }

            if (transformation.AccessMode == 3 && !string.IsNullOrEmpty(transformation.SqlCommandVariable))
            {
                selectSql = ctx.AddIssueToElement(selectSql,
                    IssueName.DynamicAccessModeNotSupported,
                    "SQL Command from Variable (3)",
                    transformation.SqlCommandVariable);
            }

            // Mode 2 keeps its command text in the issue; ReportAccessModeInfo also records that
            // text separately.
            if (transformation.AccessMode == 2 && !string.IsNullOrEmpty(transformation.SqlCommand))
            {
                selectSql = ctx.AddIssueToElement(selectSql,
                    IssueName.ExcelSqlCommandAccessMode,
                    transformation.SqlCommand);
            }

            if (!string.IsNullOrEmpty(transformation.ConnectionStringExpression))
            {
                // A dynamic connection string is recorded as an EWI against the component Id in
                // the assessment report, not attached to the SQL.
                ctx.AssessmentReportsServiceForContainer.RegisterEwi(
                    transformation.Id,
                    IssueName.DynamicExcelConnectionString,
                    ConnectionStringProperty);
            }

            if (!string.IsNullOrWhiteSpace(transformation.ConnectionString))
            {
                // The original connection string is kept as a non-breaking comment on the query.
                selectSql = SqlUtils.AddCommentForEwiText(
                    selectSql, $"Original Excel path: {transformation.ConnectionString}", isBreaking: false);
            }

            var modelName = ctx.GetModelName(transformation);
            var metadata = new DbtArtifactMetadata();
            var result = new StagingQueryForDbt(selectSql, modelName, transformation, metadata);

            // Runs on every translation, after the staging result has been built.
            ReportAccessModeInfo(transformation, ctx);

            return new ITranslationResult[] { result };
        }

        /// <summary>
        /// Builds the staging SELECT shipping Excel rows into Snowflake.
        /// </summary>
        ICompound BuildExcelSourceQuery(SsisExcelSourceTransformation transformation, string boundStageFilePath)
        {
            // The raw CTE must come before the parsed CTE in the WITH list, because parsed_data
            // selects from excel_raw_data.
            var rawDataCte = BuildExcelRawDataCte(transformation, boundStageFilePath);
            var parsedDataCte = BuildParsedDataCte(transformation);
            var finalSelect = BuildFinalSelect();

            var withElements = new SqlWithElement[] { rawDataCte, parsedDataCte }.ToSeq<SqlWithElement, SqlComma>();

            return Sql.WithCte(finalSelect, null, withElements);
        }

        /// <summary>
        /// Legacy .xls and binary .xlsb workbooks are reported with an issue.
        /// </summary>
        static bool IsLegacyOrBinaryFormat(string fileName)
        {
            return fileName.EndsWith(".xls", StringComparison.OrdinalIgnoreCase)
                || fileName.EndsWith(".xlsb", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds: excel_raw_data AS (SELECT data FROM TABLE(excel_source_udf(...)))
        /// </summary>
        SqlCommonTableExpression BuildExcelRawDataCte(SsisExcelSourceTransformation transformation, string boundStageFilePath)
        {
            var udfCall = BuildExcelSourceUdfCall(transformation, boundStageFilePath);

            // The parenthesised UDF call becomes a table function factor, giving the FROM
            // TABLE(...) form.
            var tableFunctionFactor = Sql.TableFunctionFactor(Sql.ParenthesizedExpr(new SqlExpr[] { udfCall }), null);

            // Only the data column is exposed, so anything downstream sees the workbook rows
            // through that single column.
            var singleExprSeq = Sql.SingleNameExpr("data");
            var fromClause = Sql.FromClause(true, new SqlFromElement[] { tableFunctionFactor });

            var selectBody = Sql.SelectBody(null, new SqlExpr[] { singleExprSeq }, new SqlSelectBodyClause[] { fromClause });

            var selectStmt = Sql.Select(selectBody);

            return Sql.CommonTableExpression(Sql.SimpleName(ExcelRawDataCteName), selectStmt, aas: true);
        }

        /// <summary>
        /// Builds a function call expression: excel_source_udf('<full-path>', '<sheet_name>', '<header_row>')
        /// </summary>
        SqlFunctionExpr BuildExcelSourceUdfCall(SsisExcelSourceTransformation transformation, string boundStageFilePath)
        {
            var sheetName = transformation.SheetName ?? "Sheet1";
            var headerRow = transformation.HeaderRow;

            var argLiteral = Sql.LiteralExpr(Sql.Literal(boundStageFilePath));
            var sheetLiteral = Sql.LiteralExpr(Sql.Literal(sheetName));
            var headerRowLiteral = Sql.LiteralExpr(Sql.Literal(headerRow));

            var argList = Sql.ArgumentList(
                Sql.Argument(argLiteral),
                Sql.Argument(sheetLiteral),
                Sql.Argument(headerRowLiteral)
            );

            return Sql.FunctionExpr(Sql.SingleNameExpr(ExcelSourceUdfName), argList);
        }

        /// <summary>
        /// Builds a SELECT with explicit typed-cast projection — one column per output column,
        /// each wrapped by the TRY_TO_* function dictated by the SSIS data type.
        /// </summary>
        SqlCommonTableExpression BuildParsedDataCte(
            SsisExcelSourceTransformation transformation)
        {
            var columns = BuildParsedColumns(transformation);
            var fromClause = Sql.FromClause(
                true,
                new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(ExcelRawDataCteName), null) });

            var selectBody = Sql.SelectBody(null, columns, new SqlSelectBodyClause[] { fromClause });
            var selectStmt = Sql.Select(selectBody);

            return Sql.CommonTableExpression(Sql.SimpleName(ParsedDataCteName), selectStmt, aas: true);
        }

        /// <summary>
        /// Builds the projection list for the parsed-data CTE. When the SSIS model declares
        /// columns, each contributes an aliased typed-cast expression; otherwise the CTE
        /// degrades to a SELECT * passthrough so the model still produces rows.
        /// </summary>
        SqlExpr[] BuildParsedColumns(SsisExcelSourceTransformation transformation)
        {
            // With no declared output columns, parsed_data selects * from excel_raw_data, so the
            // model exposes only the raw data column.
            if (!transformation.OutputColumns.Any())
            {
                return [Sql.SingleNameExpr("*")];
            }

            return transformation.OutputColumns
                .Select(col =>
                {
                    // The source is read through TableColumnReference when it is set and through
                    // Name otherwise, while the alias is always Name; a column named Amount with
                    // reference F3 reads F3 and outputs Amount.
                    var dataAccess = ExcelSourceSqlBuilder.BuildDataColumnAccess(
                        col.TableColumnReference ?? col.Name);
                    var typedExpr = BuildTypedExpression(dataAccess, col.DataType);
                    return (SqlExpr)Sql.ExprAlias(
                        typedExpr,
                        Sql.AsClause(Sql.SimpleName(col.Name), true));
                })
                .ToArray();
        }

        /// <summary>
        /// All five type sets compare names without regard to case and share no entries, so at most
        /// one matches. Every numeric name, integer types included, maps to TRY_TO_DOUBLE.
        /// </summary>
        static readonly System.Collections.Generic.HashSet<string> NumericDataTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "NUMBER", "NUMERIC", "DECIMAL", "INTEGER", "INT", "BIGINT", "SMALLINT", "TINYINT",
            "FLOAT", "DOUBLE", "REAL"
        };

        static readonly System.Collections.Generic.HashSet<string> TimestampDataTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "TIMESTAMP", "TIMESTAMP_NTZ", "TIMESTAMP_LTZ", "TIMESTAMP_TZ", "DATETIME"
        };

        static readonly System.Collections.Generic.HashSet<string> DateDataTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "DATE"
        };

        static readonly System.Collections.Generic.HashSet<string> TimeDataTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "TIME"
        };

        static readonly System.Collections.Generic.HashSet<string> BooleanDataTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "BOOLEAN", "BOOL"
        };

        /// <summary>
        /// Choose the TRY_TO_* wrapper matching the SSIS data type. Type-less or unrecognised
        /// types fall back to the raw expression.
        /// </summary>
        static SqlExpr BuildTypedExpression(SqlExpr dataAccess, string? dataType)
        {
            // A null or empty type leaves the raw access expression uncast.
            if (string.IsNullOrEmpty(dataType))
            {
                return dataAccess;
            }

            // For example, "int" matches this set and yields TRY_TO_DOUBLE(access).
            if (NumericDataTypes.Contains(dataType))
            {
                return BuildTryToFunctionExpression("TRY_TO_DOUBLE", dataAccess);
            }

            if (TimestampDataTypes.Contains(dataType))
            {
                return BuildTryToFunctionExpression("TRY_TO_TIMESTAMP", dataAccess);
            }

            if (DateDataTypes.Contains(dataType))
            {
                return BuildTryToFunctionExpression("TRY_TO_DATE", dataAccess);
            }

            if (TimeDataTypes.Contains(dataType))
            {
                return BuildTryToFunctionExpression("TRY_TO_TIME", dataAccess);
            }

            if (BooleanDataTypes.Contains(dataType))
            {
                return BuildTryToFunctionExpression("TRY_TO_BOOLEAN", dataAccess);
            }

            // Unrecognised types such as VARCHAR are passed through without a cast.
            return dataAccess;
        }

        /// <summary>
        /// Wraps the inner expression as the only argument of the named function, for example
        /// TRY_TO_DATE(access).
        /// </summary>
        static SqlFunctionExpr BuildTryToFunctionExpression(string functionName, SqlExpr innerExpression)
        {
            var argList = Sql.ArgumentList(Sql.Argument(innerExpression));
            return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), argList);
        }

        /// <summary>
        /// Builds: SELECT * FROM parsed_data
        /// </summary>
        SqlSelect BuildFinalSelect()
        {
            var singleExprSeq = Sql.SingleNameExpr("*");
            var fromClause = Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(ParsedDataCteName), null) });

            var selectBody = Sql.SelectBody(null, new SqlExpr[] { singleExprSeq }, new SqlSelectBodyClause[] { fromClause });

            return Sql.Select(selectBody);
        }

        void ReportAccessModeInfo(SsisExcelSourceTransformation transformation, IEtlIrToDbtContext ctx)
        {
            // Any AccessMode other than 1, 2 or 3, including 0, is described as "Table or View".
            var accessModeDescription = transformation.AccessMode switch
            {
                1 => "Table name from variable",
                2 => "SQL Command",
                3 => "SQL Command from variable",
                _ => "Table or View"
            };

            // One accessMode entry is registered against the component Id on each translation.
            ctx.AssessmentReportsServiceForContainer.RegisterAdditionalInfo(
                transformation.Id, "accessMode", accessModeDescription);

            if (transformation.AccessMode == 2 && !string.IsNullOrEmpty(transformation.SqlCommand))
            {
                ctx.AssessmentReportsServiceForContainer.RegisterAdditionalInfo(
                    transformation.Id, "Original SQL Command", transformation.SqlCommand);
            }
        }
    }
}
