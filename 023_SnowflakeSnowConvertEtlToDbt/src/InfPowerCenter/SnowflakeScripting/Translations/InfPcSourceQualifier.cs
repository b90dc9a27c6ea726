/*
 * Turns a Power Center SourceQualifier node into Snowflake Scripting statements: a temp-table
 * carrier with PRE-SQL and POST-SQL hook statements, or a single CTE when the node sits inside a
 * mapplet body. The public Translate checks the context type. TranslateInfPc then runs the steps
 * in a fixed order: validate the node and plan the select list, register lineage, and leave early
 * for mapplets. Otherwise it adds the Update Strategy control column, builds the carrier, builds
 * the hooks, and attaches collected issues. The carrier is one of three forms: a
 * control-variable-bound statement with its LET moved into the pre-hooks, an EXECUTE IMMEDIATE
 * with placeholders bound at run time, or a plain CREATE TEMP TABLE from a SELECT tree. Dialect
 * issues gather in PendingEwi lists along the way and are attached only to the statement that is
 * finally returned.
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
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Power Center <c>SourceQualifier</c> ➜ materialized SnowflakeScripting body.
///
/// The SourceQualifier is rendered as a <c>CREATE OR REPLACE TEMP TABLE</c> carrier that
/// downstream consumers reference directly, together with its PRE-SQL / POST-SQL hooks.
/// Inside a mapplet body it is rendered as a CTE instead.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class
    InfPcSourceQualifierToSnowflakeTranslator : InfPcSourceQualifierTranslatorBase,
        IEtlIrElementToSnowflakeSqlTranslator
{
    /// <summary>
    /// Used by BuildQualifiedTableFactor when a Source has an empty Database. The value goes
    /// through the same identifier sanitizing as a real database name.
    /// </summary>
    private const string FallbackDatabase = "YOUR_DB";
    /// <summary>
    /// Used by BuildQualifiedTableFactor when a Source has an empty Schema, sanitized like a real
    /// schema name.
    /// </summary>
    private const string FallbackSchema = "YOUR_SCHEMA";
    /// <summary>
    /// Renders SELECT trees back to SQL text for the EXECUTE IMMEDIATE and runtime-bound override
    /// paths, which need the query as a string rather than an AST.
    /// </summary>
    private readonly Miberia.Snow.Common.IPrettyPrinterService prettyPrinterService;

    /// <summary>
    /// Composition constructor. The SQL processor and value migrator go to the base class, and
    /// ScriptingBody later uses the migrator to turn hook slots into scripting bodies.
    /// </summary>
    [ImportingConstructor]
    public InfPcSourceQualifierToSnowflakeTranslator(
        IPrettyPrinterService prettyPrinterService,
        IMultiDialectEtlSqlProcessor sqlProcessor,
        IInfPcSqlValueMigrator sqlValueMigrator)
        : base(sqlProcessor, sqlValueMigrator)
    {
        // A missing printer fails at composition time rather than on the first rendered override.
        this.prettyPrinterService = prettyPrinterService ?? throw new System.ArgumentNullException(nameof(prettyPrinterService));
    }

    /// <summary>
    /// The dbt-context overload is deliberately unusable here, so any dbt dispatch that reaches
    /// this translator fails fast instead of producing scripting output.
    /// </summary>
    protected override ITranslationResult[] Translate(SourceQualifier transformation, IEtlIrToDbtContext ctx)
        => throw new System.NotSupportedException(
            $"{nameof(InfPcSourceQualifierToSnowflakeTranslator)} is a Snowflake Scripting translator; " +
            "invoke it through the IEtlIrToSnowflakeContext overload.");

    public SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context)
    {
        // Every later step reads InfPc-specific members from the context, such as IsInMappletBody,
        // MappingName and VariableDefinitions. Any other context type, or null, is rejected here,
        // and the message names the received type or "null".
        if (context is not Context.IInfPcEtlIrToSnowflakeContext infPcCtx)
            throw new System.InvalidOperationException(
                $"{nameof(InfPcSourceQualifierToSnowflakeTranslator)} requires an " +
                $"{nameof(Context.IInfPcEtlIrToSnowflakeContext)}; got {context?.GetType().Name ?? "null"}.");

        return TranslateInfPc(transformation, infPcCtx);
    }

    /// <summary>
    /// Everything <see cref="TranslateInfPc"/> needs before it splits by execution
    /// mode. Computed once so the static, runtime-bound, and control-column paths
    /// cannot drift apart.
    /// </summary>
    private sealed record TranslationInputs(
        SourceQualifier SourceQualifier,
        IReadOnlyList<Source> IncomingSources,
        SourceQualifierPlan Plan,
        IReadOnlyList<SqlExpr> Columns,
        IReadOnlyDictionary<string, SqlType> KnownLobColumnTypes);

    /// <summary>
    /// The control-column-dispatch shaping: <c>etl_dml_operation__</c> added to the
    /// select list, plus the reject-boundary filter that drops the reject
    /// sentinel rows nothing downstream keeps.
    /// </summary>
    private sealed record ControlColumnPlan(
        IReadOnlyList<SqlExpr> Columns,
        SqlExpr? RejectBoundaryFilter,
        bool HasControlColumnDispatch);

    /// <summary>
    /// The materialized carrier. <see cref="DynamicSqlOverrideLet"/> is non-null only
    /// on the runtime-bound SQL override path.
    /// </summary>
    private sealed record TempTablePlan(
        ISqlStatement Statement,
        string Name,
        ISqlStatement? DynamicSqlOverrideLet,
        IReadOnlyList<PendingEwi> PendingDialectEwis);

    /// <summary>
    /// PRE-SQL / POST-SQL hooks. The dynamic SQL override LET goes first among the
    /// pre-hooks.
    /// </summary>
    private sealed record HookPlan(
        IReadOnlyList<ISqlStatement> PreHooks,
        IReadOnlyList<ISqlStatement> PostHooks);

    /// <summary>
    /// The steps run in this order because each one feeds the next. The control-column plan
    /// supplies the carrier's select list, and the carrier plan supplies the optional override LET
    /// that the hook plan must put first. Issues are attached last so they ride the exact statement
    /// that is returned.
    /// </summary>
    private SnowflakeTranslationResult TranslateInfPc(Transformation transformation, IInfPcEtlIrToSnowflakeContext context)
    {
        var inputs = BuildInputs(transformation, context);

        // Lineage is registered before the mapplet check, so SourceQualifiers rendered as CTEs get
        // lineage too.
        RegisterSourceQualifierLineage(inputs.SourceQualifier, context, context.CurrentFileName, inputs.Plan.ResolvedDialect);

        // Inside a mapplet body, none of the control-column, carrier or hook work happens; only
        // the CTE is returned.
        if (TryBuildMappletResult(inputs, context) is { } mappletResult)
            return mappletResult;

        var controlColumnPlan = BuildControlColumnPlan(inputs, context);
        var tempTablePlan = BuildTempTablePlan(inputs, controlColumnPlan, context);
        var hookPlan = BuildHookPlan(inputs, tempTablePlan.DynamicSqlOverrideLet, context);
        var statement = AttachTempTableIssues(tempTablePlan, inputs.SourceQualifier,
            controlColumnPlan.HasControlColumnDispatch, context);

        // Only the temp-table slots and hooks are filled. Downstream consumers read the carrier by
        // TempTableName rather than through a CTE.
        return new SnowflakeTranslationResult(
            Cte: null,
            FinalStatement: null,
            TempTableStatement: statement,
            TempTableName: tempTablePlan.Name,
            PreHookStatements: hookPlan.PreHooks,
            PostHookStatements: hookPlan.PostHooks);
    }

    /// <summary>Validates the node and plans the projected columns. No CTE is built here.</summary>
    private TranslationInputs BuildInputs(
        Transformation transformation, IInfPcEtlIrToSnowflakeContext context)
    {
        // Dispatch should only route SourceQualifier nodes here; anything else is treated as an
        // internal error rather than translated.
        if (transformation is not SourceQualifier sq)
            throw new System.InvalidOperationException(
                $"{nameof(InfPcSourceQualifierToSnowflakeTranslator)} received {transformation.GetType().Name}; " +
                $"dispatch by TypeNameToApplyTo should prevent this.");

        // The first incoming Source decides the SQL dialect for the whole plan, so at least one
        // Source is required.
        var incomingSources = GetIncomingSources(sq, context);
        if (incomingSources.Count == 0)
            throw new System.InvalidOperationException(
                $"SourceQualifier '{sq.Name}' has no upstream Source transformation; cannot build inline SQL.");

        var plan = BuildSourceQualifierPlan(sq, context, incomingSources[0].Dialect, false, context.CurrentFileName);
        IReadOnlyList<Column> connectedColumns = plan.ConnectedColumns;
        // When two or more distinct transformations read this SQ, the connected columns come from
        // the column-projection DAG instead of the plan. That keeps columns needed by any
        // consumer, not just one.
        if (context.ColumnProjectionDagPipeline is { } dagPipeline &&
            IsMultiConsumerSourceQualifier(sq, dagPipeline))
        {
            connectedColumns = GetConnectedOutputColumns(sq, dagPipeline, isGeneratingMacro: false).ToList();
        }
        // A non-null bare-port-carrier pruning result overrides the connected columns entirely;
        // null falls back to them.
        var columns = TryPruneForBarePortCarrier(sq, plan, context)
                      ?? connectedColumns;
        IReadOnlyList<SqlExpr> selectListColumns;
        // With several incoming Sources, the columns come out table-qualified; with one, they come
        // out as plain names.
        if (columns.Count > 0)
        {
            var list = new List<SqlExpr>();
            list.AddRange(CreateSelectListExpressions(columns, incomingSources, sq, context));
            selectListColumns = list;
        }
        else
        {
            // With no projected columns, the carrier selects every column with a single `*` item.
            selectListColumns =
            [
                Sql.SingleNameExpr(SqlEmit.Instance.Ident("*"))
            ];
        }

        // When the SourceQualifier carries a file row number, __file_row_number is
        // appended as the last column of the select list.
        if (InfPcSequenceGeneratorToSnowflakeTranslator.CarriesFileRowNumber(sq, context))
        {
            // The array is one slot longer than the list and the marker column goes last. For
            // example, three columns give a four-element array with __file_row_number at index 3,
            // and a `*` list gives `*, __file_row_number`.
            var withFileRowNumber = new SqlExpr[selectListColumns.Count + 1];
            var index = 0;
            foreach (var selectListColumn in selectListColumns)
            {
                withFileRowNumber[index] = selectListColumn;
                index++;
            }
            withFileRowNumber[index] = Sql.SingleNameExpr(SqlEmit.Instance.Ident("__file_row_number"));
            selectListColumns = withFileRowNumber;
        }

        return new TranslationInputs(
            SourceQualifier: sq,
            IncomingSources: incomingSources,
            Plan: plan,
            Columns: selectListColumns,
            KnownLobColumnTypes: InfPcKnownLobColumnTypes.Build(incomingSources));
    }

    /// <summary>
    /// Returns a CTE result when the translator is processing an SQ inside a mapplet
    /// body, else null.
    /// </summary>
    private SnowflakeTranslationResult? TryBuildMappletResult(
        TranslationInputs inputs, IInfPcEtlIrToSnowflakeContext context)
    {
        // Null tells TranslateInfPc to continue with the materialized carrier path.
        if (!context.IsInMappletBody)
            return null;

        var sq = inputs.SourceQualifier;
        var plan = inputs.Plan;
        var rawOverride = sq.SqlQuery;
        AstSourceBuilder? convertedOverrideAst = null;
        // The empty token list is the default when no override is converted to an AST.
        IReadOnlyList<(string Token, string Value)> overrideTokens = System.Array.Empty<(string, string)>();
        var mappletPendingDialectEwis = new List<PendingEwi>();
        ISqlQuery selectQuery;

        // Only a non-empty override in SqlQueryOverride mode is converted to a placeholder AST. In
        // any other case BuildStaticPathSelect gets a null AST: it parses a non-empty raw override
        // as text, or builds a projection when the override is empty.
        if (plan.Mode == SourceQualifierMode.SqlQueryOverride && !string.IsNullOrEmpty(rawOverride))
        {
            // Token-preserving translation of the SQL override.
            var (ast, tokens, ewis) = InfPcScriptingDialectTranslator.TranslateToPlaceholderAst(
                rawOverride,
                plan.ResolvedDialect,
                sq.Id,
                $"SourceQualifier '{sq.Name}' SqlQuery",
                context,
                knownLobColumnTypes: inputs.KnownLobColumnTypes);
            convertedOverrideAst = ast;
            overrideTokens = tokens;
            mappletPendingDialectEwis.AddRange(ewis);
        }

        // The mapplet CTE gets no flat-file stage read and no reject-boundary filter. It is a
        // plain projection, the condition-based SELECT, or the port-aliased override.
        selectQuery = BuildStaticPathSelect(
            sq,
            inputs.IncomingSources,
            inputs.Columns,
            plan,
            rawOverride,
            flatFilePlan: null,
            variableDefinitions: context.VariableDefinitions,
            rejectBoundaryFilter: null,
            convertedOverrideAst: convertedOverrideAst,
            overrideTokens: overrideTokens,
            dialectContext: context,
            pendingDialectEwis: mappletPendingDialectEwis,
            knownLobColumnTypes: inputs.KnownLobColumnTypes);

        // The CTE name comes from the naming convention, so consumers inside the mapplet can
        // reference it by the SQ name alone.
        var cteName = InfPcInlineNamingConventions.CteName(sq.Name);
        var cteStatement = Sql.CommonTableExpression(
            queryName: Sql.SimpleName(SqlEmit.Instance.Ident(cteName)),
            query: selectQuery,
            aas: true);
        // AddIssueToElementForId returns a new element, so the CTE is reassigned on each pass.
        // Each collected EWI is then present on the returned CTE.
        foreach (var ewi in mappletPendingDialectEwis)
        {
            cteStatement = context.AddIssueToElementForId<SqlCommonTableExpression>(
                cteStatement,
                sq.Id,
                ewi.Name,
                ewi.Args);
        }
        return SnowflakeTranslationResult.FromCte(cteStatement);
    }

    /// <summary>
    /// Adds the <c>etl_dml_operation__</c> control column when a chained Update-Strategy
    /// target dispatches on a control column, plus the reject-boundary filter when the
    /// target does not forward rejected rows.
    /// </summary>
    private static ControlColumnPlan BuildControlColumnPlan(
        TranslationInputs inputs, IInfPcEtlIrToSnowflakeContext context)
    {
        var sq = inputs.SourceQualifier;
        // The out flag is meaningful only when a dispatch expression is returned. It marks a
        // reject dispatch whose target drops rejected rows.
        var controlColumnExpression = TryGetControlColumnDispatchExpression(sq, context, out var rejectRowsDroppedAtBoundary);
        // A blank or whitespace-only expression counts as no dispatch, so no control column and no
        // dispatch issue are added.
        var hasControlColumnDispatch = !string.IsNullOrWhiteSpace(controlColumnExpression);

        // Every use translates the expression afresh; only the select-list copy reports issues.
        SqlExpr TranslateControlColumn(Snowflake.SnowConvert.EtlToDbt.Context.EtlIssueReporter? issueReporter)
        {
            // The expression is resolved against the plan's connected columns. A null translation
            // throws, because a carrier without a usable control column would give the target
            // nothing to dispatch on.
            var controlColumn = context.TranslateExpression(
                controlColumnExpression!,
                inputs.Plan.ConnectedColumns,
                null,
                issueReporter) ?? throw new System.InvalidOperationException(
                $"SourceQualifier '{sq.Name}' could not translate Update Strategy control-column " +
                $"expression '{controlColumnExpression}'.");
            // The case of the translated expression is normalized before it is used.
            return UpdateStrategyScriptingPlanner.NormalizeControlColumnCase(controlColumn);
        }

        IReadOnlyList<SqlExpr> columns = inputs.Columns;
        SqlExpr? rejectBoundaryFilter = null;
        if (hasControlColumnDispatch)
        {
            // The materialized carrier holds etl_dml_operation__ as a real column, so the
            // downstream target sees an actual column name instead of an inert literal.
            var controlColumnExpr = TranslateControlColumn(context.IssueReporterFor(sq.Id));
            // The control column is appended after every projected column, so it also follows
            // __file_row_number when that marker is present.
            columns = columns
                .Append(Sql.ExprAlias(controlColumnExpr, Sql.AsClause(Sql.SimpleName(SqlEmit.Instance.Ident("etl_dml_operation__")))))
                .ToArray();
            // The filter exists only for a reject dispatch whose target does not forward rejected
            // rows; otherwise those rows reach the target.
            if (rejectRowsDroppedAtBoundary)
            {
                // This is a second, separate translation with no issue reporter, so issues from
                // the expression are reported once, through the select-list copy. The WHERE keeps
                // rows whose control value differs from the reject builtin.
                rejectBoundaryFilter = Sql.NotEq(
                    TranslateControlColumn(null),
                    UpdateStrategyScriptingPlanner.FreshRejectBuiltin());
            }
        }

        return new ControlColumnPlan(columns, rejectBoundaryFilter, hasControlColumnDispatch);
    }

    /// <summary>
    /// Builds the CREATE OR REPLACE TEMP statement. The runtime-bound session override is checked
    /// first, then a token-bearing override run through EXECUTE IMMEDIATE. Otherwise a static
    /// SELECT is built, rendered for EXECUTE IMMEDIATE only when it still needs run-time binding.
    /// </summary>
    private TempTablePlan BuildTempTablePlan(
        TranslationInputs inputs, ControlColumnPlan controlColumnPlan, IInfPcEtlIrToSnowflakeContext context)
    {
        var sq = inputs.SourceQualifier;
        var plan = inputs.Plan;
        // The carrier name comes only from the SQ name, which is how downstream consumers find the
        // table.
        var tempTableName = InfPcInlineNamingConventions.TempTableForSourceQualifier(sq.Name);
        ISqlStatement statement;
        // The runtime-bound override is the only path that puts a `LET`
        // before the `CREATE OR REPLACE TEMP`.
        ISqlStatement? dynamicSqlOverrideLet = null;
        // Dialect translation can surface compatibility issues on the carrier; EWIs must
        // ride the same ISqlStatement that lands in the output.
        var pendingDialectEwis = new List<PendingEwi>();
        // The flat-file plan is resolved before the branch split; as a side effect, any
        // file-format DDL is registered on the context. Its disclosures are collected so they end
        // up on the carrier statement.
        var flatFileReadPlan = ResolveFlatFileReadPlan(sq, plan, context);
        if (flatFileReadPlan != null)
        {
            pendingDialectEwis.AddRange(flatFileReadPlan.Disclosures);
        }

        // This branch needs both a dynamic-binding session and a non-empty session override. A
        // session that needs binding but has no override falls through to the regular paths.
        if (sq.InfPcSession().NeedsDynamicBinding &&
            !string.IsNullOrEmpty(sq.InfPcSession().SessionSqlQueryOverride))
        {
            // Runtime-bound SQL override: the rendered mapping-default SELECT is bound
            // through a control variable, and the `LET` that reads it runs as a pre-hook.
            var (derivedOverrideSql, derivedOverrideEwis) = BuildMappingDefaultSqlText(
                    sq, inputs.IncomingSources, controlColumnPlan.Columns, plan,
                    flatFileReadPlan, context, inputs.KnownLobColumnTypes);
            pendingDialectEwis.AddRange(derivedOverrideEwis);
            // The control variable key and the LET name use the same "_sql_override" suffix, so
            // the LET and the variable it reads stay paired per mapping and SQ.
            var variableKey = InfPcTranslationHelpers.FormatControlVariableKey(
                context.MappingName, sq.Name, "_sql_override");
            var letName = InfPcInlineNamingConventions.DynamicHookLetName(sq.Name, "_sql_override");
            var (overrideLet, builtStatement) = BuildDynamicBindingTempTableStatements(
                tempTableName,
                derivedOverrideSql,
                variableKey,
                letName,
                context.VariableDefinitions);
            // The LET is kept apart from the carrier statement; BuildHookPlan places it first
            // among the pre-hooks so it runs before the carrier reads the bound SQL.
            dynamicSqlOverrideLet = overrideLet;
            statement = builtStatement;
        }
        else
        {
            var rawOverride = sq.SqlQuery;
            var effectiveOverride = rawOverride;
            Zenletia.Common.AST.AstSourceBuilder? convertedOverrideAst = null;
            IReadOnlyList<(string Token, string Value)> overrideTokens = System.Array.Empty<(string, string)>();
            // An override containing scripting-variable tokens cannot be emitted as static SQL;
            // its values have to be bound when the script runs.
            var runtimeBindOverride = !string.IsNullOrEmpty(rawOverride)
                                      && plan.SqlQueryHasScriptingVariableTokens;

            if (plan.Mode == SourceQualifierMode.SqlQueryOverride)
            {
                // The override travels as an AST, never as rendered text spliced into a
                // partial SELECT.
                var (ast, tokens, ewis) = InfPcScriptingDialectTranslator.TranslateToPlaceholderAst(
                    rawOverride,
                    plan.ResolvedDialect,
                    sq.Id,
                    $"SourceQualifier '{sq.Name}' SqlQuery",
                    context,
                    knownLobColumnTypes: inputs.KnownLobColumnTypes);
                convertedOverrideAst = ast;
                overrideTokens = tokens;
                // A parsed AST is reconciled and flattened back to placeholder text. When parsing
                // produced no AST, the raw override's tokens are replaced as text, and only the
                // SQL part of the result is kept.
                if (runtimeBindOverride)
                {
                    effectiveOverride = ast != null
                        ? ReconcileThenFlattenToPlaceholderSql(ast, plan)
                        : SqlPlaceholderUtils.SubstituteVariableTokens(rawOverride).Item1;
                }
                // Override EWIs are collected whichever branch below is taken.
                pendingDialectEwis.AddRange(ewis);
            }

            if (runtimeBindOverride)
            {
                // An override that references workflow variables runs through
                // EXECUTE IMMEDIATE with its placeholders bound at run time.
                statement = BuildExecuteImmediateTempTableFromPlaceholders(
                    tempTableName, effectiveOverride, overrideTokens, context.VariableDefinitions);
            }
            else
            {
                // The static path receives the reject filter and the collected EWI list, so Oracle
                // condition-lifting issues land on this carrier as well.
                var selectQuery = BuildStaticPathSelect(sq, inputs.IncomingSources, controlColumnPlan.Columns,
                    plan, rawOverride, flatFileReadPlan, context.VariableDefinitions,
                    controlColumnPlan.RejectBoundaryFilter,
                    convertedOverrideAst, overrideTokens, context, pendingDialectEwis, inputs.KnownLobColumnTypes);

                // A stage read with a run-time path, or a Source Filter made only of variable
                // tokens, still needs run-time binding. The SELECT tree is therefore rendered to
                // text and run through EXECUTE IMMEDIATE.
                if (flatFileReadPlan?.HasRuntimePath == true || SplicesSourceFilterParameters(plan))
                {
                    var renderedSql = prettyPrinterService.PrettyPrintCode(selectQuery);
                    // The text is put on one line with line comments dropped, and trailing
                    // semicolons and spaces are stripped before the filter is appended. Appending
                    // after a line comment or a ';' would otherwise comment the filter out or
                    // place it after the statement end.
                    renderedSql = CollapseWhitespaceOutsideStringLiterals(renderedSql).TrimEnd(';').TrimEnd();
                    renderedSql = AppendSplicedSourceFilter(renderedSql, plan);
                    // The token replacement runs after the append, so the spliced filter's
                    // variable tokens also become bound parameters.
                    var (resolvedSql, parameterMappings) =
                        SqlPlaceholderUtils.SubstituteVariableTokens(renderedSql);
                    statement = BuildExecuteImmediateTempTableFromPlaceholders(
                        tempTableName, resolvedSql, parameterMappings, context.VariableDefinitions);
                }
                else
                {
                    // With nothing left to bind at run time, the SELECT tree is wrapped directly
                    // as the carrier statement.
                    statement = InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(tempTableName, selectQuery);
                }
            }
        }

        return new TempTablePlan(statement, tempTableName, dynamicSqlOverrideLet, pendingDialectEwis);
    }

    /// <summary>
    /// Alias reconciliation rewrites the recovered SELECT tree, so it must run
    /// before that tree is flattened back to the placeholder text carried by the
    /// <c>EXECUTE IMMEDIATE</c> branch.
    /// </summary>
    private static string ReconcileThenFlattenToPlaceholderSql(
        AstSourceBuilder ast, SourceQualifierPlan plan)
    {
        // The root is replaced in place on the builder, so ToPlaceholderSql flattens the
        // reconciled tree. Aliases are matched against the SQ's port names and its
        // downstream-connected port names.
        ast.Root = (Compound)InfPcSourceQualifierTranslatorBase.ReconcileCustomSqlAliasesWithPortNames(
            ast.Root, plan.PortNames, plan.DownstreamConnectedPortNames);
        return InfPcScriptingSqlAstHelper.ToPlaceholderSql(ast);
    }

    private HookPlan BuildHookPlan(
        TranslationInputs inputs, ISqlStatement? dynamicSqlOverrideLet,
        IInfPcEtlIrToSnowflakeContext context)
    {
        var sq = inputs.SourceQualifier;
        var plan = inputs.Plan;
        // ScriptingBody yields null for an absent slot, so unset mapping or session hooks pass
        // through as null.
        var preSql = ScriptingBody(plan.PreSqlSlot);
        var postSql = ScriptingBody(plan.PostSqlSlot);
        var sessionPreSql = ScriptingBody(plan.SessionPreSqlSlot);
        var sessionPostSql = ScriptingBody(plan.SessionPostSqlSlot);
        IReadOnlyList<ISqlStatement>? preHooks;
        IReadOnlyList<ISqlStatement>? postHooks;
        // Dynamic-binding sessions bind hook text through control variables named per mapping and
        // SQ, with the "_pre_sql" and "_post_sql" suffixes kept distinct.
        if (sq.InfPcSession().NeedsDynamicBinding)
        {
            // Runtime-bound sessions bind the hook text through control variables.
            var preParamName = InfPcTranslationHelpers.FormatControlVariableKey(
                context.MappingName,
                sq.Name,
                "_pre_sql");
            var postParamName = InfPcTranslationHelpers.FormatControlVariableKey(
                context.MappingName,
                sq.Name,
                "_post_sql");
            preHooks = InfPcTranslationHelpers.BuildDynamicHookStatements(
                preParamName,
                preSql,
                sessionPreSql,
                InfPcInlineNamingConventions.DynamicHookLetName(sq.Name, "_pre_sql"),
                context.VariableDefinitions);
            postHooks = InfPcTranslationHelpers.BuildDynamicHookStatements(
                postParamName,
                postSql,
                sessionPostSql,
                InfPcInlineNamingConventions.DynamicHookLetName(sq.Name, "_post_sql"),
                context.VariableDefinitions);
        }
        else
        {
            // The multi-statement decision takes the session slot together with the mapping slot,
            // and the resulting flag is passed to the static hook builder along with both bodies.
            var preSqlMultiStatement = InfPcTranslationHelpers.ResolveSlotMultiStatement(
                sessionPreSql, plan.SessionPreSqlSlot, plan.PreSqlSlot);
            var postSqlMultiStatement = InfPcTranslationHelpers.ResolveSlotMultiStatement(
                sessionPostSql, plan.SessionPostSqlSlot, plan.PostSqlSlot);
            preHooks = InfPcTranslationHelpers.BuildHookStatements(
                preSql, sessionPreSql, preSqlMultiStatement, context.VariableDefinitions);
            postHooks = InfPcTranslationHelpers.BuildHookStatements(
                postSql, sessionPostSql, postSqlMultiStatement, context.VariableDefinitions);
        }

        // The override LET must run before every other pre-hook and before the carrier. If there
        // are no pre-hooks, the list holds only the LET.
        if (dynamicSqlOverrideLet is not null)
        {
            var hookedPreHooks = new List<ISqlStatement> { dynamicSqlOverrideLet };
            if (preHooks is not null)
            {
                hookedPreHooks.AddRange(preHooks);
            }
            preHooks = hookedPreHooks;
        }

        return new HookPlan(preHooks, postHooks);
    }

    /// <summary>Attaches the pending dialect EWIs to the temp-table statement first and the
    /// control-column dispatch EWI last.</summary>
    private static ISqlStatement AttachTempTableIssues(
        TempTablePlan tempTablePlan,
        SourceQualifier sq,
        bool hasControlColumnDispatch,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Each pending EWI wraps the statement in turn, in collection order: flat-file disclosures
        // first, then override or lifted-condition issues.
        ISqlStatement statement = tempTablePlan.Statement;
        foreach (var ewi in tempTablePlan.PendingDialectEwis)
        {
            statement = context.AddIssueToElementForId<ISqlStatement>(
                statement,
                sq.Id,
                ewi.Name,
                ewi.Args);
        }
        // The dispatch issue is added after every dialect EWI, so it is the last issue on the
        // carrier.
        if (hasControlColumnDispatch)
        {
            statement = context.AddIssueToElementForId<ISqlStatement>(
                statement,
                sq.Id,
                IssueName.TransformInfPcUpdateStrategyControlColumnDispatch);
        }
        return statement;
    }

    /// <summary>
    /// Lifts Oracle Source Filter and User Defined Join text into real WHERE expressions by parsing
    /// each through a synthetic Oracle query. Any other dialect, or a missing context, returns
    /// null, and the caller then takes the text-splicing path.
    /// </summary>
    private SqlSelect? TryBuildOracleConditionSelect(
        SourceQualifierPlan plan,
        IEnumerable<SqlExpr> columns,
        SqlFromClause fromClause,
        SourceQualifier sq,
        IInfPcEtlIrToSnowflakeContext? dialectContext,
        IReadOnlyList<EtlVariableDefinition>? variableDefinitions,
        List<PendingEwi>? pendingDialectEwis,
        IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes)
    {
        if (plan.ResolvedDialect != SourceLanguage.Oracle || dialectContext is null)
            return null;

        // When the Source Filter is spliced as parameters, the User Defined Join is lifted
        // without the parenthesized wrap and the Source Filter is not lifted at all.
        var userDefinedJoinSpliced = SplicesSourceFilterParameters(plan);

        // When the filter is spliced, the join is lifted in its bare form. The filter itself is
        // left out here and appended later as text for EXECUTE IMMEDIATE.
        var userDefinedJoinWhere = TryLiftOracleCondition(
            plan.RewrittenUserDefinedJoin, "User Defined Join", sq, dialectContext,
            variableDefinitions, pendingDialectEwis, knownLobColumnTypes, userDefinedJoinSpliced);
        (SqlExpr? Condition, SqlOrderBy? BoundaryOrderBy) sourceFilterWhere = default;
        if (!userDefinedJoinSpliced)
        {
            sourceFilterWhere = TryLiftOracleCondition(
                plan.RewrittenSourceFilter, "Source Filter", sq, dialectContext,
                variableDefinitions, pendingDialectEwis, knownLobColumnTypes, false);
        }

        // A slot counts as saved when it is empty or was lifted. For example, a lifted join with a
        // filter that failed to lift returns null, so neither condition is emitted half-lifted.
        var userDefinedJoinSaved = string.IsNullOrEmpty(plan.RewrittenUserDefinedJoin)
                                   || userDefinedJoinWhere.Condition is not null;
        var sourceFilterSaved = userDefinedJoinSpliced
                                || string.IsNullOrEmpty(plan.RewrittenSourceFilter)
                                || sourceFilterWhere.Condition is not null;
        if (!userDefinedJoinSaved || !sourceFilterSaved)
            return null;

        // An ORDER BY found at a condition boundary is carried into the SELECT, and the Source
        // Filter's ORDER BY wins over the join's.
        return InfPcSourceQualifierTranslatorBase.BuildWithConditions(
            columns,
            fromClause,
            userDefinedJoinWhere.Condition,
            sourceFilterWhere.Condition,
            sq.SelectDistinct,
            sourceFilterWhere.BoundaryOrderBy ?? userDefinedJoinWhere.BoundaryOrderBy);
    }

    private (SqlExpr? Condition, SqlOrderBy? BoundaryOrderBy) TryLiftOracleCondition(
        string? condition,
        string slotName,
        SourceQualifier sq,
        IInfPcEtlIrToSnowflakeContext context,
        IReadOnlyList<EtlVariableDefinition>? variableDefinitions,
        List<PendingEwi>? pendingDialectEwis,
        IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes,
        bool unwrapped = false)
    {
        // Only the boundary-parse issue marks a failed attempt; other translation EWIs do not
        // block a lift.
        static bool HasParseError(IReadOnlyList<PendingEwi> liftEwis)
            => liftEwis.Any(ewi => ewi.Name == IssueName.TransformInfPcConditionBoundaryParse);

        (SqlSelect? Select, IReadOnlyList<PendingEwi> Ewis) LiftSelect(string sql)
        {
            var (ast, tokens, ewis) = InfPcScriptingDialectTranslator.TranslateToPlaceholderAst(
                sql,
                SourceLanguage.Oracle,
                sq.Id,
                $"SourceQualifier '{sq.Name}' {slotName}",
                context,
                knownLobColumnTypes: knownLobColumnTypes);
            if (ast == null)
                return (null, ewis);

            InfPcScriptingSqlAstHelper.ReplaceValuePlaceholders(ast, tokens, variableDefinitions);
            return (InfPcScriptingSqlAstHelper.TryExtractSingleSelect(ast), ewis);
        }

        // An empty slot yields no condition and no issues; callers treat that slot as already
        // satisfied.
        if (string.IsNullOrEmpty(condition))
            return (null, null);

        // The condition is lifted through a synthetic Oracle SELECT. The parenthesized
        // form is tried first; the bare form is used only when that one fails to parse
        // and the bare one yields a WHERE without parse errors.
        var bareSql = $"SELECT 1 FROM dual WHERE {condition}\n";
        // The newline before ')' keeps a trailing `--` comment in the condition from swallowing
        // the closing parenthesis. For example, `a = 1 -- note` still closes correctly.
        var wrappedSql = unwrapped ? bareSql : $"SELECT 1 FROM dual WHERE ({condition}\n)";

        // For example, a condition that parses bare but not inside parentheses fails the wrapped
        // attempt. The bare attempt is then taken only if it produced a WHERE and no parse error.
        var (liftedSelect, liftEwis) = LiftSelect(wrappedSql);
        if (!unwrapped && HasParseError(liftEwis))
        {
            var (bareSelect, bareEwis) = LiftSelect(bareSql);
            if (bareSelect?.SelectBody?.WhereClause != null && !HasParseError(bareEwis))
            {
                liftedSelect = bareSelect;
                liftEwis = bareEwis;
            }
        }

        // Only the EWIs of the chosen attempt are kept, so a wrapped failure replaced by a clean
        // bare parse leaves no trace.
        pendingDialectEwis?.AddRange(liftEwis);

        if (liftedSelect == null)
            return (null, null);

        // A SELECT without a WHERE yields a null condition, which the caller counts as not lifted
        // for a non-empty slot.
        return (liftedSelect.SelectBody?.WhereClause?.Condition,
            InfPcSourceQualifierTranslatorBase.ReadOrderBy(liftedSelect));
    }

    /// <summary>
    /// True in Conditions mode when the Source Filter is non-blank but becomes blank once its
    /// scripting-variable tokens are removed, and the User Defined Join is empty or has no tokens.
    /// A filter made entirely of variable tokens must be bound at run time.
    /// </summary>
    private static bool SplicesSourceFilterParameters(SourceQualifierPlan plan)
        => plan.Mode == SourceQualifierMode.Conditions
           && !string.IsNullOrWhiteSpace(plan.RewrittenSourceFilter)
           && string.IsNullOrWhiteSpace(
                InfPcTranslationHelpers.ScriptingVariableTokenRegex.Replace(plan.RewrittenSourceFilter!, string.Empty))
           && (string.IsNullOrEmpty(plan.RewrittenUserDefinedJoin)
               || !InfPcTranslationHelpers.ScriptingVariableTokenRegex.IsMatch(plan.RewrittenUserDefinedJoin));

    private static string AppendSplicedSourceFilter(string selectSql, SourceQualifierPlan plan)
    {
        if (!SplicesSourceFilterParameters(plan))
        {
            return selectSql;
        }

        // The rendered SELECT already carries the join as its WHERE, so the filter is joined with
        // AND; with no join the filter opens the WHERE.
        var keyword = string.IsNullOrEmpty(plan.RewrittenUserDefinedJoin) ? "WHERE" : "AND";
        var existingWhere = plan.RewrittenUserDefinedJoin ?? string.Empty;
        // The two strings match only when collapsing drops the appended keyword. That happens when
        // the join ends in a line comment, because collapsing removes the rest of that line. For
        // example, `a.id = b.id -- x` collapses to `a.id = b.id` with or without ` AND`.
        if (string.Equals(
                CollapseWhitespaceOutsideStringLiterals($"{existingWhere} {keyword}"),
                CollapseWhitespaceOutsideStringLiterals(existingWhere),
                System.StringComparison.Ordinal))
        {
            // A trailing line comment in the User Defined Join would swallow the
            // appended keyword and filter.
            return selectSql;
        }

        // The filter is put on one line before appending, so it cannot break the single-line
        // statement.
        return $"{selectSql} {keyword} {CollapseWhitespaceOutsideStringLiterals(plan.RewrittenSourceFilter!)}";
    }

    /// <summary>
    /// Builds the carrier SELECT: the ported SQL override when present, otherwise a
    /// projection over the relational or staged-file FROM clause with any Source Filter /
    /// User Defined Join conditions and the reject-boundary filter.
    /// </summary>
    private ISqlQuery BuildStaticPathSelect(
        SourceQualifier sq,
        IReadOnlyList<Source> incomingSources,
        IEnumerable<SqlExpr> columns,
        SourceQualifierPlan plan,
        string? effectiveSqlOverride,
        InfPcFlatFileReadPlan? flatFilePlan,
        IReadOnlyList<EtlVariableDefinition>? variableDefinitions = null,
        SqlExpr? rejectBoundaryFilter = null,
        AstSourceBuilder? convertedOverrideAst = null,
        IReadOnlyList<(string Token, string Value)>? overrideTokens = null,
        IInfPcEtlIrToSnowflakeContext? dialectContext = null,
        List<PendingEwi>? pendingDialectEwis = null,
        IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes = null)
    {
        // A non-empty override always takes precedence over conditions, stage reads and the reject
        // filter.
        if (!string.IsNullOrEmpty(effectiveSqlOverride))
        {
            // Without an AST the override text is parsed and aliased to the port names. With an
            // AST the tokens and variable definitions are applied to the converted tree; a result
            // that is not a single SELECT or UNION throws.
            return convertedOverrideAst == null
                ? InfPcSourceQualifierTranslatorBase.BuildPortAliasedSelectFromOverride(
                    effectiveSqlOverride!, plan.PortNames, plan.DownstreamConnectedPortNames)
                : InfPcSourceQualifierTranslatorBase.BuildPortAliasedQueryFromConvertedAst(
                    convertedOverrideAst,
                    plan.PortNames,
                    overrideTokens ?? System.Array.Empty<(string, string)>(),
                    variableDefinitions,
                    plan.DownstreamConnectedPortNames)
                       ?? throw new System.NotSupportedException(
                           "Converted SQL override is not a single SELECT or UNION.");
        }

        // A stage read becomes a derived table correlated by the first incoming Source's
        // identifier name, and it carries the file row number column when one is needed. Otherwise
        // the FROM comes from the relational Sources.
        SqlFromClause fromClause = flatFilePlan is { HasStageRead: true }
            ? BuildDerivedTableFromClause(
                flatFilePlan.BuildStageRead(FileRowNumberColumnFor(sq, dialectContext)),
                ReadIdentifierName(incomingSources[0]))
            : ResolveRelationalFromClause(incomingSources, plan);

        // In Conditions mode this block always returns, so the reject-boundary filter below
        // applies only to the plain projection.
        if (plan.Mode == SourceQualifierMode.Conditions)
        {
            var whereSelect = TryBuildOracleConditionSelect(
                plan, columns, fromClause, sq, dialectContext, variableDefinitions, pendingDialectEwis, knownLobColumnTypes);
            if (whereSelect != null)
            {
                return whereSelect;
            }

            // The fallback keeps the conditions as text with variable tokens translated for
            // scripting. A spliced filter is left out here because AppendSplicedSourceFilter adds
            // it after rendering.
            var userDefinedJoin = InfPcTranslationHelpers.TranslateVariableTokensForScripting(
                plan.RewrittenUserDefinedJoin, variableDefinitions);
            string? sourceFilter = null;
            if (!SplicesSourceFilterParameters(plan))
            {
                sourceFilter = InfPcTranslationHelpers.TranslateVariableTokensForScripting(
                    plan.RewrittenSourceFilter, variableDefinitions);
            }
            return InfPcSourceQualifierTranslatorBase.BuildWithConditions(
                columns, fromClause, userDefinedJoin, sourceFilter, sq.SelectDistinct);
        }

        if (rejectBoundaryFilter != null)
        {
            // The reject filter becomes the only WHERE, and DISTINCT is added when the SQ selects
            // distinct rows.
            var whereClause = Sql.WhereClause(rejectBoundaryFilter);
            var bodyClause = sq.SelectDistinct
                ? Sql.SelectBody(
                    Sequence.Create<ISqlSelectBodyStartOption>(Sql.SetQuantifierDistinct()),
                    columns.ToArray(),
                    new SqlSelectBodyClause[] { fromClause, whereClause })
                : Sql.SelectBody(
                    null,
                    columns.ToArray(),
                    new SqlSelectBodyClause[] { fromClause, whereClause });
            return Sql.Select(bodyClause);
        }

        return InfPcSourceQualifierTranslatorBase.Build(columns, fromClause, sq.SelectDistinct);
    }

    /// <summary>
    /// Renders the SourceQualifier's SELECT as SQL text for the runtime-bound
    /// SQL override path.
    /// </summary>
    private (string Sql, IReadOnlyList<PendingEwi> PendingEwis) BuildMappingDefaultSqlText(
        SourceQualifier sq,
        IReadOnlyList<Source> incomingSources,
        IEnumerable<SqlExpr> columns,
        SourceQualifierPlan plan,
        InfPcFlatFileReadPlan? flatFilePlan,
        IInfPcEtlIrToSnowflakeContext context,
        IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes)
    {
        // A null override means BuildStaticPathSelect builds a projection, not an override-based
        // SELECT.
        string? effectiveOverride = null;
        Zenletia.Common.AST.AstSourceBuilder? convertedOverrideAst = null;
        IReadOnlyList<(string Token, string Value)> overrideTokens = System.Array.Empty<(string, string)>();
        var pendingEwis = new List<PendingEwi>();
        if (plan.Mode == SourceQualifierMode.SqlQueryOverride)
        {
            // An override that references workflow variables is translated as text and
            // returned as it is; a token-clean override rides AstSourceBuilder.
            if (plan.SqlQueryHasScriptingVariableTokens)
            {
                // A token-bearing override is translated as text and returned as it is. It skips
                // the port aliasing and column projection of BuildStaticPathSelect, and only
                // trailing semicolons and spaces are trimmed.
                var (translatedSql, translationEwis) = TranslateOverrideDialect(sq.SqlQuery, sq, plan, context, knownLobColumnTypes);
                pendingEwis.AddRange(translationEwis);
                return (translatedSql
                    .Trim()
                    .TrimEnd(';')
                    .TrimEnd(), pendingEwis);
            }
            else
            {
                // A token-free override goes through the placeholder AST, so it gets the same
                // port-aliased SELECT as the static path.
                effectiveOverride = sq.SqlQuery;
                var (ast, tokens, ewis) = InfPcScriptingDialectTranslator.TranslateToPlaceholderAst(
                    sq.SqlQuery,
                    plan.ResolvedDialect,
                    sq.Id,
                    $"SourceQualifier '{sq.Name}' SqlQuery",
                    context,
                    knownLobColumnTypes: knownLobColumnTypes);
                convertedOverrideAst = ast;
                overrideTokens = tokens;
                pendingEwis.AddRange(ewis);
            }
        }

        // No reject filter is passed, so the bound mapping-default SQL never drops reject rows.
        var selectQuery = BuildStaticPathSelect(
            sq, incomingSources, columns, plan, effectiveOverride, flatFilePlan, context.VariableDefinitions,
            rejectBoundaryFilter: null, convertedOverrideAst, overrideTokens,
            dialectContext: context,
            pendingDialectEwis: pendingEwis,
            knownLobColumnTypes);
        var printed = prettyPrinterService.PrettyPrintCode(selectQuery);
        // Trailing ';' / whitespace trim.
        var sql = CollapseWhitespaceOutsideStringLiterals(printed).TrimEnd(';').TrimEnd();
        // The spliced filter is appended after the trim, just as on the static EXECUTE IMMEDIATE
        // path, so both produce the same single-line text.
        sql = AppendSplicedSourceFilter(sql, plan);
        return (sql, pendingEwis);
    }

    /// <summary>
    /// Collapses whitespace runs to a single space and drops line comments, leaving text
    /// inside `'…'` literals and block comments untouched.
    /// </summary>
    private static string CollapseWhitespaceOutsideStringLiterals(string sql)
    {
        // A single pass with three states: inside a literal, inside a block comment, and whether a
        // space was just emitted. Runs of whitespace outside literals therefore shrink to one
        // space.
        var sb = new System.Text.StringBuilder(sql.Length);
        var inString = false;
        var inComment = false;
        var pendingSpace = false;
        for (var i = 0; i < sql.Length; i++)
        {
            var c = sql[i];
            // Inside a block comment quotes are data and do not open a literal.
            if (inComment)
            {
                if (c == '*' && i + 1 < sql.Length && sql[i + 1] == '/')
                {
                    sb.Append("*/");
                    i++;
                    inComment = false;
                    pendingSpace = false;
                    continue;
                }
            }
            else if (c == '\'')
            {
                // Inside a literal a doubled quote is an escaped quote, so both are copied and the
                // literal stays open. For example, `'it''s'` remains one literal.
                if (inString && i + 1 < sql.Length && sql[i + 1] == '\'')
                {
                    sb.Append("''");
                    i++;
                    pendingSpace = false;
                    continue;
                }
                // A single quote outside a comment opens or closes a literal, and the quote itself
                // is always kept.
                inString = !inString;
                sb.Append(c);
                pendingSpace = false;
                continue;
            }
            if (!inString)
            {
                if (!inComment && c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    sb.Append("/*");
                    i++;
                    inComment = true;
                    pendingSpace = false;
                    continue;
                }
                // The inner loop stops on the character before '\n', so the newline is read next
                // and becomes a single space. For example, `a -- x\nb` becomes `a b`.
                if (!inComment && c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    // Consume the rest of the line: it is the comment's
                    // terminator, not something to re-emit.
                    while (i + 1 < sql.Length && sql[i + 1] != '\n')
                    {
                        i++;
                    }
                    continue;
                }
            }
            if (inString)
            {
                sb.Append(c);
                continue;
            }
            // Whitespace outside literals, including inside block comments, is written as at most
            // one space per run.
            if (char.IsWhiteSpace(c))
            {
                if (!pendingSpace)
                {
                    sb.Append(' ');
                    pendingSpace = true;
                }
                continue;
            }
            sb.Append(c);
            pendingSpace = false;
        }
        // The final Trim removes a leading or trailing space left by the collapsing.
        return sb.ToString().Trim();
    }

    /// <summary>
    /// Dialect translation of the raw override text, used only for the token-bearing runtime-bound
    /// case. The issue label names the SQ's SqlQuery slot.
    /// </summary>
    private (string Sql, IReadOnlyList<PendingEwi> PendingEwis) TranslateOverrideDialect(
        string rawOverride,
        SourceQualifier sq,
        SourceQualifierPlan plan,
        IInfPcEtlIrToSnowflakeContext context,
        IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes)
        => InfPcScriptingDialectTranslator.Translate(
            rawOverride,
            plan.ResolvedDialect,
            sq.Id,
            $"SourceQualifier '{sq.Name}' SqlQuery",
            context,
            true,
            knownLobColumnTypes);

    /// <summary>
    /// Without a User Defined Join, tries a metadata-driven join over the incoming
    /// Sources first; otherwise lists the qualified Source tables.
    /// </summary>
    private static SqlFromClause ResolveRelationalFromClause(
        IReadOnlyList<Source> incomingSources, SourceQualifierPlan plan)
    {
        // A metadata-driven join is tried only without a User Defined Join. With a join present,
        // the Sources are listed and the join text supplies the WHERE.
        if (string.IsNullOrEmpty(plan.RewrittenUserDefinedJoin))
        {
            var joinedFromClause = InfPcSourceQualifierMetadataJoinSynthesizer.TryBuildJoinedFromClause(
                incomingSources, BuildQualifiedTableFactor, ReadIdentifierName);
            if (joinedFromClause != null)
            {
                return joinedFromClause;
            }
        }

        return BuildQualifiedFromClause(incomingSources);
    }

    /// <summary>
    /// One table factor per incoming Source, in incoming order.
    /// </summary>
    private static SqlFromClause BuildQualifiedFromClause(IReadOnlyList<Source> incomingSources)
    {
        var fromElements = incomingSources
            .Select(BuildQualifiedTableFactor)
            .ToArray<SqlFromElement>();
        return Sql.FromClause(true, fromElements);
    }

    private static SqlTableFactor BuildQualifiedTableFactor(Source source)
    {
        // A Source with an ingestion landing reads from the landing's qualified name and is
        // aliased to the Source identifier, so column qualifiers still resolve.
        var landing = source.IngestionLanding;
        if (landing != null)
        {
            return Sql.TableOrQueryFactor(
                RelationalLandingSqlNames.BuildQualifiedName(landing),
                new ISqlTableFactorOption[]
                {
                    Sql.AsCorrelationName(true, Sql.SimpleName(SqlEmit.Instance.Ident(ReadIdentifierName(source))))
                });
        }

        // Without a landing, the name is database.schema.table. Empty database or schema values
        // fall back to the constants, and no alias is added.
        var database = EtlNameUtilities.SanitizeIdentifier(
            string.IsNullOrEmpty(source.Database) ? FallbackDatabase : source.Database, true);
        var schema = EtlNameUtilities.SanitizeIdentifier(
            string.IsNullOrEmpty(source.Schema) ? FallbackSchema : source.Schema, true);
        var qualifiedName = Sql.DotName(
            Sql.DotName(Sql.SimpleName(SqlEmit.Instance.Ident(database)), Sql.SimpleName(SqlEmit.Instance.Ident(schema))),
            Sql.SimpleName(SqlEmit.Instance.Ident(ReadIdentifierName(source))));
        return Sql.TableOrQueryFactor(qualifiedName, null);
    }

    private static InfPcFlatFileReadPlan? ResolveFlatFileReadPlan(
        SourceQualifier sq, SourceQualifierPlan plan, IInfPcEtlIrToSnowflakeContext context)
    {
        // In override mode the override supplies the whole query, so no flat-file read plan or
        // file-format DDL is produced.
        if (plan.Mode == SourceQualifierMode.SqlQueryOverride)
        {
            return null;
        }

        var readPlan = InfPcFlatFileReadPlan.For(sq.FlatFileSource, context.MappingName, context.FolderName, true);
        var fileFormatDdl = readPlan?.BuildFileFormatDdl();
        if (fileFormatDdl != null)
        {
            // Registering the file-format DDL here is a side effect of resolving the plan, so it
            // happens on every carrier translation that reaches this point.
            context.AddFileFormatScript(fileFormatDdl);
        }
        return readPlan;
    }

    /// <summary>
    /// Returns the marker column name only when a context is available and the SQ carries a file
    /// row number; the stage read then exposes it.
    /// </summary>
    private static string? FileRowNumberColumnFor(SourceQualifier sq, IInfPcEtlIrToSnowflakeContext? context)
    {
        if (context == null || !InfPcSequenceGeneratorToSnowflakeTranslator.CarriesFileRowNumber(sq, context))
        {
            return null;
        }
        return "__file_row_number";
    }

    /// <summary>
    /// TableName wins over the Source's Name; either way the identifier is sanitized.
    /// </summary>
    private static string ReadIdentifierName(Source source)
        => EtlNameUtilities.SanitizeIdentifier(
            string.IsNullOrEmpty(source.TableName) ? source.Name : source.TableName, true);

    private static IEnumerable<SqlExpr> CreateSelectListExpressions(
        IReadOnlyList<Column> projectedColumns,
        IReadOnlyList<Source> incomingSources,
        SourceQualifier sq,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // With one Source, plain column expressions are enough; with several, each column is
        // qualified to avoid ambiguity.
        if (incomingSources.Count <= 1)
        {
            return BaseSnowflakeElementTranslator.CreateColumnExpressions(projectedColumns);
        }

        return projectedColumns.Select(col => BuildQualifiedSelectColumn(col, incomingSources, sq, context));
    }

    /// <summary>
    /// With several incoming Sources, qualifies the column with its owning Source and
    /// aliases it back to the port name when the origin column is named differently.
    /// </summary>
    private static SqlExpr BuildQualifiedSelectColumn(
        Column col,
        IReadOnlyList<Source> incomingSources,
        SourceQualifier sq,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // When no owner can be determined, the column is left unqualified under its sanitized port
        // name.
        var owner = ResolveSelectColumnOwner(col, incomingSources, sq, context);
        if (owner == null)
        {
            return Sql.SingleNameExpr(Sql.IdentMultipleLines(EtlNameUtilities.SanitizeIdentifier(col.Name, true)));
        }

        // The origin column name falls back to the port name when the context has no mapping.
        var originName = context.GetOriginColumnName(owner, sq, col.Name) ?? col.Name;
        var qualifiedColumn = Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(SqlEmit.Instance.Ident(ReadIdentifierName(owner))),
            Sql.SingleNameExpr(SqlEmit.Instance.Ident(EtlNameUtilities.SanitizeIdentifier(originName, true))));
        // The comparison ignores case. For example, port CUST_ID with origin CUSTOMER_ID on source
        // ORDERS gives `ORDERS.CUSTOMER_ID AS CUST_ID`, while origin cust_id gives just
        // `ORDERS.cust_id`.
        if (!originName.Equals(col.Name, StringComparison.OrdinalIgnoreCase))
        {
            return Sql.ExprAlias(
                qualifiedColumn,
                Sql.AsClause(Sql.SimpleName(SqlEmit.Instance.Ident(EtlNameUtilities.SanitizeIdentifier(col.Name, true))), true));
        }
        return qualifiedColumn;
    }

    /// <summary>
    /// The Source wired to the port through a <c>TARGETFIELD</c> edge, else the only
    /// Source exposing a column of that name; null when ambiguous.
    /// </summary>
    private static Source? ResolveSelectColumnOwner(
        Column col,
        IReadOnlyList<Source> incomingSources,
        SourceQualifier sq,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Incoming Sources are checked in order, and the first one with an edge into this SQ whose
        // TARGETFIELD matches the port wins.
        foreach (var source in incomingSources)
        {
            var wired = context.DagPipeline.Edges.Any(e =>
                ReferenceEquals(e.From?.Element, source)
                && e.To?.Element?.Id == sq.Id
                && e.TryGetMetadata("TARGETFIELD", out var targetField)
                && string.Equals(targetField, col.Name, StringComparison.OrdinalIgnoreCase));
            if (wired)
            {
                return source;
            }
        }

        // Fallback by column name: exactly one Source exposing that name owns the column; zero or
        // several return null.
        var owners = incomingSources
            .Where(s => s.OutputColumns.Any(c => string.Equals(c.Name, col.Name, StringComparison.OrdinalIgnoreCase)))
            .ToList();
        return owners.Count == 1 ? owners[0] : null;
    }

    private static SqlFromClause BuildDerivedTableFromClause(SqlSelect innerRead, string correlationName)
    {
        // The stage read is wrapped as a subquery, so the outer SELECT sees it under the
        // correlation name like a table.
        var subQuery = Sql.SubQuery(innerRead, true, true);
        var derivedTable = Sql.DerivedTableFactor(
            subQuery,
            new ISqlTableFactorOption[]
            {
                Sql.AsCorrelationName(null, Sql.SimpleName(SqlEmit.Instance.Ident(correlationName)))
            });
        return Sql.FromClause(true, new SqlFromElement[] { derivedTable });
    }

    /// <summary>
    /// Turns a PRE or POST slot into a scripting body through the value migrator; a missing slot
    /// stays null.
    /// </summary>
    private string? ScriptingBody(SourceIdentificationResult? slot)
        => slot != null ? SqlValueMigrator.MigrateToScriptingBody(slot) : null;

    /// <summary>
    /// Returns the inlined Update Strategy expression of a directly consuming optimized
    /// Update-Strategy target whose operations dispatch on a control column, else null.
    /// <paramref name="rejectRowsDroppedAtBoundary"/> is set for a reject dispatch whose
    /// target does not forward rejected rows.
    /// </summary>
    private static string? TryGetControlColumnDispatchExpression(
        SourceQualifier sq, IInfPcEtlIrToSnowflakeContext context, out bool rejectRowsDroppedAtBoundary)
    {
        // The flag starts false on every call, so callers get a defined value even when no
        // dispatch is found.
        rejectRowsDroppedAtBoundary = false;
        // Edges are scanned in DAG order and the first matching optimized target decides the
        // result.
        foreach (var edge in context.DagPipeline.Edges)
        {
            if (!ReferenceEquals(edge.From.Element, sq))
            {
                continue;
            }

            if (edge.To.Element is not OptimizedUpdateStrategyTargetTransformation chainedTarget)
            {
                continue;
            }

            var operations = UpdateStrategyScriptingPlanner.AnalyzeOperations(chainedTarget.InlinedUpdateStrategyExpression);
            // An unsupported delete combination stops the scan at once with null, even if a later
            // edge would match.
            if (UpdateStrategyScriptingPlanner.IsUnsupportedDeleteCombination(operations))
            {
                return null;
            }

            if (UpdateStrategyScriptingPlanner.IsControlColumnDispatch(operations))
            {
                return chainedTarget.InlinedUpdateStrategyExpression;
            }

            if (UpdateStrategyScriptingPlanner.IsRejectControlColumnDispatch(operations))
            {
                // A reject dispatch marks rows for dropping only when the target does not forward
                // rejected rows.
                rejectRowsDroppedAtBoundary = !chainedTarget.ForwardRejectedRows;
                return chainedTarget.InlinedUpdateStrategyExpression;
            }
        }

        return null;
    }

    /// <summary>
    /// True when more than one distinct transformation consumes this SQ.
    /// </summary>
    private static bool IsMultiConsumerSourceQualifier(
        SourceQualifier sq, DagPipeline<Transformation> dagPipeline)
    {
        // Edges are grouped by target element, so several edges into the same transformation count
        // once. For example, two edges to one Expression and one to a Filter give 2.
        var distinctTargets = dagPipeline.Edges
            .Where(e => ReferenceEquals(e.From?.Element, sq) && e.To?.Element is not null)
            .Select(e => e.To.Element)
            .Distinct()
            .Count();
        return distinctTargets >= 2;
    }

    /// <summary>
    /// When the SQ feeds an Expression whose Update-Strategy target dispatches through a
    /// bare-port control carrier, keeps only the connected columns the target consumes
    /// or the dispatch expression names. Returns null when no such shape applies or
    /// nothing survives.
    /// </summary>
    private static IReadOnlyList<Column>? TryPruneForBarePortCarrier(
        SourceQualifier sq, SourceQualifierPlan plan, IInfPcEtlIrToSnowflakeContext context)
    {
        // Looks for an SQ ➜ Expression ➜ Update-Strategy-target chain and returns the pruning for
        // the first chain whose preceding Update Strategy resolves a bare-port dispatch.
        foreach (var edge in context.DagPipeline.Edges)
        {
            if (!ReferenceEquals(edge.From.Element, sq))
            {
                continue;
            }

            if (edge.To.Element is not ExpressionTransformation expression)
            {
                continue;
            }

            foreach (var downstreamEdge in context.DagPipeline.Edges)
            {
                if (!ReferenceEquals(downstreamEdge.From.Element, expression))
                {
                    continue;
                }

                if (downstreamEdge.To.Element is not UpdateStrategyTargetTransformation target)
                {
                    continue;
                }

                var upstream = target.PrecedingUpdateStrategy;
                if (upstream is null ||
                    !UpdateStrategyBarePortControlCarrier.TryResolveDispatch(
                        upstream, expression, out var expressionSource,
                        out _))
                {
                    continue;
                }

                // The kept set ignores case. It starts with every input column of the target, then
                // adds each connected column whose name appears as a whole word in the dispatch
                // expression text.
                var live = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var targetColumn in target.InputColumns)
                {
                    live.Add(targetColumn.Name);
                }

                foreach (var upstreamColumn in plan.ConnectedColumns)
                {
                    if (ExpressionReferencesColumn(expressionSource!, upstreamColumn.Name))
                    {
                        live.Add(upstreamColumn.Name);
                    }
                }

                // Pruning keeps the plan's column order. An empty result returns null, so the
                // caller falls back to the full connected list.
                var pruned = plan.ConnectedColumns.Where(c => live.Contains(c.Name)).ToList();
                return pruned.Count > 0 ? pruned : null;
            }
        }

        return null;
    }

    /// <summary>True when <paramref name="expression"/> names <paramref name="identifier"/> as a
    /// whole word (case-insensitive, not preceded or followed by an identifier character). Scoped to
    /// the discard-decision only; it does not touch any expression translation.</summary>
    private static bool ExpressionReferencesColumn(string expression, string identifier)
    {
        // Matches must be whole words. For example, with identifier AMT in `NET_AMT + AMT`, the
        // first hit follows '_' and is skipped, and the search resumes at its end. The second hit
        // is bounded by a space and the string end, so it returns true.
        if (string.IsNullOrEmpty(expression) || string.IsNullOrEmpty(identifier))
        {
            return false;
        }

        var index = 0;
        while ((index = expression.IndexOf(identifier, index, StringComparison.OrdinalIgnoreCase)) >= 0)
        {
            var preceded = index == 0 || !IsIdentifierChar(expression[index - 1]);
            var end = index + identifier.Length;
            var followed = end >= expression.Length || !IsIdentifierChar(expression[end]);
            if (preceded && followed)
            {
                return true;
            }
            // The search resumes after the rejected hit; the identifier is non-empty, so the loop
            // always moves forward and ends.
            index = end;
        }

        return false;
    }

    /// <summary>
    /// Letters, digits and underscore count as identifier characters for the whole-word check.
    /// </summary>
    private static bool IsIdentifierChar(char c) => char.IsLetterOrDigit(c) || c == '_';
}
