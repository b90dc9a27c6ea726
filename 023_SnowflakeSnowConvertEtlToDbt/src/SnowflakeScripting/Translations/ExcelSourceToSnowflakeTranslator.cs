/*
 * Turns an SSIS Excel source into a Snowflake CTE that selects from an Excel-reading UDF called as
 * a table function. Translate accepts only access mode 0 and registers the UDF asset with the
 * optional tracker. It then derives a stage-file-path variable name from the element Id and builds
 * the typed projection and the UDF call. At run time the UDF gets the file path from
 * GetControlVariableUDF, looked up by that same variable name, so RegisterStageFilePathVariable
 * must add a synthetic variable with exactly that name. Two EWIs ask the user to map the variable
 * and to stage the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations
{
    [Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
    public class ExcelSourceToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
    {
        private const string ExcelSourceUdfAssetName = "EXCEL_SOURCE_UDF";
        private const string ExcelSourceUdfName = "excel_source_udf";
        /// <summary>
        /// Null when no tracker is exported, because the import allows a default; asset
        /// registration is then skipped.
        /// </summary>
        private readonly IEtlConfigurationAssetTracker? assetTracker;

        [ImportingConstructor]
        public ExcelSourceToSnowflakeTranslator(
            [Import(AllowDefault = true)] IEtlConfigurationAssetTracker? assetTracker = null)
        {
            this.assetTracker = assetTracker;
        }

        /// <summary>
        /// The translator is chosen for an element by matching this full type name.
        /// </summary>
        public override string TypeNameToApplyTo => typeof(SsisExcelSourceTransformation).FullName!;

        public override SnowflakeTranslationResult Translate(
            Models.Transformation transformation,
            ISsisSnowflakeScriptContext context)
        {
            if (transformation is not SsisExcelSourceTransformation excel)
                return UnsupportedStub(transformation, context);

            // Only OpenRowset (sheet by name, access mode 0) is translated; every other access mode
            // becomes a stub and registers no asset.
            if (excel.AccessMode != 0)
            {
                context.Logger.LogInformation(
                    "Excel source {Name} uses non-OpenRowset access mode {Mode}; emitting unsupported stub",
                    excel.Name, excel.AccessMode);
                return UnsupportedStub(excel, context);
            }

            assetTracker?.RegisterAsset(ExcelSourceUdfAssetName);

            // Each backslash-separated segment of the Id is sanitized, the segments are joined
            // with underscores, and a suffix is added. For example, an Id of Pkg\Flow\Src gives
            // Pkg_Flow_Src_stage_file_path if sanitizing leaves those segments unchanged.
            var stageFilePathVarName =
                $"{string.Join("_", excel.Id.Split('\\').Select(SsisNameUtilities.SanitizeName))}_stage_file_path";
            // The scope is the name of the first DAG node's element. It falls back to "Package"
            // when the pipeline has no nodes or that node has no element.
            var pkgName = context.DagPipeline.Nodes.FirstOrDefault()?.Element?.Name ?? "Package";

            var cteName = context.GenerateCteName(transformation);
            var typedColumns = BuildTypedColumns(excel);
            var udfCall = BuildExcelSourceUdfCall(excel, stageFilePathVarName);

            // The query has the shape SELECT <typed columns> FROM (excel_source_udf(...)) AS
            // excel_raw. The UDF call is wrapped in parentheses and used as a table function
            // factor.
            var query = Sql.Select(Sql.SelectBody(
                null,
                typedColumns,
                new SqlSelectBodyClause[]
                {
                    Sql.FromClause(true, new SqlFromElement[]
                    {
                        Sql.TableFunctionFactor(
                            Sql.ParenthesizedExpr(new SqlExpr[] { udfCall }),
                            new ISqlTableFactorOption[] { Sql.AsCorrelationName(true, Sql.SimpleName("excel_raw")) })
                    })
                }));

            var cte = CreateCte(cteName, query);

            // The variable name here must match the literal that BuildExcelSourceUdfCall passed to
            // GetControlVariableUDF; otherwise the lookup at run time finds no value.
            RegisterStageFilePathVariable(context, excel, stageFilePathVarName, pkgName);
            var ewis = BuildStagingEwis(excel, stageFilePathVarName);

            return SnowflakeTranslationResult.FromCteWithEwis(cte, ewis);
        }

        private static void RegisterStageFilePathVariable(
            IEtlIrToSnowflakeContext context,
            SsisExcelSourceTransformation excel,
            string stageFilePathVarName,
            string scope)
        {
            // The value is the stage path that BuildStageFilePath computes from the file name. The
            // variable is typed VARCHAR, flagged as a project variable, and scoped to the package
            // name.
            var stageFilePathVariable = new EtlSyntheticVariableDefinition
            {
                Id = stageFilePathVarName,
                Name = stageFilePathVarName,
                DataType = "VARCHAR",
                Value = BuildStageFilePath(excel),
                Scope = scope,
                Namespace = string.Empty,
                IsParameter = false,
                IsProjectVariable = true,
                ScopeHierarchy = []
            };
            context.AddSyntheticVariable(stageFilePathVariable);
        }

        /// <summary>
        /// The first EWI names the variable to map. The second gives the source file path, or
        /// "unknown" when FileName is null.
        /// </summary>
        private static List<SnowflakeTranslationEwi> BuildStagingEwis(
            SsisExcelSourceTransformation excel,
            string stageFilePathVarName)
        {
            return
            [
                new SnowflakeTranslationEwi(
                    excel.Name,
                    $"Excel source stage file path variable '{stageFilePathVarName}' requires manual mapping."),
                new SnowflakeTranslationEwi(
                    excel.Name,
                    $"Excel file must be staged to Snowflake. Original path: {excel.FileName ?? "unknown"}")
            ];
        }

        private static SqlFunctionExpr BuildExcelSourceUdfCall(
            SsisExcelSourceTransformation excel,
            string stageFilePathVarName)
        {
            // A missing sheet name defaults to "Sheet1". The header row is passed through
            // unchanged as a literal.
            var sheetNameLiteral = excel.SheetName ?? "Sheet1";
            var headerRowLiteral = excel.HeaderRow;

            // This builds GetControlVariableUDF('<variable name>', :scope), where scope is a host
            // parameter.
            var stageFilePathCall = Sql.FunctionExpr(
                Sql.SingleNameExpr("GetControlVariableUDF"),
                Sql.ArgumentList(new SqlArgumentBase[]
                {
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(stageFilePathVarName))),
                    Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr("scope")))
                }));

            // The UDF arguments are, in order, the resolved stage path, the sheet name and the
            // header row.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(ExcelSourceUdfName),
                Sql.ArgumentList(new SqlArgumentBase[]
                {
                    Sql.Argument(stageFilePathCall),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(sheetNameLiteral))),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(headerRowLiteral)))
                }));
        }

        private static SqlExpr[] BuildTypedColumns(SsisExcelSourceTransformation excel)
        {
            // With no output columns the projection falls back to SELECT *, so the UDF's raw shape
            // passes through untyped.
            if (!excel.OutputColumns.Any())
                return [Sql.SingleNameExpr("*")];

            return [.. excel.OutputColumns.Select(col =>
            {
                // The value is read by TableColumnReference, falling back to Name, but it is
                // always aliased to the sanitized Name. For example, a reference "F1" with name
                // "Amount" reads F1 and outputs Amount.
                var columnName = col.TableColumnReference ?? col.Name;
                var aliasName = EtlNameUtilities.SanitizeIdentifier(col.Name, true);
                var typedExpr = BuildTypedExpression(ExcelSourceSqlBuilder.BuildDataColumnAccess(columnName), col.DataType);
                return (SqlExpr)Sql.ExprAlias(typedExpr, Sql.AsClause(Sql.SimpleName(aliasName), true));
            })];
        }

        /// <summary>
        /// All the type sets compare case-insensitively, so "int" and "INT" both match.
        /// </summary>
        private static readonly HashSet<string> NumericDataTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "NUMBER", "NUMERIC", "DECIMAL", "INTEGER", "INT", "BIGINT", "SMALLINT", "TINYINT",
            "FLOAT", "DOUBLE", "REAL"
        };

        private static readonly HashSet<string> TimestampDataTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "TIMESTAMP", "TIMESTAMP_NTZ", "TIMESTAMP_LTZ", "TIMESTAMP_TZ", "DATETIME"
        };

        private static readonly HashSet<string> DateDataTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "DATE"
        };

        private static readonly HashSet<string> TimeDataTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "TIME"
        };

        private static readonly HashSet<string> BooleanDataTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "BOOLEAN", "BOOL"
        };

        /// <summary>
        /// An empty type, or one in no set (such as VARCHAR), returns the raw access unchanged.
        /// Every numeric type, integers included, goes through TRY_TO_DOUBLE. The TRY_ functions
        /// return NULL rather than failing when a cell does not convert.
        /// </summary>
        private static SqlExpr BuildTypedExpression(SqlExpr dataAccess, string? dataType)
        {
            if (string.IsNullOrEmpty(dataType))
                return dataAccess;

            if (NumericDataTypes.Contains(dataType))
                return BuildTryToFunction("TRY_TO_DOUBLE", dataAccess);

            if (TimestampDataTypes.Contains(dataType))
                return BuildTryToFunction("TRY_TO_TIMESTAMP", dataAccess);

            if (DateDataTypes.Contains(dataType))
                return BuildTryToFunction("TRY_TO_DATE", dataAccess);

            if (TimeDataTypes.Contains(dataType))
                return BuildTryToFunction("TRY_TO_TIME", dataAccess);

            if (BooleanDataTypes.Contains(dataType))
                return BuildTryToFunction("TRY_TO_BOOLEAN", dataAccess);

            return dataAccess;
        }

        private static SqlFunctionExpr BuildTryToFunction(string functionName, SqlExpr innerExpression)
        {
            var args = Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(innerExpression) });
            return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), args);
        }

        private static string BuildStageFilePath(SsisExcelSourceTransformation excel)
        {
            var fileName = ExtractFileNameOnly(excel.FileName);
            return $"@{excel.StageName}/{fileName}";
        }

        private static string ExtractFileNameOnly(string? filePath)
        {
            // A null or empty path falls back to "excel_file.xlsx".
            if (string.IsNullOrEmpty(filePath))
                return "excel_file.xlsx";

            var lastBackslash = filePath.LastIndexOf('\\');
            var lastForwardSlash = filePath.LastIndexOf('/');
            // Both separator styles are handled; Max picks whichever appears last, and the result
            // is -1 when neither occurs.
            var lastSeparator = Math.Max(lastBackslash, lastForwardSlash);

            var fileName = lastSeparator >= 0 ? filePath[(lastSeparator + 1)..] : filePath;
            // A path ending in a separator, such as "dir/", leaves an empty name and also falls
            // back to "excel_file.xlsx".
            return string.IsNullOrEmpty(fileName) ? "excel_file.xlsx" : fileName;
        }
    }
}
