/*
 * Converts a TPump import node by passing its common-import part, with the same target slot and
 * context, to Utilities.TransformImport, so TPump imports take the common import path.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython;

[Export("Script->Python", typeof(IExtensibleAstDelegate))]
public class TdsTPumpImportTransformer :
    TdBaseTransformAstDelegate<TdsTPImport, T12ToPythonContext>
{
    protected override void Transform(TdsTPImport node, IBuilderSlot target, T12ToPythonContext ctx)
    {
        Utilities.TransformImport(node.CommonImport, target ,ctx);
    }
}
