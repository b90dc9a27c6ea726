using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Transpiles <c>value IS NULL</c> / <c>value IS NOT NULL</c> to the JavaScript
/// null checks (<c> === null</c> / <c> !== null</c>). The TSql parser models
/// <c>IS NULL</c> as <see cref="TSqlIs"/> with the null literal as its right
/// operand.
/// </summary>
[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlNullPredicateTransformer : TSqlBaseTransformer<TSqlIs, TSqlToJSContext>
{
    private const string NullText = "null";

    protected override bool IsApplicable(TSqlIs delegator, TSqlToJSContext context)
    {
        // Only a literal whose text is "null", in any letter case, applies; IS TRUE and other
        // right operands are left to other transformers.
        return delegator.Right is SqlLiteralExpr { Literal: { Text: var text } }
            && text.Equals(NullText, StringComparison.OrdinalIgnoreCase);
    }

    protected override void Transform(TSqlIs node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        if (target is not IBuilderSlot<JSExpr> exprSlot)
            return;

        IBuilderSlot<JSExpr> leftSlot;
        // A present Not flag means IS NOT NULL; for example, x IS NOT NULL becomes x !== null.
        if (node.Not.HasValue)
        {
            var notEql = exprSlot.GetBuilder(JSNotEql.Factory);
            leftSlot = notEql.GetLeftSlot();
            notEql.Right = JSEmit.Instance.Null();
        }
        else
        {
            var eql = exprSlot.GetBuilder(JSEql.Factory);
            leftSlot = eql.GetLeftSlot();
            eql.Right = JSEmit.Instance.Null();
        }

        // Only the left operand is converted recursively; the right side is always the emitted JS
        // null.
        node.Left.SetTarget(leftSlot, JSDefaults.DefaultExpression, ctx);
    }
}
