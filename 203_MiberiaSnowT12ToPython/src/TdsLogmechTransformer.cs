/*
 * Keeps a LOGMECH command out of the Python code by commenting it out through
 * Utilities.CommentOutWithEWI. The comment carries a ParsingError issue and "LOGMECH" as its text.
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
    public class TdsLogmechTransformer : TdBaseTransformAstDelegate<TdsLogmech, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override void Transform(TdsLogmech node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            Utilities.CommentOutWithEWI(node, target, ctx, Miberia.Snow.Issues.IssueName.ParsingError, "LOGMECH");
        }
    }
}
