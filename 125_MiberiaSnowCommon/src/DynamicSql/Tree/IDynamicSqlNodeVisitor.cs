/*
 * Result-returning counterpart of the action visitor, one method per literal or marker node.
 */
namespace Miberia.Snow.Common.DynamicSql.Tree;

internal interface IDynamicSqlNodeVisitor<TResult>
{
    TResult VisitLiteral(DynamicSqlLiteral node);
    TResult VisitMarker(DynamicSqlMarker node);
}
