/*
 * Turns a script command that runs a file into a call to exec_file with the file name as its only
 * argument. The call is not qualified with any module. An issue message saying the construct is
 * not supported is recorded and placed above the statement together with the node's comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsExecuteFileStatementsTransformer : TdBaseTransformAstDelegate<TdsExecuteFile, T12ToPythonContext>
    {
        private const string FunctionName = "exec_file";
        protected override void Transform(TdsExecuteFile node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var nameString = node.FileName.Text;
            // The file name text goes into the literal unchanged, with no quoting or escaping
            // added here.
            var pythonFileName = PyEmit.Instance.SimpleLiteralExpr(nameString);
            var statement = Utilities.CreateFunctionCall(null, FunctionName, [pythonFileName]);
            var issueMessage = EwiProcessor.ProcessEWI(node, ctx, Issues.IssueName.ExecInfileOrOutfileWasNotSupported);
            var comments = Utilities.GetComments(node, issueMessage, CommentPos.Above);
            target.Add(statement.AddOriginalComments(comments));
        }
    }
}
