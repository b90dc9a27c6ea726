/*
 * Converts a T-SQL MERGE statement into a Snowflake-shaped MERGE node. ReplaceTopLevel renames the
 * target table unless it is a lowered table-type variable, rewrites the USING source through
 * GetMergeUsing, and attaches reference diagnostics to both source and target before building the
 * result with TSqlEmit. GetMergeUsing handles three table-reference shapes: named tables or
 * queries, derived tables and table variables. A variable whose stripped name resolves to a
 * parameter goes through UsingParameter, which prefers a flattened subquery row source and
 * otherwise falls back to a bare uppercased name. Source names for checks and diagnostics are read
 * from ctx.OriginalNode rather than from the incoming node.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using TSqlEmit = Miberia.Transact.Sql.Ast.TSqlEmit;

namespace Miberia.Snow.TSqlToSnow;
using Miberia.Snow.Common;


[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlMergeStatementReplacer
    : TSqlTopLevelQueryReplaceAstDelegate
        <TSqlMergeStatement, SqlMergeStatement>
{
    /// <summary>
    /// The first two services are used only in UsingParameter; the table-type lowering service is
    /// used only for the ReportRefusedReference calls in ReplaceTopLevel.
    /// </summary>
    private readonly ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider;
    private readonly ITSqlTableValuedParameterFlattenBuilder flattenBuilder;
    private readonly ITSqlTableTypeVariableLowering tableTypeVariableLowering;

    [ImportingConstructor]
    public TSqlMergeStatementReplacer(
        ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider,
        ITSqlTableValuedParameterFlattenBuilder flattenBuilder,
        ITSqlTableTypeVariableLowering tableTypeVariableLowering)
    {
        this.procedureVariableTransformationProvider = procedureVariableTransformationProvider;
        this.flattenBuilder = flattenBuilder;
        this.tableTypeVariableLowering = tableTypeVariableLowering;
    }

    protected override bool ReplaceTopLevel(
        TSqlMergeStatement node,
        TSqlToSnowContext ctx,
        out SqlMergeStatement result)
    {
        TSqlNameProvider nameProvider = TSqlNameProvider.ForContext(ctx);
        // Copies the existing WHEN clauses into a new Sequence; the clauses themselves are passed
        // to the result unchanged here.
        List<ISqlMergeMatchOperation> mergeOperationsList = new();
        mergeOperationsList.AddRange(node.MergeOperation.ToArrayList());
        Sequence<ISqlMergeMatchOperation> mergeOperations = Sequence
            .Create(mergeOperationsList);

        // SqlServer: Merge INTO [Schema].[Table] as target 
        // Snowflake: Merge INTO "Table" as target 
        ISqlName? sourceTargetName = GetSourceTargetName(ctx.OriginalNode as TSqlMergeStatement);
        // The emitted name comes from the node being replaced, while sourceTargetName from the
        // original statement is used only for the lowering check and the diagnostics below.
        SqlName targetName = node.GetTargetTable();
        // Targets that are not lowered table-type variable references get a new name from
        // nameProvider; lowered ones keep the name already on the node.
        if (!TSqlTableTypeReferenceReporting
                .IsLoweredTableTypeVariableReference(sourceTargetName, ctx.ItemInstance))
            targetName = nameProvider.GetNewName(targetName, false);

        // TryGetMergeUsing is used since the node Alias is required
        // but is also necessary to keep the Query columns
        SqlMergeUsing? mergeUsing = null;
        // mergeUsing stays null when the node has no USING clause or when GetMergeUsing finds no
        // supported shape, and the fallback below then applies.
        if (node.MergeUsing != null)
        {
            mergeUsing = GetMergeUsing(node.MergeUsing, ctx);
            if (mergeUsing is not null)
            {
                // Non-null only when the original USING clause is a table variable.
                ISqlName? sourceVariableName = GetSourceVariableName(
                    ctx.OriginalNode as TSqlMergeStatement);

                // Lowered table-valued parameters already rewritten as a
                // subquery need no reference diagnostics here.
                if (!(sourceVariableName is not null
                    && TSqlDecorations.GetLowerableTableValuedParameterType(
                           sourceVariableName,
                           ctx.ItemInstance) is not null
                    && mergeUsing is SfMergeUsing
                    {
                        Expression: SqlSubQuery
                    }))
                {
                    // Reached in every other case, including a plain table source where
                    // sourceVariableName is null.
                    TSqlTableTypeReferenceReporting
                        .CarryOverReferenceDiagnostic(
                            mergeUsing,
                            sourceVariableName,
                            EwiProcessor,
                            ctx);
                    tableTypeVariableLowering
                        .ReportRefusedReference(
                            mergeUsing,
                            sourceVariableName,
                            EwiProcessor,
                            ctx);
                }
            }
        }

        // When no Snowflake USING was built, the original T-SQL USING clause is emitted unchanged.
        mergeUsing ??= node.MergeUsing;

        SqlMergeTargetName targetAction = Sql.MergeTargetName(targetName);
        // Diagnostics are attached to targetAction, the node that ends up in the result, using the
        // original target name.
        TSqlTableTypeReferenceReporting
            .CarryOverReferenceDiagnostic(
                targetAction,
                sourceTargetName,
                EwiProcessor,
                ctx);
        tableTypeVariableLowering
            .ReportRefusedReference(
                targetAction,
                sourceTargetName,
                EwiProcessor,
                ctx);

        // Only target, USING, condition, alias, WHEN clauses, OUTPUT and OPTION are carried over;
        // CTEs, TOP and merge hints are dropped by passing null, and INTO is always emitted.
        result = TSqlEmit.Instance.MergeStatement(
            target: targetAction,
            mergeUsing: mergeUsing,
            searchCondition: node.SearchCondition,
            withCommonTableExpressions: null,
            topClause: null,
            into: true,
            withMergeHint: null,
            asCorrelationName: node.AsCorrelationName.GetValueOrDefault(),
            mergeOperation: mergeOperations,
            outputClause: node.OutputClause.GetValueOrDefault(),
            optionClause: node.OptionClause.GetValueOrDefault());
        // Always true, so every MERGE handed to this delegate is replaced.
        return true;
    }

    /// <summary>
    /// Returns null when the reference is none of the three shapes below or when a table name or
    /// variable yields no expression name.
    /// </summary>
    private SfMergeUsing GetMergeUsing(SqlMergeUsing mergeUsing, TSqlToSnowContext ctx)
    {
        if (mergeUsing is SqlMergeUsingTableReference { TableReference: SqlTableOrQueryFactor sqlTableOrQueryFactor }) {
            SqlAsCorrelationName? asName = sqlTableOrQueryFactor.GetOption<SqlAsCorrelationName>();
            SqlExprName? name = sqlTableOrQueryFactor.TableOrQuery.GetQualifiedExprName();
            if (name != null)
            {
                return Sf.MergeUsing(name, asName);
            }
        } else if (mergeUsing is SqlMergeUsingTableReference { TableReference: SqlDerivedTableFactor derivedTableFactor }) {
            SqlAsCorrelationName? asName = derivedTableFactor.GetOption<SqlAsCorrelationName>();
            // Requires the derived table to be a SqlSubQuery; any other type makes the cast throw.
            SqlSubQuery derivedTable = (SqlSubQuery)derivedTableFactor.DerivedTable;
            return Sf.MergeUsing(derivedTable, asName);
        } else if (mergeUsing is SqlMergeUsingTableReference { TableReference: TSqlVariableFactor tSqlVariableFactor }) {
            SqlAsCorrelationName? asName = tSqlVariableFactor.GetOption<SqlAsCorrelationName>();
            // Strips a leading "T_" from the name before looking up the "@"-prefixed
            // symbol; "T_ORDERS" becomes "ORDERS" and is looked up as "@ORDERS".
            string tableName = tSqlVariableFactor.Variable.GetName(NameFormat.SourceOriginal);
            if (tableName.StartsWith("T_", System.StringComparison.Ordinal))
                tableName = tableName.Substring(2);
            // A variable that matches no parameter symbol falls through and is emitted under its
            // own expression name.
            bool isParameter = ctx.GetSymbol<IParameterSymbol>("@" + tableName) is IParameterSymbol;
            if (isParameter)
                return UsingParameter(tableName, asName, ctx);
            SqlExprName? variableName = tSqlVariableFactor.Variable.GetExprName();
            return variableName is null
                ? null
                : Sf.MergeUsing(variableName, asName);
        }
        
        return null;
    }

    /// <summary>
    /// First asks the flatten builder for a row source from the lowerable table-valued parameter
    /// type and the transformed variable name; if that yields a derived table over a subquery, the
    /// subquery becomes the USING source. Otherwise the stripped name is emitted as a bare
    /// identifier.
    /// </summary>
    private SfMergeUsing UsingParameter(
        string tableName,
        SqlAsCorrelationName asCorrelation,
        TSqlToSnowContext ctx)
    {
        ISqlName? usingVariableName = GetOriginalUsingVariableName(ctx);
        if (usingVariableName is not null)
        {
            // May be null when the variable has no lowerable type; it is passed to the builder as
            // is.
            string? tableValuedParameterType = TSqlDecorations
                .GetLowerableTableValuedParameterType(usingVariableName, ctx.ItemInstance);
            string renderedVariableName = procedureVariableTransformationProvider
                .TransformTSqlName(usingVariableName, ctx);

            SqlTableFactor? flatten = flattenBuilder
                .TryBuildRowSource(
                    tableValuedParameterType,
                    renderedVariableName,
                    options: null,
                    ctx);
            // Any other result, including null, falls through to the bare-name form.
            if (flatten is SqlDerivedTableFactor
                {
                    DerivedTable: SqlSubQuery sourceSubQuery
                } derivedTableFactor)
            {
                return Sf.MergeUsing(sourceSubQuery, asCorrelation);
            }
        }

        // Uppercases the stripped name, so "orders" is emitted as ORDERS.
        SqlExprName mergeUsingParameterName = TSql
            .SingleNameExpr(((SqlIdent)tableName.ToUpper()));
        SfMergeUsing mergeUsing = Sf.MergeUsing(mergeUsingParameterName, asCorrelation);
        // The issue is raised only for the bare-name fallback, and its argument uses the
        // variable's source-original spelling.
        if (usingVariableName is not null
            && TSqlDecorations.IsTableValuedParameterReference(
                usingVariableName,
                ctx.ItemInstance))
        {
            EwiProcessor.AddEwiDecoration(
                mergeUsing,
                ctx,
                Snow.Issues.IssueName.SourceMergeUsingTableValuedParameter,
                args: usingVariableName.GetName(NameFormat.SourceOriginal));
        }

        return mergeUsing;
    }

    /// <summary>
    /// Reads the original statement, not the rewritten node; null unless its USING clause is a
    /// table variable.
    /// </summary>
    private static ISqlName? GetOriginalUsingVariableName(TSqlToSnowContext ctx)
    {
        if (ctx.OriginalNode is TSqlMergeStatement mergeStatement &&
            mergeStatement.MergeUsing is SqlMergeUsingTableReference {
                TableReference: TSqlVariableFactor variableFactor
            })
        {
            return variableFactor.Variable;
        }

        return null;
    }

    /// <summary>
    /// Null when there is no original MERGE statement in the context.
    /// </summary>
    private static ISqlName? GetSourceTargetName(TSqlMergeStatement? sourceStatement)
    {
        return sourceStatement?.GetTargetTable();
    }

    private static ISqlName? GetSourceVariableName(TSqlMergeStatement? sourceStatement) {
        if (sourceStatement?.MergeUsing is SqlMergeUsingTableReference { TableReference: TSqlVariableFactor variableFactor }) {
            return variableFactor.Variable;
        }

        return null;
    }
}
