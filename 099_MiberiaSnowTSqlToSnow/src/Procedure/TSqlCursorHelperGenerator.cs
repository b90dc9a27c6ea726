using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.JsHelperGenerator;
using SnowFlake.Common.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Common.Contracts;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
    [Export(typeof(TSqlCursorHelperGenerator))]
    public class TSqlCursorHelperGenerator : CursorHelperGenerator<TSqlToJSContext, TSqlEmbeddedStatementContext>
    {
        /// <summary>
        /// One transformation provider per generator instance, shared by every cursor statement it
        /// converts.
        /// </summary>
        private readonly IProcedureVariableTransformationProvider procedureVariableTransformationProvider
            = new ProcedureVariableTransformationProvider();

        protected override string StatementObjVar { get; set; } = "statementObj";
        protected override string ResultSetObjVar { get; set; } = "result_set";
        protected override string ResultSetTableVar { get; set; } = "result_set_table";
        protected override string TotalRowCountVar { get; set; } = "total_rows";
        protected override string IsOpenVar { get; set; } = "isOpen";
        protected string RowCountVar { get; set; } = "row_count";

        /// <summary>
        /// Ensure that the cursor helper is only added once per procedure
        /// </summary>
        /// <param name="target"></param>
        /// <param name="ctx"></param>
        public override void AddJsCursorHelper(IBuilderSlot target, TSqlToJSContext ctx)
        {
            // The helper is shared by every cursor in a procedure, so a second request adds
            // nothing.
            if (ctx.HasCursorHelper)
                return;
            base.AddJsCursorHelper(target, ctx);
        }

        /// <summary>
        /// Retrieves the converted query in the cursor declaration staement, and any bound variables as a snowflake string:`{}`
        /// that can be injected into javascript code using the JSLiteral and binds of snomw.execute over the
        /// string: `true-statement`
        /// </summary>
        /// <param name="query"> The cursor declaration statement</param>
        /// <param name="statement"> How it appears in json when injected </param>
        /// <param name="bindings"> Any bound variables</param>
        /// <param name="ctx"></param>
        /// <returns></returns>
        public bool GetCursorNewSelectStatementAndBinds(IAst query, out JSExpr statement, out JSExpr bindings, TSqlToJSContext ctx)
        {
            bindings = Js.ArrayLiteral();

            // Guards to prevent code-versions that have not encountered this transformation
            // from failing.
            var convertedNode = query;
            statement = Js.Null();
            // The second overload is used only when the transformation to the target dialect
            // succeeds. Otherwise false is returned with the default outputs.
            if (TSqlToSnowTransformationUtilities.ApplyTransformToSnow(ref convertedNode, ctx, out var embeddedContext))
            {
                return this.GetCursorNewSelectStatementAndBinds(ref convertedNode, embeddedContext, out statement, out bindings, ctx);
            }

            return false;
        }

        public bool GetCursorNewSelectStatementAndBinds(ref IAst convertedNode, TSqlEmbeddedStatementContext embeddedContext, out JSExpr statement, out JSExpr bindings, TSqlToJSContext ctx)
        {
            bindings = Js.ArrayLiteral();

            // Guards to prevent code-versions that have not encountered this transformation
            // from failing.
            statement = Js.Null();
            if (convertedNode is not null)
            {

                // Select Operation -> BinaryQuery.
                var finalSelectCompound = GetSelectOrSetOperation(ref convertedNode);
                if (finalSelectCompound != null)
                {
                    if (embeddedContext.Bindings.Count > 0)
                    {
                        // Binds are wrapped in an arrow function so the bound variables are read
                        // when it is called, not when the cursor is declared. Without any binds,
                        // the empty array set above is kept.
                        bindings = Js.ArrowFunction(Js.ArgList(), Js.ArrayLiteral(embeddedContext.Bindings));
                    }

                    // A node that is not a SqlCompound falls back to an empty statement instead of
                    // failing.
                    var inlineQuery = finalSelectCompound as SqlCompound ?? TSqlEmit.Instance.EmptyStat();
                    // A backtick literal keeps the pretty-printed, possibly multi-line query valid
                    // as a single JavaScript string.
                    statement = Js.Literal(CommonUtils.PrettyPrint(inlineQuery, embeddedContext.CurrentFileLocator, true, false, embeddedContext.ItemInstance).Trim(), QuoteType.BackTick);
                    return true;
                }
            }
            // On false, statement stays a JS null and bindings stays an empty array, so callers
            // always receive initialised out values.
            return false;
        }
        protected override JSParamList CreateCursorParameterList()
        {
            return Js.ParamList(Js.Param(Js.Ident("stmt")), Js.Param(Js.Ident("binds")));
        }

        protected override List<JSStat> CreateCursorHelperBody()
        {
            // This list fixes the order in which the helper's members appear in the generated
            // body.
            return new List<JSStat> {
                CreateCursorProperties(),
                CreateCursorCurrent(),
                CreateCursorOpen(),
                CreateCursorRows(),
                CreateCursorFetchStatus(),
                CreateCursorFetchNext(),
                CreateCursorInto(),
                CreateCursorClose(),
                CreateCursorDeallocate()
            };
        }

        /// <summary>
        /// CURSOR.OPEN Method Body. Confirms that the cursor can be opened, adds the parameters to the
        /// converted query. Additionally, it uses error handling to raise an error with the code and
        /// message of the failure
        /// </summary>
        /// <returns></returns>
        protected override JSBlock CreateCursorOpenBody()
        {
            // Order matters here: binds are evaluated and fixed before the statement is built and
            // executed. isOpen and row_count are set only after execution succeeds, so a failed
            // OPEN leaves them unchanged.
            var bodyStatements = new List<JSStat> { UseUsingParams(), EvaluateBinds(), FixBinds(), EvaluateStmt(), AssignStmtObj(), AssignResultSetObj(), AssignTotalRowCount(), AssignBooleanLiteral(IsOpenVar, true), AssignIntegerLiteral(RowCountVar, 0) };

            // Syntax Tree for assigning fallback error message to be thrown
            var errorPropertyAccess = Js.ExprMemberAccess(Js.SingleAccess("error"), Js.Ident("code"));
            var errorMessageAccss = Js.ExprMemberAccess(Js.SingleAccess("error"), Js.Ident("message"));
            // Any failure inside OPEN is re-raised through RAISE with the error's code, the
            // literal "error" and its message.
            var errorJSCall = Js.Call(Js.SingleAccess("RAISE"), Js.ArgList([
                errorPropertyAccess,
                Js.Literal("error"),
                errorMessageAccss
            ]));
            var raiseErrorStatement = Js.ExpressionStat(errorJSCall);


            // try: statement execution; catch: catch error and throw error message
            var tryStatement = Js.Try(
                    Js.Block(bodyStatements),
                    Js.Catch(
                        Js.Ident("error"),
                        Js.Block(raiseErrorStatement)
                    )
                );
            // Returning this lets calls be chained on the cursor after OPEN.
            return Js.Block(tryStatement, Js.Return(Js.SingleAccess("this")));
        }

        protected override JSParamList CreateOpenParameters()
        {
            return Js.ParamList(Js.Param(Js.Ident("usingParams")));
        }

        protected JSStat CreateCursorFetchStatus()
        {
            return CreateCursorMethod("FETCH_STATUS", CreateFetchStatusBody(), Js.ParamList());
        }

        protected JSStat CreateCursorFetchNext()
        {
            return CreateCursorMethod("FETCH_NEXT", CreateFetchNextBody(), Js.ParamList());
        }

        protected JSStat CreateCursorDeallocate()
        {
            return CreateCursorMethod("DEALLOCATE", CreateDeallocateBody(), Js.ParamList());
        }
        protected JSStat CreateCursorRows()
        {
            return CreateCursorMethod("CURSOR_ROWS", CreateCursorRowsBody(), Js.ParamList());
        }
        protected JSBlock CreateCursorRowsBody()
        {
            return Js.Block(Js.Return(Js.SingleAccess(TotalRowCountVar)));
        }

        /// <summary>
        /// Fetch status is based on whether the current row_count has been reached
        /// the maximum count or not, such that additional rows exist to be fetched.
        /// </summary>
        /// <returns></returns>
        protected JSBlock CreateFetchStatusBody()
        {
            // row_count starts at 0 on OPEN and grows once per successful FETCH_NEXT, so this
            // stays true while no more rows have been fetched than total_rows. With 3 rows, it is
            // still true after the third fetch (3 >= 3).
            var fetchStatusReturn = Js.Return(Js.GtEq(Js.SingleAccess(TotalRowCountVar), Js.SingleAccess(RowCountVar)));

            return Js.Block(fetchStatusReturn);
        }

        /// <summary>
        /// The T-SQL cursor's fetch is its FETCH_NEXT.
        /// </summary>
        protected override JSBlock CreateFetchBody() => CreateFetchNextBody();

        /// <summary>
        /// Retrieve the current row and increment the row count when a row was fetched.
        /// </summary>
        /// <returns></returns>
        protected JSBlock CreateFetchNextBody()
        {
            // Reset the result set for it not to be iterated
            var resetCurrent = ResetSelfRes();

            // self.RES = fetch(...)
            var fetchSelfResStat = Js.ExpressionStat(Js.Assign(
                SelfResSingleAccess(),
                Js.Call(
                    Js.SingleAccess("fetch"),
                    [
                        Js.SingleAccess(TotalRowCountVar),
                        Js.SingleAccess(ResultSetObjVar),
                        Js.SingleAccess(StatementObjVar)
                    ]
                )
            ));

            // if (self.RES) { row_count++ }
            var incrementRowCount = Js.If(SelfResSingleAccess(), Js.ExpressionStat(Js.Inc(Js.SingleAccess(RowCountVar))));

            // The caller gets a truthy value only when a row exists and passes the length check.
            // The INTO form of FETCH depends on this.
            var returnStatement = Js.Return(Js.And(SelfResSingleAccess(), FetchSelfResLengthCheck()));

            return Js.Block(resetCurrent, fetchSelfResStat, incrementRowCount, returnStatement);
        }

        protected JSBlock CreateDeallocateBody()
        {
            // Emits this.CURRENT = self = undefined, which drops the current row and the self
            // reference in one statement.
            var clearCurrent = Js.ExpressionStat(Js.Assign(
                Js.ExprMemberAccess(Js.SingleAccess("this"), "CURRENT"),
                Js.Assign(Js.SingleAccess("self"), Js.SingleAccess("undefined"))
            ));

            return Js.Block(clearCurrent);
        }

        protected override JSBlock CreateCursorCloseBody()
        {
            // The order matters only for the last entry: "undefined" must stay last, because it is
            // the value every other variable receives, so CLOSE resets them all in one statement.
            var variableNames = new List<string>
            {
                 IsOpenVar,
                 RowCountVar,
                 ResultSetTableVar,
                 TotalRowCountVar,
                 ResultSetObjVar,
                 StatementObjVar,
                 "undefined"
            };

            var buildingCursorCloseStatementChain = BuildAssignSingleAccessChain(variableNames);

            return Js.Block(Js.ExpressionStat(buildingCursorCloseStatementChain));
        }

        protected JSAssign BuildAssignSingleAccessChain(List<string> variableNames)
        {
            var size = variableNames.Count;
            return BuildAssignChain(variableNames, 0, size);
        }

        private JSAssign BuildAssignChain(List<string> variableNames, int index, int size)
        {
            // Builds a right-nested chain where every name but the last is assigned the next one,
            // so [a, b, c] gives a = (b = c) and all names end up holding the last entry's value.
            // The list needs at least two names; with fewer, the indexing runs past its end.
            if (size == 2 || index + 2 == size)
            {
                return Js.Assign(Js.SingleAccess(variableNames[index]), Js.SingleAccess(variableNames[index + 1]));
            }
            else
            {
                return Js.Assign(Js.SingleAccess(variableNames[index]),
                            BuildAssignChain(variableNames, ++index, size));
            }
        }

        /// <summary>
        /// Performs: CURSOR.CLOSE()
        /// </summary>
        /// <param name="node"></param>
        /// <param name="target"></param>
        /// <param name="ctx"></param>
        public void TransformSqlCursorClose(SqlCloseStatement node, IBuilderSlot target, ToJsContext ctx)
        {
            // Get if any commentes
            List<IComment> comments = CommentUtils.ExtractAndPruneComments(ref node);

            // the snow variable name that was declared as a cursor
            var variableName = procedureVariableTransformationProvider.TransformName((node.Value as SqlCloseStatementName).Name, ctx);

            // Call methods of CLOSE -> final statement
            var jsCall = Js.ExpressionStat(Js.Call(Js.ExprMemberAccess(Js.SingleAccess(variableName), "CLOSE"), []));

            // Add comments to base statement
            jsCall = NodeCommentsUtils.CommentAsJs(comments, jsCall);

            target.Add(jsCall);

            // Do not continue visiting children
            ctx.Visitor.SkipChildren();
        }

        public void TransformSqlCursorOpen(SqlOpenStatement node, IBuilderSlot target, ToJsContext ctx)
        {
            // Get if any commentes
            List<IComment> comments = CommentUtils.ExtractAndPruneComments(ref node);

            // the snow variable name that was declared as a cursor
            var variableName = procedureVariableTransformationProvider.TransformName(node.CursorName, ctx);

            // OPEN is emitted with no arguments, so usingParams is undefined inside the generated
            // OPEN.
            var arglist = Js.ArgList(); // () args null

            // Call methods of OPEN -> final statement
            var jsCall = Js.ExpressionStat(Js.Call(Js.ExprMemberAccess(Js.SingleAccess(variableName), Js.Ident("OPEN")), arglist));

            // Add comments to base statement
            jsCall = NodeCommentsUtils.CommentAsJs(comments, jsCall);

            target.Add(jsCall);
        }

        public void TransformSqlCursorFetch(SqlFetchStatement node, IBuilderSlot target, ToJsContext ctx)
        {
            var leftComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);

            // Into variable list
            List<JSExpr> jsIdentArguments = [];

            // the snow variable name that was declared as a cursor
            var variableName = procedureVariableTransformationProvider.TransformName(((SqlFetchName)node.FetchTarget).Name, ctx);

            if (node.Action.HasValue)
            {
                // Any action other than INTO fails this cast with an exception.
                var action = (SqlFetchStatementInto)node.Action.Value;

                // Evaluate "INTO"
                foreach (SqlArgument intoArg in action.Into.Arguments)
                {
                    // if Into argument references an atsign variable but is locak then we need to use the original name
                    if (intoArg.Expr is SqlSingleNameExpr singleNameExpr)
                    {
                        // mark the variable as visited
                        singleNameExpr.MarkTransformation(ctx);
                        // Locals and parameters are referenced in upper case in the generated
                        // code. Any other name is kept exactly as written.
                        jsIdentArguments.Add(Js.SingleAccess(SymbolUtils.IsLocalOrParameterSymbol(singleNameExpr, ctx.SymbolResolver) ? singleNameExpr.Name.Text.ToUpper(): singleNameExpr.Name.Text));
                    }
                    // else - if IntoArgument is an @ variable assume it comes from dyanmic procedure creation
                    else if (intoArg.Expr is TSqlAtNameExpr intoAtNameExpr)
                    {
                        // @-variables go through the same name transformation used for the cursor
                        // variable.
                        jsIdentArguments.Add(Js.SingleAccess(procedureVariableTransformationProvider.TransformName(intoAtNameExpr, ctx)));
                    }
                }

                // Emits CURSOR.FETCH_NEXT() && ([a, b] = CURSOR.INTO()). The && short-circuit
                // means the target variables are only assigned when a row was fetched, so they
                // keep their earlier values at the end of the result set.
                var fetchStatementInto = NodeCommentsUtils.AddOriginalComments(
                    Js.ExpressionStat(
                        Js.And(Js.Call(
                                Js.ExprMemberAccess(Js.SingleAccess(variableName), Js.Ident("FETCH_NEXT")))
                            , Js.Assign(Js.ArrayLiteral(jsIdentArguments),
                            Js.Call(Js.ExprMemberAccess(Js.SingleAccess(variableName), Js.Ident("INTO"))))
                        )
                ), leftComments);

                target.Add(fetchStatementInto);
                return;
            }

            // Evaluate FETCH without parameters
            var fetchStatement = NodeCommentsUtils.AddOriginalComments(Js.ExpressionStat(
                    Js.Call(Js.ExprMemberAccess(Js.SingleAccess(variableName), Js.Ident("FETCH_NEXT")))
                ), leftComments);

            target.Add(fetchStatement);
        }

        public void TransformSqlCursorFetchStatus(TSqlAtNameExpr node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            // Get if any commentes
            var comments = CommentUtils.ExtractAndPruneComments(ref node);

            // Call methods of FETCH_STATUS -> final statement
            var jsCall = Js.ExpressionStat(
                    Js.Call(
                        Js.ExprMemberAccess(
                            Js.SingleAccess(ctx.CursorName),
                                    Js.Ident("FETCH_STATUS")
                        )));

            // Add comments to base statement
            jsCall = NodeCommentsUtils.CommentAsJs(comments, jsCall);

            target.Add(jsCall);
        }

        public void TransformSqlCursorDeallocate(TSqlDeallocate node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            // Unlike the other cursor statements, comments attached to DEALLOCATE are not carried
            // into the output.
            var variableName = procedureVariableTransformationProvider.TransformName(node.CursorName, ctx);
            var expr = Js.Call(
                                Js.ExprMemberAccess(Js.SingleAccess(variableName), Js.Ident("DEALLOCATE")));

            var stm = Js.ExpressionStat(expr);
            target.Add(stm);
        }
    }
}
