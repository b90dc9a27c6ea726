/*
 * Turns a script export-to-file command into Export.data(fr"<path>", <arrow>). The path is written
 * as a raw f-string and the arrow operator's text is passed as a second literal argument.
 * IsApplicable leaves report exports to their own transformer, so this one handles only the
 * remaining export-file nodes.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsExportFileTransformer : TdBaseTransformAstDelegate<TdsExportFile, T12ToPythonContext>
    {
        protected override bool IsApplicable(TdsExportFile delegator, T12ToPythonContext context)
        {
            // TdsExportReport is checked here because report nodes are also TdsExportFile nodes,
            // and without this check they could be matched by both transformers.
            return delegator is not TdsExportReport;
        }
        protected override void Transform(TdsExportFile node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // The path is written without escaping, so a double quote inside it would end the
            // Python string early. The raw prefix keeps backslashes in Windows paths as they are.
            var dataToExport = PyEmit.Instance.SingleAccess($"fr\"{node.File.Filename.FullOriginalPath}\"");
            var arrowPunctuator = PyEmit.Instance.SimpleLiteralExpr(PyEmit.Instance.Operator(Miberia.Python.AST.Operator.Arrow).Text);
            var exportData = new PyExpr[] { dataToExport, arrowPunctuator };
            // Cutting the comments takes them off the node, which is passed by reference, and then
            // reattaches them to the emitted call.
            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            var createdCall = Utilities.CreateFunctionCall("Export", "data", exportData);
            var statement = createdCall.AddOriginalComments(comments);
            target.Add(statement);
        }
    }
}
