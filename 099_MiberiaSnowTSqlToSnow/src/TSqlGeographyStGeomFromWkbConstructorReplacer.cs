/*
 * Rewrites STGeomFromWKB(wkb, srid) for Snowflake with the same rules as the text variant. The
 * binary argument first passes through RewriteWkb. With SRID 4326 the call becomes
 * ST_GEOGRAPHYFROMWKB(wkb), and with any other integer SRID it becomes ST_GEOMETRYFROMWKB(wkb,
 * srid).
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeographyStGeomFromWkbConstructorReplacer : TSqlGeographyConstructorReplacer
{
    protected override object[] GetSelectionKeys()
        => MethodSelectionKeys("STGEOMFROMWKB");

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => TSqlGeographyScope.CanRewriteMappedConstructor(context)
            && TSqlGeographyScope.IsConvertibleTwoArgSridConstructor(node);

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // If either expression is missing or the SRID is not an integer, the node is returned
        // unchanged.
        if (node.GetArgumentAt<SqlArgument>(0)?.Expr is not { } wkb
            || node.GetArgumentAt<SqlArgument>(1)?.Expr is not { } sridExpr
            || !TryGetIntegerSrid(sridExpr, out var srid))
        {
            return node;
        }

        var wkbBinary = RewriteWkb(wkb);
        // Only the geometry form keeps the SRID argument; the geography form uses none.
        var converted = srid == TSqlGeographyScope.Wgs84Srid
            ? Call("ST_GEOGRAPHYFROMWKB", wkbBinary)
            : Call("ST_GEOMETRYFROMWKB", wkbBinary, sridExpr);

        return RememberConvertedConstructor(node, ctx, converted);
    }
}
