/*
 * Translates an error-level script command into calls on the conversion helper module, with one
 * Python call for each severity clause. Transform walks the clauses, and AddSeverity chooses which
 * CreateErrorLevel overload to use from the shape of the error code. Each overload builds a call
 * to set_error_level or set_default_error_level. All the calls go to the target together, and the
 * node's comments are carried only by the first call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsErrorLevelTransformer : TdBaseTransformAstDelegate<TdsErrorLevel, T12ToPythonContext>
    {
        /// <summary>
        /// These names must match functions that exist in the helper module named by the context,
        /// because they are emitted as attribute calls on that module.
        /// </summary>
        private string ErrorLevelFunctionName => "set_error_level";
        private string DefaultErrorLevelFunctionName => "set_default_error_level";
        protected override void Transform(TdsErrorLevel node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var pythonErrorLevelStatements = new List<PyStat>();
            // With no parameters the list stays empty, and AddRange adds nothing to the target.
            if (node.Parameters.HasValue2)
            {
                var comments = CommentUtils.CopyNodeComments(node);
                foreach (var severity in node.Parameters.Value2.SeverityPunctuator)
                {
                    AddSeverity(ctx.SnowConvertHelperModuleName, severity, pythonErrorLevelStatements);
                }
                // Original comments go only on the first emitted call. Nothing is attached if every
                // severity was skipped, since the list is then empty.
                if (pythonErrorLevelStatements.Count > 0)
                    pythonErrorLevelStatements[0] = pythonErrorLevelStatements[0].AddOriginalComments(comments);
            }
            target.AddRange(pythonErrorLevelStatements);
        }

        /// <summary>
        /// A clause missing its severity parameter or its numeric level is dropped silently, so no
        /// call is emitted for it.
        /// </summary>
        private void AddSeverity(string helperName, TdsSeverity severity, List<PyStat> pythonErrorLevelStatements)
        {
            if (!severity.SeverityParameter.HasValue || !severity.N.HasValue)
                return;

            var value = severity.N.Value;
            var severityParameter = severity.SeverityParameter.Value;
            // The tuple cases are checked in order, so Value1 wins over Value3 and Value3 wins
            // over Value2. If none of the three is present, the switch matches nothing and the
            // clause emits no call.
            switch (severityParameter.ErrorCode.HasValue1, severityParameter.ErrorCode.HasValue2, severityParameter.ErrorCode.HasValue3)
            {
                case (true, _, _):
                    pythonErrorLevelStatements.Add(CreateErrorLevel(helperName, severityParameter.ErrorCode.Value1, value));
                    break;
                case (_, _, true):
                    pythonErrorLevelStatements.Add(CreateErrorLevel(helperName, severityParameter.ErrorCode.Value3, value));
                    break;
                case (_, true, _):
                    pythonErrorLevelStatements.Add(CreateErrorLevel(helperName, severityParameter.ErrorCode.Value2.ErrNos.LiteralPunctuator, value));
                    break;
            };
        }
        private PyStat CreateErrorLevel(string helperName, ITdsAtom errNo, TdsLiteral value)
        {
            // int.Parse throws if the level text is not a plain integer, and that stops the whole
            // transform of this node.
            var pythonValue = PyEmit.Instance.SimpleLiteralExpr(PyEmit.Instance.Literal(int.Parse(value.Text), default));
            // A numeric atom such as 3807 with level 12 becomes set_error_level(3807, 12). Any
            // other atom, such as an unknown or default keyword, becomes
            // set_default_error_level(12), and the atom's text is not used.
            if (errNo is TdsLiteral { Kind: T12Data.Script.Ast.LiteralKind.Number })
            {
                var pythonErrorNumber = int.Parse(errNo.Text);
                var pythonErrNo = PyEmit.Instance.SimpleLiteralExpr(PyEmit.Instance.Literal(pythonErrorNumber, default));
                var functionName = ErrorLevelFunctionName;
                return Utilities.CreateFunctionCall(helperName, functionName, pythonErrNo, pythonValue);
            }
            else
            {
                var functionName = DefaultErrorLevelFunctionName;
                return Utilities.CreateFunctionCall(helperName, functionName, pythonValue);
            }
        }
        /// <summary>
        /// Handles a comma-separated list of error numbers. Each literal is parsed to an int in
        /// source order, so "3807, 2580" with level 8 ends up as set_error_level([3807, 2580], 8).
        /// </summary>
        private PyStat CreateErrorLevel(string helperName, Sequence<TdsLiteral, TdsComma> errNos, TdsLiteral value)
        {
            var pythonErrNos = new List<PySimpleLiteralExpr>();
            foreach (var errNo in errNos)
            {
                pythonErrNos.Add(PyEmit.Instance.SimpleLiteralExpr(PyEmit.Instance.Literal(int.Parse(errNo.Text), default)));
            }
            return CreateErrorLevel(helperName, pythonErrNos.ToArray(), int.Parse(value.Text));
        }
        /// <summary>
        /// The numbers are emitted as a Python list literal, so this form has a different first
        /// argument from the single-number call made by the other overload.
        /// </summary>
        private PyStat CreateErrorLevel(string helperName, PySimpleLiteralExpr[] errNos, int value)
        {
            var pythonValue = PyEmit.Instance.SimpleLiteralExpr(PyEmit.Instance.Literal(value, default));
            var pythonErrNos = PyEmit.Instance.ListExpr(PyEmit.Instance.ExprSequence(errNos));
            return Utilities.CreateFunctionCall(helperName, ErrorLevelFunctionName, pythonErrNos, pythonValue);
        }
    }
}
