/*
 * Rewrites a geography Parse call, selected by PARSE or [PARSE], into TO_GEOGRAPHY applied to its
 * first argument. This happens only when the scope allows mapped constructor rewrites and the call
 * is convertible. The result passes through RememberConvertedConstructor.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeographyParseConstructorReplacer : TSqlGeographyConstructorReplacer
{
    protected override object[] GetSelectionKeys() =>
        MethodSelectionKeys("PARSE");

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
        TSqlGeographyScope.CanRewriteMappedConstructor(context) &&
        TSqlGeographyScope.IsConvertibleParseConstructor(node);

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // With no first argument, the call is returned unchanged.
        var source = node.GetArgumentAt<SqlArgument>(0)?.Expr;
        if (source is null)
        {
            return node;
        }

        return RememberConvertedConstructor(node, ctx, Call("TO_GEOGRAPHY", source));
    }
}
