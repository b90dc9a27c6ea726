/*
 * Turns a script status keyword, such as an activity count or error code, into a Python member
 * access on the helper module named by the context. Five known keywords map to fixed snake_case
 * names; any other keyword keeps its own source text. The node's comments move onto the member
 * name, and the expression is written into whichever expression target kind is given.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using Keyword = Miberia.T12Data.Script.Ast.Keyword;
using static Miberia.Snow.Common.NodeCommentsUtils;
using static Miberia.Snow.Common.CommentUtils;

namespace Miberia.Snow.T12ToPython
{
    [Export(ExtensionName.ScriptToPython, typeof(IExtensibleAstDelegate))]
    public class StatusCodeKeyWords : TdBaseTransformAstDelegate<TdsStatusCodeKeyWord, T12ToPythonContext>
    {
        protected override void Transform(TdsStatusCodeKeyWord node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var comments = node.CopyNodeComments();
            // E.g. ErrorLevel becomes "error_level"; an unlisted keyword falls through to its text
            // exactly as written.
            var reference = node.Keyword.Kind switch
            {
                Keyword.ActivityCount => "activity_count",
                Keyword.ErrorCode => "error_code",
                Keyword.ErrorLevel => "error_level",
                Keyword.WarningCode => "warning_code",
                Keyword.SystemReturnCode => "system_return_code",
                _ => node.Keyword.Text,
            };
            // Produces the helper module name followed by a member access to the mapped name, e.g.
            // the module then ".activity_count", with the original comments on the member.
            var expr = PyEmit.Instance.ExprAtomExpr(PyEmit.Instance.SingleAccess(ctx.SnowConvertHelperModuleName)
                                                                        , 
                                                                            PyEmit.Instance.MemberAccessExpr(PyEmit.Instance.Name(reference))
                                                                            .AddOriginalComments(comments));

            // A single slot gets the expression assigned; a sequence gets it appended; any other
            // target receives nothing.
            if (target is IBuilderSlot<PyExpr> exprBuilderSlot)
            {
                exprBuilderSlot.Value = expr;
            }
            else if (target is ISequenceBuilder<PyExpr> exprBuilder)
            {
                exprBuilder.Add(expr);
            }
        }
    }
}
