/*
 * Visitor without results over the two dynamic SQL node kinds, literal and marker.
 */
namespace Miberia.Snow.Common.DynamicSql.Tree;

internal interface IDynamicSqlNodeAction
{
    void VisitLiteral(DynamicSqlLiteral node);
    void VisitMarker(DynamicSqlMarker node);
}
