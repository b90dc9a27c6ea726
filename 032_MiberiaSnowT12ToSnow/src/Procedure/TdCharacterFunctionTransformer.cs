/*
 * Handles TdCharacterFunction nodes in the T12-to-JavaScript pass. The TdExecHelperGenerator
 * singleton builds an exec-into expression from the whole node and context, and TargetUtils.Add
 * appends it to the target slot, so no argument is translated separately.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCharacterFunctionTransformer : TdBaseTransformAstDelegate<TdCharacterFunction, T12ToJsTransformerContext>
    {
        protected override void Transform(TdCharacterFunction node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            TargetUtils.Add(target, TdExecHelperGenerator.Instance.GetExecInto(node, ctx));
        }
    }
}
