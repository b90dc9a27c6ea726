/*
 * Converts an import command into a call to import_file in the helper module. The call passes the
 * original file path as a raw Python f-string and, when one exists, the separator. IsApplicable
 * leaves TdsImportReset nodes to TdsImportResetTransformer.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Security.Cryptography;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsImportStatementTransformer : TdBaseTransformAstDelegate<TdsImport, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override bool IsApplicable(Miberia.T12Data.Script.Ast.TdsImport delegator, Miberia.Snow.T12ToSnow.T12ToPythonContext context)
        {
            return !(delegator is TdsImportReset);
        }

        protected override void Transform(TdsImport node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // Comments are cut from the node (passed by ref) and attached to the generated call.
            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            var file = GetFile(node);
            var separator = node.GetSeparator();

            var args = new List<PyExpr> { file };
            // With a null or empty separator, the call gets only the file argument. Otherwise the
            // separator text is inserted as a name, verbatim and unquoted.
            if (!string.IsNullOrEmpty(separator))
            {
                args.Add(Py.SingleAccess((PyName)separator));
            }

            var callStmt = Utilities.CreateFunctionCall(ctx.SnowConvertHelperModuleName, "import_file", args.ToArray())
                .AddOriginalComments(comments);
            target.Add(callStmt);
        }

        private PyExpr GetFile(TdsImport node)
        {
            // If GetFile returns null, outputFileName is null and the concatenation below yields
            // fr"".
            var outputFileName = node.GetFile()?.Filename.FullOriginalPath;
            // Example: a path C:\in\data.txt becomes the Python literal fr"C:\in\data.txt".
            return Py.SingleAccess((PyName)("fr\"" + outputFileName + "\""));
        }
    }
}
