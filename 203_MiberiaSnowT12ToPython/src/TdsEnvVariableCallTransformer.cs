/*
 * Turns a script environment-variable reference into a Python statement that runs a formatted
 * string literal built from the variable's name. The name's text is converted with the "f" format
 * into a literal, wrapped in an execute statement, and the node's original comments are attached
 * to it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsEnvVariableCallTransformer : TdBaseTransformAstDelegate<TdsEnvVariableCall, T12ToPythonContext>
    {
        protected override void Transform(TdsEnvVariableCall node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var comments = CommentUtils.CopyNodeComments(node);
            var envVarName = node.DollarStatement.Literal.Text;
            // The literal's text comes from the token after the dollar sign, so the emitted
            // statement depends only on that name and not on any runtime value.
            var pythonVariable = PyEmit.Instance.SimpleLiteralExpr(envVarName.ToLString("f"));

            var statement = Utilities.CreateExecuteStatement(pythonVariable);
            target.Add(statement.AddOriginalComments(comments));
        }
    }
}
