/*
 * Builds the JavaScript syntax trees for two helper functions that T-SQL code translated to
 * Snowflake calls at run time, and builds the argument lists for calls to them. EXEC splits a
 * statement with sqlsplit and runs each piece inside a try/catch; on failure it records error
 * details through UPDATE_ERROR_VARS_UDF and rethrows. SELECT prefixes its text with "SELECT ",
 * runs it through EXEC, gathers each result column and passes every value to a caller-supplied
 * reducer function. The emitted snippets share plain JavaScript names such as _RS, _ROWS,
 * ROW_COUNT, SQLCODE, binds, stmt, reducers and cols, so renaming one in a single method breaks
 * the snippets that read it.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using System.Collections.Generic;
using static Miberia.Snow.Common.JsHelperGenerator;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Specialises the shared exec helper generator for T-SQL input; every context parameter typed
    /// as an interface is cast to the T-SQL context types, so passing another implementation throws
    /// InvalidCastException.
    /// </summary>
    public class TSqlExecHelperGenerator : ExecHelperGenerator<TSqlToJSContext>
    {
        private static TSqlExecHelperGenerator instance = null;
        /// <summary>
        /// Lazily creates one shared instance on first access and returns it afterwards.
        /// </summary>
        public static TSqlExecHelperGenerator Instance => instance ?? (instance = new TSqlExecHelperGenerator());

        public JSCall CreateExecStatementExpression(string stmt, bool sysExec = false, List<JSExpr> bindings = null)
        {
            return null;
        }

        /// <inheritdoc />
        public override JSExpr ObtainCodeToExecuteInsideExec(SqlCompound node, IEmbeddedStatementContext ctx, out List<IComment> comments)
        {
            comments = null;
            // Delegates to the inherited transformation, which assigns the out comments list; the
            // final null is passed through unchanged.
            return GetExectWithParameterAndVariableTransformation(node, ctx, out comments, null);
        }

        /// <inheritdoc />
        public override JSExpr TransformExpressionToExec(SqlExpr sqlExpr, IToJsContext ctx)
        {
            // The cast requires a TSqlToJSContext; any other IToJsContext fails here.
            return GetExecCallFunction(sqlExpr, (TSqlToJSContext)ctx);
        }

        /// <inheritdoc />
        public override JSExpr GetExecFunctionExpr(JSTry tryCatchBlock)
        {
            // Emits (stmt, binds = [], severity = "16", noCatch = false) => { binds fix-up; for
            // each sqlsplit piece { tryCatchBlock } }. severity defaults to the string "16" and
            // becomes the last bind of the error UDF call in the catch block.
            return Js.ArrowFunction
            (
                Js.ArgList
                (
                    new List<JSExpr> {
                        Js.SingleAccess("stmt"),
                        Js.Assign(
                            Js.SingleAccess("binds"),
                            Js.ArrayLiteral()),
                        Js.Assign(
                            Js.SingleAccess("severity"),
                            Js.Literal("16")),
                        Js.Assign(
                            Js.SingleAccess("noCatch"),
                            Js.SimpleLiteralExpr(JSSimpleLiteral.False)),
                    }
                ),
                Js.Block(Sequence.Create<JSStat>(
                    new List<JSStat>
                    {
                        EmmitBindsStat(),
                        EmitForStmtSplitFilter(tryCatchBlock)
                    })
                )
            );
        }

        /// <inheritdoc />
        public override void TransformNodeToSnow(ref IAst node, IToJsContext context, out IEmbeddedStatementContext embeddedContext)
        {
            // The utility fills a T-SQL-specific embedded context, which is then exposed through
            // the general interface out parameter.
            TSqlToSnowTransformationUtilities.ApplyTransformToSnow(ref node, (TSqlToJSContext)context, out TSqlEmbeddedStatementContext tSqlEmbeddedContext);
            embeddedContext = tSqlEmbeddedContext;
        }

        /// <summary>
        /// Inserts `var SELECT = &lt;arrow function&gt;` at position 0 of the target, then adds the
        /// fixBind and fetch helpers. fixBind is used by EXEC's binds mapping and fetch by the THEN
        /// callback returned from EXEC.
        /// </summary>
        public virtual void EmitSelectHelper(IBuilderSlot target, TSqlToJSContext ctx)
        {
            var selectFunction = GetSelectFunctionExpr();

            var selectVariableAssignment = Js.VarDeclarator(
                Js.Ident("SELECT"),
                selectFunction
            );

            var variableDeclaration = Js.VarStat(Sequence.Create<JSVarDecl, JSComma>(new List<JSVarDecl> { selectVariableAssignment }, null, false));
            TargetUtils.Insert(target, variableDeclaration, 0);
            TransformToJsHelper.Instance.AddFixBindFunction(target, ctx);
            TransformToJsHelper.Instance.AddFetchFunction(target, ctx);
        }

        protected override List<JSExpr> InitializeArgumentListForExecCall(IEmbeddedStatementContext ctx, bool hasBindings, JSSimpleLiteralExpr codeWithBindings)
        {
            var embeddedContext = (TSqlEmbeddedStatementContext)ctx;
            // Assignment operations are passed positionally after the bindings array, so their
            // presence forces that array to be emitted even with no bindings.
            bool checkAssignmentOperation = embeddedContext.AssignmentOperations.Count > 0;

            var args = new List<JSExpr> { codeWithBindings };

            // Example: no bindings and two assignment operations give [code, [bindings], op1,
            // op2]; no bindings and no operations give just [code].
            if (hasBindings || checkAssignmentOperation)
            {
                args.Add(Js.ArrayLiteral(ctx.Bindings));
            }

            if (checkAssignmentOperation)
            {
                AddOperationArguments(ref args, embeddedContext.AssignmentOperations);
            }

            return args;
        }

        protected override JSCall CallExec(JSArgList arguments, IEmbeddedStatementContext ctx)
        {
            var embeddedContext = ((TSqlEmbeddedStatementContext)ctx);
            // Statements that yield a scalar value call the SELECT helper; all others call EXEC,
            // each with the same argument list.
            return Js.Call(Js.SingleAccess(embeddedContext.HasScalarValue ? "SELECT" : "EXEC"), arguments);
        }

        protected override void CreateExec(IBuilderSlot target, TSqlToJSContext ctx)
        {
            // The EXEC body emitted by GetExecFunctionExpr calls sqlsplit, so the SQLSPLIT
            // function is generated into the same target alongside it.
            base.CreateExec(target, ctx);

            // Create SQLSPLIT function
            TSqlFunctionSqlSplitGenerator.Instance.CreateFunctionSqlSplit(target, ctx);
            TSqlToJsTransformationUtilities.Instance.DeclareProcedureVariables(target, ctx);
        }
        
        /// <summary>
        /// Builds the try body: run the statement, then set ROW_COUNT from _RS.getRowCount() and
        /// NUM_ROWS_AFFECTED from _RS.getNumRowsAffected(). The SELECT helper reads ROW_COUNT and
        /// _ROWS after its EXEC call, so it depends on these assignments.
        /// </summary>
        protected override JSBlock GetTryBody()
        {
            var body = GetRSCreateStatement();
            var rowCall = GetRowsExecuteCall();

            var getRowCount = Js.ExprMemberAccess(Js.SingleAccess("_RS"), "getRowCount");
            var callRowCount = Js.Call(getRowCount, Js.ArgList());
            var setRows = Js.ExpressionStat(Js.Assign(Js.SingleAccess("ROW_COUNT"), callRowCount), true);

            var getRowsAffected = Js.ExprMemberAccess(Js.SingleAccess("_RS"), "getNumRowsAffected");
            var call = Js.Call(getRowsAffected, Js.ArgList());
            var setValue = Js.ExpressionStat(Js.Assign(Js.SingleAccess("NUM_ROWS_AFFECTED"), call), true);
            return Js.Block(Sequence.Create(new List<JSStat>{
                        body,
                        rowCall,
                        setRows,
                        setValue,
                        TryReturn()
                    }));
        }

        /// <summary>
        /// Emits `return { THEN: action =&gt; !SQLCODE &amp;&amp; action(fetch(_ROWS)) }`; the
        /// callback runs only when SQLCODE is falsy.
        /// </summary>
        protected virtual JSStat TryReturn()
        {
            var action = Js.SingleAccess("action");
            var isSQLCodeEmpty = Js.Not(Js.SingleAccess("SQLCODE"));
            var fetchCall = Js.Call(Js.SingleAccess("fetch"), Js.ArgList(Js.SingleAccess("_ROWS")));
            var actionCall = Js.Call(action, fetchCall);
            var expression = Js.And(isSQLCodeEmpty, actionCall);
            var callback = Js.ArrowFunction(Js.ArgList(action), expression);
            var then = Js.ObjectLiteral(Js.NameValuePropertyAssignment("THEN", callback));
            return Js.Return(then);
        }

        /// <summary>
        /// Emits `for (let i = 0; i &lt; colCount; i++) cols[i].forEach(value =&gt;
        /// reducers[i](value));`, pairing column i with reducer i.
        /// </summary>
        protected virtual JSStat EmiForVar()
        {
            var zeroLiteralExpr = Js.Literal(0);
            var colCount = Js.SingleAccess("colCount");
            var indexSingleAccess = Js.SingleAccess("i");
            var incrementExpr = Js.Inc(indexSingleAccess);
            var condition = Js.Lt(indexSingleAccess, colCount);
            var cols = Js.SingleAccess("cols");
            var forEachBody = EmitForEachReducer(cols, indexSingleAccess);
            var statements = Js.Block(Js.ExpressionStat(forEachBody));
            return Js.ForVar(VarDeclarationKeyword.Let, "i", zeroLiteralExpr, condition, incrementExpr, statements);
        }

        /// <summary>
        /// Emits `if (colCount == 1) { cols[0].forEach(value =&gt; reducers[0](value)); return
        /// cols[0][0]; }`. For a single column the helper returns the first row's value; with more
        /// columns execution falls through to the loop and returns nothing.
        /// </summary>
        protected virtual JSStat EmitIfColCountOne()
        {
            var colCount = Js.SingleAccess("colCount");
            var condition = Js.Eql(colCount, Js.Literal(1));
            var zeroLiteral = Js.Literal(0);
            var cols = Js.SingleAccess("cols");
            var callForEach = EmitForEachReducer(cols, zeroLiteral);
            var returnResult = Js.Return(
                Js.ExprElementAccess(
                    Js.ExprElementAccess(cols, zeroLiteral), zeroLiteral));
            var body = Js.Block(Js.ExpressionStat(callForEach), returnResult);
            return Js.If(condition, body);
        }

        /// <summary>
        /// Produces `columns[index].forEach(value =&gt; reducers[index](value))`; index may be a
        /// literal or the loop variable i.
        /// </summary>
        protected JSCall EmitForEachReducer(JSSingleAccess columns, JSExpr index)
        {
            var reducers = Js.SingleAccess("reducers");
            var value = Js.SingleAccess("value");
            var arrow = Js.ArrowFunction(Js.ArgList(value), Js.Call(Js.ExprElementAccess(reducers, index), value));
            return Js.Call(Js.ExprMemberAccess(Js.ExprElementAccess(columns, index), "forEach"), Js.ArgList(arrow));
        }

        /// <summary>
        /// Emits `binds = binds ? binds.map(fixBind) : binds;`, so a falsy binds value is left as
        /// it is.
        /// </summary>
        protected virtual JSStat EmmitBindsStat()
        {
            var binds = Js.SingleAccess("binds");
            var argsList = Js.ArgList(Js.SingleAccess("fixBind"));
            var call = Js.Call(Js.ExprMemberAccess(binds, "map"), argsList);
            var cond = Js.Cond(binds, call, binds);
            var bindsExpr = Js.Assign(binds, cond);
            return Js.ExpressionStat(bindsExpr, true);
        }

        /// <summary>
        /// The catch block captures the line from the stack text, copies message, code and state
        /// into MESSAGE_TEXT, SQLCODE and SQLSTATE, logs them through the UDF and rethrows. The
        /// pattern is inside a backtick template literal, so its doubled backslashes reach RegExp
        /// as \d.
        /// </summary>
        protected override JSTry ObtainTryCatchNode(JSBlock tryBlock)
        {
            var newObject = Js.NewObject(
                Js.SingleAccess("RegExp"),
                Js.ArgList(Js.Literal(@"At .*, line (\\d+) position (\\d+)", QuoteType.BackTick))
            );
            var stackTraceRegExpDeclarator = Js.VarStat(VarDeclarationKeyword.Const, Js.VarDeclarator(Js.Ident("rStack"),
                newObject));

            var accessJSErrorMessage = Js.ExprMemberAccess(Js.ExprMemberAccess(Js.SingleAccess("error"), Js.Ident("stackTraceTxt")), Js.Ident("match"));
            var call = Js.Call(accessJSErrorMessage, Js.ArgList(Js.SingleAccess("rStack")));

            // If match finds nothing, the fallback [0, -1] makes stackLine[1] equal -1; otherwise
            // index 1 holds the first capture group, the line number.
            var stackLineDeclarator = Js.VarStat(VarDeclarationKeyword.Const, Js.VarDeclarator(Js.Ident("stackLine"),
                Js.Or(call, Js.ArrayLiteral(Js.Literal(0),
                    Js.Literal(-1)))));

            // MESSAGE_TEXT = error.message.toString()
            var messageTextAccessName = Js.ExprMemberAccess(Js.ExprMemberAccess(Js.SingleAccess("error"), Js.Ident("message")), Js.Ident("toString"));
            var messageErrorToString = Js.Call(messageTextAccessName);
            var messageTextAssign = Js.ExpressionStat(Js.Assign(
                Js.SingleAccess("MESSAGE_TEXT"),
                messageErrorToString), true);
            // SQLCODE = error.code
            var sqlCodeAccessName = Js.ExprMemberAccess(Js.ExprMemberAccess(Js.SingleAccess("error"), Js.Ident("code")), Js.Ident("toString"));
            var sqlCodeCallExpr = Js.Call(sqlCodeAccessName);
            var sqlCodeAssign = Js.ExpressionStat(Js.Assign(
                Js.SingleAccess("SQLCODE"),
                sqlCodeCallExpr), true);
            // SQLSTATE = error.state
            var toUpperString = "SQLSTATE".ToUpper();
            var sqlStateAccessName = Js.ExprMemberAccess(Js.ExprMemberAccess(Js.SingleAccess("error"), Js.Ident("state")), Js.Ident("toString"));
            var sqlStateCallExpr = Js.Call(sqlStateAccessName);
            var sqlStateAssign = Js.ExpressionStat(Js.Assign(
                Js.SingleAccess(toUpperString),
                sqlStateCallExpr), true);
            // CALL UPDATE UDF
            var callUpdateVarsUdf = CreateSnowflakeExecute();
            // THROW ERROR
            var throwException = Js.Throw(Js.SingleAccess("error"));
            // CATCH NODE
            return Js.Try(tryBlock, Js.Catch(Js.Ident("error"), Js.Block(Sequence.Create(
                new List<JSStat>
                {
                    stackTraceRegExpDeclarator,
                    stackLineDeclarator,
                    messageTextAssign,
                    sqlCodeAssign,
                    sqlStateAssign,
                    callUpdateVarsUdf,
                    throwException
                }))));
        }

        /// <summary>
        /// Emits snowflake.execute({ sqlText: "SELECT UPDATE_ERROR_VARS_UDF(?,?,?,?,?,?)", binds:
        /// [...] }). The six placeholders bind positionally to line number, SQLCODE, SQLSTATE,
        /// MESSAGE_TEXT, PROC_NAME and severity, so the SQL text and the array must change
        /// together.
        /// </summary>
        private JSStat CreateSnowflakeExecute()
        {
            var sqlTextPropertyAssignment = Js.NameValuePropertyAssignment("sqlText", Js.Literal("SELECT UPDATE_ERROR_VARS_UDF(?,?,?,?,?,?)", QuoteType.DoubleQuote));
            var bindList = Js.ArrayLiteral(Js.ExprElementAccess(Js.SingleAccess("stackLine"), Js.Literal(1)), Js.SingleAccess("SQLCODE"), Js.SingleAccess("SQLSTATE".ToUpper()), Js.SingleAccess("MESSAGE_TEXT"), Js.SingleAccess("PROC_NAME"), Js.SingleAccess("severity"));
            var bindPropertyAssignament = Js.NameValuePropertyAssignment("binds", bindList);
            var snowflakeExecuteMemberAccess = Js.ExprMemberAccess(Js.SingleAccess("snowflake"), Js.Ident("execute"));
            var snowflakeOptionsObjectLiteral =
                Js.ObjectLiteral(sqlTextPropertyAssignment, bindPropertyAssignament);
            var snowflakeExecuteCall = Js.Call(snowflakeExecuteMemberAccess, Js.ArgList(snowflakeOptionsObjectLiteral));
            return Js.ExpressionStat(snowflakeExecuteCall, true);
        }

        private JSStat EmitForStmtSplitFilter(JSTry tryCatch)
        {
            // sqlsplit receives the whole statement text; each piece it returns is then bound to
            // stmt inside the loop, so the try body always runs one piece at a time.
            var sqlSplitCall = Js.Call(Js.SingleAccess("sqlsplit"), Js.ArgList(Js.SingleAccess("stmt")));
            var forStmt = Js.ForVarOf(Js.Ident("stmt"), sqlSplitCall, Js.Block(Sequence.Create<JSStat>(new List<JSStat> { tryCatch })));
            return forStmt;
        }

        /// <summary>
        /// Emits (sql, binds = [], ...args) =&gt; { ... }. Trailing function arguments are
        /// reducers, one per result column. Example: SELECT(q, [], g, h) leaves reducers = [g, h]
        /// and needs a two-column result; SELECT(q) uses the identity reducer and needs exactly one
        /// column, otherwise it throws.
        /// </summary>
        private JSExpr GetSelectFunctionExpr()
        {
            return Js.ArrowFunction
            (
                Js.ArgList
                (
                    new List<JSExpr> {
                        Js.SingleAccess("sql"),
                        Js.Assign(
                            Js.SingleAccess("binds"),
                            Js.ArrayLiteral()),
                        Js.Spread(Js.SingleAccess("args"))
                    }
                ),
                Js.Block(Sequence.Create<JSStat>(
                    new List<JSStat>
                    {
                        EmitStmtFilter(),
                        EmitReducersAssignment(),
                        EmitArgsSplice(),
                        EmitExecCall(),
                        EmitIfRowCount(),
                        EmitColCountAssign(),
                        EmitIfColCount(),
                        EmitColsDeclaration(),
                        EmitWhileRowsNext(),
                        EmitIfColCountOne(),
                        EmiForVar()
                    })
                )
            );
        }

        /// <summary>
        /// Emits `args = args.splice(0, args.length - reducers.length)`. splice returns the removed
        /// leading elements, so args becomes the values before the reducers. Example: args [5, f]
        /// with reducers [f] becomes [5].
        /// </summary>
        private JSStat EmitArgsSplice()
        {
            var argsSpliceCall = Js.SingleAccess("args");

            var lengthPropertyAccess = Js.ExprMemberAccess(Js.SingleAccess("args"), "length");
            var reducersLength = Js.ExprMemberAccess(Js.SingleAccess("reducers"), "length");
            var expr = Js.Call(Js.ExprMemberAccess(Js.SingleAccess("args"),
                    Js.Ident("splice")), Js.ArgList(Js.Literal(0), Js.Minus(lengthPropertyAccess, reducersLength)));
            return Js.ExpressionStat(Js.Assign(argsSpliceCall, expr));
        }

        /// <summary>
        /// Emits `reducers = reducers.length ? reducers : [value =&gt; value]`, so a call without
        /// function arguments keeps each value unchanged.
        /// </summary>
        private JSStat EmitReducersAssignment()
        {
            var returnSingleAccess = Js.SingleAccess("value");
            var returnFunction = Js.ArrowFunction(Js.ArgList(returnSingleAccess), Js.SingleAccess("value"));
            var returnArrayLiteral = Js.ArrayLiteral(returnFunction);
            var reducersAs = Js.SingleAccess("reducers");

            var cond = Js.Cond(Js.ExprMemberAccess(Js.SingleAccess("reducers"), "length"), Js.SingleAccess("reducers"), returnArrayLiteral);

            var expr = Js.Assign(reducersAs, cond);
            return Js.ExpressionStat(expr);

        }

        /// <summary>
        /// Emits `var reducers = args.filter(i =&gt; i instanceof Function)`; this must come before
        /// the default-reducer and splice steps that read it.
        /// </summary>
        private JSStat EmitStmtFilter()
        {
            var i = Js.SingleAccess("i");
            var function = Js.SingleAccess("Function");
            var instanceOf = Js.InstanceOf(i, function);

            var argsFilterAccess = Js.ExprMemberAccess(Js.SingleAccess("args"), "filter");
            var list = new List<JSExpr>();
            list.Add(Js.ArrowFunction(Js.ArgList(Js.SingleAccess("i")), instanceOf));
            var argumentList = Js.ArgList(list);
            var call = Js.Call(argsFilterAccess, argumentList);


            return Js.VarStat(Js.VarDeclarator(Js.Ident("reducers"), call));
        }

        /// <summary>
        /// Emits EXEC("SELECT " + sql, binds); the result is discarded because SELECT reads the
        /// shared ROW_COUNT and _ROWS set inside EXEC's try body.
        /// </summary>
        private JSStat EmitExecCall()
        {
            var sqlSingleAccess = Js.SingleAccess("sql");
            var binds = Js.SingleAccess("binds");
            var sqlString = Js.Plus(Js.SimpleLiteralExpr("SELECT "), sqlSingleAccess);
            var execSingleAccess = Js.SingleAccess("EXEC");
            var executeCall = Js.Call(execSingleAccess,
                Js.ArgList(sqlString, binds));

            return Js.ExpressionStat(executeCall);
        }

        private JSStat EmitIfRowCount()
        {
            // if (ROW_COUNT < 1)
            var cond = Js.Lt(Js.SingleAccess("ROW_COUNT"), Js.Literal(1));

            // An empty result makes SELECT return undefined before any column checks.
            return Js.If(cond, Js.Return(null)); //{return;}
        }

        private JSStat EmitColCountAssign()
        {
            var access = Js.ExprMemberAccess(Js.SingleAccess("_ROWS"), "getColumnCount");
            var callExpr = Js.Call(access);
            // The column count sizes cols and drives every later loop.
            return Js.VarStat(Js.VarDeclarator(Js.Ident("colCount"), callExpr));
        }

        /// <summary>
        /// Throws when the number of result columns differs from the number of reducers, so each
        /// column always has a reducer.
        /// </summary>
        private JSStat EmitIfColCount()
        {
            //     if (colCount !== reducers.length)
            var reducersLengthAccess = Js.ExprMemberAccess(Js.SingleAccess("reducers"), "length");
            var cond = Js.NotEql(Js.SingleAccess("colCount"), reducersLengthAccess);

            var errorExceptionCtor = Js.SingleAccess("Error");
            var str = Js.SimpleLiteralExpr("Missing arguments results has ${colCount} columns");
            var objExpr = Js.NewObject(errorExceptionCtor, Js.ArgList(str));
            var thr = Js.Throw(objExpr);

            return Js.If(cond, thr);
        }

        /// <summary>
        /// Emits `var cols = Array.from(Array(colCount), () =&gt; [])`; the factory creates a
        /// separate empty array per column. Filling with one shared array would merge all columns.
        /// </summary>
        private JSStat EmitColsDeclaration()
        {
            var arraySingleAccess = Js.SingleAccess("Array");
            var fromArgumentList = Js.ArgList();
            var arrayFunction = Js.ArrowFunction(fromArgumentList, Js.ArrayLiteral());
            var argslist = Js.ArgList(Js.SingleAccess("colCount"));
            var arrayCtorCall = Js.Call(arraySingleAccess, argslist);

            var fromFunctionAccess = Js.ExprMemberAccess(arraySingleAccess, "from");

            var argList = Js.ArgList(arrayCtorCall, arrayFunction);
            var call = Js.Call(fromFunctionAccess, argList);

            return Js.VarStat(Js.VarDeclarator(Js.Ident("cols"), call));
        }

        /// <summary>
        /// Emits `while (_ROWS.next()) for (let i = 0; i &lt; colCount; i++)
        /// cols[i].push(_ROWS.getColumnValue(i + 1));`. Column numbers passed to getColumnValue
        /// start at 1, while cols starts at 0, hence i + 1.
        /// </summary>
        private JSStat EmitWhileRowsNext()
        {
            var colcount = Js.SingleAccess("colCount");
            var colsSingleAccess = Js.SingleAccess("cols");
            var zeroLiteral = Js.Literal(0);
            var iSingleAccess = Js.SingleAccess("i");
            var oneLiteral = Js.Literal(1);
            var add = Js.Plus(iSingleAccess, oneLiteral);
            var next = Js.ExprMemberAccess(Js.SingleAccess("_ROWS"), "next");
            var nextCall = Js.Call(next);

            var getColumnValue = Js.ExprMemberAccess(Js.SingleAccess("_ROWS"), "getColumnValue");
            var argumentList = Js.ArgList(add);
            var builtInCall = Js.Call(getColumnValue, argumentList);

            var elementAccess = Js.ExprElementAccess(colsSingleAccess, iSingleAccess);
            var push = Js.ExprMemberAccess(elementAccess, "push");
            var pushArgList = Js.ArgList(builtInCall);
            var pushCall = Js.Call(push, pushArgList);

            var increment = Js.Inc(Js.SingleAccess("i"));
            var cond = Js.Lt(iSingleAccess, colcount);
            var block = Js.Block(Js.ExpressionStat(pushCall));
            var varDeclaration = Js.ForVar(VarDeclarationKeyword.Let, "i", zeroLiteral, cond, increment, block);

            var whileBlock = Js.Block(varDeclaration);
            return Js.While(nextCall, whileBlock);
        }

        /// <summary>
        /// Appends each operation in order, keeping its position after the bindings array; an empty
        /// list adds nothing.
        /// </summary>
        private void AddOperationArguments(ref List<JSExpr> argumentList, List<JSExpr> operations)
        {
            foreach (var operation in operations)
            {
                argumentList.Add(operation);
            }
        }
    }
}
