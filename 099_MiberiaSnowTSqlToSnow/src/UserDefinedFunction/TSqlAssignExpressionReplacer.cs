/*
 * Rewrites a T-SQL local-variable assignment inside a function as an aliased expression, `value AS
 * name`, and registers the name in the CTE name manager's list for the current object.
 * BeforeChildren marks the variable with a decoration before the base visit runs. The assigned
 * value is wrapped in a CAST to the mapped declared type only when the declared type is DECIMAL,
 * NUMERIC or MONEY with a declared precision. Otherwise the expression passes through unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlAssignExpressionReplacer
    : TSqlSingleReplaceAstDelegate<TSqlLocalVariableAssignExpression, SqlExpr, TSqlEmbeddedInFunctionContext>
{
    /// <summary>
    /// Imported under the "TSql-&gt;Snow" contract. It is used only when AssignedValue decides to
    /// add a cast.
    /// </summary>
    private readonly ISqlDataTypeMapper TypeMapper;

    [ImportingConstructor]
    public TSqlAssignExpressionReplacer(
        [Import("TSql->Snow", typeof(ISqlDataTypeMapper))]
        ISqlDataTypeMapper typeMapper
    )
    {
        TypeMapper = typeMapper;
    }

    protected override void BeforeChildren(TSqlLocalVariableAssignExpression node, TSqlEmbeddedInFunctionContext ctx)
    {
        // The decoration is applied to the variable node against ctx.ItemInstance before the base
        // class handles the node.
        TSqlDecorations.MarkLeftAtNameDecoration(node.Variable, ctx.ItemInstance);
        base.BeforeChildren(node, ctx);
    }

    protected override SqlExpr NewNode(TSqlLocalVariableAssignExpression node, TSqlEmbeddedInFunctionContext ctx)
    {
        var name = string.Empty;
        // The alias name is read with brackets expanded, and only when the variable implements
        // ISqlName.
        if (node.Variable is ISqlName iSqlName)
        {
            name = iSqlName.GetName(NameFormat.ExpandBracket);
        }

        // Registering against CurrentObject ties this variable to whatever statement the manager
        // is currently building.
        ctx.CteNameManager.AddVariableToObjectList(ctx.CteNameManager.CurrentObject, name);

        return Sql.ExprAlias(
            AssignedValue(node, ctx),
            Sql.AsClause(Sql.SimpleName((SqlIdent)name)));
    }

    private SqlExpr AssignedValue(TSqlLocalVariableAssignExpression node, TSqlEmbeddedInFunctionContext ctx)
    {
        // The declared-type lookup needs the original assignment node, because the decorations are
        // keyed on it. Without one, the value is returned as is.
        var original = ctx.OriginalNode as TSqlLocalVariableAssignExpression;
        if (original is null)
        {
            return node.Expression;
        }

        var declaredType = TSqlDecorations.GetAssignedVariableDeclaredType(original, ctx.ItemInstance);
        // A missing declared type, or any type other than a precise numeric one, leaves the value
        // uncast.
        if (declaredType is null || !ReproducesAssignmentCoercion(declaredType))
        {
            return node.Expression;
        }

        // Example: a variable declared DECIMAL(10,2) gets CAST(expr AS <mapped type>), where the
        // mapper produces the target type from the declared type and context.
        var snowType = TypeMapper.Transform(declaredType, ctx);
        return Sql.CastSpecification(
            Sql.CastOperand(node.Expression),
            Sql.CastTargetType(snowType));
    }

    /// <summary>
    /// This returns true only for Decimal, Numeric and Money with a size that has precision.
    /// VARCHAR, INT or any other type returns false.
    /// </summary>
    private static bool ReproducesAssignmentCoercion(SqlDataType declaredType)
    {
        switch (declaredType.Value)
        {
            case SqlType.Decimal:
            case SqlType.Numeric:
            case SqlType.Money:
                var size = declaredType.GetSize();
                // Only when precision is declared; a bare DECIMAL is left uncast.
                return size is not null && size.HasPrecision;
            default:
                return false;
        }
    }
}
