/*
 * Turns dynamic SQL expressions into JavaScript for the Oracle-to-JS context. The base transformer
 * does the work except for how each interpolated part is emitted: here every part is wrapped in a
 * concatValue(...) call inside the template.
 */
using System.Collections.Generic;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

public class OraDynamicSqlTransformer : PostfixDynamicSqlTransformerToJs<OraToJsContext, OraToSnowContext>
{
    public OraDynamicSqlTransformer (
        SqlExpr node,
        OraToJsContext ctx,
        IEwiProcessor ewiProcessor,
        OraEmbeddedTransformer<OraToJsContext> embeddedTransformer) :
        base(node, ctx, ewiProcessor, embeddedTransformer)
    {
    }

    protected override void AddInterpolatedExpression(List<JSInterpolatedContent> jsInterpolatedContent, JSExpr interpolatedExpr)
    {
        // The helper generator is registered before the call that uses it is built, so the
        // generated code can define concatValue. The registration happens once for each
        // interpolated expression.
        JsContext.HelpersManager.AddHelperGenerator("concatValue", OraToJsProcedureUtils.CreateConcatValue);
        var concatValueCall = Js.Call (Js.SingleAccess ("concatValue"), Js.ArgList(interpolatedExpr));
        jsInterpolatedContent.Add (Js.InterpolatedExpression(concatValueCall));
    }
}
