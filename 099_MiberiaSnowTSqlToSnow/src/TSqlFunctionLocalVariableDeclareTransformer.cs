/*
 * Turns a local variable declaration with an initial value into an aliased expression of the form
 * value AS name, added to the target. A declaration without an assigned value produces nothing,
 * and only the first declared name is used.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionLocalVariableDeclareTransformer : TSqlBaseTransformer<TSqlLocalVariableDeclare, TSqlFunctionToSqlContext>
{
    /// <summary>
    /// Used when transforming the assigned expression yields nothing. Being an expression-bodied
    /// property, each access builds a new NULL literal node.
    /// </summary>
    private static SqlExpr DefaultExpression
        => SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(LiteralValue.Null));

    private static SqlName DefaultName
        => Sql.SimpleName("default_name");

    protected override void Transform(TSqlLocalVariableDeclare node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        // A bare declaration such as DECLARE @x INT has no value to emit.
        if(!node.AssignExpression.HasValue)
        {
            return;
        }

        var aliasBuilder = new SqlExprAlias.Builder();
        var aliasSlot = aliasBuilder.GetAliasBuilder<SqlAsClause, SqlAsClause.Builder>(SqlAsClause.Factory);
        aliasSlot.Aas = true;


        // Transform the variable name
        node.VariablesNames.Names.First.SetTarget(aliasSlot.GetNameSlot(),
                    defaultValue: DefaultName,
                    ctx);

        // The value goes into the alias's expression slot, so the emitted form is value AS name.
        node.AssignExpression.Value.Value.SetTarget(aliasBuilder.GetExprSlot(),
                    defaultValue: DefaultExpression,
                    ctx);

        target.AddExprWithBuilder<SqlExprAlias, SqlExprAlias.Builder>(aliasBuilder);
    }
}
