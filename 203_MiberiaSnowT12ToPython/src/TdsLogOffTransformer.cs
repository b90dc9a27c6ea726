/*
 * Keeps a LOGOFF command out of the Python code by commenting it out through
 * Utilities.CommentOutWithEWI. The comment carries a ParsingError issue and "LOGOFF" as its text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Security.Cryptography;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsLogOffTransformer :
        TdBaseTransformAstDelegate<TdsLogOff, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override void Transform(TdsLogOff node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // Nothing runnable is emitted for this node.
            Utilities.CommentOutWithEWI(node, target, ctx, Miberia.Snow.Issues.IssueName.ParsingError, "LOGOFF");
        }
    }
}
