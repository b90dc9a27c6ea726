/*
 * Turns a DataStage sequential-file source into two dbt artifacts: a staging model whose select
 * reads the file's fields by position from a bound land-stage path, and a Snowflake CSV
 * file-format script. The select and the script both use the same derived file-format name, so the
 * staging query can only run once the script has created that format. Delimiter and quote settings
 * are resolved once and feed both the compatibility issues attached to the select and the options
 * written into the script. Fixed-width sources go down a separate path that emits only a
 * NULL-column placeholder model carrying a not-supported issue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator
{
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class DsxSequentialFileSourceTranslator
        : BaseGenericTransformationTranslator<DsxSequentialFileSource>
    {
        // Snowflake CSV file-format options
        private const string FileFormatTypeOption = "TYPE";
        private const string CsvFormatType = "CSV";
        private const string FieldDelimiterOption = "FIELD_DELIMITER";
        private const string FieldEnclosedByOption = "FIELD_OPTIONALLY_ENCLOSED_BY";
        private const string SkipHeaderOption = "SKIP_HEADER";
        private const string EmptyFieldAsNullOption = "EMPTY_FIELD_AS_NULL";

        private const string TrueLiteral = "TRUE";

        // A header row skips exactly one row on read.
        private const string SkipOneHeaderRow = "1";

        /// <summary>
        /// Emitter singletons shared by every method here: Sql builds ANSI SQL nodes, and Sf builds
        /// Snowflake-specific ones such as the file-format statement.
        /// </summary>
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// The result order is the staging model first, then the file-format script; the
        /// fixed-width path returns only the model.
        /// </summary>
        protected override ITranslationResult[] Translate(
            DsxSequentialFileSource source,
            IEtlIrToDbtContext ctx)
        {
            // Fixed-width sources return early, so no file format is built and no delimiter issues
            // are raised for them.
            if (source.IsFixedWidth)
            {
                return TranslateFixedWidthNotSupported(source, ctx);
            }

            // 1) Resolve delimiter/qualifier values and any compatibility issues.
            string fieldDelimiterValue = DsxSchemaFormatOptions.ResolveFieldDelimiter(
                source.Delim, out string delimIssue);
            string fieldEnclosedByValue = DsxSchemaFormatOptions.ResolveFieldOptionallyEnclosedBy(
                source.Quote, out string quoteIssue);

            // 2) Build the select over the bound stage path with the file-format name.
            string boundStagePath = FlatFileStageHelper.BuildDsxBoundSourceLandStagePath(source.Name, source.FilePath);
            // This name is passed both to the stage call in the FROM clause and to the CREATE FILE
            // FORMAT DDL below, and the two must match. For example, a source named Orders yields
            // Orders_FILE_FORMAT, after sanitizing.
            string fileFormatName = EtlNameUtilities.SanitizeIdentifier(source.Name + "_FILE_FORMAT");
            SqlSelect selectStatement = BuildStagedSelect(source, boundStagePath, fileFormatName);

            // 3) Attach issues to the generated select.
            if (delimIssue != null)
            {
                // AddIssueToElement returns the annotated element, so the result must be
                // reassigned or the issue is lost. Delimiter and quote issues are raised
                // separately, so both can end up on the same select.
                selectStatement = ctx.AddIssueToElement(
                    selectStatement,
                    FlatFileStageIssues.SchemaFormatOptionUsesSfDefaultOrNeedsManualReview,
                    delimIssue);
            }
            if (quoteIssue != null)
            {
                selectStatement = ctx.AddIssueToElement(
                    selectStatement,
                    FlatFileStageIssues.SchemaFormatOptionUsesSfDefaultOrNeedsManualReview,
                    quoteIssue);
            }
            // A wildcard in the file path only adds an issue here; the stage path and the select
            // are built the same way as for a plain path.
            if (FlatFileStageHelper.HasWildcardFileSegment(source.FilePath))
            {
                selectStatement = ctx.AddIssueToElement(
                    selectStatement,
                    FlatFileStageIssues.SequentialFileSourceWildcardPattern,
                    source.Name,
                    source.FilePath);
            }

            // 4) Create the staging model.
            var stagingModel = new FlatFileStagingQueryForDbt(
                selectStatement,
                ctx.GetModelName(source),
                source,
                new DbtArtifactMetadata());

            // 5) Emit the file-format script.
            string fileFormatDdl = BuildFileFormatDdl(
                fileFormatName,
                fieldDelimiterValue,
                fieldEnclosedByValue,
                source.HeaderRow);
            // The returned script carries the same fileFormatName, so it can be matched with the
            // model's stage call.
            var fileFormatResult = new FileFormatScriptResult(fileFormatName, fileFormatDdl);

            return new ITranslationResult[] { stagingModel, fileFormatResult };
        }

        private static ITranslationResult[] TranslateFixedWidthNotSupported(
            DsxSequentialFileSource source,
            IEtlIrToDbtContext ctx)
        {
            // Fixed-width stage reads are not supported; emit NULL columns as a placeholder.
            SqlExpr[] nullColumns = source.OutputColumns.Select(col =>
                (SqlExpr)Sql.ExprAlias(
                    Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
                    Sql.AsClause(
                        Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(col.Name)),
                        aas: true)
                )).ToArray();

            // A null clause list leaves the select without a FROM, so the placeholder reads
            // nothing and just has the expected column shape.
            SqlSelectBody selectBody = Sql.SelectBody(null, nullColumns, null);
            ICompound selectStatement = Sql.Select(selectBody);
            // The issue names the source so the manual-review note points to the stage that was
            // replaced by NULLs.
            selectStatement = ctx.AddIssueToElement(
                selectStatement,
                FlatFileStageIssues.SequentialFileSourceFixedWidthNotSupported,
                source.Name);

            var model = new FlatFileStagingQueryForDbt(
                selectStatement,
                ctx.GetModelName(source),
                source,
                new DbtArtifactMetadata());

            return new ITranslationResult[] { model };
        }

        /// <summary>
        /// Maps each output column, in order, to the file field at the same position, so the column
        /// order in OutputColumns decides which field feeds which alias. For example, columns [ID,
        /// NAME] become $1 AS ID, $2 AS NAME, with names quoted only if QuoteIfNeeded requires it.
        /// </summary>
        private static SqlExpr[] BuildPositionalColumns(DsxSequentialFileSource source)
        {
            return source.OutputColumns
                .Select((col, index) =>
                {
                    // index is zero-based, while staged-file field references start at $1, hence
                    // the +1.
                    var exprName = Sql.SingleNameExpr((SqlIdent)$"${index + 1}");
                    string acqRef = DsxSqlIdentifiers.QuoteIfNeeded(col.Name);
                    SqlAsClause asClause = Sql.AsClause(Sql.SimpleName((SqlIdent)acqRef), aas: true);
                    return (SqlExpr)Sql.ExprAlias(exprName, asClause);
                })
                .ToArray();
        }

        private static SqlSelect BuildStagedSelect(
            DsxSequentialFileSource source,
            string boundStagePath,
            string fileFormatName)
        {
            // The stage read is the only FROM element, and the bound path and file-format name are
            // the ones Translate derived.
            SqlTableOrQueryFactor landStageCall = FlatFileStageHelper.BuildBoundLandStageCall(boundStagePath, fileFormatName);

            SqlFromClause fromClause = Sql.FromClause(
                true,
                new SqlFromElement[] { landStageCall });
            SqlSelectBody selectBody = Sql.SelectBody(
                null,
                BuildPositionalColumns(source),
                new SqlSelectBodyClause[] { fromClause });

            return Sql.Select(selectBody);
        }

        /// <summary>
        /// Options are emitted in a fixed order: TYPE, then the optional delimiter and enclosure,
        /// then SKIP_HEADER, then EMPTY_FIELD_AS_NULL. A null delimiter or enclosure drops that
        /// option, so Snowflake's default applies.
        /// </summary>
        private static string BuildFileFormatDdl(
            string fileFormatName,
            string fieldDelimiter,
            string fieldOptionallyEnclosedBy,
            bool headerRow)
        {
            var nameValues = new List<SqlNameExprValue>();

            // TYPE='CSV' is always written, because all delimited sources are read as CSV.
            nameValues.Add(Sf.NameExprValue(
                Sql.SimpleName((SqlIdent)FileFormatTypeOption),
                equal: true,
                Sql.LiteralExpr(Sql.Literal(CsvFormatType))));
            if (fieldDelimiter != null)
            {
                nameValues.Add(Sf.NameExprValue(
                    Sql.SimpleName((SqlIdent)FieldDelimiterOption),
                    equal: true,
                    Sql.LiteralExpr(Sql.Literal(fieldDelimiter))));
            }

            if (fieldOptionallyEnclosedBy != null)
            {
                nameValues.Add(Sf.NameExprValue(
                    Sql.SimpleName((SqlIdent)FieldEnclosedByOption),
                    equal: true,
                    Sql.LiteralExpr(Sql.Literal(fieldOptionallyEnclosedBy))));
            }

            // A header row -> SKIP_HEADER=1; otherwise SKIP_HEADER is omitted.
            if (headerRow)
            {
                // SKIP_HEADER and TRUE are built as name expressions rather than string literals,
                // so they print unquoted, as Snowflake expects for numeric and boolean options.
                nameValues.Add(Sf.NameExprValue(
                    Sql.SimpleName((SqlIdent)SkipHeaderOption),
                    equal: true,
                    Sql.SingleNameExpr((SqlIdent)SkipOneHeaderRow)));
            }

            // EMPTY_FIELD_AS_NULL=TRUE is always set, so empty fields load as NULL rather than as
            // empty strings.
            nameValues.Add(Sf.NameExprValue(
                Sql.SimpleName((SqlIdent)EmptyFieldAsNullOption),
                equal: true,
                Sql.SingleNameExpr((SqlIdent)TrueLiteral)));

            // IF NOT EXISTS with no OR REPLACE means rerunning the script leaves an existing
            // format with this name unchanged, even if the options differ.
            var stmt = Sf.CreateFileFormat(
                name: Sql.SimpleName((SqlIdent)fileFormatName),
                orReplace: null,
                temporary: null,
                ifNotExist: Sql.IfNotExists(),
                options: nameValues.ToArray());

            // The statement is built here and holds no comments; trailing whitespace is trimmed, so
            // the script text stays stable across runs.
            return Miberia.Snow.Common.CommonUtils.PrettyPrint(
                Sf.Stat(stmt),
                null).TrimEnd();
        }
    }
}
