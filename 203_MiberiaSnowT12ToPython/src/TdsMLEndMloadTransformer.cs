/*
 * Claims TdsMLEndMload nodes for the Script->Python export and turns them into nothing. The empty
 * Transform writes no statement to target.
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
    public class TdsMLEndMloadTransformer : TdBaseTransformAstDelegate<TdsMLEndMload,
        Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override void Transform(TdsMLEndMload node, IBuilderSlot target, T12ToPythonContext ctx)
        {}
    }
}
