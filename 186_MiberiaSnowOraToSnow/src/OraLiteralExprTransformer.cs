/*
 * Turns a SQL literal into a JavaScript expression. Identifier literals become a lower-cased name
 * access. NULL and the two-quote literal '' both become undefined. Every other literal goes
 * through the shared literal emitter, using an embedded type converter bound to this context.
 */
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraLiteralExprTransformer : OraBaseTransformAstDelegate<SqlLiteralExpr, OraToJsContext>
{
    private const string EmptyStringLiteral = "''";

    public override PriorityLevel SCPriority { get => PriorityLevel.Low; }

    protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

    protected override bool Transform(SqlLiteralExpr node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        if(node.Literal.Kind == LiteralKind.Identifier)
        {
            // The name is lower-cased, so an identifier literal ABC is emitted as abc.
            result = JSEmit.Instance.SingleAccess((JSIdent)node.Literal.Text.ToLower());
        }
        else if(node.Literal.Kind == LiteralKind.Null || node.Literal.Text.Equals(EmptyStringLiteral))
        {
            result = JSEmit.Instance.SingleAccess((JSIdent)"undefined");
        }
        else
        {
            var typeConverter = new OraEmbeddedTransformer<OraToJsContext>(context);
            result = LiteralEmitterUtils.EmitSimpleLiteralExpr<OraToJsContext, OraToSnowContext>(node, typeConverter);
        }
        // Every branch records its result as the node's interpolated-expression decoration.
        context.SaveInterpolatedExpressionDecoration(node, result);
        return true;
    }
}
