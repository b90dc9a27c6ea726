/*
 * Builds one Snowflake Scripting common table expression for a connected lookup by joining the
 * rows of the upstream CTE to a lookup reference query. The public Translate sets up the join
 * condition and the reference query, which reads from a table, a dialect-converted filter or a
 * converted SQL override. It then builds the outer projection of input and lookup columns and, for
 * multiple-match policies, a ROW_NUMBER() = 1 QUALIFY filter. Warnings are gathered as pending
 * items and attached to the emitted statement at the end. Statements that must run before the CTE,
 * such as temp-table EXECUTE IMMEDIATE calls, are returned next to it as pre-hooks. Protected
 * virtual hooks let subclasses change the source FROM clause and add source-specific warnings and
 * pre-hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Translates an <see cref="InfPcConnectedLookup"/> to Snowflake Scripting.
/// Has no dbt counterpart: targets Snowflake Scripting only.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcLookupToSnowflakeTranslator
    : InfPcLookupTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
{
    /// <summary>
    /// Database and schema segments used in every default lookup-source reference;
    /// BuildLookupFromClause sanitizes them the same way as the table name.
    /// </summary>
    protected const string FallbackDatabase = "YOUR_DB";
    protected const string FallbackSchema = "YOUR_SCHEMA";

    /// <summary>
    /// MEF builds this translator through this constructor and passes the SQL processor on to the
    /// base class.
    /// </summary>
    [ImportingConstructor]
    public InfPcLookupToSnowflakeTranslator(IEtlSqlProcessor sqlProcessor)
        : base(sqlProcessor) { }

    /// <summary>
    /// Dispatch key that matches this translator to InfPcConnectedLookup elements; the throw only
    /// covers the nullable FullName property.
    /// </summary>
    public override string TypeNameToApplyTo =>
        typeof(InfPcConnectedLookup).FullName ?? throw new InvalidOperationException("FullName is null for InfPcConnectedLookup");

    /// <summary>
    /// The dbt-context overload always throws, so callers must use the IEtlIrToSnowflakeContext
    /// overload below.
    /// </summary>
    protected override ITranslationResult[] Translate(
        InfPcConnectedLookup transformation, IEtlIrToDbtContext ctx)
    {
        throw new NotSupportedException(
            "InfPcLookupToSnowflakeTranslator is a Snowflake Scripting translator; " +
            "invoke it through the IEtlIrToSnowflakeContext overload.");
    }

    /// <summary>
    /// Throws InvalidOperationException when the element is not an InfPcConnectedLookup, the
    /// context is not the PowerCenter Snowflake context, or the lookup has no upstream CTE name.
    /// </summary>
    public SnowflakeTranslationResult Translate(
        Models.Transformation transformation, IEtlIrToSnowflakeContext context)
    {
        if (transformation is not InfPcConnectedLookup lookup)
        {
            throw new InvalidOperationException(
                $"InfPcLookupToSnowflakeTranslator received {transformation.GetType().Name}; " +
                "dispatch by TypeNameToApplyTo should prevent this.");
        }

        if (context is not IInfPcEtlIrToSnowflakeContext infPcCtx)
        {
            throw new InvalidOperationException(
                $"InfPcLookupToSnowflakeTranslator requires an IInfPcEtlIrToSnowflakeContext; got {context?.GetType().Name ?? "null"}.");
        }

        // The upstream CTE becomes the only FROM source of the outer select, so a null or empty
        // name stops translation.
        var upstreamCteName = infPcCtx.GetUpstreamCteName(lookup);
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new InvalidOperationException(
                $"Lookup '{lookup.Name}' has no upstream CTE; cannot build inline SQL.");
        }

        // May be null; ResolveOriginName then keeps each column's own name.
        var incomingEntity = infPcCtx.GetIncomingEntity(lookup)?.Element;
        var pendingEwis = new List<PendingEwi>();

        // BuildJoinCondition fills conditionParts, and the reference query later uses the list as
        // partition expressions for its row-number window.
        var conditionParts = new List<SqlExpr>();
        // Collects statements to run before the CTE; the override path and the subclass hook both
        // append to it.
        var preHooks = new List<ISqlStatement>();
        SqlExpr joinCondition;
        // No translatable condition is left but some were flagged unsupported, so the join falls
        // back to the literal TRUE and pairs every input row with every lookup row, with a
        // warning.
        if (lookup.Conditions.Count == 0 && lookup.HasUnsupportedConditions)
        {
            joinCondition =
                Sql.LiteralExpr(Sql.Literal(
                    true,
                    default));
            pendingEwis.Add(new PendingEwi(IssueName.LkpUnsupportedCondition, Array.Empty<object>()));
        }
        else
        {
            joinCondition = BuildJoinCondition(lookup, conditionParts);
            // Some conditions were translated and others dropped, so the join uses what remains
            // and still records the unsupported-condition warning.
            if (lookup.HasUnsupportedConditions)
            {
                pendingEwis.Add(new PendingEwi(IssueName.LkpUnsupportedCondition, Array.Empty<object>()));
            }
        }

        // True when conditions exist but none produced a part, for example 2 conditions with 0
        // parts. Deduplication then moves from the reference query to the outer QUALIFY below.
        var noEqualityKey = lookup.Conditions.Count > 0 && conditionParts.Count == 0;
        var joinedTableReference = BuildJoinedTableReference(joinCondition);
        // For the All policy the issue is attached directly to the join reference element instead
        // of the pending list.
        if (lookup.PolicyMultipleMatch == InfPcLookupPolicyMultipleMatchType.All)
        {
            joinedTableReference = infPcCtx.AddIssueToElementForId(
                joinedTableReference, lookup.Id, IssueName.LkpReturnAllUnordered,
                new object[] { lookup.Name, lookup.Source });
        }

        // Receives noEqualityKey so it can skip its own partitioned QUALIFY when there are no
        // partition expressions.
        var innerSelect = BuildLookupReferenceQuery(
            lookup, conditionParts, infPcCtx, pendingEwis, preHooks, noEqualityKey);

        var outputColumns = BuildInputColumnProjections(lookup, infPcCtx, incomingEntity).ToList();
        // Passive mapplets also need __row_id in the outer projection so the row identity carries
        // through to later steps.
        var transformationExpressions = infPcCtx.IsPassiveMapplet ? outputColumns.Append(Sql.SingleNameExpr(Sql.IdentMultipleLines("__row_id"))).ToList() : outputColumns;

        // Outer select reads every row from the upstream CTE; BuildFinalQuery combines it with the
        // reference query and the join.
        var selectBody = Sql.SelectBody(
            null,
            transformationExpressions,
            new SqlSelectBodyClause[]
            {
                Sql.FromClause(
                    true,
                    new SqlFromElement[]
                    {
                        Sql.TableOrQueryFactor(
                            Sql.SimpleName(upstreamCteName),
                            null)
                    })
            });
        var outerSelect = Sql.Select(
            selectBody,
            null,
            null,
            null,
            default);

        // Input-side columns (non-lookup output ports and the new-row flag) come first, then the
        // lookup-side columns.
        var combinedExpressions = new List<SqlExpr>(
            BuildQualifiedInputColumns(lookup)
                .Concat(BuildScriptingLookupOutputColumns(lookup, incomingEntity, infPcCtx)));
        if (infPcCtx.IsPassiveMapplet)
        {
            // The input alias qualifies __row_id because the combined projection reads from both
            // sides of the join.
            var combinedRowIdExpression = Sql.QualifiedNameExpr(Sql.SingleNameExpr(Sql.Ident(InputCteAliasName)), Sql.SingleNameExpr(Sql.Ident("__row_id")));
            combinedExpressions.Add(item: combinedRowIdExpression);
        }

        SqlQualify? qualify = null;
        // Without an equality key the reference query cannot partition by key, so each input row's
        // matches are cut to one here. The window runs over the input-alias-qualified input
        // columns and keeps the row numbered 1.
        if (noEqualityKey && ResolvePolicyName(lookup) != null)
        {
            var rowNumberWindow = AssembleRowNumberWindow(
                        lookup.InputColumns.Select(c => (SqlExpr)Sql.QualifiedNameExpr(Sql.SingleNameExpr(Sql.Ident(InputCteAliasName)), Sql.SingleNameExpr(Sql.Ident(c.Name)))).ToList(),
                        BuildArbitraryOrderBy());
            qualify = Sql.Qualify(
                        Sql.Eql(
                            rowNumberWindow,
                            Sql.LiteralExpr(Sql.Literal(1, default))),
                        default);
        }

        var cte = BuildFinalQuery(combinedExpressions, joinedTableReference, innerSelect, outerSelect, qualify);

        // Subclass warnings are added after the common ones, so they go through the same attach
        // step.
        pendingEwis.AddRange(CollectSourceSpecificEwis(lookup, infPcCtx));

        // Subclass pre-hooks go after any override temp-table statement, so the temp table is
        // created first.
        preHooks.AddRange(BuildSourceSpecificPreHooks(lookup, infPcCtx));

        var cteName = infPcCtx.GenerateCteName(lookup);
        var emittedStatement = Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            cte,
            null,
            null,
            true);

        // Pre-hooks are passed as null when none were collected.
        return new SnowflakeTranslationResult(
            ExpressionTranslatorBase.AttachDedupedEwis(
                emittedStatement,
                infPcCtx,
                lookup.Id,
                pendingEwis),
            null,
            false,
            null,
            null,
            null,
            preHooks.Count > 0 ? preHooks : null);
    }

    private SqlSelect BuildLookupReferenceQuery(
        InfPcConnectedLookup lookup,
        List<SqlExpr> partitionExpressions,
        IInfPcEtlIrToSnowflakeContext ctx,
        List<PendingEwi> pendingEwis,
        List<ISqlStatement> preHooks,
        bool noEqualityKey)
    {
        // The reference query projects the lookup input columns no matter which FROM form is
        // chosen below.
        var inputColumnExpressions = BuildLookupInputColumnProjections(lookup).ToList();
        var bodyClauses = new List<SqlSelectBodyClause>();

        var sqlOverride = lookup.SqlOverride?.Trim();
        var instanceSourceFilter = lookup.InstanceSourceFilter?.Trim();
        // A non-empty instance source filter takes precedence over Filter. An instance filter of
        // only spaces trims to empty, so Filter is used.
        var filter = string.IsNullOrEmpty(instanceSourceFilter)
                ? lookup.Filter?.Trim()
                : instanceSourceFilter;
        // When an override exists, any filter is ignored and no WHERE clause is added.
        if (!string.IsNullOrEmpty(sqlOverride))
        {
            bodyClauses.Add(BuildOverrideFromClause(lookup, sqlOverride, ctx, pendingEwis, preHooks));
        }
        else
        {
            bodyClauses.Add(BuildLookupSourceFromClause(lookup, ctx));
            var filterExpr = string.IsNullOrEmpty(filter) ? null : BuildDialectConvertedFilterExpr(lookup, filter, ctx, pendingEwis);
            if (filterExpr is not null)
            {
                bodyClauses.Add(Sql.WhereClause(filterExpr, default));
            }
        }

        // A resolved multiple-match policy always produces a warning, even when no QUALIFY is
        // added.
        var policyName = ResolvePolicyName(lookup);
        if (policyName != null)
        {
            var issueName = MultiMatchIssueName(policyName);
            object? param = policyName;
            // The unordered-match issue takes a formatted description as its parameter; every
            // other issue takes the policy name itself.
            if (issueName == IssueName.LkpMultipleMatchUnordered)
            {
                param = InfPcLookupMultiMatchPolicyMessages.FormatDescription(
                    policyName, false);
            }
            pendingEwis.Add(new PendingEwi(issueName, new object[] { param }));

            // With an equality key, the lookup rows are numbered within each join-key partition in
            // arbitrary order and only number 1 is kept, so each key matches at most one row.
            if (!noEqualityKey)
            {
                var invocation = AssembleRowNumberWindow(
                            partitionExpressions,
                            BuildArbitraryOrderBy());
                bodyClauses.Add(Sql.Qualify(
                    Sql.Eql(
                        invocation,
                        Sql.LiteralExpr(Sql.Literal(1, default))),
                    default));
            }
        }

        return Sql.Select(
            Sql.SelectBody(null, inputColumnExpressions, bodyClauses.ToArray()),
            null,
            null,
            null,
            default);
    }

    /// <summary>
    /// Converts an IR lookup filter expression's embedded SQL from the source database's dialect
    /// to Snowflake: wraps the filter as a synthetic SELECT over the lookup source table, runs
    /// it through the dialect-conversion path, then extracts the converted WHERE condition back
    /// out. Falls back to translating the raw filter as an expression when the conversion yields
    /// no AST or no WHERE condition.
    /// </summary>
    private SqlExpr BuildDialectConvertedFilterExpr(
        InfPcConnectedLookup lookup,
        string filter,
        IInfPcEtlIrToSnowflakeContext ctx,
        List<PendingEwi> pendingEwis)
    {
        // Column names that are null or empty are skipped; if none remain, the synthetic query
        // selects "*".
        var columnNames = lookup.LookupColumns.Select(column => column.Name).Where(name => !string.IsNullOrEmpty(name)).ToList();
        if (columnNames.Count == 0)
        {
            columnNames.Add("*");
        }

        // With columns ID and NAME, source T and filter "ACTIVE = 1", this builds "SELECT ID,
        // NAME", "FROM T", "WHERE ACTIVE = 1" on three lines.
        var syntheticSql = $"SELECT {string.Join(", ", columnNames)}\nFROM {lookup.Source}\nWHERE {filter}";
        var sourceDialect = ResolveLookupDialect(lookup, ctx);

        var (sqlAst, valueParameters, translationPendingEwis) = InfPcScriptingDialectTranslator.TranslateToPlaceholderAst(
            syntheticSql,
            sourceDialect,
            lookup.Id,
            $"Lookup '{lookup.Name}' Lookup Source Filter",
            ctx);
        // Conversion warnings are kept even when the fallback path below is taken.
        pendingEwis.AddRange(translationPendingEwis);

        // When conversion yields no AST, the raw filter is translated as an ordinary expression
        // against the lookup columns.
        if (sqlAst is null)
        {
            return ctx.TranslateExpression(
                        filter,
                        lookup.LookupColumns,
                        null,
                        ctx.IssueReporterFor(lookup.Id));
        }

        // Placeholders are replaced with values and variable definitions before the WHERE
        // condition is taken out, so the returned expression holds no placeholder tokens.
        InfPcScriptingSqlAstHelper.ReplaceValuePlaceholders(sqlAst, valueParameters, ctx.VariableDefinitions);

        // If the converted result is not a single SELECT or has no WHERE condition, the raw filter
        // is translated as an expression instead.
        return InfPcScriptingSqlAstHelper.TryExtractSingleSelect(sqlAst)?.SelectBody?.WhereClause?.Condition
            ?? ctx.TranslateExpression(
                filter,
                lookup.LookupColumns,
                null,
                ctx.IssueReporterFor(lookup.Id));
    }

    /// <summary>
    /// Dialect of the lookup's own DB connection (not the one feeding it rows); falls back to
    /// the upstream source dialect only when no connection dialect was resolved.
    /// </summary>
    private static Miberia.Snow.Common.SourceLanguage ResolveLookupDialect(
        InfPcConnectedLookup lookup, IInfPcEtlIrToSnowflakeContext ctx)
    {
        return lookup.ConnectionDialect
            ?? InfPcScriptingDialectTranslator.DetermineUpstreamSourceDialect(lookup, ctx);
    }

    /// <summary>
    /// Translates a lookup Sql Override (a full SELECT from the lookup's own DB connection)
    /// into the FROM clause of the lookup query. The override is converted to Snowflake at the
    /// AST level; a single converted SELECT with a FROM clause and no dynamic table identifier
    /// is embedded as a derived table. Otherwise the SQL is materialized into a temp table by a
    /// pre-hook <c>EXECUTE IMMEDIATE</c> statement and the FROM clause references that table.
    /// </summary>
    private SqlFromClause BuildOverrideFromClause(
        InfPcConnectedLookup lookup,
        string sqlOverride,
        IInfPcEtlIrToSnowflakeContext ctx,
        List<PendingEwi> pendingEwis,
        List<ISqlStatement> preHooks)
    {
        var sourceDialect = ResolveLookupDialect(lookup, ctx);

        var (sqlAst, valueParameters, conversionPendingEwis) = InfPcScriptingDialectTranslator.TranslateToPlaceholderAst(
            sqlOverride,
            sourceDialect,
            lookup.Id,
            $"Lookup '{lookup.Name}' Lookup Sql Override",
            ctx);
        pendingEwis.AddRange(conversionPendingEwis);

        // Null both when conversion failed and when the converted SQL is not a single SELECT.
        var convertedSelect = sqlAst is null ? null : InfPcScriptingSqlAstHelper.TryExtractSingleSelect(sqlAst);
        var hasDynamicTableIdentifier = convertedSelect is not null
            && convertedSelect.SelectBody.FromClause is not null
            && InfPcScriptingSqlAstHelper.HasDynamicTableIdentifier(convertedSelect);
        // Falls back to a temp table if there is no single SELECT, if there is no FROM clause, or
        // if a table name is dynamic.
        if (convertedSelect is null || convertedSelect.SelectBody.FromClause is null || hasDynamicTableIdentifier)
        {
            // Without an AST the raw override is used with its variable tokens substituted (first
            // tuple item); otherwise the converted AST is rendered back to placeholder SQL.
            var processableSql = sqlAst is null
                ? SqlPlaceholderUtils.SubstituteVariableTokens(sqlOverride).Item1
                : InfPcScriptingSqlAstHelper.ToPlaceholderSql(sqlAst);
            // The temp table name comes from the lookup name, so the pre-hook and the FROM clause
            // below refer to the same table.
            var tempTableName = InfPcInlineNamingConventions.TempTableForCteNode(lookup.Name);
            preHooks.Add(InfPcSourceQualifierTranslatorBase.BuildExecuteImmediateTempTableFromPlaceholders(tempTableName, processableSql, valueParameters, ctx.VariableDefinitions));
            return Sql.FromClause(
                true,
                new SqlFromElement[]
                {
                    Sql.TableOrQueryFactor(
                        Sql.SimpleName(tempTableName),
                        null)
                });
        }

        // The converted SELECT is wrapped so its output columns are aliased to the lookup column
        // names; a null result throws NotSupportedException below.
        var convertedOverrideQuery = InfPcSourceQualifierTranslatorBase.BuildPortAliasedSelectFromConvertedAst(
            sqlAst,
            lookup.LookupColumns.Select(column => column.Name).ToList(),
            valueParameters,
            ctx.VariableDefinitions);

        return Sql.FromClause(
            true,
            new SqlFromElement[]
            {
                Sql.DerivedTableFactor(Sql.SubQuery(convertedOverrideQuery ?? throw new NotSupportedException("Converted Lookup SQL Override is not a single SELECT."), true, true))
            });
    }

    /// <summary>
    /// Builds the quoted three-part relation reference
    /// <c>"YOUR_DB"."YOUR_SCHEMA"."table"</c> used in the lookup query's FROM clause,
    /// with each segment sanitized.
    /// </summary>
    private static SqlFromClause BuildLookupFromClause(string tableName)
    {
        // All three segments go through the same sanitizer, so the fixed database and schema names
        // are treated exactly like the table name.
        var databaseIdent = EtlNameUtilities.SanitizeIdentifier(FallbackDatabase,
            true);
        var schemaIdent = EtlNameUtilities.SanitizeIdentifier(FallbackSchema,
            true);
        var sanitizedTable = EtlNameUtilities.SanitizeIdentifier(
            tableName, true);

        var dottedName = Sql.DotName(
            Sql.DotName(
                Sql.SimpleName(databaseIdent),
                Sql.SimpleName(schemaIdent)),
            Sql.SimpleName(sanitizedTable));

        return Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(dottedName, null) });
    }

    /// <summary>
    /// Builds the FROM clause for the lookup source without an explicit Sql Override.
    /// The default assumes a three-part relational table reference
    /// <c>"YOUR_DB"."YOUR_SCHEMA"."source"</c>. Subclasses override this to
    /// address lookups against a different source shape.
    /// </summary>
    protected virtual SqlFromClause BuildLookupSourceFromClause(
        InfPcConnectedLookup lookup,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        // The default ignores the context and uses only the lookup's Source as the table name.
        return BuildLookupFromClause(lookup.Source);
    }

    protected override IEnumerable<SqlExpr> BuildQualifiedInputColumns(
        InfPcConnectedLookup transformation)
    {
        // Case-sensitive set, so an output port differing from a lookup column only in case counts
        // as an input-side column.
        var lookupColumnNames = new HashSet<string>(
            transformation.LookupColumns.Select(col => col.Name)
        );

        // Example: lookup columns {ID} and output columns {ID, NAME, NLR} with NLR as the new-row
        // port give the input-side NAME and the new-row expression AS NLR, while ID is left to the
        // lookup side.
        return transformation.OutputColumns
            .Where(outputColumn => !lookupColumnNames.Contains(outputColumn.Name))
            .Select((Func<Models.Columns.Column, SqlExpr>)(column =>
            {
                // The new-row port is matched ignoring case and is computed by
                // BuildNewLookupRowExpr instead of being read from the input.
                if (transformation.GeneratesNewLookupRow &&
                    string.Equals(column.Name, transformation.NewLookupRowPort, StringComparison.OrdinalIgnoreCase))
                {
                    return (SqlExpr)Sql.ExprAlias(BuildNewLookupRowExpr(transformation), Sql.AsClause(Sql.SimpleName(column.Name)));
                }

                var qualifiedInputColumn = Sql.QualifiedNameExpr(Sql.SingleNameExpr(Sql.Ident(InputCteAliasName)), Sql.SingleNameExpr(Sql.Ident(column.Name)));
                // With no alias, the column keeps its own name in the output.
                return Sql.ExprAlias((SqlExpr)qualifiedInputColumn, (SqlAsClause?)null);
            }));
    }

    /// <summary>
    /// Builds the outer scripting-mode projection for the lookup's
    /// looked-up columns. Output ports registered as dynamic (new-row) ports
    /// with an associated input port take their value from the input side,
    /// aliased to the output column's name. Other ports reference the lookup
    /// side's origin column, wrapped as <c>COALESCE(value, default) AS name</c>
    /// when the port has a default value, and aliased to the output column's
    /// name when the origin name differs.
    /// </summary>
    private IEnumerable<SqlExpr> BuildScriptingLookupOutputColumns(
        InfPcConnectedLookup lookup,
        Models.Transformation? incomingEntity,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        // Case-sensitive set, so these are exactly the output ports that
        // BuildQualifiedInputColumns leaves out.
        var lookupColumnNames = new HashSet<string>(
            lookup.LookupColumns.Select(col => col.Name));
        // Keys ignore case; Add throws on a second dynamic port whose output name differs only in
        // case.
        var associatedInputByPort = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var dynamicPort in lookup.DynamicPorts)
        {
            if (dynamicPort.AssociatedInputPort is { } associatedInput)
            {
                associatedInputByPort.Add(dynamicPort.OutputPort, associatedInput);
            }
        }

        return lookup.OutputColumns
            .Where(outputColumn => lookupColumnNames.Contains(outputColumn.Name))
            .Select(column =>
            {
                // Dynamic ports take the associated input value only when the lookup generates new
                // rows; otherwise they read from the lookup side like any other port.
                if (lookup.GeneratesNewLookupRow
                    && associatedInputByPort.TryGetValue(column.Name, out var associatedInput))
                {
                    var inputSideReference = Sql.QualifiedNameExpr(
                        Sql.SingleNameExpr(Sql.Ident(InputCteAliasName)),
                        Sql.SingleNameExpr(Sql.Ident(associatedInput)));
                    return (SqlExpr)Sql.ExprAlias(
                        inputSideReference,
                        Sql.AsClause(Sql.SimpleName(column.Name)));
                }

                // Uses the origin column name that the context reports for this port, or the port
                // name itself when there is none.
                var originName = ResolveOriginName(ctx, incomingEntity, lookup, column.Name);
                var qualifiedOriginColumn = Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr(Sql.Ident(LookupCteAliasName)),
                    Sql.SingleNameExpr(Sql.Ident(originName)));
                var defaultValue = column.DefaultValue;
                // An empty or null default skips COALESCE; a default whose translation is null
                // also falls through to the plain reference.
                if (!string.IsNullOrEmpty(defaultValue))
                {
                    var translatedDefault = ctx.TranslateExpression(
                        defaultValue,
                        lookup.OutputColumns,
                        null,
                        ctx.IssueReporterFor(lookup.Id));
                    if (translatedDefault is not null)
                    {
                        var substître = Sql.ArgumentList(
                            (SqlArgumentBase)Sql.Argument(qualifiedOriginColumn),
                            (SqlArgumentBase)Sql.Argument(translatedDefault));
                        var coalesce = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("COALESCE")), substître);
                        // The COALESCE is aliased to the output column name.
                        return (SqlExpr)Sql.ExprAlias(coalesce, Sql.AsClause(Sql.SimpleName(column.Name)));
                    }
                }

                // The alias is left off only when the origin name and the port name match ignoring
                // case.
                if (originName.Equals(column.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return (SqlExpr)qualifiedOriginColumn;
                }
                return Sql.ExprAlias((SqlExpr)qualifiedOriginColumn, Sql.AsClause(Sql.SimpleName(column.Name)));
            });
    }

    /// <summary>
    /// Optional hook subclasses use to surface source-specific warnings,
    /// merged via <see cref="ExpressionTranslatorBase.AttachDedupedEwis"/> onto the
    /// emitted statement.
    /// </summary>
    protected virtual IEnumerable<PendingEwi> CollectSourceSpecificEwis(
            InfPcConnectedLookup lookup,
            IInfPcEtlIrToSnowflakeContext ctx)
    {
        // The default contributes no warnings.
        return Array.Empty<PendingEwi>();
    }

    /// <summary>
    /// Optional hook subclasses use to inject source-specific statements
    /// that need to run before the lookup materialization statements.
    /// The default lookup needs none.
    /// </summary>
    protected virtual IEnumerable<ISqlStatement> BuildSourceSpecificPreHooks(
            InfPcConnectedLookup lookup,
            IInfPcEtlIrToSnowflakeContext ctx)
    {
        return Array.Empty<ISqlStatement>();
    }

    private static string ResolveOriginName(
        IEtlIrToSnowflakeContext ctx,
        Models.Transformation? incomingEntity,
        InfPcConnectedLookup lookup,
        string columnName)
    {
        // With no incoming entity, or no origin reported by the context, the column name is
        // returned unchanged.
        var origin = incomingEntity is null
            ? null
            : ctx.GetOriginColumnName(incomingEntity, lookup, columnName);
        return origin ?? columnName;
    }
}
