/*
 * Translates an Informatica PowerCenter connected normal stored procedure transformation into a
 * Snowflake CTE that adds the procedure's results to each upstream row. Inside a mapplet body or a
 * passive mapplet, the procedure call is written inline as a per-row function call, and each
 * result field is read from it and cast. Otherwise a lift session moves the call into pre-hook
 * statements. Those statements fill a temporary rows table and result variables, and the CTE
 * aliases them onto the port names. Both paths wrap a source-data CTE and the sp_result CTE in one
 * outer CTE and report issues on it. Only the Snowflake-context overload does any work.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// MEF export under the contract name "InfPcToDbtAndSnowflakeScripting", so the translator is
/// discovered through IEtlIrElementToSnowflakeSqlTranslator rather than through its concrete type.
/// </summary>
[Export(
    "InfPcToDbtAndSnowflakeScripting",
    typeof(IEtlIrElementToSnowflakeSqlTranslator)
)]
public class InfPcConnectedNormalSpToSnowflakeTranslator
    : BaseGenericTransformationTranslator<InfPcConnectedNormalSpTransformation>,
        IEtlIrElementToSnowflakeSqlTranslator
{
    // sp_result CTE: the upstream data column, plus the OUTPUT-mode input/output passthrough
    // and OUTPUT-only columns. Each is materialized as a SQL variable by the lifted CALL block;
    // the CTE aliases them onto the dataflow names the downstream mapping refers to.
    private const string SpResultCte = "sp_result";

    // Snowflake's SELECT * EXCLUDE keyword; drops the connected input/output parameter
    // columns that the sp_result CTE projects again from the procedure results.
    private const string ExcludeClauseName = "EXCLUDE";

    /// <summary>
    /// Connection sentinels that are resolved locally without a connection mapping.
    /// SP transformations referencing any other named connection register an EWI.
    /// </summary>
    private static readonly HashSet<string> BuiltInConnections = new(StringComparer.OrdinalIgnoreCase)
    {
        "$Target",
        "$Source",
        "$DBConnectionName",
    };

    /// <summary>
    /// Shortcut to the shared SfEmit instance, used for Snowflake-only syntax such as SELECT *
    /// EXCLUDE and semi-structured field access.
    /// </summary>
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Dispatch matches this full type name; a null FullName throws instead of registering under an
    /// empty key.
    /// </summary>
    public override string TypeNameToApplyTo =>
        typeof(InfPcConnectedNormalSpTransformation).FullName
        ?? throw new InvalidOperationException(
            $"FullName is null for {nameof(InfPcConnectedNormalSpTransformation)}"
        );

    /// <summary>
    /// The dbt-context overload from the base class always throws, so callers must route through
    /// the IEtlIrToSnowflakeContext overload below.
    /// </summary>
    protected override ITranslationResult[] Translate(
        InfPcConnectedNormalSpTransformation transformation,
        IEtlIrToDbtContext ctx
    )
    {
        throw new NotSupportedException(
            $"{nameof(InfPcConnectedNormalSpToSnowflakeTranslator)} is a Snowflake Scripting translator; invoke it through the {nameof(IEtlIrToSnowflakeContext)} overload."
        );
    }

    /// <summary>
    /// Validates the transformation and context types, then resolves the upstream CTE, the router
    /// condition, the procedure name and the CTE name. It then branches to the inline path or the
    /// lifted path.
    /// </summary>
    public SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context
    )
    {
        if (transformation is not InfPcConnectedNormalSpTransformation sp)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcConnectedNormalSpToSnowflakeTranslator)} received {transformation.GetType().Name}; dispatch by TypeNameToApplyTo should prevent this."
            );
        }

        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcConnectedNormalSpToSnowflakeTranslator)} requires an {nameof(IInfPcEtlIrToSnowflakeContext)}; "
                    + $"got {context?.GetType().Name ?? "null"}."
            );
        }

        // Both paths read rows from the upstream CTE, so a null or empty name is fatal here rather
        // than producing SQL with no source.
        var upstreamCteName = infPcContext.GetUpstreamCteName(sp);
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new InvalidOperationException(
                $"Connected Normal SP '{sp.Name}' has no upstream CTE; cannot build inline SQL."
            );
        }

        // May be null; when present it becomes the WHERE of the source-data CTE, so only rows of
        // that router group reach the procedure.
        var routerGroupCondition = InfPcRouterGroupConditionResolver.ResolveFor(sp, infPcContext);

        // The name falls back to the transformation name, then is requalified by any connection
        // mapping, e.g. "PROC" with mapping DW/ETL becomes "DW.ETL.PROC".
        var spName = QualifySpName(sp, ResolveSpName(sp));
        var cteName = infPcContext.GenerateCteName(sp);

        // Both mapplet cases take the inline path, whose result carries no pre-hook statements.
        var isInlineUdfBody =
            infPcContext.IsInMappletBody || infPcContext.IsPassiveMapplet;
        if (isInlineUdfBody)
        {
            return TranslateAsInlineUdf(
                sp,
                infPcContext,
                upstreamCteName,
                routerGroupCondition,
                spName,
                cteName
            );
        }

        // Temporary rows name derived from the CTE name, e.g. "exp_sp" gives "tmp_exp_sp_sp_rows";
        // the same name is handed to BuildPreHooks.
        var sourceDataCteName = "tmp_" + cteName + "_sp_rows";
        var liftSession = new InfPcConstantSpCallLiftSession(
            infPcContext,
            infPcContext.UnconnectedNormalSpCatalog
        );
        // The lift runs first; the row-source column names and pre-hooks used below are then read
        // from the same session.
        var resultVariables = liftSession.LiftConnectedCall(sp, spName);

        // Row-source columns from the lift are placed ahead of the mapped columns, and the router
        // condition filters the rows.
        var sourceDataCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
            infPcContext,
            sp,
            sourceDataCteName,
            prependCols: liftSession.RowSourceColumnNames
                .Select(name => Sql.SingleNameExpr(name))
                .ToArray(),
            whereCondition: routerGroupCondition
        );

        // Input/output ports with a connected input are excluded from the passthrough because
        // their values come back from the procedure under the same name. Each result variable
        // becomes SourceDataName.ColumnName aliased to its port name.
        var spResultCte = BuildSpResultCte(
            sp.InputOutputParameterPorts.Where(port => infPcContext.IsInputColumnConnected(sp, port)).Select(port => port.Name).ToList(),
            resultVariables.Select(result =>
                Sql.ExprAlias(
                    Sql.QualifiedNameExpr(
                        Sql.SingleNameExpr(SourceDataName),
                        Sql.SingleNameExpr(result.ColumnName)
                    ),
                    Sql.AsClause(Sql.SimpleName(result.Port.Name))
                )
            )
        );

        var outerCte = BuildOuterCte(cteName, sourceDataCte, spResultCte);
        // SF1326 marks the call as lifted; the returned CTE must replace the local one because the
        // issue is attached to it.
        outerCte = ReportIssues(sp, infPcContext, outerCte, IssueName.Sf1326ConstantSpCallLifted);

        // Pre-execution scaffolding: the lifted CALL block plus the source_data temporary table.
        var hooks = liftSession.BuildPreHooks(
            upstreamCteName,
            sourceDataCteName,
            $"sp_lift_{cteName}_rows",
            Sql.WithCte(
                BuildSelectAll(SourceDataName),
                cTEs: new Sequence<SqlWithElement, SqlComma> { sourceDataCte }
            )
        );

        // The same sourceDataCte object appears both inside the outer CTE and in the pre-hook
        // query that builds the temporary table.
        return SnowflakeTranslationResult.FromCte(outerCte) with
        {
            PreHookStatements = hooks,
        };
    }

    /// <summary>
    /// Builds no temporary table and no variables. It passes the upstream CTE name where the lifted
    /// path passes the rows name, and prepends no columns.
    /// </summary>
    private static SnowflakeTranslationResult TranslateAsInlineUdf(
        InfPcConnectedNormalSpTransformation sp,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        string upstreamCteName,
        SqlExpr? routerGroupCondition,
        string spName,
        string cteName
    )
    {
        var sourceDataCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
            infPcContext,
            sp,
            upstreamCteName,
            whereCondition: routerGroupCondition
        );

        // Argument order is positional: all input ports first, then all input/output ports.
        var callArgPorts = new List<Column>();
        callArgPorts.AddRange(sp.InputParameterPorts);
        callArgPorts.AddRange(sp.InputOutputParameterPorts);

        // Result columns are the output ports, followed by the return value port when one exists.
        var resultPorts = new List<Column>();
        resultPorts.AddRange(sp.OutputParameterPorts);
        if (sp.ReturnValuePort != null)
        {
            resultPorts.Add(sp.ReturnValuePort);
        }

        // Nothing is excluded, so input/output columns pass through unchanged. Each result port
        // gets its own call expression, e.g. two output ports plus a return value emit three calls
        // per row.
        var spResultCte = BuildSpResultCte(
            Array.Empty<string>(),
            resultPorts.Select(port =>
                Sql.ExprAlias(
                    BuildVariantAccessExpression(callArgPorts, spName, port.Name, InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(port.DataType)),
                    Sql.AsClause(Sql.SimpleName(port.Name))
                )
            )
        );

        var outerCte = BuildOuterCte(cteName, sourceDataCte, spResultCte);
        // SF1324 records the inline call and takes the transformation name as its argument.
        outerCte = ReportIssues(sp, infPcContext, outerCte, IssueName.Sf1324InlineConnectedSpCallLifted, sp.Name);

        return SnowflakeTranslationResult.FromCte(outerCte);
    }

    /// <summary>
    /// Produces cteName AS (WITH sourceCte, spResultCte SELECT * FROM sp_result), listing the
    /// source CTE before the result CTE.
    /// </summary>
    private static SqlCommonTableExpression BuildOuterCte(
        string cteName,
        SqlCommonTableExpression sourceCte,
        SqlCommonTableExpression spResultCte
    ) =>
        Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            Sql.WithCte(
                BuildSelectAll(SpResultCte),
                cTEs: new Sequence<SqlWithElement, SqlComma>
                {
                    sourceCte,
                    spResultCte,
                }
            ),
            aas: true
        );

    /// <summary>
    /// Emits SELECT * FROM relationName, with the name used as a single unqualified identifier.
    /// </summary>
    private static SqlSelect BuildSelectAll(string relationName) =>
        Sql.Select(
            Sql.SelectBody(
                startOptions: null,
                columns: new[] { Sql.SingleNameExpr("*") },
                selectBodyClauses: new[]
                {
                    Sql.FromClause(
                        from: true,
                        tables: new[] { Sql.TableOrQueryFactor(Sql.SimpleName(relationName)) }
                    ),
                }
            )
        );

    /// <summary>
    /// Attaches the call issue to the outer CTE by transformation id and returns the possibly
    /// replaced CTE. It also registers connection and default-value problems with the assessment
    /// service.
    /// </summary>
    private static SqlCommonTableExpression ReportIssues(
        InfPcConnectedNormalSpTransformation transformation,
        IInfPcEtlIrToSnowflakeContext ctx,
        SqlCommonTableExpression outerCte,
        IssueName callIssue,
        params object[] callIssueArgs
    )
    {
        outerCte = ctx.AddIssueToElementForId(
            outerCte,
            transformation.Id,
            callIssue,
            callIssueArgs
        );

        // Named connection outside the built-in set: register an EWI with the SP info.
        if (
            transformation.ConnectionMapping == null
            && !string.IsNullOrEmpty(transformation.ConnectionInformation)
            && !BuiltInConnections.Contains(transformation.ConnectionInformation)
        )
        {
            ctx.AssessmentReportsServiceForContainer.RegisterEwi(
                transformation.Id,
                IssueName.Inf0021ConnectedSpUnsupportedConnection,
                transformation.Name,
                transformation.ConnectionInformation
            );
        }

        // Runs on every call, independent of the connection check.
        InfPcStoredProcedureTranslationPlanning.ReportDefaultValueErrors(
            transformation,
            ctx.AssessmentReportsServiceForContainer
        );

        return outerCte;
    }

    /// <summary>
    /// Produces sp_result AS (SELECT &lt;passthrough&gt;, &lt;outputs&gt; FROM SourceDataName). The
    /// passthrough is SourceDataName.* when nothing is excluded.
    /// </summary>
    private static SqlCommonTableExpression BuildSpResultCte(
        IReadOnlyList<string> excludedColumns,
        IEnumerable<SqlExpr> outputColumns
    )
    {
        SqlExpr selectAllExpr = Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(SourceDataName),
            Sql.SingleNameExpr("*")
        );

        // With exclusions, the passthrough becomes Snowflake's "source_data.* EXCLUDE (a, b)",
        // built as a function-style EXCLUDE list.
        if (excludedColumns.Count > 0)
        {
            SqlFunctionExpr excludeList = Sql.FunctionExpr(
                Sql.SingleNameExpr(ExcludeClauseName),
                Sql.ArgumentList(
                    excludedColumns
                        .Select(name => Sql.Argument(Sql.SingleNameExpr(name)))
                        .ToList<SqlArgumentBase>()
                )
            );
            selectAllExpr = Sf.SelectAsterisk(
                Sql.SingleNameExpr("source_data.*"),
                excludeList
            );
        }

        var selectExprs = new List<SqlExpr> { selectAllExpr };
        selectExprs.AddRange(outputColumns);

        return Sql.CommonTableExpression(
            Sql.SimpleName(SpResultCte),
            Sql.Select(
                Sql.SelectBody(
                    startOptions: null,
                    columns: selectExprs.ToArray(),
                    selectBodyClauses: new[]
                    {
                        Sql.FromClause(
                            from: true,
                            tables: new[]
                            {
                                Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName)),
                            }
                        ),
                    }
                )
            ),
            aas: true
        );
    }

    /// <summary>
    /// Reads fieldName from the procedure call's semi-structured result and casts it to the type
    /// alias mapped from snowflakeType.
    /// </summary>
    private static SqlExpr BuildVariantAccessExpression(
        List<Column> callArgPorts,
        string spName,
        string fieldName,
        string snowflakeType)
    {
        var spCallExpr = BuildSpCallExpression(spName, callArgPorts);
        var fieldAccess = Sf.SemiStructuredAccessExpression(spCallExpr, Sql.SimpleName(fieldName));
        var castType = Sql.SimpleDataType(Sql.TypeAliasKeyword(InfPcStoredProcedureTranslationPlanning.MapToTypeAlias(snowflakeType)), null);
        return Sql.ExplicitCast(fieldAccess, castType);
    }

    /// <summary>
    /// Each argument is SourceDataName.&lt;port name&gt;, in the order of callArgPorts.
    /// </summary>
    private static SqlFunctionExpr BuildSpCallExpression(string spName, List<Column> callArgPorts)
    {
        var argExprs = new List<SqlArgumentBase>();
        foreach (var port in callArgPorts)
        {
            var colRef = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(SourceDataName),
                Sql.SingleNameExpr(port.Name)
            );
            argExprs.Add(Sql.Argument(colRef));
        }

        // A dotted name becomes a left-nested qualified name, e.g. "db.sch.proc" builds
        // ((db).sch).proc. A name without dots stays a single name.
        var nameParts = spName.Split('.');
        SqlExpr callTarget;
        if (nameParts.Length == 1)
        {
            callTarget = Sql.SingleNameExpr(nameParts[0]);
        }
        else
        {
            SqlExprName qualified = Sql.SingleNameExpr(nameParts[0]);
            for (int i = 1; i < nameParts.Length; i++)
            {
                qualified = Sql.QualifiedNameExpr(qualified, Sql.SingleNameExpr(nameParts[i]));
            }
            callTarget = qualified;
        }

        return Sql.FunctionExpr(callTarget, Sql.ArgumentList(argExprs));
    }

    /// <summary>
    /// A null or empty StoredProcedureName falls back to the transformation's own name.
    /// </summary>
    private static string ResolveSpName(InfPcConnectedNormalSpTransformation transformation)
    {
        if (string.IsNullOrEmpty(transformation.StoredProcedureName))
        {
            return transformation.Name;
        }

        return transformation.StoredProcedureName;
    }

    /// <summary>
    /// With a mapping, any existing qualifier is discarded and only the last dot segment is kept,
    /// e.g. "OLD.S.PROC" becomes "&lt;db&gt;.&lt;schema&gt;.PROC". Without a mapping, the name is
    /// returned unchanged.
    /// </summary>
    private static string QualifySpName(
        InfPcConnectedNormalSpTransformation transformation,
        string spName
    ) =>
        transformation.ConnectionMapping is { } mapping
            ? $"{mapping.StoredProcedureDatabase}.{mapping.StoredProcedureSchema}.{spName.Split('.')[^1]}"
            : spName;
}
