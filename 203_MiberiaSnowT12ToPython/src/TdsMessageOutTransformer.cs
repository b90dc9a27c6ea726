/*
 * Converts a message-out command into two calls. The first is MessageOut.file, which takes the
 * output path as a raw f-string and carries the node's comments. The second is
 * snowconvert.helpers.configure_log() with no arguments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Security.Cryptography;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsMessageOutTransformer : TdBaseTransformAstDelegate<TdsMessageOut, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override void Transform(TdsMessageOut node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var outputFileName = node.File.FullOriginalPath;
            // Example: a path C:\logs\out.txt becomes fr"C:\logs\out.txt".
            var fileArg = Py.SingleAccess((PyName)("fr\"" + outputFileName + "\""));
            var args = new PyExpr[] { fileArg };
            // Comments are cut from the node and attached only to the MessageOut call.
            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            var messageOut = Utilities.CreateFunctionCall("MessageOut", "file", args)
                .AddOriginalComments(comments);
            var configureLog = Utilities.CreateFunctionCall("snowconvert.helpers", "configure_log");
            // The order is fixed: the file call is added before configure_log.
            target.Add(messageOut);
            target.Add(configureLog);
        }
    }
}
