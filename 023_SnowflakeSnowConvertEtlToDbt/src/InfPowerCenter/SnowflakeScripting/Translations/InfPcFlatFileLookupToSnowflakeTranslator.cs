/*
 * Translates a connected flat-file lookup into Snowflake SQL that reads the lookup's source from a
 * stage path through a file format. A read plan built from the flat-file source drives the choice
 * of path, and building it can also add file-format DDL to the context. Without a stage read, the
 * base class builds the FROM clause. With a runtime path, a pre-hook loads the staged rows into a
 * temp table through EXECUTE IMMEDIATE, and the FROM clause names that table. Otherwise the FROM
 * clause is a derived subquery over the stage, built from the same positional projection as the
 * pre-hook.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations
{
    /// <summary>
    /// Translates an InfPcConnectedFlatFileLookup whose source is read from a
    /// stage path through a File Format Object built from the source's
    /// flat-file attributes.
    /// </summary>
    [Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
    public class InfPcFlatFileLookupToSnowflakeTranslator : InfPcLookupToSnowflakeTranslator
    {
        [ImportingConstructor]
        public InfPcFlatFileLookupToSnowflakeTranslator(IEtlSqlProcessor sqlProcessor) : base(sqlProcessor)
        {
        }

        /// <summary>
        /// Used to match this translator to IR elements by full type name; it throws rather than
        /// return a null key.
        /// </summary>
        public override string TypeNameToApplyTo
        {
            get { return typeof(InfPcConnectedFlatFileLookup).FullName ?? throw new InvalidOperationException("FullName is null for InfPcConnectedFlatFileLookup"); }
        }

        protected override SqlFromClause BuildLookupSourceFromClause(
            InfPcConnectedLookup lookup,
            IInfPcEtlIrToSnowflakeContext ctx)
        {
            // The pre-hook method also calls RegisterReadPlan, so each call may add the file
            // format script to the context again.
            var readPlan = RegisterReadPlan(lookup, ctx);
            // A null plan means the lookup is not a flat-file lookup, has no flat-file source, or
            // the read plan could not be built.
            if (readPlan == null || !readPlan.HasStageRead)
            {
                return base.BuildLookupSourceFromClause(lookup, ctx);
            }
            // The pre-hook has already loaded the stage rows, so this path reads the temp table
            // under the same name that RuntimeLookupTempTableName gives the pre-hook. The table is
            // aliased as the sanitized source name, as the subquery path below is.
            if (readPlan.HasRuntimePath)
            {
                var tempRef = Sql.TableOrQueryFactor(
                    Sql.SimpleName(RuntimeLookupTempTableName(lookup)),
                    new ISqlTableFactorOption[] { Sql.AsCorrelationName(null, Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(lookup.Source))) });
                return Sql.FromClause(true, new SqlFromElement[] { tempRef });
            }
            // The plan is non-null here and has a stage read, so this returns the plan's own stage
            // path and file format name.
            var (boundStagePath, fileFormatName) = ResolveStageIdentifiers(readPlan, lookup, ctx);

            // Build subquery that projects the lookup's columns, each cast
            // to its target type and aliased, from the stage path.
            var subquerySelect = Sql.Select(
                Sql.SelectBody(
                    null,
                    BuildPositionalColumns(lookup),
                    new SqlSelectBodyClause[] { BuildStageFromClause(boundStagePath, fileFormatName) }));

            // This alias matches the temp-table path, so later column references resolve the same
            // way on either path.
            var subqueryName = EtlNameUtilities.SanitizeIdentifier(lookup.Source);
            var subquerySource = Sql.DerivedTableFactor(
                Sql.SubQuery(subquerySelect, true, true),
                new ISqlTableFactorOption[] { Sql.AsCorrelationName(null, Sql.SimpleName(subqueryName)) });

            return Sql.FromClause(true, new SqlFromElement[] { subquerySource });
        }

        protected override System.Collections.Generic.IEnumerable<Miberia.AnsiSql.AST.ISqlStatement> BuildSourceSpecificPreHooks(
            InfPcConnectedLookup lookup,
            IInfPcEtlIrToSnowflakeContext ctx)
        {
            // Register the attribute-based format before checking for a
            // runtime path.
            var readPlan = RegisterReadPlan(lookup, ctx);
            // Only the runtime-path case needs a pre-hook; every other case yields an empty
            // sequence, and the FROM clause reads the stage directly or falls back to the base
            // class.
            if (readPlan == null || !readPlan.HasStageRead || !readPlan.HasRuntimePath)
            {
                return Array.Empty<ISqlStatement>();
            }

            var selectQuery = Sql.Select(
                Sql.SelectBody(
                    null,
                    BuildPositionalColumns(lookup),
                    new SqlSelectBodyClause[] { BuildStageFromClause(readPlan.StagePathName, readPlan.FileFormatName) }));

            // Flatten the query into one line with single spaces, replace its
            // variable tokens with placeholders and load the result into a
            // temp table.
            var (normalizedQuery, placeholders) = SqlPlaceholderUtils.SubstituteVariableTokens(
                SqlWhitespace.Replace(DbtSqlFormatter.FormatSqlQuery(selectQuery), " ").Trim().TrimEnd(';'));
            // This temp table name must stay equal to the one built in
            // BuildLookupSourceFromClause, or the lookup's FROM clause will name a table that was
            // never created.
            return new[] { InfPcSourceQualifierTranslatorBase.BuildExecuteImmediateTempTableFromPlaceholders(
                RuntimeLookupTempTableName(lookup),
                normalizedQuery,
                placeholders,
                ctx.VariableDefinitions) };
        }

        /// <summary>
        /// Returns null for any lookup that is not an InfPcConnectedFlatFileLookup or has no
        /// FlatFileSource. The DDL is added only when a plan exists and produces non-null DDL.
        /// </summary>
        private static InfPcFlatFileReadPlan RegisterReadPlan(
            InfPcConnectedLookup lookup,
            IInfPcEtlIrToSnowflakeContext ctx)
        {
            if (!(lookup is InfPcConnectedFlatFileLookup flatFileLookup)
                || flatFileLookup.FlatFileSource == null)
            {
                return null;
            }

            var readPlan = InfPcFlatFileReadPlan.For(flatFileLookup.FlatFileSource, ctx.MappingName, ctx.FolderName);
            var createFileFormatSql = readPlan?.BuildFileFormatDdl();
            if (createFileFormatSql != null)
            {
                ctx.AddFileFormatScript(createFileFormatSql);
            }
            return readPlan;
        }

        protected override System.Collections.Generic.IEnumerable<Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers.PendingEwi> CollectSourceSpecificEwis(
            InfPcConnectedLookup lookup,
            IInfPcEtlIrToSnowflakeContext ctx)
        {
            // This builds the plan without registering it, so no file format script is added here;
            // it is used only to choose which EWIs to report.
            var readPlan = InfPcFlatFileReadPlan.For(
                (lookup as InfPcConnectedFlatFileLookup)?.FlatFileSource,
                ctx.MappingName,
                ctx.FolderName);
            // When a plan exists, its own disclosures are reported instead of the generic mapping
            // EWI.
            if (readPlan != null)
            {
                return readPlan.Disclosures;
            }

            // The plan is null at this point, so the identifiers always come from the fallback
            // names derived from the lookup's source.
            var (externalPath, formatRef) = ResolveStageIdentifiers(readPlan, lookup, ctx);
            return new[]
            {
                new Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers.PendingEwi(
                    Miberia.Snow.Issues.IssueName.LookupFlatFileSourceMapped,
                    new object[] { externalPath, formatRef }),
            };
        }

        /// <summary>
        /// Returns the plan's bound names only when the plan exists and has a stage read. Otherwise
        /// it derives a stage path variable from the source name, and a format name from the
        /// folder, mapping and source names.
        /// </summary>
        private static (string ExternalPath, string FormatReference) ResolveStageIdentifiers(
            InfPcFlatFileReadPlan readPlan,
            InfPcConnectedLookup lookup,
            IInfPcEtlIrToSnowflakeContext ctx)
        {
            // Prefer the read plan's bound stage path and file format; fall
            // back to names derived from the lookup's source.
            if (readPlan != null && readPlan.HasStageRead)
            {
                return (readPlan.StagePathName, readPlan.FileFormatName);
            }

            var externalPath = FlatFileStageHelper.BuildStagePathVariableName(lookup.Source);
            var formatReference = FlatFileStageHelper.ComposeFileFormatName(ctx.FolderName, ctx.MappingName, lookup.Source);
            return (externalPath, formatReference);
        }

        /// <summary>
        /// For a lookup named LKP_CUST, this sanitizes "tmp_flat_file_lookup_LKP_CUST".
        /// </summary>
        private static string RuntimeLookupTempTableName(InfPcConnectedLookup lookup)
        {
            return EtlNameUtilities.SanitizeIdentifier("tmp_flat_file_lookup_" + lookup.Name);
        }

        // Builds `$<n>::<type> AS <column.Name>` for each of the lookup's
        // declared columns. Shared between the subquery FROM clause and the
        // pre-hook SELECT body so the two paths produce identical SQL text.
        private static SqlExpr[] BuildPositionalColumns(InfPcConnectedLookup lookup)
        {
            // The columns keep their declared order, so each position number matches the field's
            // position in the staged file.
            return lookup.LookupColumns
                .Select((column, index) =>
                {
                    // Snowflake numbers staged-file columns from 1 while Select's index starts at
                    // 0, so the third column becomes $3.
                    SqlSingleNameExpr positionalExpr = Sql.SingleNameExpr($"${index + 1}");
                    var dataType = BuildPositionalCastType(
                        column.DataType,
                        column.Precision,
                        column.Scale);
                    var cast = Sql.ExplicitCast(positionalExpr, dataType);
                    var alias = Sql.AsClause(
                        Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(column.Name)),
                        aas: true);
                    return Sql.ExprAlias(cast, alias);
                })
                .Cast<SqlExpr>()
                .ToArray();
        }

        /// <summary>
        /// NUMBER targets are sized here with an explicit precision and scale; every other type is
        /// sized by InfPcDataTypeMapping.
        /// </summary>
        private static SqlDataType BuildPositionalCastType(string dataType, int precision, int scale)
        {
            if (InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(dataType) == "NUMBER")
            {
                // A precision of zero or less becomes 38 while the scale passes through unchanged,
                // so precision 0 with scale 4 gives NUMBER(38, 4).
                int safePrecision = precision > 0 ? precision : 38;
                return Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.NUMBER),
                    Sql.DataTypeSize(
                        Sql.LiteralPrecision(safePrecision),
                        comma: true,
                        Sql.LiteralPrecision(scale)));
            }

            // For other types InfPcDataTypeMapping already handles
            // defaults; reuse it so we don't drift.
            return InfPcDataTypeMapping.BuildSizedSnowflakeType(dataType, precision, scale);
        }

        /// <summary>
        /// Both the subquery path and the pre-hook read the stage through this one builder, so
        /// their FROM clauses stay identical.
        /// </summary>
        private static SqlFromClause BuildStageFromClause(string boundStagePath, string fileFormatName)
        {
            return InfPcFlatFileReadPlan.BuildBoundLandStageFromClause(boundStagePath, fileFormatName);
        }

        /// <summary>
        /// Every run of whitespace, newlines included, becomes one space, which turns the formatted
        /// multi-line SELECT into the single-line text that the pre-hook passes to placeholder
        /// substitution.
        /// </summary>
        private static readonly Regex SqlWhitespace = new Regex(@"\s+", RegexOptions.Compiled);
    }
}
