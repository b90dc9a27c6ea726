/*
 * Turns a report export command into Export.report(fr"<path>"), passing the file's full original
 * path as a raw f-string. The node's comments are cut from it and attached to the call, which then
 * goes to the target.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsExportReportTransformer : TdBaseTransformAstDelegate<TdsExportReport, T12ToPythonContext>
    {
        protected override void Transform(TdsExportReport node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var exportFile = PyEmit.Instance.SingleAccess($"fr\"{node.File.Filename.FullOriginalPath}\"");
            // Unlike the data export, no arrow operator argument is passed here, only the path.
            var functionArgs = new PyExpr[] { exportFile  };
            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            var createdCall = Utilities.CreateFunctionCall("Export", "report", functionArgs);
            var statement = createdCall.AddOriginalComments(comments);
            target.Add(statement);
        }
    }
}
