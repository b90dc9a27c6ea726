/*
 * Rewrites a three-argument POINT(x, y, srid) into ST_SETSRID(ST_MAKEGEOMPOINT(x, y), srid), when
 * TSqlGeometryPointShape accepts the call in its scope. The result is registered through
 * RememberConvertedConstructor.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeometryPointConstructorReplacer : TSqlGeographyConstructorReplacer
{
    protected override object[] GetSelectionKeys()
        => MethodSelectionKeys("POINT");

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => TSqlGeometryPointShape.IsConvertibleScopePoint(node, context);

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Indexes 0 to 2 are read directly; the shape check in IsApplicable must ensure there are
        // three arguments.
        var arguments = node.ArgumentList.Arguments;
        // Example: Point(1, 2, 0) becomes ST_SETSRID(ST_MAKEGEOMPOINT(1, 2), 0).
        var point = TSqlGeographyScope.Call(
            "ST_SETSRID",
            TSqlGeographyScope.Call("ST_MAKEGEOMPOINT", arguments[0].GetExpr(), arguments[1].GetExpr()),
            arguments[2].GetExpr());

        return RememberConvertedConstructor(node, ctx, point);
    }
}
