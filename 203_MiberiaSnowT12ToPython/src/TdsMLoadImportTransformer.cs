/*
 * Writes the original MultiLoad import as a commented-out block with a ParsingError issue and the
 * text "TRANSLATED BELOW". It then emits the translation of node.CommonImport through
 * Utilities.TransformImport.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsMLoadImportTransformer : TdBaseTransformAstDelegate<TdsMLImport,
        Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override void Transform(TdsMLImport node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            Utilities.CommentOutWithEWI(node, target, ctx, Miberia.Snow.Issues.IssueName.ParsingError,
                "TRANSLATED BELOW");

            // This runs after the comment, so the commented original sits directly above its
            // replacement.
            Utilities.TransformImport(node.CommonImport, target, ctx);
        }
    }
}
