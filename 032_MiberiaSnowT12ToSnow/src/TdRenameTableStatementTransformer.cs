/*
 * Handles a RENAME TABLE statement through the shared utility, which converts the node to Snow SQL
 * and adds the resulting JavaScript statement to the target.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdRenameTableStatementTransformer : TdBaseTransformAstDelegate<TdRenameTable, T12ToJsTransformerContext>
{
    protected override void Transform(TdRenameTable node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
    }
}
