/*
 * Builds JavaScript syntax trees for a stored procedure translated from SQL: procedure-level
 * variable declarations, the CompareDates and INTO helper functions, statements that hold SQL text
 * and run it, and bindings for output parameters. Most methods take an IBuilderSlot and append to
 * it through TargetUtils. The declaration methods insert at index 0, so their output lands above
 * code added earlier. Two context flags, HasResultSetVariables and HasProcedureVariables, make the
 * matching declaration methods return early once they have run for that context.
 * AddOutputParametersToAssignmentStatement ties the parts together: it matches call arguments to
 * OUT parameters, registers CreateInto as the "INTO" helper and emits the parsed INTO binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenletia.Common.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools;
using JSArgumentType = Zenletia.JavaScript.AST.JSArgumentList;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Holds no per-call state of its own; anything that must persist between calls lives on the
    /// context objects passed in.
    /// </summary>
    public class TdToJsTransformationUtilities
    {
        /// <summary>
        /// Shared instance, also used to hand CreateInto to the helpers manager as a method
        /// reference.
        /// </summary>
        public static TdToJsTransformationUtilities Instance
        {
            get { return TdToJsTransformationUtilities.instance; }
        }

        /// <summary>
        /// Static emitters used by every method; JSEmit.Instance is used directly in many places as
        /// well.
        /// </summary>
        protected static TransformToJsEmitter Emitter { get; } = TransformToJsEmitter.Instance;
        protected static JSEmit Js { get; } = JSEmit.Instance;
        private static TdToJsTransformationUtilities instance = new TdToJsTransformationUtilities();
        /// <summary>
        /// Emits "var procname = &lt;procedure name&gt;" followed by "var temptable_prefix,
        /// tablelist = []", then asks InsertTempFunctionGenerator to add its declaration, all
        /// appended in that order.
        /// </summary>
        public void AddJsResultSetVariables(IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            if (ctx.HasResultSetVariables)
            {
                return;
            }

            var procname = ctx.ProcedureName;
            var stmtProc = JSEmitExt.VarStat(Js, Js.VarDeclarator(Js.Ident("procname"), Js.VarInit(JSEmitExt.Literal(Js, procname))));
            var stmtVars = JSEmitExt.VarStat(Js, Js.VarDeclarator(Js.Ident("temptable_prefix"), null),
                JSEmitExt.VarDeclarator(Js, Js.Ident("tablelist"), Js.ArrayLiteral(null)));

            TargetUtils.Add(target, stmtProc);
            TargetUtils.Add(target, stmtVars);

            InsertTempFunctionGenerator.Instance.AddInsertTempDeclaration(target, ctx);
            // The flag is set only after everything is emitted; a second call for the same context
            // then returns at the guard instead of declaring the variables twice.
            ctx.HasResultSetVariables = true;
        }

        /// <summary>
        /// Wraps the exec expression for a SQL statement in an expression statement, attaches any
        /// comments the generator returns, and appends it to the target.
        /// </summary>
        public void AddJsStatementCheckingParameters(ISqlCompound node, IBuilderSlot target, T12EmbeddedStatementContext ctx, Dictionary<CommentPos, List<IComment>> originalComments = null, string catchExecFunction = null)
        {
            // The tags must be merged into originalComments before the generator receives them, so
            // that the marker comments surround the emitted statement.
            if (TransformToJsEmitter.GenerateStoredProcedureTags)
            {
                AddStoredProcedureTags(node, ref originalComments);
            }

            var lst = TdExecHelperGenerator.Instance.GetExectWithParameterAndVariableTransformation(node, ctx, out var commentsList, originalComments, ctx.IsErrorHandler, catchExecFunction);

            var expr = Js.ExpressionStat(lst, true);
            // The generator may return no comments, in which case the statement is added bare.
            if (commentsList != null)
            {
                expr = NodeCommentsUtils.CommentAsJs(commentsList, expr);
            }

            TargetUtils.Add(target, expr);
        }

        /// <summary>
        /// Resolves the called procedure and, if it has OUT or INOUT arguments or dynamic result
        /// sets, emits an INTO binding listing them. An unresolved procedure produces no output.
        /// </summary>
        public void AddOutputParametersToAssignmentStatement(SqlCall node, IBuilderSlot target, T12ToJsTransformerContext ctx, Sequence<SqlArgumentBase, SqlComma> arguments)
        {
            var procedureSymbol = ctx.SymbolResolver.GetSymbol<TdProcedureSymbol>(node.RoutineInvocation.RoutineName, true);
            if (procedureSymbol == null)
            {
                return;
            }
            bool hasDynamicResultSets = procedureSymbol.NumberOfDynamicResultSets > 0;

            // An argument count that differs from the parameter count yields an empty list, yet
            // dynamic result sets are still added below. Example: three parameters, a call with
            // two arguments and one dynamic result set gives ["resultset"], so a binding is still
            // emitted.
            var outputParameterNamesList = GetOutputParameters(procedureSymbol, arguments);

            /// If the procedure contains DYMANIC RESULT SET we need to add it as a Binding
            if (hasDynamicResultSets)
            {
                outputParameterNamesList.Add("resultset");
            }

            if (outputParameterNamesList.Count > 0)
            {
                // Registers CreateInto under the name "INTO" so the helpers manager can emit the
                // INTO helper function this binding depends on.
                ctx.HelpersManager.AddHelperAdderMethod<ToJsContext>("INTO", Instance.CreateInto);

                var bindings = new List<JSExpr>();
                // Each name becomes a plain identifier access, in parameter order, with
                // "resultset" last when present.
                outputParameterNamesList.ForEach(item =>
                {
                    bindings.Add(Js.SingleAccess((JSIdent)item));
                });

                SelectIntoTransformer.Instance.TransformToParsedInto(target, bindings);
            }
        }

        /// <summary>
        /// Adds the performance review comments.
        /// </summary>
        /// <param name="node">The node.</param>
        public void AddPerformanceReviewComments(SqlStat node, T12ToJsTransformerContext ctx, List<IComment> commentsNeeded, Sequence<ISqlStatement> stats)
        {
            // Statements that are not TdStat give a null embedded statement and are skipped by the
            // type checks.
            foreach (var statement in stats)
            {
                var tdStat = statement as TdStat;
                var embeddedStat = tdStat?.Stat;
                
                // One review comment is added for each INSERT, DELETE or UPDATE found, so two
                // inserts give two comments.
                if (embeddedStat is SqlInsertStatement ||
                   embeddedStat is TdDelete ||
                   embeddedStat is TdUpdateStatement)
{
// The issue is processed against the enclosing node, not the individual statement that matched.
string reviewMessage = ctx.EwiManager.ProcessEWI(node, ctx, IssueName.BpReview);
                    commentsNeeded.Add(Js.BlockComment(reviewMessage));
                }
            }
        }

        /// <summary>
        /// Returns a declarator whose name is the first token of the statement name in upper case,
        /// bound to an identifier taken from the first token of the variable. Example: statement s1
        /// with variable v gives the declarator S1 bound to v.
        /// </summary>
        public JSVarDeclarator BuildPrepareBindVariable(SqlName statementName, SqlStatementVariable statementVariable)
        {
            var varName = statementVariable.GetStart().Text;
            var js = JSEmit.Instance.SingleAccess((JSIdent)varName);
            return Js.VarDeclarator((JSIdent)statementName.GetStart().Text.ToUpper(), js);
        }

        /// <summary>
        /// Builds "const CompareDates = (value1, value2) =&gt; { ... }" and inserts it at index 0
        /// of the target, so the function is declared ahead of code that calls it.
        /// </summary>
        public void CreateCompareDates(IBuilderSlot target)
        {
            var value1time = "value1Time";
            var value2time = "value2Time";

            var value1timeVar = JSEmit.Instance.SingleAccess((JSIdent)value1time);
            var value2timeVar = JSEmit.Instance.SingleAccess((JSIdent)value2time);

            var value1 = Js.SingleAccess((JSIdent)"value1");
            var value2 = Js.SingleAccess((JSIdent)"value2");

            var value1getTime = JSEmit.Instance.Call(JSEmit.Instance.ExprMemberAccess(value1, (JSIdent)"getTime"));
            var value2getTime = JSEmit.Instance.Call(JSEmit.Instance.ExprMemberAccess(value2, (JSIdent)"getTime"));

            var statementNull = JSEmitExt.Null(JSEmit.Instance);

            JSEmit emit = Js;
            Sequence<JSExpr, JSComma> argumentSequence = Sequence.Create<JSExpr, JSComma>(new List<JSExpr>() { value1, value2 }, null, false);
            JSArgList arguments = emit.ArgList(argumentSequence);

            // Each time constant is "value && value.getTime() || null", so a null argument becomes
            // null instead of calling getTime on it.
            var statement = JSEmit.Instance.VarStat(VarDeclarationKeyword.Const,
                       new JSVarDecl[1] { JSEmit.Instance.VarDeclarator((JSIdent)value1time, JSEmit.Instance.VarInit(JSEmit.Instance.Or(
                           JSEmit.Instance.And(value1, value1getTime), statementNull))) });

            var statement2 = JSEmit.Instance.VarStat(VarDeclarationKeyword.Const,
                       new JSVarDecl[1] { JSEmit.Instance.VarDeclarator((JSIdent)value2time, JSEmit.Instance.VarInit(JSEmit.Instance.Or(
                           JSEmit.Instance.And(value2, value2getTime), statementNull))) });

            // When both arguments equal null, the function returns null before any comparison.
            var statementNullFirst = JSEmit.Instance.And(JSEmit.Instance.Eql(value1, statementNull), JSEmit.Instance.Eql(value2, statementNull));
            var statementReturnZeroFirst = JSEmit.Instance.Return(statementNull, true);
            var ifStatementNullFirst = JSEmit.Instance.If(statementNullFirst, statementReturnZeroFirst);

            // Inner branch of the result: -1 when value1Time is less than value2Time, otherwise 0.
            var whenStatementLtSecond = JSEmit.Instance.Cond(JSEmit.Instance.Lt(value1timeVar, value2timeVar), JSEmitExt.Literal(JSEmit.Instance, (-1L)), JSEmitExt.Literal(JSEmit.Instance, 0L));
            // Result is 1 when value1Time is greater, then falls through to the inner conditional.
            // Example: times 5 and 3 give 1, 3 and 5 give -1, and 4 and 4 give 0.
            var returnStatementFirst = JSEmit.Instance.Return(
                JSEmit.Instance.Cond(JSEmit.Instance.Gt(value1timeVar, value2timeVar), JSEmitExt.Literal(JSEmit.Instance, 1L), whenStatementLtSecond));

            JSBlock jsBlock = JSEmit.Instance.Block((Sequence<JSStat>)new JSStat[4]
            {
                statement,
                statement2,
                ifStatementNullFirst,
                returnStatementFirst
            });
            JSArrowFunction body = JSEmit.Instance.ArrowFunction(arguments, jsBlock);

            var myVar = JSEmit.Instance.VarDeclarator((JSIdent)"CompareDates", JSEmit.Instance.VarInit(body));
            TargetUtils.Insert(target, JSEmitExt.VarStat(JSEmit.Instance, myVar), 0);
        }

        /// <summary>
        /// Emits "const INTO = (ROW_COUNT, _ROWS, _RS) =&gt; fetch(ROW_COUNT, _ROWS, _RS)". The
        /// same argument list object serves as both the parameters and the call arguments. The
        /// fetch helper is then added to the same target.
        /// </summary>
        public void CreateInto(IBuilderSlot target, ToJsContext ctx)
        {
            JSArgList argumentsRow = Js.ArgList(Js.SingleAccess((JSIdent)"ROW_COUNT"), Js.SingleAccess((JSIdent)"_ROWS"), Js.SingleAccess((JSIdent)"_RS"));
            JSArrowFunction body = JSEmit.Instance.ArrowFunction(argumentsRow, (Choice<JSExpr, JSBlock>)Js.Call(Js.SingleAccess((JSIdent)"fetch"), argumentsRow));
            var varDeclarators = JSEmit.Instance.VarStat(VarDeclarationKeyword.Const, JSEmitExt.VarDeclarator(JSEmit.Instance, Js.Ident("INTO"), body));

            TargetUtils.Add(target, varDeclarators);
            TransformToJsHelper.Instance.AddFetchFunction(target, ctx);
        }

        /// <summary>
        /// Appends "var sql_stmt = &lt;printedNode&gt;" followed by an exec statement. Only the two
        /// sequence builder types are handled; any other target receives nothing.
        /// </summary>
        public void CreateJSStatementAndExecute(IAst node,
            IBuilderSlot target,
            T12ToJsTransformerContext ctx,
            JSEmit js,
            string printedNode,
            Dictionary<CommentPos, List<IComment>> originalComments = null)
        {
            // Original comments, when supplied, are attached to the sql_stmt declaration rather
            // than to the exec call.
            JSVarStat varStat = originalComments != null ?
                NodeCommentsUtils.AddOriginalComments(
                    Emitter.CreateVarStat("sql_stmt", JSEmitExt.Literal(Js, printedNode)), originalComments) :
                Emitter.CreateVarStat("sql_stmt", JSEmitExt.Literal(Js, printedNode));
            JSStat stat = JSEmit.Instance.ExpressionStat(TdExecHelperGenerator.Instance.CreateExecStatementExpression(), true);
            if (target is ISequenceBuilder<IJSProgramElement> programElSeq)
            {
                programElSeq.Add(varStat);
                programElSeq.Add(stat);
            }
            else if (target is ISequenceBuilder<JSStat> statSeq)
            {
                statSeq.Add(varStat);
                statSeq.Add(stat);
            }
        }

        /// <summary>
        /// Returns the statements instead of adding them to a target, so the caller decides where
        /// they go.
        /// </summary>
        public List<JSStat> CreateJSStatementExecute(SqlCompound node,
            AstLocatorToken locator,
            bool sysExec = false,
            string sysExecNameExpr = "",
            bool shouldBeWithoutExecute = false,
            bool shouldAddCreateStatement = true,
            IDecorable itemInstance = null)
        {
            var js = JSEmit.Instance;
            // Comments are cut from the node before pretty printing, which keeps them out of the
            // query string. They are then reattached to the first emitted statement.
            var originalComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            string query = CommonUtils.PrettyPrint(node, locator, decorated: itemInstance);
            JSStat stat;
            JSStat statRes = null;
            string resultVariable = string.Empty;
            List<JSStat> statementsList = new();

            // A system exec emits only the exec call built from sysExecNameExpr, with no query
            // variable.
            if (sysExec)
            {
                stat = js.ExpressionStat(TdExecHelperGenerator.Instance.CreateExecStatementExpression(sysExecNameExpr, true), true);
                stat = NodeCommentsUtils.CommentAsJsDictionary(originalComments, stat);
            }
            else
            {
                // With shouldAddCreateStatement false the exec result variable name is empty and
                // the query is declared as "query" instead of "sql_stmt".
                resultVariable = shouldAddCreateStatement ? "stmt" : "";
                stat = js.ExpressionStat(TdExecHelperGenerator.Instance.CreateExecStatementExpression(resultVariable), true);

                JSVarStat jsVarStat = Emitter.CreateVarStat(shouldAddCreateStatement ? "sql_stmt" : "query", js.VarInit(JSEmitExt.Literal(js, query)));

                jsVarStat = NodeCommentsUtils.CommentAsJsDictionary(originalComments, jsVarStat);

                // Prepared only for the shouldBeWithoutExecute case: declares stmt from a
                // create-statement call that does not run the query.
                statRes = Emitter.CreateVarStat("stmt", TransformToJsHelper.Instance.BuildSnowFlakeCreateStatementWithoutExecute(resultVariable));

                statementsList.Add(jsVarStat);
            }

            // Without shouldAddCreateStatement the list holds only the query declaration, or is
            // empty for a system exec. Otherwise the query declaration is followed by either the
            // exec statement or the non-executing stmt declaration.
            if (shouldAddCreateStatement)
            {
                statementsList.Add(shouldBeWithoutExecute ? statRes : stat);
            }

            return statementsList;
        }

        /// <summary>
        /// Returns a one-element list holding the exec-wrapped code produced by
        /// TdExecHelperGenerator, with its comments attached.
        /// </summary>
        public List<JSStat> CreateJSStatementExecuteRes(SqlCompound node, T12EmbeddedStatementContext ctx)
        {
            var lst = TdExecHelperGenerator.Instance.ObtainCodeToExecuteInsideExec(node, ctx, out var commentsList);

            var expr = Js.ExpressionStat(lst, true);
            expr = NodeCommentsUtils.CommentAsJs(commentsList, expr);

            List<JSStat> listStats = new() { expr };

            return listStats;
        }

        /// <summary>
        /// Inserts "EXIT_HANDLER_EX = new Error("EXIT_HANDLER")" at index 0 so the error object
        /// exists before any handler code refers to it.
        /// </summary>
        public void DeclarateExitHandlerException(IBuilderSlot target)
        {
            var varer = Js.VarDeclarator((JSIdent)"EXIT_HANDLER_EX", Js.NewObject(Js.SingleAccess((JSIdent)"Error"), Js.ArgList(Js.SimpleLiteralExpr("EXIT_HANDLER"))));
            var vars = JSEmitExt.VarStat(JSEmit.Instance, varer);
            TargetUtils.Insert(target, vars, 0);
        }

        public void DeclareCompareDatesFunction(IBuilderSlot target)
        {
            CreateCompareDates(target);
        }

        /// <summary>
        /// Declares, in a single var statement inserted at index 0, the runtime state that the
        /// generated code reads and writes. SQLCODE and ACTIVITY_COUNT start at 0, SQLSTATE at
        /// "00000", _OUTQUERIES at an empty array, and DYNAMIC_RESULTS at the context value. The
        /// remaining names start undefined.
        /// </summary>
        public void DeclareProcedureVariables(IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            if (ctx.HasProcedureVariables)
            {
                return;
            }

            JSEmit emit = Js;
            Sequence<JSVarDecl, JSComma> declSeq = Sequence.Create<JSVarDecl, JSComma>(new List<JSVarDecl>()
            {
                Js.VarDeclarator((JSIdent)"_RS", null),
                Js.VarDeclarator((JSIdent)"ROW_COUNT", null),
                Js.VarDeclarator((JSIdent)"_ROWS", null),
                Js.VarDeclarator((JSIdent)"MESSAGE_TEXT", null),
                JSEmitExt.VarDeclarator(Js, Js.Ident("SQLCODE"), JSEmitExt.Literal(Js, 0L)),
                JSEmitExt.VarDeclarator(Js, Js.Ident("SQLSTATE".ToUpper()), JSEmitExt.Literal(Js, "00000", QuoteType.DoubleQuote)),
                Js.VarDeclarator((JSIdent)"ERROR_HANDLERS", null),
                JSEmitExt.VarDeclarator(Js, Js.Ident("ACTIVITY_COUNT"), JSEmitExt.Literal(Js, 0L)),
                Js.VarDeclarator((JSIdent)"INTO", null),
                JSEmitExt.VarDeclarator(Js, Js.Ident("_OUTQUERIES"), Js.ArrayLiteral(null)),
                JSEmitExt.VarDeclarator(Js, Js.Ident("DYNAMIC_RESULTS"), JSEmitExt.Literal(Js, ctx.DynamicResults))
            }, null, false);

            JSVarStat vars = JSEmitExt.VarStat(emit, declSeq);
            // Set before insertion; later calls for this context skip the whole declaration.
            ctx.HasProcedureVariables = true;

            TargetUtils.Insert(target, vars, 0);
        }

        /// <summary>
        /// Keeps the text before the first "(": "DECIMAL(10,2)" gives "DECIMAL", and a type without
        /// a parenthesis is returned whole.
        /// </summary>
        public string RemovePrecision(string type)
        {
            return type.Split('(')[0];
        }

        /// <summary>
        /// Wraps the concatenation node in an embedded transformer and dynamic SQL data, then
        /// delegates the JavaScript generation to the shared dynamic SQL helper; the helper's out
        /// value is discarded.
        /// </summary>
        public void TransformConcatenationNode(SqlExpr node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            var embeddedTransformer = new TdEmbeddedTransformer<T12ToJsTransformerContext>(ctx, node);
            var transformerData = new DynamicSqlTransformerToJs<T12ToJsTransformerContext, T12ToSnowReplacerContext>
                (node, ctx, ctx.EwiManager, embeddedTransformer);

            DynamicSqlTransformationHelper<CollectDynamicTdInfoContext>.TransformConcatenationNode(
                target, out _, transformerData, true);
        }

        /// <summary>
        /// Adds a pair of marker line comments, such as "&lt;SQL_SELECT" before and
        /// "SQL_SELECT!&gt;" after, for the listed statement kinds. Other kinds leave the
        /// dictionary untouched.
        /// </summary>
        private void AddStoredProcedureTags(ISqlCompound node, ref Dictionary<CommentPos, List<IComment>> originalComments)
        {
            LineComment startComment = null;
            LineComment endComment = null;

            switch (node)
            {
                case SqlSelect:
                    startComment = Js.LineComment("<SQL_SELECT");
                    endComment = Js.LineComment("SQL_SELECT!>");
                    break;
                case SqlCreateTable:
                    startComment = Js.LineComment("<SQL_CREATE");
                    endComment = Js.LineComment("SQL_CREATE!>");
                    break;
                case SqlInsertStatement:
                    startComment = Js.LineComment("<SQL_INSERT");
                    endComment = Js.LineComment("SQL_INSERT!>");
                    break;
                case SfDelete:
                    startComment = Js.LineComment("<SQL_DELETE");
                    endComment = Js.LineComment("SQL_DELETE!>");
                    break;
                case SqlUpdateStatement:
                    startComment = Js.LineComment("<SQL_UPDATE");
                    endComment = Js.LineComment("SQL_UPDATE!>");
                    break;
                case TdDropTable:
                    startComment = Js.LineComment("<SQL_DROP");
                    endComment = Js.LineComment("SQL_DROP!>");
                    break;
                case SqlMergeStatement:
                    startComment = Js.LineComment("<SQL_MERGE");
                    endComment = Js.LineComment("SQL_MERGE!>");
                    break;
            }

            // The dictionary is created on demand and handed back through ref. Dictionary.Add
            // throws if the caller's dictionary already holds a BeforeAst or AfterAst entry.
            if (startComment != null)
            {
                if (originalComments == null)
                {
                    originalComments = new Dictionary<CommentPos, List<IComment>>();
                }

                originalComments.Add(CommentPos.BeforeAst, new List<IComment>() { startComment });
                originalComments.Add(CommentPos.AfterAst, new List<IComment>() { endComment });
            }
        }
        /// <summary>
        /// Gets the output parameters from the procedure symbol. If the arguments list does not match the number of parameters, an empty list is returned.
        /// </summary>
        /// <param name="procedureSymbol"></param>
        /// <param name="callArguments"></param>
        /// <returns></returns>
        private List<string> GetOutputParameters(TdProcedureSymbol procedureSymbol, Sequence<SqlArgumentBase, SqlComma> callArguments)
        {
            // Matches parameters to call arguments by position and returns the upper-cased names
            // of the arguments passed to OUT or INOUT parameters. Example: parameters (a IN, b
            // OUT, c INOUT) called with (1, x, y) give ["X", "Y"].
            var outputParameterNamesList = new List<string>();
            var parameterNamesList = procedureSymbol.ParametersNameList;

            // A null argument sequence also fails this test, because the null Count never equals
            // the parameter count, so the result is empty.
            if (parameterNamesList.Count != callArguments?.Count)
            {
                return outputParameterNamesList;
            }

            // Starts at -1 because it is incremented before use, which gives the first parameter
            // index 0.
            var index = -1;
            foreach (var param in procedureSymbol.GetParameters(SqlSymbolKeyFactory.Instance))
            {
                index++;
                switch (param.Mode)
                {
                    case ParameterModeKind.Out:
                    case ParameterModeKind.InOut:
                        // Only a simple name can receive an output value; an argument given as a
                        // literal or expression yields null and is skipped.
                        var paramName = (((SqlArgument)callArguments[index])?.Expr as SqlSingleNameExpr)?.Name.Text.ToUpper();
                        if (paramName != null)
                        {
                            outputParameterNamesList.Add(paramName);
                        }
                        break;
                }
            }
            return outputParameterNamesList;
        }
    }
}
