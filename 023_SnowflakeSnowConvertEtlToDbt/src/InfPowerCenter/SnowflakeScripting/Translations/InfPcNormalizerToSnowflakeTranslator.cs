/*
 * Translates an Informatica PowerCenter Normalizer transformation into Snowflake SQL along one of
 * two paths. A non-reusable Normalizer becomes a named CTE: the upstream CTE, optionally filtered
 * by a Router group condition, feeds a source-data CTE, and the base-class Normalizer body is
 * wrapped around it. A reusable Normalizer becomes a shared stored procedure that reads a table
 * named by its VARCHAR argument through positional columns. Each instance then materializes its
 * input temp table, calls that procedure and scans the result into an output temp table. The same
 * ordered upstream column list drives both the input table's select list and the procedure's
 * positional `$n` references, so the two must stay aligned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using IEtlIrToDbtContext = Snowflake.SnowConvert.EtlToDbt.DbtGeneration.IEtlIrToDbtContext;
using ITranslationResult = Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ITranslationResult;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Snowflake Scripting emission of an Informatica Normalizer transformation. The inline path emits a
/// CTE wrapping the canonical <see cref="InfPcNormalizerTranslatorBase.BuildNormalizerWithBody"/>
/// (multi-record FLATTEN expansion driven by the declared OccurrenceGroups); a reusable Normalizer is
/// emitted as a shared definition procedure called over a materialized input table.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcNormalizerToSnowflakeTranslator : InfPcNormalizerTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
{
    /// <summary>
    /// Shared Snowflake Scripting emitter, used to build the `res` assignment statement in the
    /// reusable procedure body.
    /// </summary>
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Used only on the reusable path, inside the lambda that builds the shared CREATE PROCEDURE
    /// statement.
    /// </summary>
    private readonly ISfCreateProcedureEmitter? procedureEmitter;
    /// <summary>
    /// Passed to TryClaimAndBuild, which returns the built unit or null for the definition name.
    /// </summary>
    private readonly IInfPcReusableTransformationTracker tracker;

    /// <summary>
    /// MEF composes this translator through this constructor, supplying both collaborators.
    /// </summary>
    [ImportingConstructor]
    public InfPcNormalizerToSnowflakeTranslator(ISfCreateProcedureEmitter procedureEmitter,
        IInfPcReusableTransformationTracker tracker)
    {
        this.procedureEmitter = procedureEmitter;
        this.tracker = tracker;
    }

    /// <summary>
    /// Dispatch key: translators are matched to elements by the full CLR type name of
    /// NormalizerTransformation.
    /// </summary>
    public override string TypeNameToApplyTo => typeof(NormalizerTransformation).FullName!;

    /// <summary>
    /// The dbt-context overload always throws, so only the Snowflake context overload below
    /// produces output.
    /// </summary>
    protected override ITranslationResult[]? Translate(NormalizerTransformation transformation, IEtlIrToDbtContext ctx)
        => throw new NotSupportedException(
            $"{nameof(InfPcNormalizerToSnowflakeTranslator)} is a Snowflake Scripting translator; invoke it through the {nameof(IEtlIrToSnowflakeContext)} overload.");

    /// <summary>
    /// Validates the element and context types, then chooses the reusable procedure path or the
    /// inline CTE path.
    /// </summary>
    public SnowflakeTranslationResult Translate(Transformation transformation, IEtlIrToSnowflakeContext context)
    {
        if (transformation is not NormalizerTransformation normalizer)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcNormalizerToSnowflakeTranslator)} received {transformation.GetType().Name}; dispatch by TypeNameToApplyTo should prevent this.");
        }

        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcNormalizerToSnowflakeTranslator)} requires an {nameof(IInfPcEtlIrToSnowflakeContext)}; got {context?.GetType().Name ?? "null"}.");
        }

        // Reusable Normalizers return here and never build the inline CTE.
        if (normalizer.IsReusable)
        {
            return TranslateReusable(normalizer, infPcContext);
        }

        // The inline SQL selects from the upstream CTE, so a null or empty name throws instead of
        // emitting an empty FROM.
        var upstreamCteName = infPcContext.GetUpstreamCteName(normalizer);
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new InvalidOperationException(
                $"NormalizerTransformation '{normalizer.Name}' has no upstream CTE; cannot build inline SQL.");
        }

        // A Router group that projects this Normalizer carries a per-group condition. Resolved up front
        // on the caller's context so the CTE builder gets a ready SqlExpr.
        var groupCondition = InfPcRouterGroupConditionResolver.ResolveFor(normalizer, infPcContext);

        // Upstream columns keep their own names, no extra columns are added, and the Router
        // condition, when present, filters the source rows.
        var sourceDataCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
            infPcContext, normalizer, upstreamCteName, aliasWithInputColumnNames: false, additionalCols: null,
            whereCondition: groupCondition);
        // The base class builds the FLATTEN-based WITH body that reads from the source-data CTE.
        var body = BuildNormalizerWithBody(normalizer, sourceDataCte);

        // The context supplies the CTE name, and downstream elements reference the Normalizer
        // output by that name.
        var cteName = infPcContext.GenerateCteName(normalizer);
        var outerCte = Sql.CommonTableExpression(
             Sql.SimpleName(cteName),
             body,
             aas: true);

        // Issues are attached after wrapping, so they land on the outer CTE that is returned.
        outerCte = ReportFdms(normalizer, infPcContext, outerCte);

        return SnowflakeTranslationResult.FromCte(outerCte);
    }

    // RESTART/RESET have no supported Snowflake equivalent; report each on the element.
    private static SqlCommonTableExpression ReportFdms(NormalizerTransformation transformation,
        IInfPcEtlIrToSnowflakeContext context,
        SqlCommonTableExpression outerCte)
    {
        // Each call returns the element carrying the issue, and the reassignment lets a RESET
        // issue be added on top of a RESTART issue; with both flags set the CTE carries two
        // issues.
        if (transformation.IsRestart)
        {
            outerCte = context.AddIssueToElementForId(outerCte,
                transformation.Id,
                InfPcIssueName.UnsupportedNormalizerRestart);
        }

        if (transformation.IsReset)
        {
            outerCte = context.AddIssueToElementForId(outerCte,
                transformation.Id,
                InfPcIssueName.UnsupportedNormalizerReset);
        }

        return outerCte;
    }

    private SnowflakeTranslationResult TranslateReusable(NormalizerTransformation normalizer, IInfPcEtlIrToSnowflakeContext context)
    {
        // The reusable path also needs the upstream CTE, because the input temp table is selected
        // from it.
        var upstreamCteName = context.GetUpstreamCteName(normalizer);
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new InvalidOperationException(
                $"NormalizerTransformation '{normalizer.Name}' has no upstream CTE; cannot build inline SQL.");
        }

        // Upstream column order is passthrough columns first, then each occurrence group's columns
        // in group order. For example, passthrough ID with groups [A1, A2] and [B1] gives [ID, A1,
        // A2, B1], so A2 becomes `$3` in the procedure body.
        var orderedCols = normalizer.PassthroughColumns.Select(pt => pt.UpstreamColumnName)
            .Concat(normalizer.OccurrenceGroups.SelectMany(g => g.UpstreamColumnNames))
            .ToList();

        // Built from the declaring folder and definition name, falling back to the containing
        // folder and the instance name. Instances of one reusable definition therefore resolve to
        // the same procedure name.
        var defName = ReusableNormalizerDefName(normalizer);

        // The lambda builds the procedure statement for this definition. When the tracker returns
        // null, no shared unit is attached to this result.
        var unit = InfPcSharedObjectEmitter.TryClaimAndBuild(
            tracker,
            defName,
            defName,
            () =>
            {
                // Positional refs in the shared def body (continuous-index contract).
                var sourceDataCte = BuildPositionalSourceDataCte(orderedCols);
                // Here the issues go onto the source-data CTE inside the shared body, because
                // there is no outer CTE on this path.
                sourceDataCte = ReportFdms(normalizer, context, sourceDataCte);
                var body = BuildNormalizerWithBody(normalizer, sourceDataCte);

                // Declares the `res` variable that holds the RESULTSET returned by the procedure.
                List<SqlDeclarationItemWithSemiColon> declarations =
                [
                    InfPcReusableDefProcSqlHelper.BuildResDeclarationItem()
                ];

                // Assigns the Normalizer SELECT to `res`, then returns it as a table; the
                // assignment must come first so the return has rows.
                List<ISqlStatement> bodyStatements =
                [
                    Sf.Stat(Sf.AssignStat(Sql.SimpleName("res"), Sql.SelectExpr(body)), true),
                    InfPcReusableDefProcSqlHelper.BuildReturnTableResStatement()
                ];

                var compound = InfPcReusableDefProcSqlHelper.BuildResultsetReturnCompound(declarations, bodyStatements);

                // The procedure takes one VARCHAR parameter, `source_table`, and declares a typed
                // table shape built from the Normalizer's output ports.
                return procedureEmitter!.EmitReusablePackageProcedureStatement(
                    defName,
                    [compound],
                    [InfPcReusableDefProcSqlHelper.BuildVarcharParameter("source_table")],
                    BuildReusableReturnsClause(normalizer));
            });

        // Canonical shared shape: VARCHAR source temp -> def procedure -> TABLE(RESULTSET) scan -> output
        // temp. Downstream refs the anchor temp (output).
        // Temp tables are named per instance so instances sharing one definition keep their rows apart.
        var instanceTableName = $"{defName}_{context.GenerateCteName(normalizer)}";
        // Input and output temp table names both derive from the per-instance name, keeping each
        // instance's two tables distinct.
        var inputTableName = InfPcInlineNamingConventions.ReusableLookupInputTableName(instanceTableName);
        var outputTableName = InfPcInlineNamingConventions.ReusableLookupOutputTableName(instanceTableName);

        // The per-instance Router group condition (null: unfiltered contract). Passed to the
        // source snapshot so the shared def is called with the pre-filtered instance rows.
        var groupCondition = InfPcRouterGroupConditionResolver.ResolveFor(normalizer, context);
        // The input table's column order is orderedCols, which is the order the procedure's
        // `$1..$n` references assume.
        var inputTable = BuildInputTempTable(orderedCols, inputTableName, upstreamCteName, groupCondition);
        // The call passes the input table's name, so the table must already exist when the call
        // runs.
        var call = BuildCallStatement(defName, inputTableName);
        // The output temp table is the anchor that downstream elements reference.
        var scan = InfPcReusableDefProcSqlHelper.BuildResultScanOutputTable(outputTableName);

        // No CTE is returned. The scan and output table name form the anchor, and the setup
        // statements run input table first, then call. The shared unit list is empty when the
        // tracker returned null.
        return new SnowflakeTranslationResult(
            null,
            null,
            false,
            null,
            scan,
            outputTableName,
            [inputTable, call],
            null,
            false,
            unit is null ? [] : [unit]);
    }

    private static SqlCommonTableExpression BuildPositionalSourceDataCte(IReadOnlyList<string> orderedCols)
    {
        // `IDENTIFIER(:source_table)` resolves the table named by the procedure argument when the
        // procedure runs.
        var tv = Sql.TableValuedFunctionCall(
            Sql.SimpleName("IDENTIFIER"),
            Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr("source_table")))
            }));

        var items = new List<SqlExpr>();
        // Column positions are 1-based. For [ID, A1] this emits `$1 AS ID, $2 AS A1`, using the
        // same uppercased sanitized names the input table selects.
        for (var i = 0; i < orderedCols.Count; i++)
        {
            items.Add(Sql.ExprAlias(
                Sql.DollarExpression(Sql.Literal(i + 1)),
                Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(orderedCols[i], uppercase: true)),
                    aas: true)));
        }

        var select = Sql.Select(Sql.SelectBody(
            null,
            (Sequence<SqlExpr, SqlComma>)items.ToArray(),
            (Sequence<SqlSelectBodyClause>)new SqlSelectBodyClause[]
            {
                Sql.FromClause(true, (Sequence<SqlFromElement, SqlComma>)new SqlFromElement[] { tv })
            }));

        // Named with SourceDataName so the base-class body, which reads from that name, finds it.
        return Sql.CommonTableExpression(
            Sql.SimpleName(SourceDataName),
            select,
            aas: true);
    }

    /// <summary>
    /// RETURNS clause for the reusable def: <c>(port&lt;TYPE&gt;, ...)</c> over the Normalizer's output
    /// ports (passthrough + OCC output + GCID + GK), each typed from the catalog. SF folds the unquoted
    /// name; the bare rowset scan flows names and types onto the anchor temp.
    /// </summary>
    private static SqlReturnsClause BuildReusableReturnsClause(NormalizerTransformation normalizer)
    {
        // Port lookup ignores case, and a later column with the same name overwrites an earlier
        // one.
        var typeByPort = new Dictionary<string, Column>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in normalizer.Columns)
        {
            typeByPort[column.Name] = column;
        }

        // Output order is passthrough ports, then one output port per group, one GCID port per
        // group, and the single GK port. One passthrough and two groups therefore give 1 + 2 + 2 +
        // 1 = 6 columns.
        var ports = new List<string>();
        ports.AddRange(normalizer.PassthroughColumns.Select(pt => pt.OutputPortName));
        ports.AddRange(normalizer.OccurrenceGroups.Select(g => g.OutputPortName));
        ports.AddRange(normalizer.OccurrenceGroups.Select(g => g.GcidPortName));
        ports.Add(normalizer.GkPortName);

        // Column names are lowercased in the RETURNS definition.
        var columnDefinitions = ports
            .Select<string, ISqlTableElement>(port => Sql.ColumnDefinition(
                Sql.SimpleName(port.ToLowerInvariant()),
                ResolvePortDataType(typeByPort, port)))
            .ToArray();

        return Sql.ReturnsClause(Sql.ReturnsDataType(Sql.TableType(Sql.TableTypeColumnDefinition(
            Sql.TableElementList((Sequence<ISqlTableElement, SqlComma>)columnDefinitions)))));
    }

    private static SqlDataType ResolvePortDataType(IReadOnlyDictionary<string, Column> typeByPort, string port)
    {
        // A port missing from the catalog, or one with a blank DataType, falls back to plain
        // VARCHAR.
        if (typeByPort.TryGetValue(port, out var column) && !string.IsNullOrWhiteSpace(column.DataType))
        {
            return InfPcDataTypeMapping.BuildSizedSnowflakeType(column.DataType, column.Precision, column.Scale);
        }

        return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
    }

    /// <summary>
    /// <c>CREATE OR REPLACE TEMPORARY TABLE input AS SELECT cols FROM upstreamCte</c> — materializes the
    /// upstream rows for the stored proc. <paramref name="whereCondition"/> (the per-instance Router
    /// group condition) appends a <c>WHERE</c> over the upstream source columns so the def is called
    /// with only the rows routed to this group instance.
    /// </summary>
    private static ISqlStatement BuildInputTempTable(
        IReadOnlyList<string> orderedCols,
        string inputTableName,
        string upstreamCteName,
        SqlExpr? whereCondition = null)
    {
        // Sanitized and uppercased exactly as in the positional CTE, so the names agree position
        // by position.
        var selectExpr = orderedCols.Select(c => Sql.SingleNameExpr(
            Snowflake.SnowConvert.EtlToDbt.Utils.EtlNameUtilities.SanitizeIdentifier(c, uppercase: true))).ToArray();

        var fromClause = Sql.FromClause(true,
            (Sequence<SqlFromElement, SqlComma>)new SqlFromElement[]
            {
                Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName))
            });

        // FROM always comes first; WHERE is appended only for a non-null Router group condition.
        var clauses = new List<SqlSelectBodyClause> { fromClause };
        if (whereCondition is not null)
        {
            clauses.Add(Sql.WhereClause(whereCondition));
        }

        var body = Sql.SelectBody(
            null,
            (Sequence<SqlExpr, SqlComma>)selectExpr,
            (Sequence<SqlSelectBodyClause>)clauses.ToArray());

        return InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(inputTableName, Sql.Select(body));
    }

    internal static string ReusableNormalizerDefName(NormalizerTransformation normalizer)
        => InfPcSharedObjectNaming.BuildName(
            InfPcSharedObjectNaming.ResolveDeclaringFolder(normalizer.DeclaringFolderName, normalizer.ContainingFolderName),
            InfPcSharedObjectNaming.ResolveDefinitionName(normalizer.DeclaringDefinitionName, normalizer.Name));

    /// <summary>
    /// Emits `CALL public.&lt;defName&gt;('&lt;inputTableName&gt;')`, always qualified with the
    /// public schema.
    /// </summary>
    private static ISqlStatement BuildCallStatement(string defName, string inputTableName) =>
        Sql.Call(Sql.RoutineInvocation(
            Sql.DotName(Sql.SimpleName("public"), Sql.SimpleName(defName)),
            Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase>
            {
                // The table name is passed as a string literal to match the VARCHAR `source_table`
                // parameter that IDENTIFIER resolves.
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(inputTableName)))
            })));
}
