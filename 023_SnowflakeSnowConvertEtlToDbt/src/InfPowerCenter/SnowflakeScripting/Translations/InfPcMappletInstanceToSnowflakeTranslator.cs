using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using System.ComponentModel.Composition;
using static Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations.InfPcTranslationHelpers;
using static Snowflake.SnowConvert.EtlToDbt.Models.ParameterizedMappletInstanceTransformation;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcMappletInstanceToSnowflakeTranslator : BaseGenericInstanceScriptingTranslator<ParameterizedMappletInstanceTransformation>
{
    private readonly IInfPcMappletTracker mappletTracker;

    /// <summary>
    /// Gets the current SQL emission provider instance.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;

    [ImportingConstructor]
    public InfPcMappletInstanceToSnowflakeTranslator(IInfPcMappletTracker mappletTracker)
    {
        // The tracker is required because every translation looks up the body kind and scope
        // parameter through it.
        this.mappletTracker = mappletTracker ?? throw new ArgumentNullException(nameof(mappletTracker));
    }

    public override SnowflakeTranslationResult Translate(
        ParameterizedMappletInstanceTransformation mappletInstance,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        // The data flows in from the upstream element; its table name is the mapplet call argument.
        var upstreamTableName = infPcContext.GetUpstreamCteName(mappletInstance);
        // The upstream name becomes the CALL or table-function argument, so an empty name would
        // produce an unusable call.
        if (string.IsNullOrEmpty(upstreamTableName))
        {
            throw new InvalidOperationException(
                $"Mapplet instance '{mappletInstance.Name}' has no upstream table; cannot build the mapplet CALL argument.");
        }

        // The procedure name prefers the declaring coordinate on the instance; the body-kind lookup keeps the
        // instance's own folder and mapplet name, since that's where the tracker recorded the definition.
        var qualifiedMappletName = InfPcMappletProcedureBuilder.FormatProcedureName(
            mappletInstance.DeclaringFolderName ?? mappletInstance.FolderName,
            mappletInstance.DeclaringDefinitionName ?? mappletInstance.MappletName);
        // The lookup key uses the instance's own folder and mapplet name, not the declaring ones
        // used for the procedure name, so both can differ.
        var mappletKey = new MappletKey(mappletInstance.FolderName, mappletInstance.MappletName);
        if (!mappletTracker.TryGetScriptingBodyKind(mappletKey, out var bodyKind))
        {
            // The mapplet has no known scripting body kind, so there is nothing to call:
            // emit an unsupported-SQL reference instead of a bad call.
            return InfPcUnsupportedSqlHelper.Generate(
                mappletInstance,
                infPcContext,
                "mapplet definition was not built or its Snowflake Scripting body kind is not yet known; cannot determine the call-site form");
        }

        // The call-site shape follows the body shape: pure bodies are read through TABLE(...); imperative bodies,
        // and procedures taking a scope parameter, are CALLed and read back through RESULT_SCAN.
        var hasScopeParameter = mappletTracker.HasScopeParameter(qualifiedMappletName);
        bool isImperative = bodyKind == MappletBodyKind.Imperative;
        // A scope parameter forces the CALL form even for a pure body, because the scope variable
        // is forwarded as a procedure argument.
        var useImperativeForm = isImperative || hasScopeParameter;

        var cteName = infPcContext.GenerateCteName(mappletInstance);
        var upstreamFieldByPort = GetUpstreamFieldByPort(mappletInstance, infPcContext);
        var inboundColumns = BuildInboundColumnRefs(mappletInstance, upstreamFieldByPort, infPcContext);

        // The rowid-join passive shape is used only when the instance carries upstream columns through the mapplet.
        var carryColumns = infPcContext.CarryColumnsByInstance.TryGetValue(mappletInstance.Name, out var discovered)
            ? discovered
            : Array.Empty<CarryColumnMapping>();
        // An empty or missing carry list means there is nothing to join back, so the simpler
        // snapshot-and-call shape below is used instead.
        var canUseRowIdPassiveShape = carryColumns.Any();

        // Active mapplets never take this path: they may change the row count, so their rows
        // cannot be matched back to input rows by __row_id.
        if (mappletInstance.IsPassive && canUseRowIdPassiveShape)
        {
            return useImperativeForm
                ? BuildImperativePassiveResult(
                    qualifiedMappletName,
                    upstreamTableName,
                    mappletInstance.Name,
                    cteName,
                    inboundColumns,
                    mappletInstance.OutputColumns,
                    carryColumns,
                    hasScopeParameter)
                : BuildPurePassiveResult(
                    qualifiedMappletName,
                    upstreamTableName,
                    cteName,
                    inboundColumns,
                    mappletInstance.OutputColumns,
                    carryColumns,
                    hasScopeParameter);
        }

        // Passive mapplets without carried columns get an input snapshot table with __row_id;
        // the call-site argument is that snapshot.
        var argumentTableName = upstreamTableName;
        ISqlStatement inputSnapshotTable = null;
        // Passive mapplets reach this point only when they have no carried columns. They still get
        // __row_id, so the mapplet sees the same input shape as in the carried-column path.
        if (mappletInstance.IsPassive)
        {
            var inputSnapshotName = InfPcInlineNamingConventions.MappletInputTableName(cteName);
            inputSnapshotTable = BuildMappletInputTable(inputSnapshotName, upstreamTableName, inboundColumns, Array.Empty<CarryColumnMapping>(), includeRowId: true);
            argumentTableName = inputSnapshotName;
        }
        else if (upstreamFieldByPort.Count > 0 && mappletInstance.InputColumns.Any())
        {
            // A port-mapped active mapplet gets a snapshot holding only its mapped input columns, without __row_id.
            var inputSnapshotName = InfPcInlineNamingConventions.MappletInputTableName(cteName);
            inputSnapshotTable = BuildMappletInputTable(inputSnapshotName, upstreamTableName, inboundColumns, Array.Empty<CarryColumnMapping>(), includeRowId: false);
            argumentTableName = inputSnapshotName;
        }

        var result = useImperativeForm
            ? BuildImperativeResult(qualifiedMappletName, argumentTableName, cteName, hasScopeParameter)
            : BuildPureResult(qualifiedMappletName, argumentTableName, cteName, hasScopeParameter);

        // Without a snapshot, the result of the builder is returned unchanged.
        if (inputSnapshotTable is null)
        {
            return result;
        }

        // The snapshot goes first so it exists before the CALL or table function that takes its
        // name. Pre-hooks already returned by the builder keep their order after it.
        var preHookStatements = new List<ISqlStatement> { inputSnapshotTable };
        if (result.PreHookStatements != null)
        {
            preHookStatements.AddRange(result.PreHookStatements);
        }

        // Only PreHookStatements is replaced; the CTE and the other fields of the result are kept.
        return result with { PreHookStatements = preHookStatements };
    }

    private static Dictionary<string, string> GetUpstreamFieldByPort(
        ParameterizedMappletInstanceTransformation mappletInstance,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        var upstreamFieldByPort = infPcContext.DagPipeline.Edges
            .Where(edge => edge.To.Element == mappletInstance)
            .Select(edge =>
                edge.TryGetMetadata("SOURCEFIELD", out string sourceField) && edge.TryGetMetadata("TARGETFIELD", out string targetField)
                    ? (TargetField: targetField, SourceField: sourceField)
                    : (TargetField: null, SourceField: null))
            .Where(t => t.TargetField is not null);

        // Ports are matched without regard to case. If two edges target the same port, the last
        // edge wins.
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var pair in upstreamFieldByPort)
        {
            result[pair.TargetField] = pair.SourceField;
        }

        return result;
    }

    private static IEnumerable<SqlExpr> BuildInboundColumnRefs(
        ParameterizedMappletInstanceTransformation mappletInstance,
        Dictionary<string, string> upstreamFieldByPort,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        // The select is lazy, so any issue from a declared default is added each time the sequence
        // is enumerated.
        return mappletInstance.InputColumns.Select<Column, SqlExpr>(column =>
        {
            // A mapped port projects the upstream field under the port name, e.g. an upstream
            // CUST_ID feeding port IN_ID becomes CUST_ID AS IN_ID.
            if (upstreamFieldByPort.TryGetValue(column.Name, out var sourceField))
            {
                return Sql.ExprAlias(Sql.SingleNameExpr(sourceField), Sql.AsClause(Sql.SimpleName(column.Name), true));
            }

            // An unmapped port still occupies its place as a NULL column, so the input table keeps
            // one column per declared input in declared order.
            var nullExpr = BuildNullColumnProjection(column);
            // A port default is not evaluated here: the column is projected as NULL and, when a default is
            // declared, flagged with an issue.
            return string.IsNullOrWhiteSpace(column.DefaultValue)
                ? nullExpr
                : infPcContext.AddIssueToElementForId(nullExpr, mappletInstance.Id, Miberia.Snow.Issues.IssueName.InfPc_MappletColumnDefaultNotEvaluated, column.Name);
        });
    }

    /// <summary>
    /// Renders the mapplet call-site as a pure SQL projection
    /// (<c>SELECT * FROM TABLE(&lt;mapplet&gt;(&lt;upstream&gt;))</c>) and wraps it as a WITH CTE.
    /// Used when the procedure body is expressible as one SQL query, so the call-site can stay CTE-shaped.
    /// </summary>
    private static SnowflakeTranslationResult BuildPureResult(
        string qualifiedMappletName,
        string upstreamTableName,
        string cteName,
        bool includeScope)
    {
        var tableFunctionFactor = BuildMappletTableFunctionFactor(qualifiedMappletName, upstreamTableName, includeScope: includeScope);
        var fromClause = Sql.FromClause(from: true, new SqlFromElement[] { tableFunctionFactor });
        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            query: BuildSelectStar(fromClause),
            aas: true);
        return SnowflakeTranslationResult.FromCte(cte);
    }

    /// <summary>
    /// Renders the mapplet call-site for an imperative procedure body: a pre-hook <c>CALL</c> statement runs
    /// <c>&lt;mapplet&gt;(&lt;upstream&gt;)</c>, then the CTE becomes
    /// <c>SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()))</c>, which reads the rows returned by that CALL.
    /// </summary>
    private static SnowflakeTranslationResult BuildImperativeResult(
        string qualifiedMappletName,
        string upstreamTableName,
        string cteName,
        bool includeScope)
    {
        // CALL public."<mapplet>"('<upstream>'[, scope]) — scope omitted when the procedure has no scope parameter.
        var procedureName = Sql.DotName(
            Sql.SimpleName(SqlEmit.Instance.Ident("public")),
            Sql.SimpleName(qualifiedMappletName));
        // The upstream table is passed as a string literal naming the table, not as a row set. The
        // procedure reads the table by that name.
        var callArguments = new List<SqlArgumentBase> { Sql.Argument(Sql.LiteralExpr(Sql.Literal(upstreamTableName))) };
        if (includeScope)
        {
            callArguments.Add(Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(SqlEmit.Instance.Ident("scope")))));
        }
        var argumentList = Sql.ArgumentList(callArguments);
        var callStatement = Sql.Call(Sql.RoutineInvocation(procedureName, argumentList));

        // FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()))
        var resultScanTf = BuildResultScanTableFunctionFactor();

        // WITH "<cteName>" AS (SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID())))
        var fromClause = Sql.FromClause(from: true, new SqlFromElement[] { resultScanTf });
        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            query: BuildSelectStar(fromClause),
            aas: true);

        return new SnowflakeTranslationResult(
            Cte: cte,
            FinalStatement: null,
            Ewis: null,
            PreHookStatements: [callStatement]);
    }

    /// <summary>
    /// Builds a table-function FactorExpr with optional table alias:
    /// <c>public."&lt;qualifiedName&gt;"('&lt;upstream&gt;'[, scope])</c> as a <c>SqlTableFunctionFactor</c>.
    /// When <paramref name="includeScope"/> is true, the <c>scope</c> variable is forwarded as the second
    /// argument; otherwise the call is unary.
    /// </summary>
    private static SqlTableFunctionFactor BuildMappletTableFunctionFactor(
        string qualifiedMappletName,
        string upstreamTableName,
        string alias = null,
        bool includeScope = false)
    {
        var procedureName = Sql.MemberAccessExpr(
            Sql.SingleNameExpr(SqlEmit.Instance.Ident("public")),
            Sql.SimpleName(qualifiedMappletName));

        var callArguments = new List<SqlArgumentBase> { Sql.Argument(Sql.LiteralExpr(Sql.Literal(upstreamTableName))) };
        if (includeScope)
        {
            // scope is emitted as a host variable, so it must be in scope wherever the generated
            // SQL runs.
            callArguments.Add(Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(SqlEmit.Instance.Ident("scope")))));
        }
        var argumentList = Sql.ArgumentList(callArguments);

        var functionExpr = Sql.FunctionExpr(procedureName, argumentList);
        var parenthesizedExpr = Sql.ParenthesizedExpr(new List<SqlExpr> { functionExpr });

        // The alias is needed only when the factor is joined; the standalone pure form uses SELECT
        // * without an alias.
        return alias is null
            ? Sql.TableFunctionFactor(parenthesizedExpr, null)
            : Sql.TableFunctionFactor(parenthesizedExpr, new ISqlTableFactorOption[] { Sql.AsCorrelationName(aas: true, Sql.SimpleName(alias)) });
    }

    /// <summary>
    /// Pure-shape passive mapplet (pure procedure body, passive declaration): snapshots the input rows (with
    /// <c>__row_id</c>) into a TEMP input table, and the CTE is
    /// <c>SELECT m.&lt;outputs&gt;, i.&lt;carried columns&gt;
    ///   FROM &lt;input table&gt; AS i
    ///   LEFT JOIN TABLE(&lt;qualifiedMappletName&gt;('&lt;input table&gt;')) AS m ON m.__row_id = i.__row_id</c>.
    /// </summary>
    private static SnowflakeTranslationResult BuildPurePassiveResult(
        string qualifiedMappletName,
        string upstreamTableName,
        string cteName,
        IEnumerable<SqlExpr> inboundColumns,
        IReadOnlyList<Column> mappletOutputs,
        IReadOnlyList<CarryColumnMapping> carryColumns,
        bool includeScope)
    {
        var inputTableName = InfPcInlineNamingConventions.MappletInputTableName(cteName);
        var inputSnapshotTable = BuildMappletInputTable(inputTableName, upstreamTableName, inboundColumns, carryColumns, includeRowId: true);
        var inputFactor = Sql.TableOrQueryFactor(
            Sql.SimpleName(inputTableName),
            new ISqlTableFactorOption[] { Sql.AsCorrelationName(aas: true, Sql.SimpleName("i")) });
        var mappletFactor = BuildMappletTableFunctionFactor(qualifiedMappletName, inputTableName, alias: "m", includeScope: includeScope);

        // Row identity is the only join key, so each mapplet output row is matched to the snapshot
        // row that produced it.
        var rowIdCondition = BuildRowIdJoinCondition();
        // A LEFT join keeps every input row and its carried columns even when the mapplet returns
        // no row for that __row_id; the mapplet outputs are then NULL.
        var joinType = Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left));
        var leftJoinSpec = Sql.NaturalQualifiedJoin(
            type: joinType,
            tableReference2: mappletFactor,
            specification: Sql.OnCondition(rowIdCondition));
        var joinedTable = Sql.JoinedTable(inputFactor, leftJoinSpec);

        var fromClause = Sql.FromClause(from: true, new SqlFromElement[] { joinedTable });
        var selectList = BuildPassiveSelectColumns(mappletOutputs, carryColumns);
        var selectBody = Sql.Select(Sql.SelectBody(
            [],
            selectList,
            [fromClause]));

        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            query: selectBody,
            aas: true);

        return new SnowflakeTranslationResult(
            Cte: cte,
            FinalStatement: null,
            Ewis: [],
            PreHookStatements: [inputSnapshotTable]);
    }

    /// <summary>
    /// Imperative-shape passive mapplet (imperative procedure body, passive declaration): snapshot input rows into
    /// a TEMP input table (also adding <c>__row_id</c>), call the mapplet procedure with that table, then materialize
    /// the procedure result into a TEMP output table. The CTE selects the mapplet outputs and the carried columns
    /// after left-joining the input TEMP to the output TEMP on <c>__row_id</c>.
    ///
    /// <para>The returned <see cref="SnowflakeTranslationResult.PreHookStatements"/> carry the temp-input
    /// statement, the CALL and the output-table statement.</para>
    /// </summary>
    private static SnowflakeTranslationResult BuildImperativePassiveResult(
        string qualifiedMappletName,
        string upstreamTableName,
        string instanceName,
        string cteName,
        IEnumerable<SqlExpr> inboundColumns,
        IReadOnlyList<Column> mappletOutputs,
        IReadOnlyList<CarryColumnMapping> carryColumns,
        bool includeScope)
    {
        var inputTableName = InfPcInlineNamingConventions.MappletInputTableName(cteName);
        var outputTableName = InfPcInlineNamingConventions.MappletOutputTableName(cteName);

        var preHookStatements = new List<ISqlStatement>();
        // The input snapshot must come first: the CALL below reads this table by name, so the
        // table has to exist before the procedure runs.
        preHookStatements.Add(BuildMappletInputTable(inputTableName, upstreamTableName, inboundColumns, carryColumns, includeRowId: true));

        // CALL the procedure on the TEMP input table (with scope forwarding when the procedure declares that
        // parameter).
        var procedureName = Sql.DotName(
            Sql.SimpleName(SqlEmit.Instance.Ident("public")),
            Sql.SimpleName(qualifiedMappletName));
        var callArguments = new List<SqlArgumentBase> { Sql.Argument(Sql.LiteralExpr(Sql.Literal(inputTableName))) };
        if (includeScope)
        {
            callArguments.Add(Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(SqlEmit.Instance.Ident("scope")))));
        }
        var argumentList = Sql.ArgumentList(callArguments);
        var callStatement = Sql.Call(Sql.RoutineInvocation(procedureName, argumentList));
        // The CALL must come right before the output-table statement, because
        // RESULT_SCAN(LAST_QUERY_ID()) reads whichever query ran last. Any statement placed
        // between them would be read instead of the procedure result.
        preHookStatements.Add(callStatement);

        // Persist SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID())) into the TEMP output table.
        var resultScanTf = BuildResultScanTableFunctionFactor();
        var resultScanFromClause = Sql.FromClause(from: true, new SqlFromElement[] { resultScanTf });
        var procedureOutputSelectBody = Sql.SelectBody(
            columns: [Sql.SingleNameExpr(SqlEmit.Instance.Ident("*"))],
            selectBodyClauses: [resultScanFromClause]);
        var procedureOutputSelect = Sql.Select(procedureOutputSelectBody);
        // The CALL result is copied into a TEMP table because LAST_QUERY_ID() only points at the
        // CALL until the next query runs. The CTE can then read the rows later, by name.
        var outputTableStatement = InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(outputTableName, procedureOutputSelect);
        preHookStatements.Add(outputTableStatement);

        // Final SELECT: outputs and carried columns, joined on row identity.
        var inputFactor = Sql.TableOrQueryFactor(
            Sql.SimpleName(inputTableName),
            new ISqlTableFactorOption[] { Sql.AsCorrelationName(aas: true, Sql.SimpleName("i")) });
        var outputFactor = Sql.TableOrQueryFactor(
            Sql.SimpleName(outputTableName),
            new ISqlTableFactorOption[] { Sql.AsCorrelationName(aas: true, Sql.SimpleName("m")) });
        var rowIdCondition = BuildRowIdJoinCondition();
        var joinType = Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left));
        var leftJoinSpec = Sql.NaturalQualifiedJoin(
            type: joinType,
            tableReference2: outputFactor,
            specification: Sql.OnCondition(rowIdCondition));
        var joinedTable = Sql.JoinedTable(inputFactor, leftJoinSpec);

        var fromClause = Sql.FromClause(from: true, new SqlFromElement[] { joinedTable });
        var selectList = BuildPassiveSelectColumns(mappletOutputs, carryColumns);
        var selectBody = Sql.Select(Sql.SelectBody(
            [],
            selectList,
            [fromClause]));

        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            query: selectBody,
            aas: true);

        return new SnowflakeTranslationResult(
            Cte: cte,
            FinalStatement: null,
            Ewis: [],
            PreHookStatements: preHookStatements.ToArray());
    }

    /// <summary>
    /// Builds <c>m.__row_id = i.__row_id</c> for the passive-mapplet rowid join.
    /// </summary>
    private static SqlEql BuildRowIdJoinCondition()
    {
        return Sql.Eql(
            Sql.MemberAccessExpr(Sql.SingleNameExpr(SqlEmit.Instance.Ident("m")), Sql.SimpleName("__row_id")),
            Sql.MemberAccessExpr(Sql.SingleNameExpr(SqlEmit.Instance.Ident("i")), Sql.SimpleName("__row_id")));
    }

    private static ISqlStatement BuildMappletInputTable(
        string inputTableName,
        string upstreamTableName,
        IEnumerable<SqlExpr> inboundColumns,
        IReadOnlyList<CarryColumnMapping> carryColumns,
        bool includeRowId)
    {
        // The input table holds an optional __row_id, the declared inputs, and the source columns
        // carried by this instance.
        var selectItems = new List<SqlExpr>();
        if (includeRowId)
        {
            // ROW_NUMBER() OVER (ORDER BY NULL) gives every snapshot row a distinct __row_id from
            // 1 to the row count, in no particular order. The join only needs the ids to be unique
            // within this one snapshot, so the mapplet must return each input row's __row_id
            // unchanged for the join to match.
            selectItems.Add(Sql.ExprAlias(
                Sql.CompositeFunction(
                    Sql.SingleNameExpr(SqlEmit.Instance.Ident("ROW_NUMBER")),
                    Sql.ArgumentList(null),
                    new ISqlPostFunction[]
                    {
                        Sql.OverExpression(Sql.WindowNameOrSpecification(Sql.WindowSpecification(
                            null,
                            null,
                            Sql.OrderBy(new SqlOrderByValue[] { Sql.OrderDirection(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))) }),
                            null)))
                    }),
                Sql.AsClause(Sql.SimpleName("__row_id"), aas: true)));
        }

        selectItems.AddRange(inboundColumns);

        // Carried source columns follow the inputs so the final select can read them back from
        // alias i.
        foreach (var mapping in carryColumns)
        {
            selectItems.Add(Sql.SingleNameExpr(SqlEmit.Instance.Ident(mapping.SourceColumnName)));
        }

        var selectBody = Sql.SelectBody(
            null,
            selectItems.ToArray(),
            [Sql.FromClause(from: true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(upstreamTableName), null) })]);

        return InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(
            inputTableName,
            Sql.Select(selectBody));
    }

    private static SqlExpr[] BuildPassiveSelectColumns(IReadOnlyList<Column> mappletOutputs, IReadOnlyList<CarryColumnMapping> carryColumns)
    {
        // Projected columns come from either:
        //  - m (mapplet output: m.<name> AS <name>)
        //  - i (carried column: i.<alias> AS <alias>)
        // __row_id itself is not projected.
        var output = new List<SqlExpr>();
        // Mapplet outputs come first, then carried columns, and __row_id is left out. The CTE
        // therefore exposes only business columns, e.g. outputs A and B plus carried C give A, B,
        // C.
        foreach (var column in mappletOutputs)
        {
            output.Add(Sql.ExprAlias(
                Sql.MemberAccessExpr(Sql.SingleNameExpr(SqlEmit.Instance.Ident("m")), Sql.SimpleName(column.Name)),
                Sql.AsClause(Sql.SimpleName(column.Name), aas: true)));
        }

        foreach (var mapping in carryColumns)
        {
            output.Add(Sql.ExprAlias(
                Sql.MemberAccessExpr(Sql.SingleNameExpr(SqlEmit.Instance.Ident("i")), Sql.SimpleName(mapping.AliasName)),
                Sql.AsClause(Sql.SimpleName(mapping.AliasName), aas: true)));
        }

        return output.ToArray();
    }
}
