/*
 * A leaf of the dynamic-SQL tree holding one literal text run, which both Accept overloads route
 * to the visitor's literal handler.
 */
namespace Miberia.Snow.Common.DynamicSql.Tree;

internal sealed class DynamicSqlLiteral : DynamicSqlNode
{
    public DynamicSqlLiteral(string text)
    {
        Text = text;
    }

    public string Text { get; }

    public override TResult Accept<TResult>(IDynamicSqlNodeVisitor<TResult> visitor) =>
        visitor.VisitLiteral(this);

    public override void Accept(IDynamicSqlNodeAction action) => action.VisitLiteral(this);
}
