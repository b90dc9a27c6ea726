/*
 * Turns a file-export outfile command into Export.data(fr"<path>", <arrow>), built the same way as
 * a plain export to file. The node's comments are cut and attached to the call. The command's
 * options are then checked. Each format option other than Auto adds a not-supported issue as a
 * Python comment on the statement, quoting the option's pretty-printed text. The statement goes to
 * the target only after all options have been checked.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using Issues = Miberia.Snow.Issues;
using KeywordKind = Miberia.T12Data.Script.Ast.Keyword;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsFEExportOutfileTransformer : TdBaseTransformAstDelegate<TdsFEExportOutfile, T12ToPythonContext>
    {
        protected override void Transform(TdsFEExportOutfile node, IBuilderSlot target, T12ToPythonContext ctx)
        {            
            var dataToExport = PyEmit.Instance.SingleAccess($"fr\"{node.FileId.FullOriginalPath}\"");
            var arrowPunctuator = PyEmit.Instance.SimpleLiteralExpr(PyEmit.Instance.Operator(Miberia.Python.AST.Operator.Arrow).Text);
            var exportData = new PyExpr[] { dataToExport, arrowPunctuator};
            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            var createdCall = Utilities.CreateFunctionCall("Export", "data", exportData);
            var statement = createdCall.AddOriginalComments(comments);
            // Options other than format options are skipped without any comment. Several non-Auto
            // format options each add their own issue comment.
            foreach(var option in node.Options)
            {
                if(option is TdsFEExportFormatOption formatOption)
                {
                    // Auto is the one format this translation treats as needing no warning. Every
                    // other format keyword is flagged.
                    if (formatOption.ValueKeywords.Kind != KeywordKind.Auto)
                    {
                        // The option's printed form is put in single quotes so the issue text can
                        // show exactly which format was not converted.
                        var prettyPrintExportFormat = "'" + NodePrinter.PrettyPrint(formatOption, ctx.ItemInstance) + "'";
                        var ewi = ctx.EwiManager.ProcessEWI(node, ctx, Issues.IssueName.ExportDataFormatedWasNotSupported, default, prettyPrintExportFormat);
                        statement = statement.AddPythonComment(ewi);
                    }
                }
            }
            target.Add(statement);
        }
    }
}
