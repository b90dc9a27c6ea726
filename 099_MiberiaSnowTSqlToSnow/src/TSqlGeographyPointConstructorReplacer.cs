/*
 * Rewrites a geography Point(latitude, longitude, srid) call into a Snowflake point. Snowflake
 * takes longitude first, so the order of the two coordinates is swapped. The call must name POINT
 * or [POINT], the scope must allow mapped constructor rewrites, and the call must be convertible.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeographyPointConstructorReplacer : TSqlGeographyConstructorReplacer
{
    protected override object[] GetSelectionKeys() =>
        MethodSelectionKeys("POINT");

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
        TSqlGeographyScope.CanRewriteMappedConstructor(context) &&
        TSqlGeographyScope.IsConvertiblePointConstructor(node);

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var latitude = node.GetArgumentAt<SqlArgument>(0)?.Expr;
        var longitude = node.GetArgumentAt<SqlArgument>(1)?.Expr;
        var sridExpr = node.GetArgumentAt<SqlArgument>(2)?.Expr;
        // All three arguments must be present and the SRID must be an integer. Otherwise the call
        // is returned unchanged.
        if (latitude is null || longitude is null || sridExpr is null || !TryGetIntegerSrid(sridExpr, out var srid))
        {
            return node;
        }

        // For example, Point(47.6, -122.3, 4326) gives ST_MAKEPOINT(-122.3, 47.6). With SRID 3857
        // it gives ST_SETSRID(ST_MAKEGEOMPOINT(-122.3, 47.6), 3857).
        SqlExpr replacement = srid == Wgs84Srid
            ? Call("ST_MAKEPOINT", longitude, latitude)
            : Call("ST_SETSRID", Call("ST_MAKEGEOMPOINT", longitude, latitude), sridExpr);

        return RememberConvertedConstructor(node, ctx, replacement);
    }
}
