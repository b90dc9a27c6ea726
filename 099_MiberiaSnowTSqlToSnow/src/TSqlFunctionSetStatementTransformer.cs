/*
 * Turns a SET of a local variable that has a stored compound-assignment expansion into a CTE. The
 * CTE has a single column aliased as the variable and is named from FunctionObjectNames for the
 * statement. BeforeChildren runs before the children are transformed. It binds self-reads in the
 * expansion to the CTE that currently owns the variable, so they resolve to the previous value
 * rather than to the CTE being built. Transform may record entry reads, binds the single
 * self-read, converts the expansion into the alias, and adds the CTE to the target.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionSetStatementTransformer : TSqlBaseTransformer<TSqlSetLocalVariableStatement, TSqlFunctionToSqlContext>
{
    private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    private readonly ITSqlVariableEntryReadRecorder EntryReadRecorder;

    [ImportingConstructor]
    public TSqlFunctionSetStatementTransformer(IProcedureVariableTransformationProvider procedureVariableTransformationProvider, ITSqlVariableEntryReadRecorder entryReadRecorder)
    {
        ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
        EntryReadRecorder = entryReadRecorder;
    }

    /// <summary>
    /// This extension should run only when there are valid groups of assignment in the statement.
    /// </summary>
    protected override bool IsApplicable(TSqlSetLocalVariableStatement delegator, TSqlFunctionToSqlContext context)
        => delegator.Operator.HasValue
           && context.CompoundAssignments.StoredValue(delegator) is not null;

    public override PriorityLevel SCPriority
        => PriorityLevel.LevelMinus10;

    protected override void BeforeChildren(TSqlSetLocalVariableStatement node, TSqlFunctionToSqlContext ctx)
    {
        var expression = ctx.CompoundAssignments.StoredValue(node);

        // Bind this assignment's self-read to the previous value's owning CTE before
        // the expansion value expression is transformed.
        if(expression is not null)
        {
            // Converted to the same key form that VariableObject is keyed by.
            var variableName = ProcedureVariableTransformationProvider.TransformName(node.VariableName, ctx);

            // If no CTE owns the variable yet, no self-reads are bound here.
            if(ctx.CteNameManager.VariableObject.TryGetValue(variableName, out var ownerCte))
            {
                // Only TSqlAtNameExpr references that the decorations mark as assignment
                // self-reads are bound. An existing owner for a reference is overwritten.
                foreach(var selfRead in expression.Descendants(false).OfType<TSqlAtNameExpr>()
                    .Where(reference => TSqlDecorations.IsAssignmentSelfRead(reference, ctx.ItemInstance)))
                {
                    ctx.AssignmentSelfReadOwners[selfRead] = ownerCte;
                }
            }
        }

        // The base call comes after the binding so that the owners are in place when the children
        // are transformed.
        base.BeforeChildren(node, ctx);
    }

    protected override void Transform(TSqlSetLocalVariableStatement node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        var expression = ctx.CompoundAssignments.StoredValue(node);

        // Same guard as IsApplicable; with no expansion no CTE is added.
        if(expression == null)
        {
            return;
        }

        // The CTE's name is set at the end straight from FunctionObjectNames[node], without the
        // TransformName step used for DECLARE. That indexer lookup assumes an entry exists for
        // this node.
        var withBuilder = new SqlCommonTableExpression.Builder { Aas = true };

        var selectBodyBuilder = withBuilder
            .GetQueryBuilder<SqlSelect, SqlSelect.Builder>(SqlSelect.Factory)
            .GetSelectBodyBuilder<TSqlSelectBody, TSqlSelectBody.Builder>(TSqlSelectBody.Factory);

        var aliasBuilder = new SqlExprAlias.Builder();

        var aliasSlot = aliasBuilder.GetAliasBuilder<SqlAsClause, SqlAsClause.Builder>(SqlAsClause.Factory);
        aliasSlot.Aas = true;

        var variableName = ProcedureVariableTransformationProvider.TransformName(node.VariableName, ctx);

        // Entry reads are recorded only for the first assignment, when no CTE owns the variable
        // yet, and only when the recorder reports that the value is stored unchanged.
        if(!ctx.CteNameManager.VariableObject.ContainsKey(variableName)
            && EntryReadRecorder.StoresUnchanged(node, expression, variableName, ctx))
        {
            // The self-reads are recorded against both the bracketed source name and the
            // transformed name, with null as the fourth argument.
            EntryReadRecorder.Record(
                EntryReadRecorder.SelfReadsOf(node, ctx),
                node.VariableName.GetName(NameFormat.WithBrackets),
                variableName,
                null,
                ctx);
        }

        // The single self-read tracked for this assignment is bound to the owner CTE, in addition
        // to those bound in BeforeChildren.
        var selfRead = ctx.CompoundAssignments.SelfReadOf(node);
        if(selfRead is not null && ctx.CteNameManager.VariableObject.TryGetValue(variableName, out var ownerCte))
        {
            ctx.AssignmentSelfReadOwners[selfRead] = ownerCte;
        }

        // Set before the name and value transforms, so they resolve against this statement.
        ctx.CteNameManager.CurrentObject = node;

        // Transform the variable name
        node.VariableName.SetTarget(aliasSlot.GetNameSlot(),
                    defaultValue: SqlDefaults.DefaultName,
                    ctx);

        // The converted expansion becomes the alias expression, giving the form value AS variable
        // for the CTE's only column.
        TSqlCompoundAssignmentExpansions
            .SetConvertedValue(node, expression, aliasBuilder.GetExprSlot(), ctx);

        // Add the column to the select body
        selectBodyBuilder.ColumnsBuilder.AddExprWithBuilder<SqlExprAlias, SqlExprAlias.Builder>(aliasBuilder);

        // The CTE name is now the mangle of the variable name
        withBuilder.QueryName = Sql.SimpleName(ctx.CteNameManager.FunctionObjectNames[node].Name);

        // Add the CTE expression
        target.AddCommonTableExpr<SqlCommonTableExpression, SqlCommonTableExpression.Builder>(withBuilder);
    }
}
