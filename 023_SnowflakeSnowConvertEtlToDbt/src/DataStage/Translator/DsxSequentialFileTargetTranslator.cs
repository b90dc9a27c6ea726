/*
 * Turns a DataStage sequential-file target into a table-materialized dbt model that selects the
 * target's input columns from its upstream chain. A post-hook then calls the copy_into_stage macro
 * to unload that table to a bound land-stage path. Delimiter, quote and record-delimiter settings
 * are resolved into optional macro arguments, and only non-default values are passed. Any
 * delimiter or quote issues are attached to the select. The macro definition is returned next to
 * the model so it is generated with it. Fixed-width targets produce only a NULL-column placeholder
 * with no post-hook.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator
{
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class DsxSequentialFileTargetTranslator
        : BaseGenericTransformationTranslator<DsxSequentialFileTarget>
    {
        // The default DataStage record delimiter ("\n") is omitted from the macro call so copy_into_stage uses Snowflake's default.
        private const string DefaultRecordDelimiter = "\n";

        /// <summary>
        /// One shared macro artifact is returned with every non-fixed-width target model.
        /// </summary>
        private static readonly CopyIntoStageMacro MacroInstance = new CopyIntoStageMacro();

        protected override ITranslationResult[] Translate(
            DsxSequentialFileTarget target,
            IEtlIrToDbtContext ctx)
        {
            if (target.IsFixedWidth)
            {
                return TranslateFixedWidthNotSupported(target, ctx);
            }

            // 1) Passthrough select over the inlined upstream chain.
            SqlExpr[] exprs = CreatePassthroughColumns(target);
            // The FROM clause comes from the incoming link; when TryCreate returns null, the
            // select is emitted with no FROM clause at all.
            SqlFromClause fromClause = CreateFromClause(target, ctx);
            SqlSelectBodyClause[] selectBodyClauses = fromClause is null
                ? Array.Empty<SqlSelectBodyClause>()
                : new SqlSelectBodyClause[] { fromClause };
            SqlSelectBody selectBody = Sql.SelectBody(
                null,
                exprs,
                selectBodyClauses);
            ICompound selectStatement = Sql.Select(selectBody);

            // 2) Resolve delimiter/qualifier values and attach issues for non-default configurations.
            string fieldDelimiterValue = DsxSchemaFormatOptions.ResolveFieldDelimiter(
                target.Delim, out string delimIssue);
            string fieldEnclosedByValue = DsxSchemaFormatOptions.ResolveFieldOptionallyEnclosedBy(
                target.Quote, out string quoteIssue);

            // 3) Emit the post-SQL hook that calls copy_into_stage with the resolved options.
            string recordDelimiterValue = ResolveRecordDelimiter(target);
            // Issues are attached before the model is created, so they travel with the select
            // inside the mart.
            if (delimIssue != null)
            {
                selectStatement = ctx.AddIssueToElement(
                    selectStatement,
                    FlatFileStageIssues.SequentialFileTargetSchemaFormatOptionNeedsManualReview,
                    delimIssue);
            }
            if (quoteIssue != null)
            {
                selectStatement = ctx.AddIssueToElement(
                    selectStatement,
                    FlatFileStageIssues.SequentialFileTargetSchemaFormatOptionNeedsManualReview,
                    quoteIssue);
            }

            // The same resolved delimiter and quote values that raised the issues above are passed
            // to the macro call.
            string postHookMacroCall = BuildPostHookMacroCall(
                FlatFileStageHelper.BuildDsxBoundTargetLandStagePath(target.Name, target.FilePath),
                fieldDelimiterValue,
                fieldEnclosedByValue,
                recordDelimiterValue,
                target.HeaderRow,
                target.Overwrite);

            string modelName = ctx.GetModelName(target);
            // Table materialization matters here because the post-hook unloads the model's stored
            // table after it is built.
            DbtArtifactMetadata metadata = new DbtArtifactMetadata(
                Materialization: DbtModelMaterialization.Table,
                PostHook: postHookMacroCall,
                PreHook: null);
            var mart = new MartQueryForDbt(selectStatement, modelName, target, metadata);

            // The shared MacroInstance is returned as a second artifact so the copy_into_stage
            // macro that the post-hook calls is emitted with the model.
            return new ITranslationResult[] { mart, MacroInstance };
        }

        /// <summary>
        /// The placeholder has no post-hook and returns no macro, so nothing is unloaded for
        /// fixed-width targets.
        /// </summary>
        private static ITranslationResult[] TranslateFixedWidthNotSupported(
            DsxSequentialFileTarget target,
            IEtlIrToDbtContext ctx)
        {
            // Fixed-width export is not supported; emit NULL columns as a placeholder.
            SqlExpr[] nullColumns = target.InputColumns.Select(col =>
                (SqlExpr)Sql.ExprAlias(
                    Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
                    Sql.AsClause(
                        Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(col.Name)),
                        aas: true)
                )).ToArray();

            // A null clause list gives a select without a FROM, which yields one row of NULLs with
            // the target's column names.
            SqlSelectBody selectBody = Sql.SelectBody(null, nullColumns, null);
            SqlSelect selectStatement = Sql.Select(selectBody);
            selectStatement = ctx.AddIssueToElement(
                selectStatement,
                FlatFileStageIssues.SequentialFileTargetFixedWidthNotSupported,
                target.Name);

            string modelName = ctx.GetModelName(target);
            DbtArtifactMetadata metadata = new DbtArtifactMetadata(
                Materialization: DbtModelMaterialization.Table);
            var mart = new MartQueryForDbt(selectStatement, modelName, target, metadata);

            return new ITranslationResult[] { mart };
        }

        private static SqlExpr[] CreatePassthroughColumns(DsxSequentialFileTarget target)
        {
            var exprs = new List<SqlExpr>();
            // Columns keep their InputColumns order, which becomes the column order of the
            // unloaded file.
            foreach (var col in target.InputColumns)
            {
                exprs.Add(
                    Sql.SingleNameExpr((SqlIdent)DsxSqlIdentifiers.QuoteIfNeeded(col.Name)));
            }
            return exprs.ToArray();
        }

        private static SqlFromClause CreateFromClause(
            DsxSequentialFileTarget target,
            IEtlIrToDbtContext ctx)
            => DsxIncomingFromClause.TryCreate(target, ctx);

        // The default DataStage record delimiter ("\n") returns null so copy_into_stage uses Snowflake's default.
        private static string ResolveRecordDelimiter(DsxSequentialFileTarget target)
        {
            // RecordDelimString takes precedence; RecordDelim is used only when RecordDelimString
            // is null.
            string rawValue = target.RecordDelimString ?? target.RecordDelim;

            // An empty value is treated like the default, so no record_delimiter argument is
            // written for it either.
            if (string.IsNullOrEmpty(rawValue) || rawValue == DefaultRecordDelimiter)
            {
                return null;
            }

            return rawValue;
        }

        // Builds the {{ copy_into_stage(...) }} macro call used as the model's post-SQL.
        private static string BuildPostHookMacroCall(
            string boundStagePath,
            string fieldDelimiter,
            string fieldOptionallyEnclosedBy,
            string recordDelimiter,
            bool headerRow,
            bool overwrite)
        {
            // The stage path is always the first, positional argument. It is wrapped in single
            // quotes without passing through EscapeForJinja, unlike the option values below.
            var args = new List<string>
            {
                "'" + boundStagePath + "'"
            };

            if (fieldDelimiter != null)
            {
                args.Add($"field_delimiter='{FlatFileStageHelper.EscapeForJinja(fieldDelimiter)}'");
            }
            if (fieldOptionallyEnclosedBy != null)
            {
                args.Add($"field_optionally_enclosed_by='{FlatFileStageHelper.EscapeForJinja(fieldOptionallyEnclosedBy)}'");
            }
            if (recordDelimiter != null)
            {
                args.Add($"record_delimiter='{FlatFileStageHelper.EscapeForJinja(recordDelimiter)}'");
            }
            // The header flag is always written, true or false, unlike the other options, which
            // are left out when they have no value.
            args.Add(headerRow ? "header=true" : "header=false");

            // overwrite is emitted only when false.
            if (!overwrite)
            {
                args.Add("overwrite=false");
            }

            // In the interpolated string, each {{ becomes a single {, so the result is, for
            // example, {{ copy_into_stage('path', field_delimiter=',', header=true) }} when
            // overwrite is true and no quote or record delimiter is set.
            return $"{{{{ copy_into_stage({string.Join(", ", args)}) }}}}";
        }
    }
}
