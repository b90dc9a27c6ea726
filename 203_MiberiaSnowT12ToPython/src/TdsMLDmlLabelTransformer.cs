/*
 * Hands TdsMLDmlLabel nodes to the shared TdsDmlLabelStatementTransformer.Instance, which
 * generates the function for the DML label. This class adds no logic of its own beyond routing the
 * node type there.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Security.Cryptography;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsMLDmlLabelTransformer : TdBaseTransformAstDelegate<TdsMLDmlLabel, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override void Transform(TdsMLDmlLabel node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            TdsDmlLabelStatementTransformer.Instance.GenerateFunctionForDmlLabel(node, target, ctx);
        }
    }
}
