/*
 * Turns a connected lookup transformation into dbt artifacts: a CTE query that joins an input CTE
 * to a lookup CTE, plus dbt source entries for every table the query reads. Translate first builds
 * the join condition, which fills a shared list of partition expressions, and only then builds the
 * lookup CTE, which reads that list to deduplicate rows. The lookup CTE comes from one of three
 * paths, in this order of precedence: a SQL override, a filter appended as a WHERE clause, or a
 * plain read of the lookup source table. Informatica variable tokens are swapped for placeholders
 * before parsing and swapped for Jinja after printing. Unsupported features are kept in the output
 * and flagged with issues on the generated elements.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class InfPcConnectedLookupTranslator : InfPcLookupTranslatorBase
{
    [ImportingConstructor]
    public InfPcConnectedLookupTranslator(IEtlSqlProcessor sqlProcessor) : base(sqlProcessor)
    {
    }

    /// <summary>
    /// Returns the full type name of InfPcConnectedLookup, the IR element type whose Translate
    /// overload this class implements.
    /// </summary>
    public override string TypeNameToApplyTo => typeof(InfPcConnectedLookup).FullName!;

    /// <summary>
    /// When true, CreateDbtArtifacts also emits a DbtSourceEntry for the resolved lookup table,
    /// provided its name is not blank. Subclasses override this to false to suppress that entry.
    /// </summary>
    protected virtual bool ShouldEmitLookupTableSourceEntry => true;

    /// <summary>
    /// Builds the FROM factor used only on the plain path, where there is neither an override nor a
    /// filter. It is a source call on the resolved table, carrying the resolved origin.
    /// </summary>
    protected virtual SqlFromElement CreateLookupSourceFromFactor(
        InfPcConnectedLookup transformation,
        IEtlIrToDbtContext ctx)
    {
        var lookupSource = ResolveLookupSource(ctx, transformation);
        return CreateSourceCall(lookupSource.Table, sourceOrigin: lookupSource.Origin);
    }

    /// <summary>
    /// Final hook in Translate. The base version returns the artifacts unchanged, and subclasses
    /// can append to them.
    /// </summary>
    protected virtual ITranslationResult[] AppendAdditionalArtifacts(
        InfPcConnectedLookup transformation,
        IEtlIrToDbtContext ctx,
        ITranslationResult[] results)
        => results;

    protected override ITranslationResult[] Translate(
        InfPcConnectedLookup transformation,
        IEtlIrToDbtContext ctx)
    {
        // Session-level override lineage is registered before any query is built, independent of
        // which lookup path is taken later.
        RegisterSessionLookupOverrideLineage(sqlProcessor, transformation, ctx);

        // ResolveLookupSource is consulted only for the plain path. When an override or filter
        // exists, the resolution is built straight from transformation.Source, and the tables
        // actually read are reported through newSources instead.
        var lookupSource =
            string.IsNullOrWhiteSpace(transformation.SqlOverride)
            && string.IsNullOrWhiteSpace(transformation.Filter)
                ? ResolveLookupSource(ctx, transformation)
                : new LookupSourceResolution(null, transformation.Source, null, null);

        // Without an incoming entity, input projections are bare column names, and output columns
        // are resolved against the lookup itself rather than against its upstream element.
        var incomingEntity = ctx.GetIncomingEntity(transformation);
        var lookupInputColumnProjections = BuildLookupInputColumnProjections(transformation);
        var inputColumnProjections =
            incomingEntity is not null
                ? BuildInputColumnProjections(transformation, ctx, incomingEntity.Element)
                : transformation.InputColumns.Select(c => Sql.ExprAlias(Sql.SingleNameExpr(Sql.Ident(c.Name))));

        var inputColumns = BuildQualifiedInputColumns(transformation);
        var outputColumns =
            incomingEntity is not null
                ? BuildQualifiedOutputColumns(transformation, incomingEntity.Element, ctx, column => column.Name)
                : BuildQualifiedOutputColumns(transformation, transformation, ctx, column => column.Name);

        // Pass-through input columns come first, followed by the lookup outputs, which fixes the
        // column order of the final SELECT.
        var combinedColumns = inputColumns.Concat(outputColumns).ToList();
        // BuildJoinCondition fills this list, and BuildLookupCteQueryWithVariables reads and may
        // rewrite it. The join condition therefore has to be built first, or the lookup CTE would
        // get no PARTITION BY keys.
        var partitionExpressions = new List<SqlExpr>();
        // Falls back to NotFoundPlaceholder so the input CTE can still be generated when no source
        // model is found.
        var inputSourceModelName = GetSourceModelName(ctx, transformation.InputColumns, transformation) ?? NotFoundPlaceholder;

        var inputCteSelect = BuildInputCteQuery(transformation, ctx, inputColumnProjections, inputSourceModelName);

        // Build the join condition from the lookup conditions, registering the partition expressions
        // for the window function used later in the query; without any usable condition, join on TRUE.
        var joinCondition = transformation.Conditions.Count == 0 && transformation.HasUnsupportedConditions
            ? ctx.AddIssueToElement(Sql.LiteralExpr(Sql.Literal(LiteralValue.True)), EtlIssues.LookupUnknownConditionFound)
            : BuildJoinCondition(transformation, partitionExpressions);
        // There are three cases in total. No conditions and an unsupported one gives TRUE with an
        // issue. Some conditions and an unsupported one gives the built condition with an issue.
        // Otherwise the condition is built without an issue.
        if (transformation.Conditions.Count != 0 && transformation.HasUnsupportedConditions) {
            // Some parsed conditions could not be translated; flag the lookup so their semantics
            // are not silently lost.
            joinCondition = ctx.AddIssueToElement(joinCondition, EtlIssues.LookupUnknownConditionFound);
        }

        // A match-all multiple-match policy is only flagged. The join itself is built exactly as
        // for the other policies.
        var joinedTable = transformation.PolicyMultipleMatch == InfPcLookupPolicyMultipleMatchType.All
            ? ctx.AddIssueToElement(BuildJoinedTableReference(joinCondition), EtlIssues.LookupUnsupportedMultipleMatchValue, transformation.Name, transformation.Source)
            : BuildJoinedTableReference(joinCondition);
        if (transformation.GeneratesNewLookupRow)
        {
            joinedTable = ctx.AddIssueToElement(joinedTable, EtlIssues.LookupOutputNewLookupRowNotImplemented, transformation.Name);
        }

        // The case-insensitive flag matters only when some equality condition touches a
        // string-typed column. Numeric-only keys produce no issue.
        if (transformation.CaseInsensitiveStringComparison && HasStringEqualityJoinKey(transformation))
        {
            joinedTable = ctx.AddIssueToElement(joinedTable, EtlIssues.LookupCaseInsensitiveStringComparison, transformation.Name);
        }

        var policyName = ResolvePolicyName(transformation);
        // When conditions exist but yielded no partition keys, the lookup CTE is not deduplicated;
        // the joined result is deduplicated by the input columns instead.
        var hasConditionsWithoutPartitionKeys = transformation.Conditions.Count > 0 && partitionExpressions.Count == 0;
        // A null policy makes BuildDedupWindow return null, so the lookup CTE gets no QUALIFY.
        // Deduplication then happens on the final query below.
        var effectivePolicyName = hasConditionsWithoutPartitionKeys ? null : policyName;
        // Filled during the lookup CTE build as variable table source calls are created.
        // CreateDbtArtifacts later turns each key into a source entry. Keys are case-insensitive.
        var variableSourceIdentifiers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var (lookupCteSelect, newSources, variableTokens) =
            BuildLookupCteQueryWithVariables(
                lookupInputColumnProjections,
                partitionExpressions,
                effectivePolicyName,
                transformation,
                ctx,
                variableSourceIdentifiers);

        SqlQualify? qualify = null;
        if (hasConditionsWithoutPartitionKeys && policyName is not null)
        {
            // The window is partitioned by every input column qualified with the input CTE alias.
            // With input columns ID and NAME, this partitions by the input CTE's ID and NAME, and
            // keeping only window value 1 leaves one joined row per distinct input row.
            var win = BuildWindowFunction(
                transformation.InputColumns.Select(c => (SqlExpr)Sql.QualifiedNameExpr(Sql.SingleNameExpr(InputCteAliasName), Sql.SingleNameExpr(c.Name))).ToList(),
                ctx,
                MultiMatchIssueName(policyName),
                policyName,
                null
            );
            qualify = Sql.Qualify(Sql.Eql(win, Sql.LiteralExpr(Sql.Literal(1))));
        }

        // A null qualify leaves the final query without a QUALIFY clause.
        var finalQuery = BuildFinalQuery(combinedColumns, joinedTable, lookupCteSelect, inputCteSelect, qualify);
        // The lookup source, the new sources, the variable tokens and the variable source
        // identifiers all feed the artifact list, in addition to the query.
        var transformationResult = CreateDbtArtifacts(
            transformation,
            ctx,
            finalQuery,
            lookupSource,
            newSources,
            variableTokens,
            ShouldEmitLookupTableSourceEntry,
            variableSourceIdentifiers);
        return AppendAdditionalArtifacts(transformation, ctx, transformationResult);
    }

    /// <summary>
    /// Dispatches on override, then filter, then plain source. Both texts are trimmed first, so
    /// whitespace-only text counts as absent, which matches the IsNullOrWhiteSpace check in
    /// Translate.
    /// </summary>
    private (SqlSelect cte, IReadOnlySet<string> newSources, List<(string placeholder, string owningView)> variableTokens) BuildLookupCteQueryWithVariables(
        IEnumerable<SqlExpr> inputColumnProjections,
        List<SqlExpr> partitionExpressions,
        string? policyName,
        InfPcConnectedLookup transformation,
        IEtlIrToDbtContext ctx,
        IDictionary<string, string> varSourceIdentifiers)
    {
        var sqlOverride = transformation.SqlOverride?.Trim();
        var filter = transformation.Filter?.Trim();

        var hasSqlOverride = !string.IsNullOrEmpty(sqlOverride);
        var hasFilter = !string.IsNullOrEmpty(filter);

        if (hasSqlOverride)
        {
            return BuildSqlOverrideLookupQueryWithVariables(partitionExpressions, policyName, transformation, ctx, sqlOverride!, varSourceIdentifiers);
        }

        if (hasFilter)
        {
            return BuildFilteredLookupQueryWithVariables(inputColumnProjections, partitionExpressions, policyName, transformation, ctx, filter!, varSourceIdentifiers);
        }

        // Design-time table lineage is recorded only on the plain path. The override and filter
        // paths get their lineage through the SQL processor's implicit lineage context.
        RegisterDesignTimeLookupTableLineage(transformation, ctx);

        var lookupSourceFactor = CreateLookupSourceFromFactor(transformation, ctx);
        var windowFunction = BuildDedupWindow(partitionExpressions, policyName, ctx, null);
        // The plain path reads no variable tokens or extra tables, so it returns an empty set and
        // an empty list.
        return (
            BuildLookupQueryFromFactor(inputColumnProjections, windowFunction, lookupSourceFactor),
            ReadOnlySet<string>.Empty,
            []);
    }

    private void RegisterDesignTimeLookupTableLineage(
        InfPcConnectedLookup transformation,
        IEtlIrToDbtContext ctx)
        => InfPcLookupLineageHelper.RegisterDesignTimeTableRead(
            sqlProcessor,
            transformation.Source,
            ctx.CurrentFileName,
            ctx.GetLineageIdForTransformation(transformation));

    /// <summary>
    /// A null policy yields no window, and every caller then omits the QUALIFY. A non-null sqlQuery
    /// is passed on to BuildWindowFunction so the window can draw on that query, which callers use
    /// when an override ORDER BY disambiguates rows.
    /// </summary>
    private static SqlWindowFunctionExpr? BuildDedupWindow(List<SqlExpr> partitionExpressions, string? policyName, IEtlIrToDbtContext ctx, AstSourceBuilder? sqlQuery)
    {
        if (policyName is null) return null;
        return BuildWindowFunction(
            partitionExpressions,
            ctx,
            MultiMatchIssueName(policyName!),
            policyName!,
            sqlQuery
        );
    }

    /// <summary>
    /// Produces the lookup-side outputs: only output columns that are also lookup columns. Each one
    /// becomes an associated input value, a COALESCE with its default, or a plain reference to the
    /// lookup CTE.
    /// </summary>
    protected override IEnumerable<SqlExpr> BuildQualifiedOutputColumns(
        InfPcConnectedLookup transformation,
        Transformation incomingEntity,
        IEtlIrToDbtContext ctx,
        Func<Column, string> getColumnReference)
    {
        var lookupColumnNames = transformation.LookupColumns.Select(col => col.Name).ToHashSet();
        // Maps a dynamic output port to its associated input port. Add throws if two dynamic ports
        // share an output port name, ignoring case.
        var associatedInputByPort = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var dynamicPort in transformation.DynamicPorts)
        {
            var associatedInputPort = dynamicPort.AssociatedInputPort;
            if (associatedInputPort is not null)
            {
                associatedInputByPort.Add(dynamicPort.OutputPort, associatedInputPort);
            }
        }

        return transformation.OutputColumns
            .Where((outputColumn) => lookupColumnNames.Contains(outputColumn.Name))
            .Select(column =>
            {
                var generatesNewLookupRow = transformation.GeneratesNewLookupRow;
                // For a lookup that generates new rows, an output with an associated input takes
                // its value from the input CTE. For example, port OUT_X associated with IN_X
                // becomes the input CTE's IN_X AS OUT_X.
                if (generatesNewLookupRow && associatedInputByPort.TryGetValue(column.Name, out var originalInputPortName))
                {
                    var originalInputReference = InfPcUpdateStrategyTranslatorBase.QualifiedName(InputCteAliasName, originalInputPortName);
                    return Sql.ExprAlias(originalInputReference, Sql.AsClause(Sql.SimpleName(column.Name)));
                }

                // Resolve renamed lookup columns to their original database column name
                var columnName = ctx.GetOriginColumnName(incomingEntity, transformation, getColumnReference(column)) ?? column.Name;

                // A default value wraps the lookup value in COALESCE and aliases it with the
                // origin column name. For example, output PRICE_OUT renamed from PRICE with
                // default 0 becomes COALESCE(lookup CTE's PRICE, 0) AS PRICE.
                if (!string.IsNullOrEmpty(column.DefaultValue))
                {
                    var coalesceFunction = BuildCoalesceExpr(columnName, column, ctx);
                    var asClause = Sql.AsClause(Sql.SimpleName(columnName));
                    return Sql.ExprAlias(coalesceFunction, asClause);
                }

                // Without a default, the reference carries no alias, so the output column keeps
                // the origin column name.
                return InfPcUpdateStrategyTranslatorBase.QualifiedName(LookupCteAliasName, columnName);
            });
    }

    /// <summary>
    /// Builds COALESCE(lookup CTE column, translated default). When the join finds no match, the
    /// lookup column is NULL and the default is used.
    /// </summary>
    private Miberia.AnsiSql.AST.SqlFunctionExpr BuildCoalesceExpr(string columnName, Column column, IEtlIrToDbtContext ctx)
    {
        var lookupCteColumn = InfPcUpdateStrategyTranslatorBase.QualifiedName(LookupCteAliasName, columnName);
        var translatedDefaultValue = TranslateExpression(column.DefaultValue, ctx);

        var argumentList = Sql.ArgumentList(
            Sequence.Create<SqlArgumentBase, SqlComma>(
                Sql.Argument(lookupCteColumn),
                Sql.Argument(translatedDefaultValue)
            )
        );

        return Sql.FunctionExpr(Sql.SingleNameExpr("COALESCE"), argumentList);
    }

    /// <summary>
    /// Produces the pass-through outputs, meaning every output column that is not a lookup column.
    /// The new-lookup-row port gets a computed expression, and every other column is read from the
    /// input CTE under its own name.
    /// </summary>
    protected override IEnumerable<SqlExpr> BuildQualifiedInputColumns(InfPcConnectedLookup transformation)
    {
        var lookupColumnNames = transformation.LookupColumns.Select(col => col.Name).ToHashSet();

        return transformation.OutputColumns
            .Where((outputColumn) => !lookupColumnNames.Contains(outputColumn.Name))
            .Select(column =>
            {
                if (transformation.GeneratesNewLookupRow &&
                    string.Equals(column.Name, transformation.NewLookupRowPort, StringComparison.OrdinalIgnoreCase))
                {
                    return Sql.ExprAlias(BuildNewLookupRowExpr(transformation), Sql.AsClause(Sql.SimpleName(column.Name)));
                }

                var inputColumn = InfPcUpdateStrategyTranslatorBase.QualifiedName(InputCteAliasName, column.Name);
                return (SqlExpr)Sql.ExprAlias(inputColumn);
            });
    }

    protected internal override ISqlTableFactorOption[] GetTableOptions(SqlTableOrQueryFactor tblOrQuery, string simpleName)
    {
        var options = base.GetTableOptions(tblOrQuery, simpleName);
        // When the base supplies no table options, the table gets a correlation name equal to
        // simpleName. RewriteTableReferences uses this method as its options callback.
        return options.Length == 0 ? [Sql.AsCorrelationName(true, Sql.SimpleName(simpleName))] : options;
    }

    /// <summary>
    /// Parses the override and falls back to the plain source query if parsing fails. It replaces
    /// non-query statements, qualifies partition keys, and then decides how the override's ORDER BY
    /// feeds the dedup window.
    /// </summary>
    private (SqlSelect cte, IReadOnlySet<string> newSources, List<(string placeholder, string owningView)> variableTokens) BuildSqlOverrideLookupQueryWithVariables(
        List<SqlExpr> partitionExpressions,
        string? policyName,
        InfPcConnectedLookup transformation,
        IEtlIrToDbtContext ctx,
        string sqlOverride,
        IDictionary<string, string> varSourceIdentifiers)
    {
        // The trailing line comment is removed before placeholder substitution and parsing.
        var (result, newSources, variableTokens) = TransformAndProcessQueryWithVariables(StripTrailingLineComment(sqlOverride), transformation, ctx, varSourceIdentifiers);

        if (result?.Root is null)
        {
            return BuildFallbackLookupResult(partitionExpressions, policyName, transformation, ctx, newSources, variableTokens);
        }

        var overrideStatement = InfPcLookupQueryPlan.ExtractStatement(result);
        // Only a SELECT or a set operation can serve as a lookup CTE. Anything else is replaced
        // with an issue-marked statement, and its newSources are dropped while its variableTokens
        // are kept.
        if (overrideStatement is not SqlSelect and not SqlSetOperation)
        {
            return (CreateReplacementForUnsupportedSqlStatement(sqlOverride, ctx, sqlProcessor.CurrentLanguageName, EtlIssues.LookupSqlOverrideNotImplemented), ReadOnlySet<string>.Empty, variableTokens);
        }

        if (overrideStatement is SqlSelect overrideSelect)
        {
            // Only a single SELECT has its partition keys qualified. A set operation is wrapped as
            // a derived table later, so its output names are already unambiguous.
            QualifyPartitionKeysForMultiRelationOverride(overrideSelect, partitionExpressions);
        }

        // An ordinal ORDER BY is resolved first. Otherwise the raw ORDER BY is used. The query is
        // handed to the window only when that ordering actually disambiguates duplicate keys.
        var orderByClause = ResolveOrdinalOrderBy(result, overrideStatement) ?? TryRetrieveOrderByClause(result);
        var orderByDisambiguates = orderByClause is not null &&
                                   OverrideOrderByDisambiguates(orderByClause, partitionExpressions);
        var windowFunction = BuildDedupWindow(partitionExpressions, policyName, ctx,
            orderByDisambiguates ? result : null);

        // This must run after BuildDedupWindow. Once a window exists the ORDER BY is dropped, and
        // if the ORDER BY disambiguated rows it has already been handed to the window through
        // result.
        if (windowFunction is not null && orderByClause is not null)
        {
            RemoveOrderByClause(result, orderByClause);
        }

        // The statement is extracted again because RemoveOrderByClause may have replaced the root.
        if (InfPcLookupQueryPlan.ExtractStatement(result) is SqlSetOperation overrideSetOperation)
        {
            return (BuildSetOperationOverrideQuery(overrideSetOperation, windowFunction), newSources, variableTokens);
        }

        var resultWithQualify = ApplyQualifyClause(result, windowFunction);
        return (ExtractSelectFromQuery(resultWithQualify), newSources, variableTokens);
    }

    private static SqlSelect BuildSetOperationOverrideQuery(
        SqlSetOperation setOperation,
        SqlWindowFunctionExpr? windowFunction)
    {
        // A set operation cannot take a QUALIFY directly, so it is wrapped in a subquery and
        // selected with * to carry the window filter.
        var derivedSource = Sql.DerivedTableFactor(Sql.SubQuery(setOperation, true, true), null);

        return BuildLookupQueryFromFactor([Sql.SingleNameExpr("*")], windowFunction!, derivedSource);
    }

    private (SqlSelect cte, IReadOnlySet<string> newSources, List<(string placeholder, string owningView)> variableTokens) BuildFilteredLookupQueryWithVariables(
        IEnumerable<SqlExpr> inputColumnProjections,
        List<SqlExpr> partitionExpressions,
        string? policyName,
        InfPcConnectedLookup transformation,
        IEtlIrToDbtContext ctx,
        string filter,
        IDictionary<string, string> varSourceIdentifiers)
    {
        // Builds SELECT lookup projections FROM the source table and prints it, so the raw filter
        // text can be appended as SQL. For example, filter STATUS = 'A' yields the printed query
        // followed by "\nWHERE STATUS = 'A';", which is then reparsed.
        var preliminaryQuery = BuildPreliminaryFilteredQuery(inputColumnProjections, transformation);

        // Append the filter as a WHERE clause
        var processedQuery = $"{NodePrinter.PrettyPrint(preliminaryQuery)}\nWHERE {filter};";

        var (result, newSources, variableTokens) = TransformAndProcessQueryWithVariables(processedQuery, transformation, ctx, varSourceIdentifiers);

        if (result?.Root is null)
        {
            return BuildFallbackLookupResult(partitionExpressions, policyName, transformation, ctx, newSources, variableTokens);
        }

        // If the result is not a SELECT statement (probably an error has occurred), return a fallback statement
        if (InfPcLookupQueryPlan.ExtractSelect(result) is null)
        {
            // A parse that yields no SELECT still returns a usable CTE, namely the plain source
            // query, flagged with the original filter text.
            var errorResult = BuildFallbackLookupResult(partitionExpressions, policyName, transformation, ctx, newSources, variableTokens);
            return (ctx.AddIssueToElement(errorResult.cte, EtlIssues.LookupSqlFilterNotImplemented, filter), errorResult.newSources, errorResult.variableTokens);
        }

        // The filtered query is always passed to the window, unlike the override path, which
        // passes its query only when its ORDER BY disambiguates.
        var windowFunction = BuildDedupWindow(partitionExpressions, policyName, ctx, result);
        var queryResult = ExtractSelectFromQuery(ApplyQualifyClause(result, windowFunction));
        return (queryResult, newSources, variableTokens);
    }

    private (SqlSelect cte, IReadOnlySet<string> newSources, List<(string placeholder, string owningView)> variableTokens) BuildFallbackLookupResult(
        List<SqlExpr> partitionExpressions,
        string? policyName,
        InfPcConnectedLookup transformation,
        IEtlIrToDbtContext ctx,
        IReadOnlySet<string> newSources,
        List<(string placeholder, string owningView)> variableTokens)
    {
        // Used when an override or filter cannot be turned into a SELECT. It reads the raw source
        // table with no ordering, while keeping the new sources and tokens that were already
        // collected.
        var inputColumnProjections = BuildLookupInputColumnProjections(transformation);
        var windowFunction = BuildDedupWindow(partitionExpressions, policyName, ctx, null);
        return (BuildLookupQuery(inputColumnProjections, windowFunction, transformation, ctx), newSources, variableTokens);
    }

    /// <summary>
    /// Unlike the plain path, this takes transformation.Source directly and derives the origin from
    /// the model's source group, rather than calling ResolveLookupSource.
    /// </summary>
    private static SqlSelect BuildLookupQuery(
        IEnumerable<SqlExpr> inputColumnProjections,
        SqlWindowFunctionExpr? windowFunction,
        InfPcConnectedLookup transformation,
        IEtlIrToDbtContext ctx)
        => BuildLookupQueryFromFactor(
            inputColumnProjections,
            windowFunction,
            CreateSourceCall(transformation.Source, sourceOrigin: ResolveSourceGroupOrigin(ctx, ctx.GetModelName(transformation))));

    /// <summary>
    /// Produces SELECT projections FROM factor, adding QUALIFY window = 1 only when a window is
    /// given.
    /// </summary>
    private static SqlSelect BuildLookupQueryFromFactor(
        IEnumerable<SqlExpr> inputColumnProjections,
        SqlWindowFunctionExpr? windowFunction,
        SqlFromElement fromFactor)
    {
        var fromClause = Sql.FromClause(
            true,
            [fromFactor]
        );

        return Sql.Select(
            Sql.SelectBody(
                columns: inputColumnProjections.ToList(),
                selectBodyClauses: windowFunction is null
                    ? [fromClause]
                    : [
                        fromClause,
                        Sql.Qualify(Sql.Eql(windowFunction, Sql.LiteralExpr(Sql.Literal(1))))
                    ]
            )
        );
    }

    /// <summary>
    /// The FROM uses the raw Source name, not a source call. The reparse in
    /// TransformAndProcessQueryWithVariables rewrites it to a source call.
    /// </summary>
    private static SqlSelect BuildPreliminaryFilteredQuery(IEnumerable<SqlExpr> inputColumnProjections, InfPcConnectedLookup transformation)
    {
        return Sql.Select(
            Sql.SelectBody(
                columns: inputColumnProjections.ToList(),
                selectBodyClauses: [
                    Sql.FromClause(
                        true,
                        [
                            Sql.TableOrQueryFactor(Sql.SimpleName(transformation.Source))
                        ]
                    )
                ]
            )
        );
    }

    /// <summary>
    /// Transforms a SQL query string into an AstSourceBuilder root, resolving any Informatica
    /// $$VariableName tokens by substituting them with placeholder identifiers
    /// that are subsequently replaced with Jinja expressions on stringification.
    /// </summary>
    private (AstSourceBuilder? root, IReadOnlySet<string> newSources, List<(string placeholder, string owningView)> variableTokens) TransformAndProcessQueryWithVariables(
        string rawQuery,
        InfPcConnectedLookup transformation,
        IEtlIrToDbtContext ctx,
        IDictionary<string, string> varSourceIdentifiers)
    {
        // Substitute variable tokens with placeholders to keep the query parseable.
        var (processedQuery, variableTokens) = SqlPlaceholderUtils.SubstituteVariableTokens(rawQuery);

        // Build a case-insensitive map from placeholder-safe name -> original Informatica token
        // (including the leading '$') so ParameterIdentifier columns can look up the original name.
        var placeholderMapping = SqlPlaceholderUtils.BuildPlaceholderMapping(variableTokens);
        // The placeholder mapping lets the processor recognize placeholders in column positions.
        // Conversion issues come back separately and are reported on the transformation.
        var (query, issues) = sqlProcessor.TransformSqlQuery(
            processedQuery,
            ctx.CurrentFileName,
            implicitLineageContext: ctx.GetLineageIdForTransformation(transformation),
            etlVariablePlaceholderMapping: placeholderMapping);

        BaseEtlElementTranslator.ReportEwisInQueryConversion(transformation, ctx, issues.ToList());

        // An unparsable query is returned as is, with empty sources. Callers check Root and fall
        // back.
        if (query?.Root is null)
        {
            return (query, ReadOnlySet<string>.Empty, variableTokens);
        }

        // Null when the context does not carry variables. The exclusion rule below then treats
        // every whole-table placeholder as undefined.
        var variableDefinitions = (ctx as IContextWithVariables)?.AllDefinitions;
        var placeholderNames = new HashSet<string>(
            placeholderMapping.Keys, StringComparer.OrdinalIgnoreCase);
        var varifiedOrigin = ResolveSourceGroupOrigin(ctx, ctx.GetModelName(transformation));

        // When SourceGroupOrigin applies, identifiers matching the source's table name
        // are rewritten as the source name so they qualify to the sourceGroup origin.
        Func<string, string?>? sourceOriginResolver = null;
        // Identity by default. With a source group origin, names equal to the third item of
        // SplitLookupTableName(Source) are routed to that origin.
        Func<string, string> schemaNameRewriter = name => name;
        if (varifiedOrigin is not null)
        {
            var lookupSourceTable = SplitLookupTableName(transformation.Source).Item3;
            sourceOriginResolver = name => string.Equals(name, lookupSourceTable, StringComparison.OrdinalIgnoreCase) ? varifiedOrigin : null;
            schemaNameRewriter = name => string.Equals(name, lookupSourceTable, StringComparison.OrdinalIgnoreCase)
                ? lookupSourceTable
                : name;
        }

        // A placeholder that forms the whole table name and has no options gets an alias equal to
        // Source. For example, FROM $$TBL becomes the placeholder table AS Source, which keeps the
        // reference resolvable after Jinja substitution.
        if (variableTokens.Count > 0 && !string.IsNullOrWhiteSpace(transformation.Source))
        {
            var qualifiedNameReplacer = new ReplaceSearcher
            {
                Spec = RSpec<ReplaceState>.New<SqlTableOrQueryFactor, SqlTableFactor>((tblOrQuery) =>
                {
                    // Qualify placeholder-table-name TableOrQueryFactors with the Informatica
                    // source name so stringification can resolve them back to the variable placeholder.
                    var simpleName = tblOrQuery.TableOrQuery.GetName();
                    if (simpleName is not null
                        && placeholderNames.Contains(simpleName)
                        && IsWholeTablePlaceholder(tblOrQuery, simpleName)
                        && !tblOrQuery.Options.Any())
                    {
                        return tblOrQuery.Copy(null, [Sql.AsCorrelationName(true, Sql.SimpleName(transformation.Source))]);
                    }
                    return tblOrQuery;
                })
            };
            // ReplaceSearcher rewrites through a ref parameter, so the possibly new root must be
            // stored back on the query.
            var root = query.Root;
            qualifiedNameReplacer.Execute(ref root);
            query.Root = root;
        }

        // Resolve VariableTableSourceCallIdentifier (bare $var in FROM) and ParameterIdentifier ($var in SELECT/WHERE).
        var rewriteResult = BaseEtlElementTranslator.RewriteTableReferences(query, schemaNameRewriter,
            GetTableOptions,
            placeholderNames,
            buildSourceForExcludedName: (factor, simpleName) => IsWholeTablePlaceholder(factor, simpleName) &&
                placeholderMapping.TryGetValue(simpleName, out var originalName) &&
                (variableDefinitions is null || !SqlPlaceholderUtils.IsDefinedVariableName(originalName.TrimStart('$'), variableDefinitions))
                    ? null
                    : BaseEtlElementTranslator.TryBuildVariableTableSourceCall(factor, simpleName, placeholderMapping,
                        variableDefinitions, ctx.CurrentContextName, varSourceIdentifiers),
            sourceOriginResolver: sourceOriginResolver);

        // RewriteTableReferences has already run. A whole-table placeholder whose token is not a
        // defined variable, or any such placeholder when definitions are unknown, gets no variable
        // source call. Every other placeholder table is tried as a variable table source call,
        // which also records its identifier.
        return (rewriteResult.querySourceBuilder, rewriteResult.IdentifiedSources, variableTokens);
    }

    /// <summary>
    /// Returns true only when the factor's source-form name equals simpleName, ignoring case,
    /// meaning the placeholder is the whole table reference.
    /// </summary>
    private static bool IsWholeTablePlaceholder(SqlTableOrQueryFactor factor, string simpleName)
        => string.Equals(factor.TableOrQuery.GetName(NameFormat.Source), simpleName, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// With no window the query is returned unchanged. Otherwise QUALIFY window = 1 is added.
    /// </summary>
    private static AstSourceBuilder? ApplyQualifyClause(AstSourceBuilder? transformedQuery, SqlWindowFunctionExpr? windowFunction)
    {
        if (windowFunction is null) return transformedQuery;
        var qualifyClause = Sql.Eql(windowFunction, Sql.LiteralExpr(Sql.Literal(1)));
        return AddQualifyClauseToQuery(transformedQuery, qualifyClause);
    }

    /// <summary>
    /// When an SQL Override contains a multi-table FROM clause, qualify
    /// bare partition key names with the relation's table/alias so the
    /// window-function PARTITION BY is unambiguous in the generated JOIN.
    /// </summary>
    private static void QualifyPartitionKeysForMultiRelationOverride(
        SqlSelect select,
        List<SqlExpr> partitionExpressions)
    {
        if (partitionExpressions.Count == 0) return;

        var fromClause = select.SelectBody.FromClause;
        if (fromClause is null) return;

        // Qualification is needed only when the FROM has several tables or a join. A single plain
        // table cannot make a bare key ambiguous.
        if (fromClause.Tables.Count <= 1 && !fromClause.Tables.Any(table => table is SqlJoinedTable)) return;

        // Maps each qualified select item's output name to its name segments. For example, SELECT
        // c.ID AS CUST_ID, o.AMT maps CUST_ID to [c, ID] and AMT to [o, AMT]. A later item with
        // the same name overwrites an earlier one.
        var returnedColumnPrefixes = new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in select.SelectBody.Columns)
        {
            var expression = column is SqlExprAliasBase aliasedColumn
                ? aliasedColumn.GetExpression()
                : column;
            if (expression is ISqlName multiSegment)
            {
                var segments = multiSegment.Names.ToList();
                if (segments.Count >= 2)
                {
                    var aliasName = column is SqlExprAliasBase aliased ? aliased.GetAliasName() : null;
                    var returnedName = string.IsNullOrEmpty(aliasName)
                        ? segments[^1]
                        : aliasName;
                    returnedColumnPrefixes[returnedName] = segments;
                }
            }
        }

        for (var index = 0; index < partitionExpressions.Count; index++)
        {
            // Only single-segment names are rewritten. Expressions and already-qualified keys stay
            // as they are.
            if (partitionExpressions[index] is not ISqlName bareName) continue;
            var segments = bareName.Names.ToList();
            if (segments.Count != 1)
            {
                continue;
            }

            if (returnedColumnPrefixes.TryGetValue(segments[0], out var prefix))
            {
                // The list is modified in place, so the caller's partition expressions, later used
                // by BuildDedupWindow, see the qualified name. In the example above, the bare key
                // CUST_ID becomes c.ID.
                partitionExpressions[index] = BuildQualifiedName(prefix);
            }
        }
    }

    /// <summary>
    /// Folds segments left to right, so [a, b, c] becomes a.b.c. Callers pass at least two
    /// segments.
    /// </summary>
    private static SqlExprName BuildQualifiedName(IReadOnlyList<string> segments)
    {
        SqlExprName name = Sql.SingleNameExpr(segments[0]);
        for (var index = 1; index < segments.Count; index++)
        {
            name = Sql.QualifiedNameExpr(name, Sql.SingleNameExpr(segments[index]));
        }
        return name;
    }

    private static SqlSelect? ExtractSelectFromQuery(AstSourceBuilder? resultWithQualify)
        => InfPcLookupQueryPlan.ExtractSelect(resultWithQualify);

    /// <summary>
    /// Detects whether the SQL Override's ORDER BY disambiguates among duplicate keys.
    /// Delegates to <see cref="InfPcLookupQueryPlan.OrderByDisambiguates"/>.
    /// </summary>
    private static bool OverrideOrderByDisambiguates(SqlOrderBy orderBy, List<SqlExpr> partitionExpressions)
        => InfPcLookupQueryPlan.OrderByDisambiguates(orderBy, partitionExpressions);

    /// <summary>
    /// Strips a trailing line comment (e.g. "-- [Label]") at end of the SQL Override.
    /// </summary>
    private static string StripTrailingLineComment(string sqlOverride) =>
        TrailingLineComment.Replace(sqlOverride, string.Empty);

    /// <summary>
    /// Matches a whitespace character, then "--" and the rest of the last line to the end of the
    /// string. So "SELECT a FROM t -- [Label]" becomes "SELECT a FROM t", while a "--" with no
    /// whitespace before it is kept.
    /// </summary>
    private static readonly Regex TrailingLineComment = new(
        @"\s--[^\r\n]*\s*$",
        RegexOptions.Compiled);

    /// <summary>
    /// Resolves ordinal ORDER BY items in the override against its output columns.
    /// Returns the rewritten ORDER BY clause, or null when nothing was resolved.
    /// </summary>
    private static SqlOrderBy? ResolveOrdinalOrderBy(AstSourceBuilder query, ICompound overrideStatement)
    {
        // Returns null unless the ORDER BY found belongs, by reference, to a body that owns the
        // override statement's ordering.
        var orderBy = TryRetrieveOrderByClause(query);
        if (orderBy is null || !InfPcLookupQueryPlan.OrderByOwnerBodies(overrideStatement).Any(body =>
            body.SelectBodyClauses.Any(clause => ReferenceEquals(clause, orderBy)))) return null;

        var columns = overrideStatement switch
        {
            SqlSelect select => InfPcLookupQueryPlan.SelectListExpressions(select),
            SqlSetOperation setOperation => InfPcLookupQueryPlan.SetOperationOutputColumns(setOperation),
            _ => null
        };
        if (columns is null) return null;

        var resolvedAny = false;
        // Only items of this ORDER BY are rewritten. ResolveOrdinal maps an item such as 2 against
        // the output columns, and unresolved items keep their expression.
        var replaceCommand = new ReplaceSearcher
        {
            Spec = RSpec<ReplaceState>.New<SqlOrderDirection, SqlOrderDirection>((direction) =>
            {
                if (!orderBy.Columns.Any(item => ReferenceEquals(item, direction))) return direction;
                var resolved = InfPcLookupQueryPlan.ResolveOrdinal(direction.Expr, columns);
                if (resolved is null) return direction;
                resolvedAny = true;
                return direction.Copy(expr: resolved);
            })
        };
        var root = query.Root;
        replaceCommand.Execute(ref root);
        query.Root = root;

        // The ORDER BY is retrieved again because the replacement created new nodes.
        // RemoveOrderByClause matches by reference, so returning the old node would remove
        // nothing.
        if (!resolvedAny) return null;
        return TryRetrieveOrderByClause(query);
    }

    /// <summary>
    /// Finds the clause by reference in any select body and rebuilds that body without it. Bodies
    /// that do not hold it are returned unchanged.
    /// </summary>
    private static void RemoveOrderByClause(AstSourceBuilder query, SqlOrderBy orderBy)
    {
        var replaceCommand = new ReplaceSearcher
        {
            Spec = RSpec<ReplaceState>.New<SqlSelectBody, SqlSelectBody>((select) =>
            {
                var clause = select.SelectBodyClauses.FirstOrDefault(clause => ReferenceEquals(clause, orderBy));
                if (clause is null) return select;
                var clauses = select.SelectBodyClauses.ToBuilder();
                clauses.Remove(clause);
                return select.Copy(selectBodyClauses: clauses.Build());
            })
        };

        var root = query.Root;
        replaceCommand.Execute(ref root);
        query.Root = root;
    }

    private ITranslationResult[] CreateDbtArtifacts(
        LookupTransformation transformation,
        IEtlIrToDbtContext ctx,
        SqlWithCte finalQuery,
        LookupSourceResolution lookupSource,
        IReadOnlySet<string> newSources,
        List<(string placeholder, string owningView)> variableTokens,
        bool emitSourceEntryForLookupTable,
        IDictionary<string, string> varSourceIdentifiers)
    {
        var (lookupTable, lookupSchema, lookupDatabase) = (
            lookupSource.Table,
            lookupSource.Schema,
            lookupSource.Database);
        // When the resolution has no origin, the raw source origin is used.
        var lookupSourceOrigin = lookupSource.Origin ?? RawSourceOrigin;

        var sourceModelName = ctx.GetModelName(transformation);
        var dbtMetadata = new DbtArtifactMetadata();
        var intermediateQuery = new IntermediateQueryForDbt(
            finalQuery,
            sourceModelName,
            transformation,
            dbtMetadata
        );

        // Variable tokens do not exist in the AST. The SQL is printed, NORVEVEX comments for the
        // placeholders are removed, and then the placeholders are swapped for Jinja. The removal
        // has to come first so the comments do not survive around the Jinja.
        if (variableTokens.Count > 0)
        {
            // Rebuild the RawContentsOverride to include variable tokens (which are not in the finalQuery AST).
            var sql = DbtSqlFormatter.StripTrailingSemicolon(
                DbtSqlFormatter.FormatSqlQuery(finalQuery, ctx.Logger));
            // Strip NORVEVEX comments for variables first, before replacing with Jinja
            sql = SqlPlaceholderUtils.RemovePlaceholderNorvevexComments(sql, variableTokens.Count);
            // The Jinja text depends on whether each variable is defined in the current context,
            // so definitions and context name are passed through.
            var variableDefinitions = (ctx as IContextWithVariables)?.AllDefinitions;
            sql = SqlPlaceholderUtils.ReplacePlaceholdersWithJinja(sql, variableTokens, variableDefinitions, ctx.CurrentContextName);
            intermediateQuery.RawContentsOverride = sql;
            // The placeholder-to-Jinja map is kept alongside the raw override, for consumers that
            // work from placeholders instead of the printed SQL.
            intermediateQuery.VariablePlaceholderReplacements = SqlPlaceholderUtils.BuildPlaceholderJinjaMap(variableTokens, variableDefinitions, ctx.CurrentContextName);
        }

        // The query artifact always comes first. Source entries follow in this order: lookup
        // table, new sources, variable sources.
        var transformationResult = new List<ITranslationResult> { intermediateQuery };

        if (emitSourceEntryForLookupTable && !string.IsNullOrWhiteSpace(lookupTable))
        {
            transformationResult.Add(new DbtSourceEntry(lookupTable, lookupSourceOrigin, lookupDatabase, lookupSchema));
        }

        foreach (var newSource in newSources)
        {
            // Blank names and the lookup table itself are skipped, so the lookup table is not
            // emitted twice.
            if (string.IsNullOrWhiteSpace(newSource) ||
                string.Equals(newSource, lookupTable, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            transformationResult.Add(new DbtSourceEntry(newSource, RawSourceOrigin));
        }

        // Every variable table identifier becomes its own raw-origin source entry.
        foreach (var (sourceIdentifier, placeholder) in varSourceIdentifiers)
        {
            transformationResult.Add(new DbtSourceEntry(sourceIdentifier, RawSourceOrigin));
        }

        return transformationResult.ToArray();
    }

    /// <summary>
    /// Returns true when any condition using exactly "=" has a string-typed column on either side.
    /// Input columns are added after lookup columns, so on a name clash the input type wins. For
    /// example, ID (integer) = CODE (string) returns true.
    /// </summary>
    private static bool HasStringEqualityJoinKey(InfPcConnectedLookup transformation)
    {
        var columnTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in transformation.LookupColumns.Concat(transformation.InputColumns))
        {
            columnTypes[column.Name] = column.DataType;
        }

        foreach (var condition in transformation.Conditions)
        {
            if (condition.Operator != "=")
            {
                continue;
            }

            if (columnTypes.TryGetValue(condition.Left, out var leftDataType) && IsStringDataType(leftDataType) ||
                columnTypes.TryGetValue(condition.Right, out var rightDataType) && IsStringDataType(rightDataType))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Empty or null types count as non-string. Others are decided by the Snowflake type mapper.
    /// </summary>
    private static bool IsStringDataType(string dataType)
        => !string.IsNullOrEmpty(dataType) && InfPcToSnowflakeTypeMapper.Instance.IsStringDataType(dataType);
}
