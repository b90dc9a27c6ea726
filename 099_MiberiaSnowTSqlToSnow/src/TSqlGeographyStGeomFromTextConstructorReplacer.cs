/*
 * Rewrites STGeomFromText(wkt, srid) for Snowflake. With SRID 4326 it becomes TO_GEOGRAPHY(wkt),
 * and with any other integer SRID it becomes ST_GEOMETRYFROMWKT(wkt, srid). The call must sit
 * outside any qualifier or under geography::, and the SRID must be an integer literal.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeographyStGeomFromTextConstructorReplacer : TSqlGeographyConstructorReplacer
{
    protected override object[] GetSelectionKeys()
        => MethodSelectionKeys("STGEOMFROMTEXT");

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => TSqlGeographyScope.CanRewriteMappedConstructor(context)
            && TSqlGeographyScope.IsConvertibleTwoArgSridConstructor(node);

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The arguments are re-read here; if either expression is missing or the SRID is not an
        // integer, the node is returned unchanged.
        if (node.GetArgumentAt<SqlArgument>(0)?.Expr is not { } wkt
            || node.GetArgumentAt<SqlArgument>(1)?.Expr is not { } sridExpr
            || !TryGetIntegerSrid(sridExpr, out var srid))
        {
            return node;
        }

        // Example: SRID 4326 drops the SRID argument and gives TO_GEOGRAPHY(wkt), while 3857 gives
        // ST_GEOMETRYFROMWKT(wkt, 3857).
        var converted = srid == TSqlGeographyScope.Wgs84Srid
            ? Call("TO_GEOGRAPHY", wkt)
            : Call("ST_GEOMETRYFROMWKT", wkt, sridExpr);

        return RememberConvertedConstructor(node, ctx, converted);
    }
}
