/*
 * Turns T-SQL `@name` expressions into Snow name expressions through two replacers, each exported
 * for both the "Sy->Snow" and "TSql->Snow" pipelines. The first replacer turns an eligible
 * variable into a binding. It records the variable's display name when the node is marked as a
 * reference, registers a binding under the provider-transformed name in ctx.Bindings, and emits a
 * bound expression. The second replacer runs at High priority and only handles variables whose
 * nearest parent is an insertion target. For those, it asks a freshly built TSqlNameProvider for a
 * new name expression.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAtNameExprReplacer : TSqlSingleReplaceAstDelegate<TSqlAtNameExpr, SqlExprName, TSqlEmbeddedStatementContext>
{
    private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    [ImportingConstructor]
    public TSqlAtNameExprReplacer(IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
        : base()
    {
        this.ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    protected override bool IsApplicable(TSqlAtNameExpr node, TSqlEmbeddedStatementContext context)
    {
        // Both conditions must hold. A node the binding manager says must not be bound, or any
        // node inside an EXEC, is left for other delegates.
        return !TSqlBindingManager.Instance.MustNotBeBinded(node, context.ItemInstance) && !context.IsInsideExec;
    }

    protected override SqlExprName NewNode(TSqlAtNameExpr node, TSqlEmbeddedStatementContext ctx)
    {
        // The reference decoration is read from the untransformed ctx.OriginalNode, while the
        // recorded name comes from the current node.
        if (TSqlDecorations.IsReference(ctx.OriginalNode, ctx.ItemInstance))
        {
            ctx.ReferenceVariables.Add(node.GetName(NameFormat.ToDisplay));
        }

        // The binding is created from the transformed name and added to ctx.Bindings before the
        // bound expression is emitted from the node.
        string bindingName = ProcedureVariableTransformationProvider.TransformName(node, ctx);
        var variable = BindingTransformer.Instance.CreateBinding(bindingName);
        ctx.Bindings.Add(variable);
        var result = BindingTransformer.Instance.EmitBindedExpression(node, ctx.ItemInstance);
        return result;
    }
}

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAtNameExprToTemporalReplacer : TSqlSingleReplaceAstDelegate<TSqlAtNameExpr, SqlExprName, TSqlEmbeddedStatementContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(TSqlAtNameExpr node, TSqlEmbeddedStatementContext context)
        => context.GetParents().FirstOrDefault() is TSqlInsertionTargetVariable;

    protected override SqlExprName NewNode(TSqlAtNameExpr node, TSqlEmbeddedStatementContext ctx)
    {
        // A new provider is built on each call from the context's schema, database and
        // session-table settings.
        var sqlNameProvider = new TSqlNameProvider(
            ctx.CustomSchemaName, 
            ctx.CustomDatabaseName, 
            string.Empty,
            ctx.UseExistingNameQualification,
            ctx.IsUsingDatabase,
            ctx.CurrentUseDatabaseName) { SessionTableScope = ctx.SessionTableScope };
        
        var sqlExprName = sqlNameProvider.GetNewExprName(node, ctx);
        return sqlExprName;
    }
}
