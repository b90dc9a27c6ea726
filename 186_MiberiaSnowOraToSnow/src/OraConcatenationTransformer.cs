/*
 * Converts an Oracle string concatenation chain into a JavaScript template literal. Only the
 * outermost concatenation is transformed. Before its children run, it sets up a dynamic SQL
 * transformer and collects interpolated-expression information. Afterwards, the children that
 * carry an interpolated-expression key become placeholders in the literal.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
namespace Miberia.Snow.OraToSnow;
[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraConcatenationTransformer : OraBaseTransformAstDelegate<SqlConcatenation, OraToJsContext, OraConcatenationTransformationLocalContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Level10;
    protected override ICompound DefaultValue => JSDefaults.DefaultExpression;
    protected override bool IsApplicable(SqlConcatenation delegator, OraToJsContext context, out OraConcatenationTransformationLocalContext localCtx)
    {
        localCtx = new OraConcatenationTransformationLocalContext();
        // Nested concatenations are skipped, so the whole chain is handled once from its top node.
        return context.Parent is not SqlConcatenation;
    }

    protected override void BeforeChildren(SqlConcatenation node, OraToJsContext ctx, ref OraConcatenationTransformationLocalContext localCtx)
    {
        OraEmbeddedTransformer<OraToJsContext> contextTransformer = new(ctx, null);
        OraDynamicSqlTransformer dynamicSqlTransformer = new(node, ctx, EwiProcessor, contextTransformer);
        // Assigned through the local context, which is passed by reference, so Transform can reuse
        // the same transformer.
        localCtx.DynamicSqlTransformer = dynamicSqlTransformer;
        localCtx.DynamicSqlTransformer.ExecuteInterpolatedExpressionsCollector<CollectDynamicOraInfoContext>();
    }

    protected override bool Transform(SqlConcatenation node, ref PostfixResult postfixResult, OraToJsContext context, ref OraConcatenationTransformationLocalContext localContext, out ICompound result)
    {
        Dictionary<string, JSExpr> placeholders = [];

        for(int i = 0; i < postfixResult.Count; i++)
        {
            if (postfixResult[i] is JSExpr expr && IsInterpolatedExpression(expr, context, out string? expressionKey))
            {
                // Dictionary.Add throws if two children share the same key.
                placeholders.Add(expressionKey, expr);
            }
        }
        // If the chain cannot be turned into a template literal, the default expression is returned
        // instead.
        if (!localContext.DynamicSqlTransformer.TryTransform(out JSTemplateLiteral templateLiteral, out _, placeholders, true))
        {
            result = DefaultValue;
            return false;
        }
        result = templateLiteral;
        return true;
    }

    private bool IsInterpolatedExpression(JSExpr expr, OraToJsContext context, out string expressionKey)
    {
        // A null or empty key means the child is not an interpolated expression, so it gets no
        // placeholder.
        expressionKey = Decorations.GetDecorationInterpolatedExpression(expr, context.ItemInstance);
        return !string.IsNullOrEmpty(expressionKey);
    }
}
