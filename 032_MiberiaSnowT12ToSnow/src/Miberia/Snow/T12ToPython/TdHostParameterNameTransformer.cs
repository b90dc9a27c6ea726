/*
 * Handles host parameter names in the T12->Javascript transformation by handing each node and its
 * target slot to the shared BindingTransformer instance, which uppercases the name. The context is
 * not used.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdHostParameterNameTransformer : TdBaseTransformAstDelegate<SqlHostParameterName, T12ToJsTransformerContext>
    {
        protected override void Transform(SqlHostParameterName node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            BindingTransformer.Instance.TransformHostParameterNameToUppercase(node, target);
        }
    }
}
