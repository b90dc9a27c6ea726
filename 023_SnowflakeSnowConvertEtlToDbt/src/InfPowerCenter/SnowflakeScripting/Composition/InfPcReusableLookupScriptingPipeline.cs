using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using static Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition.InfPcScriptingPortResolver;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Composition pipeline (order 300) for Informatica <b>reusable Lookup</b> nodes
/// (<see cref="InfPcConnectedLookup.IsReusable"/> true).
/// </summary>
/// <remarks>
/// For the first reusable lookup in the subgraph this pipeline emits:
/// the source-qualifier temp table, a temporary input table built from the qualifier rows
/// (a <c>__row_id</c> column stamped with <c>ROW_NUMBER() OVER (ORDER BY NULL)</c>, the condition input ports
/// aliased to their lookup-side names, and the remaining input ports deduplicated case-insensitively),
/// a <c>CALL PUBLIC.&lt;LookupName&gt;('&lt;InputTable&gt;', &lt;override variables | instance source filter&gt;)</c>,
/// the result-scan output table, and an <c>INSERT</c> into the target joining the output and input tables on
/// <c>__row_id</c>. The lookup procedure definition itself is claimed once through
/// <see cref="IInfPcReusableTransformationTracker"/> and added as an extra orchestration unit.
/// </remarks>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcScriptingPipeline))]
public class InfPcReusableLookupScriptingPipeline : IInfPcScriptingPipeline
{
    private readonly IInfPcReusableLookupDefProcedureBuilder defProcedureBuilder;
    private readonly IInfPcReusableTransformationTracker tracker;

    [ImportingConstructor]
    public InfPcReusableLookupScriptingPipeline(
        [Import("InfPcToDbtAndSnowflakeScripting")] IInfPcReusableLookupDefProcedureBuilder defProcedureBuilder,
        IInfPcReusableTransformationTracker tracker)
    {
        ArgumentNullException.ThrowIfNull(defProcedureBuilder);
        ArgumentNullException.ThrowIfNull(tracker);
        this.defProcedureBuilder = defProcedureBuilder;
        this.tracker = tracker;
    }

    public int Order => 300;

    public InfPcScriptingPipelineResult? TryCompose(
        IReadOnlyList<Transformation> transformations,
        IEtlIrToSnowflakeContext context)
    {
        // Only Informatica contexts carry the target ordering and edge data this pipeline needs;
        // any other context is declined.
        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            return null;
        }

        // Returning null lets another pipeline handle subgraphs without a reusable lookup.
        if (!transformations.OfType<InfPcConnectedLookup>().Any(lookup => lookup.IsReusable))
        {
            return null;
        }

        var extraUnits = new List<ISnowflakeEtlOrchestrationUnit>();
        return InfPcScriptingPipelineSupport.CreatePipelineResult(EmitReusableLookupPipeline(transformations, infPcContext, extraUnits), extraUnits.AsReadOnly());
    }

    /// <summary>
    /// Emits the statements for the first reusable lookup of the subgraph: source-qualifier temp table,
    /// lookup input table, lookup procedure call, result-scan output table and target insert.
    /// Returns <c>null</c> when there is no reusable lookup, no source qualifier, no target, the target is a
    /// stage unload, or no target column can be mapped.
    /// </summary>
    private List<ISqlStatement>? EmitReusableLookupPipeline(
        IReadOnlyList<Transformation> nodes,
        IInfPcEtlIrToSnowflakeContext context,
        List<ISnowflakeEtlOrchestrationUnit> extraUnits)
    {
        // Only the first reusable lookup and the first source qualifier are used; further ones in
        // the subgraph are not emitted here.
        var lookup = nodes.OfType<InfPcConnectedLookup>().FirstOrDefault(l => l.IsReusable);
        var sq = nodes.OfType<SourceQualifier>().FirstOrDefault();
        if (lookup is null || sq is null)
        {
            return null;
        }

        // Determine the subject target: if orderedTargetInstanceNames is populated, pick the
        // first one resolving to an actual TargetTransformation in the subgraph; otherwise fall
        // back to the first TargetTransformation in the subgraph.
        var targetNodes = nodes.OfType<TargetTransformation>().ToList();
        TargetTransformation? target = null;
        var orderedNames = context.OrderedTargetInstanceNames;
        // Target names are tried in the given order, ignoring case; names that match no target in
        // this subgraph are skipped, and the first target node is used only when none match.
        if (orderedNames is not null && orderedNames.Count > 0)
        {
            target = orderedNames
                .Select(name => targetNodes.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)))
                .OfType<TargetTransformation>()
                .FirstOrDefault();
        }
        target ??= targetNodes.FirstOrDefault();
        if (target is null)
        {
            return null;
        }

        // Stage unload targets are left to other pipelines, so this one declines.
        if (InfPcScriptingPipelineSupport.IsStageUnloadTarget(target))
        {
            return null;
        }

        var helperOutputTableName = InfPcReusableLookupDefProcedureBuilder.ReusableLookupDefName(lookup);
        var inputTableName = InfPcInlineNamingConventions.ReusableLookupInputTableName(helperOutputTableName);
        var dynamicTableName = InfPcInlineNamingConventions.ReusableLookupOutputTableName(helperOutputTableName);
        var sqTempTable = InfPcInlineNamingConventions.TempTableForSourceQualifier(sq.Name);

        // 0. Source qualifier setup.
        ISqlStatement sqSetupStatement =
            InfPcReusableDefInputBuilder.BuildReusableSourceQualifierTemp(sq, sqTempTable, context);

        // 1. Input table columns: condition ports keep their lookup-side names, the other
        // input ports are carried through once each (case-insensitive).
        var conditionInputPortNames = ResolveConditionInputPortNames(lookup);
        var conditionPortPairs = new List<(string IncomingLeft, string MatchRight)>();
        var carryColumnNames = new List<string>();
        foreach (var lkpCol in lookup.InputColumns)
        {
            // Without an incoming edge the lookup port name itself is taken as the source field.
            var incoming = FindIncomingEdgeForColumn(context, lookup, lkpCol.Name);
            var incomingNormalized = lkpCol.Name;
            if (incoming is not null)
            {
                incomingNormalized = ResolveIncomingSourceField(incoming, lkpCol.Name);
            }

            // The instance prefix is removed so the name matches a column of the source-qualifier
            // temp table.
            var sqPassField = StripInstancePrefix(incomingNormalized);

            // Condition ports are aliased to the lookup-side name the procedure matches on and are
            // never deduplicated, so the same source field may appear under several condition
            // names.
            if (conditionInputPortNames.Contains(lkpCol.Name))
            {
                conditionPortPairs.Add((sqPassField, lkpCol.Name));
                continue;
            }

            // Carry columns are kept once each, ignoring case, so the input table never selects
            // the same source field twice.
            if (carryColumnNames.Contains(sqPassField, StringComparer.OrdinalIgnoreCase))
            {
                continue;
            }

            carryColumnNames.Add(sqPassField);
        }

        var inputTableStatement = BuildReusableLookupInputTable(
            sqTempTable,
            inputTableName,
            conditionPortPairs,
            carryColumnNames);

        // 2. Lookup procedure call: `CALL PUBLIC.<LookupName>('<InputTable>', <override variable or filter>);`.
        var callStatement = BuildReusableLookupCall(lookup, inputTableName);

        // 3. Helper-output materialization from the result scan.
        var resultScanStatement = InfPcReusableDefProcSqlHelper.BuildResultScanOutputTable(dynamicTableName);

        // 4. Target insert; dropped together with the whole pipeline when no target column maps.
        var targetInsertStatement = BuildReusableLookupTargetInsert(
            target,
            inputTableName,
            dynamicTableName,
            carryColumnNames,
            context);
        // Returning before the shared procedure is claimed keeps the tracker from marking the
        // lookup definition as emitted when no statements use it.
        if (targetInsertStatement is null)
        {
            return null;
        }

        // The tracker hands the procedure definition out once per lookup definition name; later
        // subgraphs using the same reusable lookup get null and only emit the call.
        var sharedObject = Snowflake.SnowConvert.EtlToDbt.Utils.InfPcSharedObjectEmitter.TryClaimAndBuild(
            tracker,
            helperOutputTableName,
            helperOutputTableName,
            () => defProcedureBuilder.Build(lookup));
        if (sharedObject is not null)
        {
            extraUnits.Add(sharedObject);
        }

        // The order is required: the input table reads the qualifier temp table, the call reads
        // the input table, the result scan reads the call's result, and the insert joins the last
        // two.
        return
        [
            sqSetupStatement,
            inputTableStatement,
            callStatement,
            resultScanStatement,
            targetInsertStatement,
        ];
    }

    /// <summary>
    /// Builds the temporary input table that the reusable lookup procedure consumes:
    /// <c>__row_id</c> (<c>ROW_NUMBER() OVER (ORDER BY NULL)</c>), each condition port aliased to its
    /// lookup-side name, and each carried input port, all selected from the source-qualifier temp table.
    /// </summary>
    private static ISqlStatement BuildReusableLookupInputTable(
        string sqTableName,
        string inputTableName,
        IReadOnlyList<(string IncomingLeft, string MatchRight)> conditionPorts,
        IReadOnlyList<string> carryColumns)
    {
        // Every input row gets a __row_id so the procedure's result rows can be joined back to the
        // input rows that produced them in the target insert.
        var statements = new List<SqlExpr>
        {
            Sql.ExprAlias(Verbatim("ROW_NUMBER() OVER (ORDER BY NULL)"), Sql.AsClause(Sql.SimpleName("__row_id"), true)),
        };

        foreach (var (sourceField, matchName) in conditionPorts)
        {
            statements.Add(Sql.ExprAlias(Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(sourceField)), Sql.AsClause(Sql.SimpleName(matchName), true)));
        }

        foreach (var carryColumn in carryColumns)
        {
            statements.Add(Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(carryColumn)));
        }

        var body = Sql.SelectBody(
            startOptions: null,
            columns: statements.ToArray(),
            selectBodyClauses: new SqlSelectBodyClause[]
            {
                Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(sqTableName)) })
            });
        return InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(inputTableName, Sql.Select(body));
    }

    private static ISqlStatement BuildReusableLookupCall(
        InfPcConnectedLookup lookup,
        string inputTableName)
    {
        SqlDotName procName = Sql.DotName(
            Sql.SimpleName("public"),
            Sql.SimpleName(InfPcReusableLookupDefProcedureBuilder.ReusableLookupDefName(lookup)));
        List<SqlArgumentBase> arguments =
        [
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(inputTableName))),
        ];

        var overrideVariable = InfPcReusableLookupDefProcedureBuilder.ResolveOverrideVariableName(lookup);
        // Whitespace-only filters trim to empty and add no second argument.
        var instanceSourceFilter = lookup.InstanceSourceFilter?.Trim();
        if (overrideVariable is not null)
        {
            // One argument per variable the override names, in the order of the procedure's parameters.
            foreach (var variableName in InfPcReusableLookupDefProcedureBuilder.ResolveOverrideVariableNames(lookup))
            {
                arguments.Add(Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(variableName))));
            }
        }
        else if (!string.IsNullOrEmpty(instanceSourceFilter))
        {
            // The filter is embedded as a SQL string literal, so single quotes are doubled: a
            // filter of name = 'A' becomes name = ''A''.
            var filterEscaped = instanceSourceFilter.Replace("'", "''");
            arguments.Add(Sql.Argument(Sql.LiteralExpr(Sql.Literal(filterEscaped))));
        }

        return Sql.Call(Sql.RoutineInvocation(procName, Sql.ArgumentList(arguments)));
    }

    private static ISqlStatement? BuildReusableLookupTargetInsert(
        TargetTransformation target,
        string inputTableName,
        string outputTableName,
        IReadOnlyList<string> carryColumns,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Case-insensitive to match how carryColumnNames was deduplicated; a target field
        // differing from a carry column only by case still reads from src.
        var carrySet = new HashSet<string>(carryColumns, StringComparer.OrdinalIgnoreCase);

        // INSERT INTO target (cols) SELECT t.col | src.col FROM output t
        // JOIN input src ON t.__row_id = src.__row_id.
        // Carried input ports are read from the input row (src), everything else from the output row (t).
        // Target columns without an incoming edge are skipped.
        List<string> outputColumns = [];
        var targetColExprs = new List<SqlExpr>();
        foreach (var col in target.OrderedTargetColumns)
        {
            var incoming = FindIncomingEdgeForColumn(context, target, col.Name);
            if (incoming is not null)
            {
                var incomingNormalized = ResolveIncomingSourceField(incoming, col.Name);
                var sourceField = StripInstancePrefix(incomingNormalized);
                var aliasName = "t";
                // Carried fields exist only in the input table, so they are read from src; any
                // field not carried, including lookup return values, is read from the output table
                // t.
                if (carrySet.Contains(sourceField))
                {
                    aliasName = "src";
                }

                outputColumns.Add(col.Name);
                targetColExprs.Add(Sql.MemberAccessExpr(
                    Sql.SingleNameExpr(aliasName),
                    Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(sourceField))));
            }
        }

        // With no mapped column the INSERT would have an empty column list, so the caller drops
        // the whole pipeline instead.
        if (!outputColumns.Any())
        {
            return null;
        }

        SqlTableOrQueryFactor output = Sql.TableOrQueryFactor(
            Sql.SimpleName(outputTableName),
            new ISqlTableFactorOption[] { Sql.AsCorrelationName(false, Sql.SimpleName("t")) });
        SqlTableOrQueryFactor src = Sql.TableOrQueryFactor(
            Sql.SimpleName(inputTableName),
            new ISqlTableFactorOption[] { Sql.AsCorrelationName(false, Sql.SimpleName("src")) });
        var joinCondition = Sql.Eql(
            Sql.MemberAccessExpr(Sql.SingleNameExpr("t"), Sql.SimpleName("__row_id")),
            Sql.MemberAccessExpr(Sql.SingleNameExpr("src"), Sql.SimpleName("__row_id")));
        var joinedTable = Sql.JoinedTable(output, Sql.NaturalQualifiedJoin(
            null, null, null, src, null, Sql.OnCondition(joinCondition)));

        var selectStatement = Sql.Select(Sql.SelectBody(
            startOptions: null!,
            columns: targetColExprs.ToArray(),
            selectBodyClauses: new SqlSelectBodyClause[]
            {
                Sql.FromClause(true, new SqlFromElement[] { joinedTable }),
            }));

        SqlName targetName = TargetTranslatorBase.BuildQualifiedTargetName(target.Database,
            target.SchemaName,
            target.TableName ?? target.Name);
        SqlInsertionTargetName insertionTarget = Sql.InsertionTargetName(targetName);
        SqlInsertColumnList insertColumnList = Sql.InsertColumnList(Sequence.Create<SqlExpr, SqlComma>(
            outputColumns.Select(col => (SqlExpr)Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(col))).ToArray()));
        SqlInsertValuesSubQuery insertValues = Sql.InsertValuesSubQuery(selectStatement, insertColumnList, null, null);
        SqlInsertIntoBody insertBody = Sql.InsertIntoBody(insertionTarget, true, insertValues);
        return Sql.InsertStatement(Sql.InsertStartKeyword(), insertBody);
    }

    /// <summary>
    /// The condition input port names: for each lookup <c>Condition</c>, the left side unless it names a
    /// lookup column, in which case the right side. Empty names are skipped.
    /// </summary>
    private static HashSet<string> ResolveConditionInputPortNames(
        InfPcConnectedLookup lookup)
    {
        var lookupColumnNames = new HashSet<string>(lookup.LookupColumns.Select(c => c.Name), StringComparer.OrdinalIgnoreCase);
        var result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var condition in lookup.Conditions)
        {
            // The side naming a lookup column is the lookup side, so the other side is the input
            // port; if Left is not a lookup column it is taken as the port even when Right is also
            // not one.
            var portName = condition.Left;
            if (lookupColumnNames.Contains(condition.Left))
            {
                portName = condition.Right;
            }

            // Conditions whose chosen side is null or empty add no port.
            if (!string.IsNullOrEmpty(portName))
            {
                result.Add(portName);
            }
        }

        return result;
    }

    /// <summary>
    /// The text is emitted as a literal of the default kind rather than parsed, so it reaches the
    /// output unchanged.
    /// </summary>
    private static SqlExpr Verbatim(string rawSql) =>
        Sql.LiteralExpr(Sql.Literal(rawSql, default(LiteralKind)));

    private readonly static SqlEmit Sql = SqlEmit.Instance;
}
