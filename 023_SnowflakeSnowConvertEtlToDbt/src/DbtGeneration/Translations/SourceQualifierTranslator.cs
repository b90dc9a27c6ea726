using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

using Snowflake.SnowConvert.EtlToDbt.Context;
namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translator for ETL Source Qualifier objects to DBT staging query artifacts.
/// </summary>
/// <remarks>
/// <para>
/// This translator converts Source Qualifier nodes from the ETL intermediate representation
/// into DBT staging queries (StagingQueryForDbt).
/// </para>
/// </remarks>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class SourceQualifierTranslator : InfPcSourceQualifierTranslatorBase
{
    /// <summary>
    /// Comment injected above the SQL body when the mapping-level 'Sql Query' override is present.
    /// </summary>
    private const string MappingLevelSqlQueryComment = "-- Mapping-level SQL Query override (from Source Qualifier 'Sql Query' property)";

    /// <summary>
    /// SourceLanguage (main dialect) configured for the conversion.
    /// </summary>
    private readonly SourceLanguage mainDialect;

    /// <summary>
    /// Initializes a new instance of the SourceQualifierTranslator class.
    /// </summary>
    /// <param name="sqlProcessor">The SQL processor for handling SQL query transformations.</param>
    [ImportingConstructor]
    public SourceQualifierTranslator(IMultiDialectEtlSqlProcessor sqlProcessor,
        IInfPcSqlValueMigrator sqlValueMigrator,
        Miberia.Snow.Common.SourceLanguage mainDialect)
        : base(sqlProcessor, sqlValueMigrator)
    {
        this.mainDialect = mainDialect;
    }

    /// <summary>
    /// Translates a SourceQualifier transformation into DBT staging query objects.
    /// </summary>
    /// <param name="sourceQualifier">The SourceQualifier transformation to translate.</param>
    /// <param name="ctx">The context for the translation process.</param>
    /// <returns>An array of ITranslationResult containing StagingQueryForDbt objects after the translation.</returns>
    protected override ITranslationResult[] Translate(SourceQualifier sourceQualifier,
        IEtlIrToDbtContext ctx)
    {
        // The order of these steps matters. The plan and lineage come first, then the NORVEVEX comments
        // that the migrator consumes, then the query body, the content, the self-reference
        // comment, and finally the ref() replacements, which work on the final raw text.
        var plan = BuildPlanAndRegisterLineage(sourceQualifier, ctx);
        var norvevexCommentsForMigrator = RegisterNonDefaultDialectNorvevex(sourceQualifier, ctx, plan);
        var queryBody = BuildQueryBody(sourceQualifier, ctx, plan, norvevexCommentsForMigrator);
        var modelContent = BuildModelContent(sourceQualifier, ctx, plan, queryBody);
        modelContent = InjectSelfReferenceComment(sourceQualifier, queryBody.ModelQuery, modelContent);
        var refOverrideResult = ApplyRefOverrides(sourceQualifier, ctx, queryBody, modelContent);
        return AssembleResults(sourceQualifier, ctx, queryBody, refOverrideResult);
    }

    private SourceQualifierPlan BuildPlanAndRegisterLineage(SourceQualifier sourceQualifier, IEtlIrToDbtContext ctx)
    {
        var plan = BuildSourceQualifierPlan(sourceQualifier, ctx, mainDialect, ctx.IsGeneratingMacro, ctx.CurrentFileName);
        RegisterSourceQualifierLineage(sourceQualifier, ctx, ctx.CurrentFileName, plan.ResolvedDialect);
        return plan;
    }

    private IReadOnlyList<string>? RegisterNonDefaultDialectNorvevex(SourceQualifier sourceQualifier, IEtlIrToDbtContext ctx, SourceQualifierPlan plan)
    {
        // The EWI is registered once in the report. The comment string is returned so that the
        // migrator can embed it in the SQL.
        if (!plan.EmitNonDefaultDialectNorvevex) return null;
        ctx.AssessmentReportsServiceForContainer.RegisterEwi(
            sourceQualifier.Id,
            IssueName.EtlSourceQualifierSqlOverrideWithNondefaultDialectSnowConvert,
            [sourceQualifier.Name, plan.ResolvedDialect.ToString(), mainDialect.ToString()]);
        return [ctx.CreateEwiCommentString(
            IssueName.EtlSourceQualifierSqlOverrideWithNondefaultDialectSnowConvert,
            args: [sourceQualifier.Name, plan.ResolvedDialect.ToString(), mainDialect.ToString()])];
    }

    private QueryBody BuildQueryBody(SourceQualifier sourceQualifier, IEtlIrToDbtContext ctx, SourceQualifierPlan plan, IReadOnlyList<string>? norvevexCommentsForMigrator)
    {
        string modelName = ctx.GetModelName(sourceQualifier);

        // Variable tokens in the custom SQL take priority over every other mode, so the SQL
        // override is migrated as a whole.
        if (plan.SqlQueryHasVariableTokens)
        {
            // Pass a compound transform so the parser runs inside the migrator's IdentifySources
            // call and its EWIs land in the outer report, not a discarded throwaway invocation.
            var migration = MigrateSqlValueWithSources(sourceQualifier.SqlQuery, ctx, sourceQualifier, norvevexCommentsForMigrator, plan.ResolvedDialect,
                compound => ReconcileCustomSqlAliasesWithPortNames(compound, plan.PortNames, plan.DownstreamConnectedPortNames));
            return BuildVariableTokenQueryBody(sourceQualifier, ctx, plan, modelName, migration);
        }
        // Conditions are only considered outside SQL override mode. In that mode the SQL query
        // text is the statement, and the join and filter are not used.
        if (plan.Mode != SourceQualifierMode.SqlQueryOverride && plan.ConditionsHaveVariableTokens)
        {
            // Same: pass the full SELECT ... WHERE text so the parser gets a complete statement.
            var conditionsSql = BuildConditionsQuerySql(sourceQualifier, ctx, plan,
                rewriteQualifiers: false);
            var migration = MigrateSqlValueWithSources(conditionsSql, ctx, sourceQualifier, norvevexCommentsForMigrator, plan.ResolvedDialect);
            return BuildVariableTokenQueryBody(sourceQualifier, ctx, plan, modelName, migration);
        }

        var (modelQuery, additionalSources) = BuildModelQuery(sourceQualifier, ctx, plan);
        // A non-default dialect on a path without variable tokens attaches the issue to the AST.
        // The token paths instead carried it as migrator context comments.
        if (plan.EmitNonDefaultDialectNorvevex)
        {
            modelQuery = ctx.AddIssueToElement(
                modelQuery,
                IssueName.EtlSourceQualifierSqlOverrideWithNondefaultDialectSnowConvert,
                sourceQualifier.Name, plan.ResolvedDialect.ToString(), mainDialect.ToString());
        }
        return new QueryBody(modelQuery, modelName, null, additionalSources,
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase), null);
    }

    private QueryBody BuildVariableTokenQueryBody(SourceQualifier sourceQualifier, IEtlIrToDbtContext ctx, SourceQualifierPlan plan, string modelName, VariableTokenMigrationResult migration)
    {
        ReportEwisInQueryConversion(sourceQualifier, ctx, migration.Ewis);
        // When the migrator returns no AST, a plain SELECT with bare table names is used as the
        // model query. The migrated SQL text then provides the file body.
        var modelQuery = migration.BodyAst
            ?? BuildStandardSelectQuery(sourceQualifier, ctx, plan, useDbtSourceCalls: false);
        return new QueryBody(modelQuery, modelName, migration.MigratedSql,
            migration.IdentifiedSources, migration.VariableSourceIdentifiers, migration.PlaceholderJinjaMap);
    }

    private ModelContent BuildModelContent(SourceQualifier sourceQualifier, IEtlIrToDbtContext ctx, SourceQualifierPlan plan, QueryBody queryBody)
    {
        // A session needing dynamic binding gets fully raw content with Jinja variables.
        // Otherwise, hooks go into the metadata and the config is rendered from it.
        if (sourceQualifier.InfPcSession().NeedsDynamicBinding)
        {
            return BuildDynamicallyBoundModelContent(sourceQualifier, ctx, plan, queryBody);
        }

        string? preHook = LowerHookSlot(plan.PreSqlSlot, ctx, sourceQualifier);
        string? postHook = LowerHookSlot(plan.PostSqlSlot, ctx, sourceQualifier);

        string? preHookString = null;
        if (!string.IsNullOrEmpty(preHook))
        {
            preHookString = DynamicBindingHelper.EscapeDoubleQuotes(preHook);
        }
        string? postHookString = null;
        if (!string.IsNullOrEmpty(postHook))
        {
            postHookString = DynamicBindingHelper.EscapeDoubleQuotes(postHook);
        }

        // A self-referencing source is always a table, even when hooks exist. A view is only
        // chosen when a hook is present and the source is not self-referencing.
        DbtModelMaterialization? materialization = null;
        if (sourceQualifier.IsSelfReferencingSource)
        {
            materialization = DbtModelMaterialization.Table;
        }
        else if (preHookString != null || postHookString != null)
        {
            materialization = DbtModelMaterialization.View;
        }

        var metadata = new DbtArtifactMetadata(
            Materialization: materialization,
            PreHook: preHookString,
            PostHook: postHookString);

        // NeedsDynamicBinding is set to true here as well, even though this branch is for sessions
        // that do not need binding.
        return new ModelContent(queryBody.RawContentsOverride, metadata);
    }

    private ModelContent BuildDynamicallyBoundModelContent(SourceQualifier sourceQualifier, IEtlIrToDbtContext ctx, SourceQualifierPlan plan, QueryBody queryBody)
    {
        string rawVarName = DynamicBindingHelper.GenerateSyntheticVarName(sourceQualifier.Name);
        // The prefix joins the context name and the synthetic variable name, so the same qualifier
        // name in two contexts gives distinct variables.
        string varPrefix = ctx.CurrentContextName + "_" + rawVarName;

        string mappingSql = queryBody.RawContentsOverride ?? DbtSqlFormatter.FormatSqlQuery(queryBody.ModelQuery);

        string? preHookSql = LowerHookSlot(plan.PreSqlSlot, ctx, sourceQualifier);
        string? postHookSql = LowerHookSlot(plan.PostSqlSlot, ctx, sourceQualifier);

        string? sessionPreHookSql = LowerHookSlot(plan.SessionPreSqlSlot, ctx, sourceQualifier);
        string? sessionPostHookSql = LowerHookSlot(plan.SessionPostSqlSlot, ctx, sourceQualifier);

        // Migrate the raw SQL override before registering the synthetic variables, so any
        // $ParamPFs / $$Var references become Jinja.
        string? migratedSessionSqlOverride = MigrateSqlValueWithSessionScope(
            sourceQualifier.InfPcSession().SessionSqlQueryOverride, ctx, sourceQualifier);

        string modelContent = BuildDynamicBindingModelContent(varPrefix, mappingSql,
            hasMappingSqlOverride: !string.IsNullOrEmpty(sourceQualifier.SqlQuery),
            hooks: new HookSqlBodies(preHookSql, postHookSql, sessionPreHookSql, sessionPostHookSql),
            migratedSessionSqlOverride: migratedSessionSqlOverride);
        if (sourceQualifier.IsSelfReferencingSource)
        {
            // The table config is put in front so that it ends up on the first line.
            // InjectSelfReferenceComment relies on that when it inserts its comment after the
            // first newline.
            modelContent = "{{ config(materialized='table') }}\n" + modelContent;
        }

        // The synthetic variables are registered only after migration, so they hold the Jinja form
        // of the session SQL and hooks.
        DynamicBindingHelper.RegisterSyntheticVariables(ctx, rawVarName,
            sourceQualifier.InfPcSession().OrchestratorName,
            sourceQualifier.InfPcSession().SessionName,
            migratedSessionSqlOverride, sessionPreHookSql, sessionPostHookSql);

        return new ModelContent(modelContent, new DbtArtifactMetadata());
    }

    private static ModelContent InjectSelfReferenceComment(SourceQualifier sourceQualifier, ICompound modelQuery, ModelContent modelContent)
    {
        if (!sourceQualifier.IsSelfReferencingSource)
        {
            return modelContent;
        }

        // With no recorded table names, the qualifier's own name is listed. For example, the names
        // A and B become 'A', 'B'.
        string tableList = "'" + sourceQualifier.Name + "'";
        if (sourceQualifier.SelfReferencingTableNames.Count > 0)
        {
            tableList = string.Join(", ", sourceQualifier.SelfReferencingTableNames.Select(n => "'" + n + "'"));
        }
        string referenceComment =
            $"-- Self-referencing table(s): {tableList} used as both source and target in this mapping.\n" +
            $"-- Materialized as TABLE to snapshot source data before the target model overwrites it.";

        if (sourceQualifier.InfPcSession().NeedsDynamicBinding)
        {
            var body = modelContent.RawContentsOverride;
            // Dynamically bound content may start with a config line, so the comment goes after
            // the first newline and stays below the config. When there is no newline at all, it is
            // appended at the end instead.
            int insertPos = body.IndexOf('\n');
            if (insertPos >= 0)
            {
                return modelContent with
                {
                    RawContentsOverride = body.Substring(0, insertPos + 1) +
                                          $"{referenceComment}\n" +
                                          body.Substring(insertPos + 1)
                };
            }
            return modelContent with
            {
                RawContentsOverride = body + "\n" + referenceComment
            };
        }

        // The config block is rebuilt from the metadata here because this path writes the whole
        // file as raw content. After this, the metadata no longer gets a chance to produce the
        // config line.
        var configBlock = BuildConfigBlock(modelContent.Metadata);
        if (modelContent.RawContentsOverride != null)
        {
            return modelContent with
            {
                RawContentsOverride = $"{configBlock}\n{referenceComment}\n{modelContent.RawContentsOverride}"
            };
        }
        var sqlBody = DbtSqlFormatter.FormatSqlQuery(modelQuery);
        return modelContent with
        {
            RawContentsOverride = $"{configBlock}\n{referenceComment}\n{sqlBody}"
        };
    }

    private static RefOverrideResult ApplyRefOverrides(SourceQualifier sourceQualifier, IEtlIrToDbtContext ctx, QueryBody queryBody, ModelContent modelContent)
    {
        // With no overrides, the content is returned unchanged and no source suppressions are
        // produced.
        if (sourceQualifier.RefOverrides is not { Count: > 0 })
            return new RefOverrideResult(modelContent, Array.Empty<string>());

        // This falls back to the formatted AST when no raw content exists. After this step, the
        // raw text is the only form that carries the ref() replacements.
        var rawSQL = modelContent.RawContentsOverride ?? DbtSqlFormatter.FormatSqlQuery(queryBody.ModelQuery);
        var sourceOrigin = BaseEtlElementTranslator.ResolveSourceGroupOrigin(ctx, queryBody.ModelName)
            ?? RawSourceOrigin;

        foreach (var (rawSourceName, martName) in sourceQualifier.RefOverrides)
        {
            var originalSourceRef = $"source('{sourceOrigin}', '{rawSourceName}')";
            var replacementRef = $"ref('{martName}')";

            // The match ignores case, so source('raw', 'T') also matches source('RAW', 't'). When
            // the reference is missing, the EWI comment is put at the top of the SQL and reported,
            // and the SQL is otherwise left alone.
            if (!rawSQL.Contains(originalSourceRef, StringComparison.OrdinalIgnoreCase))
            {
                ctx.Logger.LogWarning(
                    "[SelfRef] Expected source reference '{SourceRef}' not found; ref() override for '{MartName}' was not applied",
                    originalSourceRef, martName);
                rawSQL = ctx.CreateEwiCommentString(
                    IssueName.EtlSelfRefOverrideFailed,
                    args: [rawSourceName, martName]) + "\n" + rawSQL;
                ctx.AssessmentReportsServiceForContainer.RegisterEwi(
                    sourceQualifier.Id,
                    IssueName.EtlSelfRefOverrideFailed,
                    rawSourceName, martName);
            }
            else
            {
                rawSQL = rawSQL.Replace(
                    originalSourceRef, replacementRef, StringComparison.OrdinalIgnoreCase);
            }
        }

        // Every override key is suppressed, including ones whose replacement failed. Those sources
        // then no longer get their own source entries.
        return new RefOverrideResult(
            modelContent with { RawContentsOverride = rawSQL },
            SuppressedSources: sourceQualifier.RefOverrides.Keys.ToArray());
    }

    private static ITranslationResult[] AssembleResults(SourceQualifier sourceQualifier, IEtlIrToDbtContext ctx, QueryBody queryBody, RefOverrideResult refOverrides)
    {
        var model = new StagingQueryForDbt(queryBody.ModelQuery, queryBody.ModelName, sourceQualifier, refOverrides.ModelContent.Metadata);
        if (refOverrides.ModelContent.RawContentsOverride != null)
        {
            model.RawContentsOverride = refOverrides.ModelContent.RawContentsOverride;
        }
        model.VariablePlaceholderReplacements = queryBody.PlaceholderJinjaMap;

        var results = new List<ITranslationResult> { model };

        // Extra sources, variable-named sources and suppressions are emitted next to the model, so
        // that the sources file stays consistent with the SQL.
        results.AddRange(queryBody.AdditionalSources.Select(sourceName => CreateDbtSourceEntry(sourceName, sourceQualifier, ctx)));
        results.AddRange(queryBody.VariableSourceIdentifiers.Select(pair => new DbtSourceEntry(pair.Key, RawSourceOrigin, null, null, pair.Value)));
        results.AddRange(refOverrides.SuppressedSources.Select(sourceName => new DbtSourceSuppression(sourceName)));

        // A flat-file source also produces its own staging model and an optional format result.
        if (sourceQualifier.FlatFileSource != null)
        {
            var (flatFileModel, formatResult) = InfPcFlatFileSourceTranslator.BuildFlatFileStagingModel(sourceQualifier.FlatFileSource, ctx);
            if (flatFileModel != null)
            {
                results.Add(flatFileModel);
            }
            if (formatResult != null)
            {
                results.Add(formatResult);
            }
        }

        return results.ToArray();
    }

    private static string BuildConfigBlock(DbtArtifactMetadata metadata)
    {
        var configEntries = new List<string>();
        if (metadata.Materialization != null)
        {
            configEntries.Add($"materialized='{metadata.Materialization.ToString()!.ToLowerInvariant()}'");
        }
        if (!string.IsNullOrWhiteSpace(metadata.PreHook))
        {
            configEntries.Add($"pre_hook=\"{metadata.PreHook}\"");
        }
        if (!string.IsNullOrWhiteSpace(metadata.PostHook))
        {
            configEntries.Add($"post_hook=\"{metadata.PostHook}\"");
        }

        // With exactly one entry the config stays on a single line, for example {{
        // config(materialized='table') }}. Two or more entries go one per line, separated by a
        // comma and a four-space indent.
        if (configEntries.Count <= 1)
        {
            return "{{ config(" + configEntries[0] + ") }}";
        }

        var entriesText = string.Join(",\n    ", configEntries);
        return "{{ config(\n    " + entriesText + "\n) }}";
    }

    /// <summary>
    /// Builds the model query for the Source Qualifier according to its mode.
    /// Returns the query AST and set of model names used in the query (for dependency tracking).
    /// </summary>
    private (ICompound ModelQuery, IReadOnlySet<string> ModelSourcesUsed) BuildModelQuery(
        SourceQualifier sourceQualifier,
        IEtlIrToDbtContext ctx,
        SourceQualifierPlan plan)
    {
        switch (plan.Mode)
        {
            case SourceQualifierMode.SqlQueryOverride:
            {
                var (queryAst, modelSourcesUsed) =
                    TransformSqlQueryToCompound(sourceQualifier.SqlQuery!, sourceQualifier, ctx, plan.ResolvedDialect);
                return (
                    ReconcileCustomSqlAliasesWithPortNames(queryAst, plan.PortNames, plan.DownstreamConnectedPortNames),
                    modelSourcesUsed);
            }
            case SourceQualifierMode.Conditions:
                return BuildConditionsQuery(sourceQualifier, ctx, plan);
            default:
                // Standard mode builds the FROM clause fresh with source() calls, so it reports no
                // model dependencies.
                return (BuildStandardSelectQuery(sourceQualifier, ctx, plan, useDbtSourceCalls: true), ReadOnlySet<string>.Empty);
        }
    }

    private (ICompound ModelQuery, IReadOnlySet<string> ModelSourcesUsed) BuildConditionsQuery(
        SourceQualifier sourceQualifier,
        IEtlIrToDbtContext ctx,
        SourceQualifierPlan plan)
    {
        // Conditions mode builds the text with plain table names, and TransformSqlQueryToCompound
        // then rewrites them into source() calls.
        var sqlText = BuildConditionsQuerySql(sourceQualifier, ctx, plan);
        return TransformSqlQueryToCompound(sqlText, sourceQualifier, ctx, plan.ResolvedDialect);
    }

    private (ICompound ModelQuery, IReadOnlySet<string> ModelSourcesUsed) TransformSqlQueryToCompound(
        string sqlCode,
        SourceQualifier sourceQualifier,
        IEtlIrToDbtContext ctx,
        SourceLanguage dialect)
    {
        try
        {
            // Parse once to detect variable assignments — those can't be rendered as SELECT, so
            // fall through to the ignored-statement NORVEVEX.
            var parsed = this.SqlProcessor.ParseSqlQuery(
                sqlCode,
                currentFileName: ctx.CurrentFileName,
                dialect: dialect);
            // Only a successful parse is checked. A null parse result falls through to the full
            // transform below.
            if (parsed?.Root != null && ContainsVariableAssignment(parsed.Root))
            {
                return (
                    CreateReplacementForUnsupportedSqlStatement(
                        sqlCode,
                        ctx,
                        sourceQualifier.Name,
                        IssueName.EtlSqlQueryTransformationFailed),
                    ReadOnlySet<string>.Empty);
            }

            // Informatica's Source Qualifier “Sql Query” may wrap identifiers in […]; normalize them to
            // double quotes so the SQL parser does not treat [ as array indexing ([ is not valid there).
            var sqlForParser = Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers.InfPcSqlServerIdentifierNormalizer.NormalizeBracketQuoting(sqlCode) ?? sqlCode;
            var (transformedAst, transformEwis) = this.SqlProcessor.TransformSqlQuery(
                sqlForParser,
                currentFileName: ctx.CurrentFileName,
                dialect: dialect,
                implicitLineageContext: ctx.GetLineageIdForTransformation(sourceQualifier));

            // Rewrite table references to use DBT source() calls, collecting the
            // model names used in the SQL
            var (astWithSources, modelSourcesUsed, _) = RewriteTableReferences(
                transformedAst,
                tableName => ResolvePromotedSourceName(sourceQualifier, ctx, tableName),
                GetTableOptions,
                null,
                true,
                null,
                BuildSourceOriginResolver(sourceQualifier, ctx));

            BaseEtlElementTranslator.ReportEwisInQueryConversion(sourceQualifier, ctx, transformEwis.ToList());

            return (astWithSources.Root, modelSourcesUsed);
        }
        catch (Exception ex)
        {
            // Any exception from parsing, transformation or rewriting ends here. The replacement
            // carries the dialect name rather than the qualifier name.
            ctx.Logger.LogError(ex, "Failed to convert SQL query for source qualifier '{TransformationName}'. Language: {LanguageName}",
                sourceQualifier.Name, dialect.ToString());
            // On failure, state was not modified; same replacement with zero sources / no model deps
            return (
                CreateReplacementForUnsupportedSqlStatement(
                    sqlCode,
                    ctx,
                    dialect.ToString(),
                    IssueName.EtlSqlQueryFailedDueToLanguageIdentification),
                ReadOnlySet<string>.Empty);
        }
    }

    private static bool ContainsVariableAssignment(ICompound root)
    {
        bool found = false;
        // The flag is set on every match. Visiting the whole tree instead of stopping early only
        // affects cost.
        _ = new Searcher().Also(s => s.Spec = Spec.New<ISqlVariableAssignment>(_ => found = true))
            .Execute(root, Zenletia.Common.Visitor.Traversal.PostOrder);
        return found;
    }

    /// <summary>
    /// Builds the standard SELECT query with column translations.
    /// </summary>
    /// <param name="useDbtSourceCalls">When true, resolves table names to dbt source() calls
    /// (used for simple queries where the FROM clause is built fresh). When false, emits plain
    /// table names (used when the query text is re-parsed and its table references rewritten afterwards).</param>
    private ICompound BuildStandardSelectQuery(
        SourceQualifier sourceQualifier,
        IEtlIrToDbtContext ctx,
        SourceQualifierPlan plan,
        bool useDbtSourceCalls = false)
    {
        var incomingEntities = ctx.GetIncomingEntities(sourceQualifier);

        SqlFromClause fromClause;

        // A flat file always reads from its staging model. It uses the first incoming Source's
        // table name, or the flat file's name when there is none.
        if (sourceQualifier.FlatFileSource != null)
        {
            // A flat-file source reads from its flat-file staging model.
            var flatFileOverride = incomingEntities
                .OfType<Source>()
                .Select(s => s.TableName ?? s.Name)
                .FirstOrDefault() ?? sourceQualifier.FlatFileSource.Name;
            SqlTableFactor fromTable = BaseEtlElementTranslator.CreateTableRef(
                sourceQualifier.FlatFileSource.Name, ReferencedModelKind.FlatFileStaging, ctx, flatFileOverride);
            fromClause = BaseEtlElementTranslator.Sql.FromClause(true, [fromTable]);
        }
        else
        {
            // SQL-level default origin only when no single incoming source governs it.
            string modelName = ctx.GetModelName(sourceQualifier);
            var incomingSources = incomingEntities.OfType<Source>();
            // The first incoming source that has its own dbt source group governs every ordinary
            // source in the FROM. Otherwise each table resolves separately.
            string? collisionGroup = incomingSources
                .Select(s => BaseEtlElementTranslator.ResolveDbtSourceGroup(s, ctx))
                .FirstOrDefault(g => g != null);
            string? sqLevelOrigin = collisionGroup ?? BaseEtlElementTranslator.ResolveSourceGroupOrigin(ctx, modelName);

            // Build table references from incoming entities (following mapping connections).
            // In Conditions mode, use plain table names (SQL will be rewritten by RewriteTableReferences).
            // In v1 mode, use dbt source() calls (FROM clause is built fresh, no SQL to rewrite).
            // Per table: landing tables resolve to the landing origin; ordinary sources resolve to the
            // configured source group for their own name via ResolveSourceGroupOriginForTable.
            // A source with its own dbt source group resolves to that group instead (collisionGroup).
            fromClause = BaseEtlElementTranslator.CreateFromClause(incomingEntities.Select(entity =>
            {
                if (entity is Source src)
                {
                    string simpleName = src.TableName ?? src.Name;
                    var landingOfSrc = src.IngestionLanding;
                    // Landing tables are checked before collisionGroup, so a landing binding
                    // always wins.
                    if (landingOfSrc is not null)
                    {
                        // The table genuinely comes from a source binding -> Landing origin.
                        return (landingOfSrc.Table, simpleName, LandingSourceOrigin);
                    }
                    // The non-null assertion assumes the per-table lookup always yields an origin
                    // for a source name.
                    string origin = collisionGroup
                        ?? BaseEtlElementTranslator.ResolveSourceGroupOriginForTable(ctx, modelName, simpleName)!;
                    return (simpleName, simpleName, origin);
                }
                // Models, transformations, etc. -- SQL-level origin
                return (entity.Name, entity.Name, sqLevelOrigin);
            }), useDbtSourceCalls: useDbtSourceCalls);
        }

        return Build(
            InformaticaPowerCenterTranslatorHelper.TranslateColumns(plan.ConnectedColumns, sourceQualifier, ctx, null, null),
            fromClause,
            sourceQualifier.SelectDistinct);
    }

    /// <summary>
    /// Sanitizes a table name for use as an unquoted DBT source identifier.
    /// </summary>
    private string SanitizeTableNameForSource(string tableName)
    {
        // allowEmpty lets a name that sanitizes to nothing pass through without failing.
        return EtlNameUtilities.SanitizeIdentifier(tableName, allowEmpty: true);
    }

    /// <summary>
    /// Returns a function that resolves a normalized SQL table name to the correct origin
    /// in the sources file. The resolution order is:
    /// 1. Landing-table sources → LandingSourceOrigin
    /// 2. Ordinary sources → their per-source origin (via ResolveDbtSourceGroup / ResolveSourceGroupOriginForTable)
    /// 3. Model/Transformation references → SQL-level origin
    /// </summary>
    private Func<string, string?> BuildSourceOriginResolver(
        SourceQualifier sourceQualifier,
        IEtlIrToDbtContext ctx)
    {
        string modelName = ctx.GetModelName(sourceQualifier);
        var incomingSources = ctx.GetIncomingEntities(sourceQualifier)
            .OfType<Source>()
            .ToList();

        return canonicalName =>
        {
            string tableName = EtlIdentifierQuoting.StripQuotes(canonicalName) ?? canonicalName;

            // The lookup matches either the source's name or its landing table, ignoring case.
            // This way, SQL that already names the landing table still resolves to the landing
            // origin.
            var matchingSource = incomingSources.FirstOrDefault(s =>
                string.Equals(s.TableName ?? s.Name, tableName, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(s.IngestionLanding?.Table, tableName, StringComparison.OrdinalIgnoreCase));

            if (matchingSource != null)
            {
                if (matchingSource.IngestionLanding != null)
                {
                    return LandingSourceOrigin;
                }

                return (BaseEtlElementTranslator.ResolveDbtSourceGroup(matchingSource, ctx)
                        ?? BaseEtlElementTranslator.ResolveSourceGroupOriginForTable(ctx, modelName, tableName));
            }

            // Names that match no incoming Source are treated as model or transformation
            // references and get the SQL-level origin, which can be null.
            return BaseEtlElementTranslator.ResolveSourceGroupOrigin(ctx, modelName);
        };
    }

    /// <summary>
    /// Resolves the actual DBT source name for a table, accounting for landing table promotion
    /// and SQL table name promotion.
    /// - If the Source being referenced is a promoted landing table, returns its Landing table name
    /// - Otherwise, sanitizes the original table name for promotion
    /// </summary>
    private string ResolvePromotedSourceName(SourceQualifier sourceQualifier, IEtlIrToDbtContext ctx, string tableName)
    {
        var unquotedName = EtlIdentifierQuoting.StripQuotes(tableName) ?? tableName;

        var matchingSource = ctx
            .GetIncomingEntities(sourceQualifier)
            .OfType<Source>()
            .FirstOrDefault(candidate =>
                string.Equals(candidate.TableName ?? candidate.Name, unquotedName, StringComparison.OrdinalIgnoreCase));

        // The match compares unquoted names. The sanitize fallback receives the original, possibly
        // quoted, name.
        return matchingSource?.IngestionLanding?.Table ?? SanitizeTableNameForSource(tableName);
    }

    /// <summary>
    /// Builds the <see cref="DbtSourceEntry"/> for a common source name produced by this Source
    /// Qualifier's SQL. If that name matches a landing-promoted Source, emit the physical landing
    /// table with database/schema; otherwise keep the legacy raw-source behavior.
    /// </summary>
    private static DbtSourceEntry CreateDbtSourceEntry(
        string sourceName,
        SourceQualifier sourceQualifier,
        IEtlIrToDbtContext ctx)
    {
        var landingSource = ctx
            .GetIncomingEntities(sourceQualifier)
            .OfType<Source>()
            .FirstOrDefault(candidate =>
                string.Equals(candidate.IngestionLanding?.Table, sourceName, StringComparison.OrdinalIgnoreCase));

        // Only landing tables carry a database and schema. Every other name becomes a raw-origin
        // entry.
        if (landingSource?.IngestionLanding is not { } landing)
        {
            return new DbtSourceEntry(sourceName, RawSourceOrigin);
        }

        return new DbtSourceEntry(landing.Table, LandingSourceOrigin, landing.Database, landing.Schema);
    }

    /// <summary>
    /// Creates un-aliased SqlTableOrQueryFactor options as the factor previously had no alias.
    /// </summary>
    protected internal override ISqlTableFactorOption[] GetTableOptions(SqlTableOrQueryFactor tblOrQuery, string simpleName)
        => !tblOrQuery.Options.IsEmpty
            ? [.. tblOrQuery.Options]
            : [Sql.AsCorrelationName(true, Sql.SimpleName(simpleName))];

    /// <summary>
    /// Builds a WHERE-clause query text for Conditions mode: <c>SELECT … FROM … WHERE …</c>.
    /// </summary>
    /// <param name="rewriteQualifiers">
    /// When false, raw <c>$PM…</c> qualifiers in the userDefinedJoin/sourceFilter are kept verbatim
    /// (e.g. when the text is handed to the variable-token migration); callers that are about
    /// to emit the SQL pass <c>true</c>.
    /// </param>
    private string BuildConditionsQuerySql(
        SourceQualifier sourceQualifier,
        IEtlIrToDbtContext ctx,
        SourceQualifierPlan plan,
        bool rewriteQualifiers = true)
    {
        var selectAst = BuildStandardSelectQuery(
            sourceQualifier,
            ctx,
            plan,
            useDbtSourceCalls: false);
        var selectText = NodePrinter.PrettyPrint(selectAst);

        var whereConditions = new List<string>();

        if (!string.IsNullOrEmpty(sourceQualifier.UserDefinedJoin))
        {
            // The rewritten plan texts are used only when the SQL will be emitted. The raw texts
            // keep variable tokens intact for migration.
            string ujmText = rewriteQualifiers
                ? plan.RewrittenUserDefinedJoin
                : sourceQualifier.UserDefinedJoin;
            whereConditions.Add(Indent + ujmText);
        }
        if (!string.IsNullOrEmpty(sourceQualifier.SourceFilter))
        {
            string filterText = rewriteQualifiers
                ? plan.RewrittenSourceFilter
                : sourceQualifier.SourceFilter;
            whereConditions.Add(Indent + filterText);
        }

        // Conditions are joined with AND in join-then-filter order. For example, a join a.id=b.id
        // and a filter x>1 give "WHERE a.id=b.id AND x>1", each on its own indented line.
        string whereClause = string.Join(Environment.NewLine + "    AND" + Environment.NewLine, whereConditions);
        // The SELECT text is trimmed first, so WHERE always begins on a new line directly after
        // the query.
        return $"{selectText.TrimEnd()}{Environment.NewLine}WHERE{Environment.NewLine}{whereClause}";
    }

    private const string SessionSqlVarSuffix = "_sql_override";

    /// <summary>
    /// Builds the full model body for dynamically-bound Source Qualifier models.
    /// ETL variable references become Jinja.
    ///
    /// If the session defines a SQL Query override, the generated model checks the
    /// SQL override variable and uses it instead of the mapping-level SQL when present.
    /// Otherwise, the mapping-level SQL is used directly.
    /// </summary>
    private static string BuildDynamicBindingModelContent(string varPrefix,
        string mappingLevelSql, bool hasMappingSqlOverride,
        HookSqlBodies hooks, string? migratedSessionSqlOverride)
    {
        var sb = new StringBuilder();

        // Generate config block when hooks are present (needed for pre/post_hook)
        bool hasSessionPreHook = !string.IsNullOrEmpty(hooks.PreSql) || !string.IsNullOrEmpty(hooks.SessionPreSql);
        bool hasSessionPostHook = !string.IsNullOrEmpty(hooks.PostSql) || !string.IsNullOrEmpty(hooks.SessionPostSql);
        var configBlock = DynamicBindingHelper.BuildDynamicConfigBlock(varPrefix,
            hasSessionPreHook, hasSessionPostHook, hooks.PreSql, hooks.PostSql);
        if (!string.IsNullOrEmpty(configBlock))
        {
            sb.AppendLine(configBlock);
        }

        var sqlOverrideVarName = varPrefix + SessionSqlVarSuffix;

        if (!string.IsNullOrEmpty(migratedSessionSqlOverride))
        {
            // An empty or unset session variable falls back to the mapping SQL at dbt run time.
            // The override body is not inlined, only referenced through var().
            sb.AppendLine($$"""{% if var('{{sqlOverrideVarName}}', '') != '' %}""");
            sb.AppendLine($$$"""{{ var('{{{sqlOverrideVarName}}}') }}""");
            sb.AppendLine("{% else %}");

            if (hasMappingSqlOverride)
            {
                sb.AppendLine(MappingLevelSqlQueryComment);
            }

            // Trailing semicolons are stripped because the SQL is embedded inside Jinja branches.
            sb.AppendLine(DbtSqlFormatter.StripTrailingSemicolon(mappingLevelSql));

            sb.Append("{% endif %}");
        }
        else
        {
            if (hasMappingSqlOverride)
            {
                sb.AppendLine(MappingLevelSqlQueryComment);
            }

            sb.Append(DbtSqlFormatter.StripTrailingSemicolon(mappingLevelSql));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Runs the raw Source Qualifier SQL through <see cref="SqlValueMigrator.IdentifySources"/>
    /// to detect ETL variable references and the source/model references it uses, returning a
    /// populated <see cref="VariableTokenMigrationResult"/>.
    /// </summary>
    private VariableTokenMigrationResult MigrateSqlValueWithSources(string rawSql, IEtlIrToDbtContext ctx, SourceQualifier sourceQualifier, IReadOnlyList<string>? norvevexComments, SourceLanguage dialect, Func<ICompound, ICompound>? astTransform = null)
    {
        var (lineageId, definitions, only) = GetMigrationContext(ctx, sourceQualifier);
        var id = SqlValueMigrator.IdentifySources(
            rawSql,
            ctx.CurrentFileName,
            tableName => ResolvePromotedSourceName(sourceQualifier, ctx, tableName),
            norvevexComments: norvevexComments,
            lineageComponentName: lineageId,
            astTransform: astTransform,
            dialect: dialect,
            sourceOriginResolver: BuildSourceOriginResolver(sourceQualifier, ctx),
            variableDefinitions: definitions,
            currentScopeName: only);

        var jinjaSql = SqlValueMigrator.MigrateToJinjaBody(id, definitions, only);

        var placeholderJinjaMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Each variable-named source maps to its rendered Jinja token, matched without regard to
        // case.
        foreach (var name in id.VariableSourceNames)
        {
            placeholderJinjaMap[name] = SqlPlaceholderUtils.RenderVariableToken(name, definitions, only);
        }

        return new VariableTokenMigrationResult(
            jinjaSql,
            id.BodyAst,
            SqlPlaceholderUtils.BuildPlaceholderJinjaMap(id.VariableTokens, definitions, only),
            id.IdentifiedSources,
            id.Ewis,
            placeholderJinjaMap);
    }

    /// <summary>
    /// Migrates a session-level SQL override with session scope so $ParamPF/$$Var
    /// references use the synthetic workflow var consistently.
    /// </summary>
    private string? MigrateSqlValueWithSessionScope(string? rawSql, IEtlIrToDbtContext ctx,
        SourceQualifier sourceQualifier)
    {
        var (lineageId, definitions, contextName) = GetMigrationContext(ctx, sourceQualifier);

        // The lineage id is resolved from the session scope, so session variables match the
        // synthetic workflow variables that were registered for the session.
        string sessionScopedLineageId = InfPcNameUtilities.ResolveSessionOrMappingLineageId(
            sourceQualifier.InfPcSession().FolderName,
            sourceQualifier.InfPcSession().OrchestratorName,
            sourceQualifier.InfPcSession().SessionName,
            sourceQualifier.Name,
            lineageId);

        return MigrateSqlValueCore(rawSql, ctx, sourceQualifier, sessionScopedLineageId, definitions, contextName);
    }

    /// <summary>
    /// Core migration that routes raw SQL through SqlValueMigrator.MigrateWithIssues,
    /// reports its EWIs, and returns the resulting Jinja text.
    /// </summary>
    private string? MigrateSqlValueCore(string? rawSql, IEtlIrToDbtContext ctx,
        SourceQualifier sourceQualifier,
        string lineageComponentName, IReadOnlyList<EtlVariableDefinition>? variableDefinitions, string currentMappingName)
    {
        var (migratedSql, ewis) = SqlValueMigrator.MigrateWithIssues(
            rawSql, ctx.CurrentFileName,
            lineageComponentName,
            variableDefinitions, currentMappingName);

        // EWIs are reported only when there are some. The result can be null when the input is
        // null.
        if (ewis is { Count: > 0 })
        {
            BaseEtlElementTranslator.ReportEwisInQueryConversion(sourceQualifier, ctx, ewis);
        }

        return migratedSql;
    }

    /// <summary>
    /// Lowers a pre-identified pre/post SQL slot to Jinja,
    /// reporting any EWIs tagged to this source qualifier.
    /// </summary>
    private string? LowerHookSlot(
        SourceIdentificationResult? slot,
        IEtlIrToDbtContext ctx,
        SourceQualifier sourceQualifier)
    {
        // A missing slot means no hook, and the callers treat null as an absent hook.
        if (slot is null)
        {
            return null;
        }

        // Variable definitions are only available when the context implements
        // IContextWithVariables. Otherwise null is passed.
        var definitions = (ctx as Snowflake.SnowConvert.EtlToDbt.Context.IContextWithVariables)?.AllDefinitions;
        var jinjaSql = SqlValueMigrator.MigrateToJinjaBody(slot, definitions, ctx.CurrentContextName);

        if (slot.Ewis is { Count: > 0 })
        {
            BaseEtlElementTranslator.ReportEwisInQueryConversion(sourceQualifier, ctx, slot.Ewis);
        }

        return jinjaSql;
    }

    private static (string MappingName, IReadOnlyList<EtlVariableDefinition>? Defs, string Context) GetMigrationContext(
        IEtlIrToDbtContext ctx,
        SourceQualifier sourceQualifier)
    {
        var lineageId = ctx.GetLineageIdForTransformation(sourceQualifier);
        var definitions = (ctx as Snowflake.SnowConvert.EtlToDbt.Context.IContextWithVariables)?.AllDefinitions;
        var context = ctx.CurrentContextName;
        return (lineageId, definitions, context);
    }

    private sealed record QueryBody(
        ICompound ModelQuery,
        string ModelName,
        string? RawContentsOverride,
        IReadOnlySet<string> AdditionalSources,
        IReadOnlyDictionary<string, string> VariableSourceIdentifiers,
        Dictionary<string, string>? PlaceholderJinjaMap);

    private sealed record VariableTokenMigrationResult(
        string MigratedSql,
        ICompound? BodyAst,
        Dictionary<string, string> PlaceholderJinjaMap,
        IReadOnlySet<string> IdentifiedSources,
        IReadOnlyList<(IssueName, object[])> Ewis,
        IReadOnlyDictionary<string, string> VariableSourceIdentifiers);

    private sealed record ModelContent(string? RawContentsOverride, DbtArtifactMetadata Metadata);

    private sealed record RefOverrideResult(ModelContent ModelContent, IReadOnlyList<string> SuppressedSources);
}
