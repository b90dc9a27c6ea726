/*
 * Turns a TPump DML label node into Python by passing it, with the target slot and context, to the
 * shared TdsDmlLabelStatementTransformer instance's function generator. No applicability check is
 * overridden here.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython;

[Export("Script->Python", typeof(IExtensibleAstDelegate))]
public class TdsTPumpDmlLabelTransformer :
    TdBaseTransformAstDelegate<TdsTPumpDmlLabel, T12ToPythonContext>
{
    protected override void Transform(TdsTPumpDmlLabel node, IBuilderSlot target, T12ToPythonContext ctx)
    {
        TdsDmlLabelStatementTransformer.Instance.GenerateFunctionForDmlLabel(node, target, ctx);
    }
}
