using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using static System.StringComparison;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

/// <inheritdoc />
public abstract class IfStatementTargetManager : IIfStatementTargetManager
{
    /// <summary>
    /// Holds the if statement structure builder.
    /// </summary>
    private readonly SqlEmit sql = SqlEmit.Instance;

    /// <summary>
    /// Holds the solution's provider where the procedure variables transformation is stored.
    /// </summary>
    private readonly ITSqlProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="IfStatementTargetManager"/> class.
    /// </summary>
    /// <param name="procedureVariableTransformationProvider"></param>
    [ImportingConstructor]
    protected IfStatementTargetManager(
        ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    /// <summary>
    /// Transforms the given if statement and adds it to the target.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="target"></param>
    /// <param name="ctx"></param>
    public void TransformIfStatement(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        var cte = new SqlCommonTableExpression.Builder
        {
            Aas = true,
        };

        var body = cte
            .GetQueryBuilder<SqlSelect, SqlSelect.Builder>(SqlSelect.Factory)
            .GetSelectBodyBuilder<SfSelectBody, SfSelectBody.Builder>(SfSelectBody.Factory);

        var option = new SqlExprAlias.Builder(null);
        var alias = option.GetAliasBuilder<SqlAsClause, SqlAsClause.Builder>(SqlAsClause.Factory);
        alias.Aas = true;

        // This must be set before the name lookup and the case building, which may read the
        // current object.
        ctx.CteNameManager.CurrentObject = node;
        var simpleVariableName = GetVariableName(node, ctx);
        alias.Name = simpleVariableName;

        var caseBuilder = GetCaseBuilder(node, ctx);

        string simpleName = simpleVariableName.GetName(NameFormat.Standard);

        // With no registered object name, the CTE is emitted under the name "unknown".
        string functionObject =
            ctx.CteNameManager.FunctionObjectNames.TryGetValue(node, out var functionObjectInfo)
            ? functionObjectInfo!.Name
            : "unknown";

        // The owner is read before this IF registers itself, so it still names the CTE that held
        // the value beforehand.
        bool hasOwner = ctx.CteNameManager.VariableObject.TryGetValue(simpleName, out string? currentOwner);
        RecordEntryReads(node, simpleName, currentOwner, ctx);

        if (functionObjectInfo != null)
        {
            // Registration happens only when the IF has a known object name.
            ctx.CteNameManager.AddVariableToObjectList(node, simpleName);
        }

        // If an ELSE or ELSE IF arm assigns the variable, the false path already carries a value
        // forward.
        bool coveredForward = ElseArmAssignsTheVariable(node, ctx);

        // A variable already placed in an earlier CTE takes its fallback value from that CTE.
        if (ctx.VariableInCte.TryGetValue(ctx.SetValueInsideIfStatement, out var previousCte))
        {
            // This CTE becomes the variable's latest location for the next IF.
            ctx.VariableInCte[ctx.SetValueInsideIfStatement] = functionObject;
            coveredForward |= AddFallbackElseAndCheckOwner(
                node, caseBuilder, previousCte, currentOwner, simpleName, ctx);
        }
        else
        {
            // The first CTE for the variable can fall back only to a parameter value, and only
            // when no owner exists.
            ctx.VariableInCte.Add(ctx.SetValueInsideIfStatement, functionObject);
            if (!hasOwner)
                coveredForward |= AddParameterFallbackElse(node, caseBuilder, ctx);
        }

        // A value is reported as dropped only when one existed before and nothing carries it
        // through the false path.
        ReportDroppedValueUnlessCarried(
            hasOwner, coveredForward, ctx, simpleVariableName, node, simpleName, functionObject);

        option.GetExprSlot().AddExprWithBuilder<SqlCaseExpr, SqlCaseExpr.Builder>(caseBuilder);
        body.ColumnsBuilder.AddExprWithBuilder<SqlExprAlias, SqlExprAlias.Builder>(option);

        cte.QueryName = sql.SimpleName(
            ProcedureVariableTransformationProvider.TransformName(
                sql.SimpleName(functionObject), ctx));


        // The CTE is added to the target only once its column and name are complete.
        target.AddCommonTableExpr<SqlCommonTableExpression, SqlCommonTableExpression.Builder>(cte);
    }

    /// <summary>
    /// Gets the variable name from decorations.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public SqlName GetVariableName(SqlBaseIf node, TSqlFunctionToSqlContext ctx)
    {
        // This pattern works. Since his beginning has been a KV decoration.
        var name = TSqlDecorations.GetVariableName(node, ctx.ItemInstance);

        // Only the first decorated name is used as the assigned variable.
        ctx.SetValueInsideIfStatement = name[0];
        return TSqlToSnowTransformationUtilities.GetTransformedSimpleName(TSqlEmit.Instance.AtName(ctx.SetValueInsideIfStatement), ctx);
    }

    /// <summary>
    /// Gets the case builder for the given if statement.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public SqlCaseExpr.Builder GetCaseBuilder(SqlBaseIf node, TSqlFunctionToSqlContext ctx)
    {
        var caseBuilder = new SqlCaseExpr.Builder();


        // Adds the branch structure and conditions.
        AddIf(node, caseBuilder.CaseOptionBuilder, ctx);
        // The order IF, ELSE IF, ELSE fixes the order of the WHEN options in the CASE.
        AddElseIf(node, caseBuilder.CaseOptionBuilder, ctx);
        AddElse(node, caseBuilder.CaseOptionBuilder, ctx);

        return caseBuilder;
    }

    /// <inheritdoc />
    public abstract void AddIf(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx);

    /// <inheritdoc />
    public abstract void AddElseIf(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx);

    /// <inheritdoc />
    public abstract void AddElse(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx);

    /// <summary>
    /// Lets an entry point record the reads it makes of the variable's
    /// previous owner. Records nothing by default.
    /// </summary>
    protected virtual void RecordEntryReads(SqlBaseIf node, string variable, string? previousOwner, TSqlFunctionToSqlContext ctx) { }

    /// <summary>
    /// True when the ELSE arm, or any ELSE IF arm, assigns the variable.
    /// </summary>
    private bool ElseArmAssignsTheVariable(SqlBaseIf node,
        TSqlFunctionToSqlContext ctx) =>
        IfArmAssignments.ElseAssigns(node, ctx.SetValueInsideIfStatement);

    /// <summary>
    /// When the IF has no ELSE, gives this case an ELSE reading the variable
    /// from the previous CTE, records that read, and reports whether that CTE
    /// is the variable's current owner.
    /// </summary>
    private bool AddFallbackElseAndCheckOwner(SqlBaseIf node,
        SqlCaseExpr.Builder caseBuilder, string previousCTE,
        string? previousOwner, string simpleVariableName,
        TSqlFunctionToSqlContext ctx)
    {
        // An explicit ELSE already gives a value, so no fallback is added and no read is recorded.
        if (node.Else.HasValue)
            return false;

        CreateElse(caseBuilder, previousCTE, ctx);
        // The read is recorded under the plain variable name together with the previous CTE.
        ctx.CteColumnReads.AddRead(simpleVariableName, previousCTE);

        // Returns true only when the CTE read is the variable's current owner, compared
        // case-insensitively.
        return previousOwner is not null &&
            previousCTE.Equals(previousOwner, OrdinalIgnoreCase);
    }

    /// <summary>
    /// When the IF has no ELSE, tries to add an ELSE that supplies the
    /// variable's parameter value. Returns true when an ELSE was added.
    /// </summary>
    private bool AddParameterFallbackElse(SqlBaseIf node,
        SqlCaseExpr.Builder caseBuilder, TSqlFunctionToSqlContext ctx)
    {
        // An explicit ELSE takes precedence over the parameter fallback.
        if (node.Else.HasValue)
            return false;

        return TSqlParameterNameUtils.TryAddParameterFallbackElse(
            caseBuilder, ctx.SetValueInsideIfStatement,
            ProcedureVariableTransformationProvider, ctx);
    }

    private static void ReportDroppedValueUnlessCarried(bool hadEarlierValue,
        bool falsePathCarriesTheValue, TSqlFunctionToSqlContext ctx,
        SqlName variableName, SqlBaseIf node, string simpleVariableName, string cteName)
    {
        if (!hadEarlierValue || falsePathCarriesTheValue)
            return;

        UncarriedVariableValueReporter.Record(ctx, variableName, node,
            simpleVariableName, cteName);
    }

    /// <summary>
    /// Adds the else branch for the given case. Brings the most recent variable.
    /// </summary>
    /// <param name="caseBuilder"></param>
    /// <param name="previousCTE"></param>
    /// <param name="ctx"></param>
    public void CreateElse(SqlCaseExpr.Builder caseBuilder, string previousCTE, TSqlFunctionToSqlContext ctx)
    {
        string transformed = ProcedureVariableTransformationProvider.TransformName(
                sql.SimpleName(ctx.SetValueInsideIfStatement), ctx);

        // The fallback reads <previousCTE>.<variable> using the transformed variable name.
        var expr2 = sql.QualifiedNameExpr(sql.SingleNameExpr(previousCTE), sql.SingleNameExpr(transformed));
        var reference = sql.TableOrQueryFactor(
            sql.SimpleName(previousCTE),
            null);

        var select = sql.Select(
            sql.SelectBody(
            null,
                new List<SqlExpr> { expr2 },
                sql.SelectBodySequence(
                    sql.FromClause(true, new List<SqlFromElement> { reference }))));

        //make conversion
        var expr = sql.SelectExpr(select);
        var caseElse = sql.CaseElse(expr);
        // Inserting at the end keeps the ELSE after every WHEN option.
        int insertAt = caseBuilder.CaseOptionBuilder.Count;
        caseBuilder.CaseOptionBuilder.Insert(insertAt, caseElse);
    }
}
