/*
 * Converts script-level statements into Python AST nodes for the "Script->Python" pipeline. For a
 * using-request modifier, each inner SQL statement is converted by the T12-to-Snow orchestrator
 * and wrapped in an execute call. Those calls follow an assignment of a helper "using" call that
 * carries column names, types and a row count. Inside a repeat block the assignment and the
 * execute calls are grouped under a position check. A width statement becomes an Export call named
 * after the width keyword. RunStatUtils builds a helper "readrun" call for a file path and a
 * for-loop that calls eval on each item that call yields.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Python.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToPython;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsUsingStatementTransformer : TdBaseTransformAstDelegate<ISqlTopLevelStatement, T12ToPythonContext>
    {

        protected override bool IsApplicable(ISqlTopLevelStatement delegator, T12ToPythonContext context)
        {
            // Applicability is limited to TdUsingRequestModifier nodes, which lets the later `as`
            // casts in this class treat the node as that type.
            return delegator is TdUsingRequestModifier;
        }

        protected override void Transform(ISqlTopLevelStatement node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var statements = CreateExecuteStatements(node, target, ctx);

            // Inside a repeat, rows_to_read comes from ssc_repeat_value rather than 1. The
            // assignment is inserted at index 0, so in the generated block it runs before the
            // executes, and the whole block runs only when ssc_repeat_position equals 0.
            if (ctx.GetParents().HasOfType<TdsRepeat>(ctx))
            {
                var assignment = CreateAssignment(node, ctx, "ssc_repeat_value");
                statements.Insert(0, assignment);
                var if2 = Py.If2(
                     Py.Eq(
                         Py.SingleAccess((PyName)( "ssc_repeat_position")),
                        Py.SingleAccess((PyName)( "0"))),
                     Py.Block(statements));

                target.Add(if2);
            }
            else
            {
                // Outside a repeat the row count is the literal 1, and the assignment is added to
                // the target ahead of the execute statements in their original order.
                var assignment = CreateAssignment(node, ctx, "1");
                target.Add(assignment);
                foreach (var statement in statements)
                {
                    target.Add(statement);
                }
            }
        }

        private PyAssignment2 CreateAssignment(ISqlTopLevelStatement node, T12ToPythonContext ctx, string rowsToRead = "1")
        {
            var model = PyEmit.Instance;
            var usingStatement = node as TdUsingRequestModifier;
            // Comments are cut from the node here and reattached to the helper call below, so they
            // appear once in the output, on the using call.
            var comments = CommentUtils.CutNodeComments(ref usingStatement, ctx.EmbeddedCommentsBehavior);
            var variables = GetVariables(usingStatement);
            // The rows_to_read keyword argument follows all column arguments; with two columns the
            // call gets four positional literals, then rows_to_read.
            variables.Add(PyEmit.Instance.SimpleArgument(PyEmit.Instance.SingleAccess((PyName)("rows_to_read")), PyEmit.Instance.AssignExpr(rowsToRead)));
            var snowExpressionUsing = NodeCommentsUtils
                .AddOriginalComments(
                    Utilities.CreateFunctionCall(
                        ctx.SnowConvertHelperModuleName,
                        "using",
                        Py.ArgumentList(variables.ToArray())), comments);

            var ssc = PyEmit.Instance.Name("using");
            var singleS = PyEmit.Instance.SingleAccess(ssc);

            // The cast assumes CreateFunctionCall returned an expression statement; its inner
            // expression becomes the right side of `using = ...`.
            return PyEmit.Instance.Assignment2(singleS, ((PyExprStat)snowExpressionUsing).Expr);
        }

        private List<PySimpleArgument> GetVariables(TdUsingRequestModifier node)
        {
            List<PySimpleArgument> result = new();
            // Each column adds two positional literal arguments, its dotted name first and then
            // its pretty-printed data type, so the order of pairs matches the column order.
            foreach (TdUsingRequestModifierColumn column in node.ColumnElements)
            {
                string name = column.Name.GetName(NameFormat.Dots);
                string type = column.DataType?.PrettyPrint();
                PySimpleLiteralExpr pySimpleLiteralExprName = PyEmit.Instance.SimpleLiteralExpr((PyLiteral)name);
                PySimpleLiteralExpr pySimpleLiteralExprDataType = PyEmit.Instance.SimpleLiteralExpr((PyLiteral)type);
                result.Add(PyEmit.Instance.SimpleArgument(pySimpleLiteralExprName, null));
                result.Add(PyEmit.Instance.SimpleArgument(pySimpleLiteralExprDataType, null));
            }
            return result;
        }

        private List<PyStat> CreateExecuteStatements(ISqlTopLevelStatement node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var statements = new List<PyStat>();
            TdUsingRequestModifier usingStatement = node as TdUsingRequestModifier;
            foreach (ISqlStatement stat in usingStatement.StatementRequest)
            {
                // Each inner statement is converted separately, and the converted tree is embedded
                // as a compound expression in an execute call that passes the using parameter.
                var orchestrator = ExecuteT12Orchestator(stat, ctx);
                var executeStatement = Utilities.CreateExecuteStatementWithUsingParameter(
                    PyEmit.Instance.EmbededExpr(orchestrator as ICompound),
                    ctx);
                statements.Add(executeStatement);
            }
            return statements;
        }

        private IAst ExecuteT12Orchestator(ISqlStatement stat, T12ToPythonContext context)
        {
            IAst ast = stat;
            // Execute takes the tree by ref and may replace the node, so the returned value is
            // whatever `ast` holds after the call.
            new Miberia.Snow.T12ToSnow.T12ToSnowOrchestrator(context.T12ToSnowReplacerContext).Execute(ref ast, context);
            return ast;
        }
    }

    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsWidthTransfomer : TdBaseTransformAstDelegate<TdsWidth, T12ToPythonContext>
    {
        protected override void Transform(TdsWidth node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var parameters = new PyExpr[]
            {
                PyEmit.Instance.SimpleLiteralExpr(PyEmit.Instance.Literal(Convert.ToInt32(node.N.Text))),
            };
            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            // The lowercased width keyword text becomes the function name, called with "Export" in
            // the module position.
            var fileExportCall = NodeCommentsUtils.AddOriginalComments(Utilities.CreateFunctionCall("Export", node.Width.Text.ToLower(), parameters), comments);
            target.Add(fileExportCall);
        }
    }

    [Export]
    public class RunStatUtils
    {
        private readonly IEwiProcessor ewiProcessor;

        [ImportingConstructor]
        public RunStatUtils(IEwiProcessor ewiProcessor)
        {
            this.ewiProcessor = ewiProcessor; 
        }

        public PyFor2 GetNewNode(TdsStat node, PyStat function, T12ToPythonContext ctx)
        {
            // The given statement must be an expression statement; its expression is the iterable
            // of the generated loop `for statement in ...`.
            var blockExpr = new PyExpr[]
            {
                ((PyExprStat)function).Expr
            };

            PyExprSequence pyExprSequence = PyEmit.Instance.ExprSequence(blockExpr);
            var statementVar = PyEmit.Instance.Name("statement");
            var statementSingle = PyEmit.Instance.SingleAccess(statementVar);
            var args = new PyExpr[]
            {
                statementSingle
            };

            var block = CreateBody(args);

            return PyEmit.Instance.For2(statementSingle, pyExprSequence, block);
        }

        public PyStat CreateFunctionCall(string path, T12ToPythonContext ctx, string skip = null)
        {
            var arguments = new List<PyExpr>()
            {
                PyEmit.Instance.SingleAccess((PyName)($"fr\"{path.Trim('"')}\""))
            };

            // The skip argument is appended as raw text `skip=<value>` only when a value is given;
            // otherwise readrun receives just the path.
            AddFunctionCallArgument(ref arguments, "skip",skip);

            return Utilities.CreateFunctionCall(ctx.SnowConvertHelperModuleName, "readrun", arguments.ToArray());
        }

        private void AddFunctionCallArgument(ref List<PyExpr> arguments, string name, string value) 
        {
            if (value != null) 
            {
                arguments.Add(PyEmit.Instance.SingleAccess((PyName)(name + "=" + value)));
            }
        }

        private PyBlock CreateBody(PyExpr[] arguments = null)
        {
            // A null module name yields a bare eval call over the loop variable.
            var functionCall = Utilities.CreateFunctionCall(null, "eval", arguments);
            return PyEmit.Instance.Block(functionCall);
        }
    }   
}
