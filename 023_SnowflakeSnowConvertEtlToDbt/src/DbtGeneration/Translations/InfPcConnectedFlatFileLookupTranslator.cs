using System;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// Translates an Infa Power Center connected FILE lookup transformation
    /// (a Lookup with a Flat File Source) to a DBT model SELECT statement.
    ///
    /// Two source shapes produce two SQL bodies:
    ///
    ///   * a file with a staged read: the positional columns
    ///     (<c>$1</c>, <c>$2</c>, ...) of the staged file, cast to the
    ///     Infa-derived types and aliased to the lookup column names.
    ///
    ///   * a file without a staged read (e.g. fixed width): one
    ///     <c>NULL</c> per lookup column, so the model keeps the lookup's
    ///     shape.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class InfPcConnectedFlatFileLookupTranslator : InfPcConnectedLookupTranslator
    {
        /// <summary>
        /// Prefix for positional column references into a staged file, e.g. $1.
        /// </summary>
        private const string PositionalColumnPrefix = "$";

        [ImportingConstructor]
        public InfPcConnectedFlatFileLookupTranslator(IEtlSqlProcessor sqlProcessor)
            : base(sqlProcessor)
        {
        }

        public override string TypeNameToApplyTo => typeof(InfPcConnectedFlatFileLookup).FullName;

        // The staging artifact is emitted by AppendAdditionalArtifacts instead.
        protected override bool ShouldEmitLookupTableSourceEntry => false;

        /// <summary>
        /// The lookup reads from the flat-file staging model of its source rather than from the
        /// source table itself.
        /// </summary>
        protected override SqlFromElement CreateLookupSourceFromFactor(
            InfPcConnectedLookup transformation,
            IEtlIrToDbtContext ctx)
            => CreateTableRef(transformation.Source, ReferencedModelKind.FlatFileStaging, ctx);

        protected override ITranslationResult[] AppendAdditionalArtifacts(
            InfPcConnectedLookup transformation,
            IEtlIrToDbtContext ctx,
            ITranslationResult[] results)
        {
            // The plan decides whether the file gets a staged read; without
            // one, the staging artifact falls back to a NULL-per-column select.
            var plan = InfPcFlatFileReadPlan.For(
                (transformation as InfPcConnectedFlatFileLookup)?.FlatFileSource,
                ctx.CurrentContextName, ((IInfPcDbtOverrideContext)ctx).FolderName);
            // The staging artifact is built whether or not a plan exists, so every FILE lookup
            // gets a staging model.
            var staging = BuildFlatFileStagingArtifact(plan, transformation, ctx);

            // When the plan yields a file format DDL, it is emitted alongside
            // the staging artifact.
            var ddl = plan?.BuildFileFormatDdl();
            // No DDL comes back either when the plan is null or when it yields no file format
            // script; in both cases only the staging artifact is appended.
            if (ddl is null)
            {
                return results.Append(staging).ToArray();
            }

            return results
                .Append(staging)
                .Append(new FileFormatScriptResult(plan.FileFormatName, ddl))
                .ToArray();
        }

        /// <summary>
        /// Builds the staging model for the connected FILE lookup. The plan's
        /// pending issues are attached to its SELECT, and the artifact is
        /// included in the dataset sources.
        /// </summary>
        private static FlatFileStagingQueryForDbt BuildFlatFileStagingArtifact(
            InfPcFlatFileReadPlan plan,
            InfPcConnectedLookup transformation,
            IEtlIrToDbtContext ctx)
        {
            // A null plan takes the staged branch, not the NULL fallback; only a plan that
            // explicitly reports no stage read yields the placeholder select.
            var select = plan is { HasStageRead: false }
                ? BuildFixedWidthSelect(transformation)
                : BuildBoundStagedSelect(plan, transformation, ctx);

            // Pending disclosures from the plan are attached to the select.
            foreach (var pending in plan?.Disclosures ?? Array.Empty<InfPowerCenter.SqlHelpers.PendingEwi>())
            {
                // AddIssueToElement returns the element to use from then on, so each pending issue
                // is chained onto the result of the previous one. With no plan, no issues are
                // attached.
                select = ctx.AddIssueToElement(select, pending.Name, pending.Args);
            }

            FlatFileStagingQueryForDbt staging = new(
                select, transformation.Source, transformation,
                new DbtArtifactMetadata());

            // For a runtime stage path, the placeholders in the formatted SQL
            // are replaced with their Jinja form.
            if (plan is { HasRuntimePath: true })
            {
                // Only the replacement map is used here; the path placeholder itself was already
                // embedded in the select by BuildBoundStagedSelect.
                var (_, replacements) = plan.BuildDbtStagePathPlaceholder();
                // The select is formatted and its trailing semicolon stripped before the
                // placeholders are swapped, so the Jinja form lands in the final text and the raw
                // contents override the default rendering of the select.
                staging.RawContentsOverride = SqlPlaceholderUtils.ReplacePlaceholdersWithJinja(
                    DbtSqlFormatter.StripTrailingSemicolon(
                        DbtSqlFormatter.FormatSqlQuery(select, ctx.Logger)),
                    replacements,
                    (ctx as IContextWithVariables)?.AllDefinitions,
                    ctx.CurrentContextName);
            }

            return staging;
        }

        /// <summary>
        /// The staged read: the positional columns of the staged file, cast to
        /// the Infa-derived types and aliased to their sanitized upper-case
        /// Infa names, read through the bound land stage call with the file
        /// format of the plan.
        /// </summary>
        private static SqlSelect BuildBoundStagedSelect(
            InfPcFlatFileReadPlan plan,
            InfPcConnectedLookup transformation,
            IEtlIrToDbtContext ctx)
        {
            // The path and file format come from the plan; without a plan they
            // are built from the folder, context and source.
            var stageLandPath = plan?.BuildDbtStagePathPlaceholder().Item1
                ?? FlatFileStageHelper.BuildInfBoundSourceLandStagePath(
                    ((IInfPcDbtOverrideContext)ctx).FolderName, transformation.Source);
            // Without a plan, the file format name is composed from the folder, the context and
            // the source, so the same inputs always give the same name.
            var fileFormatName = plan?.FileFormatName
                ?? FlatFileStageHelper.ComposeFileFormatName(
                    ((IInfPcDbtOverrideContext)ctx).FolderName, ctx.CurrentContextName, transformation.Source);

            // Each positional column is cast to the Infa-declared type.
            var columns = transformation.LookupColumns
                .Select((column, index) =>
                {
                    // Positional columns are 1-based while the LINQ index is 0-based, so the first
                    // lookup column reads $1, the third reads $3. The list order of LookupColumns
                    // therefore has to match the column order of the file.
                    SqlExpr positional = Sql.SingleNameExpr((SqlIdent)($"{PositionalColumnPrefix}{index + 1}"));
                    var targetType = InfPcDataTypeMapping.BuildSizedSnowflakeType(
                        column.DataType, column.Precision, column.Scale);
                    var cast = Sql.ExplicitCast(positional, targetType);
                    // Both branches alias with the same sanitized upper-case name, so the staging
                    // model keeps the same column names whether or not the file is staged.
                    var aliasName = Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(column.Name, upperCase: true));
                    var alias = Sql.AsClause(aliasName, aas: true);
                    return Sql.ExprAlias(cast, alias);
                })
                .ToArray();

            // The bound land stage call is the only FROM source, so every column comes from the
            // staged file.
            SqlTableOrQueryFactor stageFactor = FlatFileStageHelper.BuildBoundLandStageCall(
                stageLandPath, fileFormatName);

            var fromClause = Sql.FromClause(
                from: true,
                tables: new SqlFromElement[] { stageFactor });

            var selectBody = Sql.SelectBody(
                null,
                columns,
                new SqlSelectBodyClause[] { fromClause });

            return Sql.Select(selectBody);
        }

        /// <summary>
        /// Fallback for a file without a staged read (e.g. fixed width): a
        /// <c>SELECT NULL AS C1, NULL AS C2, ...</c> without a FROM clause,
        /// shaped like the lookup columns.
        /// </summary>
        private static SqlSelect BuildFixedWidthSelect(InfPcConnectedLookup transformation)
        {
            var columns = transformation.LookupColumns
                .Select(col =>
                {
                    SqlExpr nullLiteral = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
                    var aliasName = Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(col.Name, upperCase: true));
                    var alias = Sql.AsClause(aliasName, aas: true);
                    return Sql.ExprAlias(nullLiteral, alias);
                })
                .ToArray();

            // The select has no FROM clause, so it yields exactly one row of NULLs. With no lookup
            // columns, the select list is empty.
            var selectBody = Sql.SelectBody(null, columns, null);
            return Sql.Select(selectBody);
        }
    }
}
