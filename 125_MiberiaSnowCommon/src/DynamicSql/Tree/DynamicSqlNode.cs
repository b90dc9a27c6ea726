/*
 * Tree node base: each node dispatches itself to a result-returning visitor or a void action.
 */
namespace Miberia.Snow.Common.DynamicSql.Tree;

internal abstract class DynamicSqlNode
{
    public abstract TResult Accept<TResult>(IDynamicSqlNodeVisitor<TResult> visitor);

    public abstract void Accept(IDynamicSqlNodeAction action);
}
