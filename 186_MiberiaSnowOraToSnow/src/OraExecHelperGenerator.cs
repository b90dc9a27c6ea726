/*
 * Builds the JavaScript syntax tree for the Oracle flavour of the EXEC helper, and the EXEC(...)
 * calls that invoke it. Call sites pretty-print a SQL compound into a backtick template literal
 * and append the bindings as an array. When bindings exist but dependencies are missing, they also
 * produce a missing-references EWI comment. The helper is an anonymous function (stmt, binds,
 * opts) whose only statement is a try block. That block normalizes binds and opts, runs the base
 * body, updates the SQL cursor flags, and returns raw rows, a scalar, a record or a collection
 * depending on opts and the row count; the catch forwards the error to RAISE. CreateExec also
 * registers the shared fetch, getRow and getObj helpers that the generated code calls by name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Contexts;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    public class OraExecHelperGenerator : PostFixExecHelperGenerator<OraToJsContext>
    {
        private static OraExecHelperGenerator instance;

        /// <summary>
        /// Created on the first read of Instance and reused on every later read.
        /// </summary>
        public static OraExecHelperGenerator Instance => instance ?? (instance = new OraExecHelperGenerator());

        #region Diferent implementation in MsSql

        /// <summary>
        /// Produces EXEC(`sql`) or EXEC(`sql`, [bindings]). Any EWI line comment goes into the
        /// comments out parameter, not onto the returned call, so the caller must place it. A
        /// binding list that is null or empty counts as no bindings, and then no array argument is
        /// added.
        /// </summary>
        public JSExpr GetExectWithParameterAndVariableTransformation(SqlCompound node, IEmbeddedStatementContext ctx, out List<IComment> comments, Dictionary<CommentPos, List<IComment>> originalComments = null)
        {
            var bindings = ctx.Bindings;
            var hasBindings = bindings != null && bindings.Count != 0;

            comments = new List<IComment>();
            // The EWI is only emitted for Oracle embedded contexts, because it needs OriginalNode
            // from OraEmbeddedStatementContext.
            if (hasBindings && ctx.StatementHasMissingDependencies && ctx is OraEmbeddedStatementContext oraCtx)
            {
                var message = ctx.EwiManager.ProcessEWI(oraCtx.OriginalNode, oraCtx, IssueName.NameMissingReferences);
                comments.Insert(0, JsHelperGenerator.Js.LineComment(message));
            }

            var compound = node;
            var stmtResult = CommonUtils.PrettyPrint(compound, ctx.CurrentFileLocator, true, false, ctx.ItemInstance);
            // Backslash-escaped single quotes become SQL doubled quotes. For example, 'it\'s' is
            // rewritten as 'it''s'.
            stmtResult = stmtResult.Replace("\\'", "''").Trim();
            // Backticks are escaped so they cannot end the template literal. For example, a`b
            // becomes a\`b inside the generated `...` string.
            stmtResult = stmtResult.Replace("`", "\\`").Trim();
            var literal = JsHelperGenerator.Js.Literal(stmtResult, QuoteType.BackTick);
            List<JSExpr> argumentList = new List<JSExpr> { literal };
            if (hasBindings)
            {
                argumentList.Add(JsHelperGenerator.Js.ArrayLiteral(ctx.Bindings));
            }

            // Passes only the caller's original comments to the call; the EWI comments stay in the
            // out list.
            return EmitExecStatement(argumentList, originalComments);
        }

        #endregion

        /// <summary>
        /// Wraps the arguments in a comma-separated list and calls the global EXEC identifier. For
        /// example, a literal plus a bindings array gives EXEC(`...`, [..]). The original comments
        /// are attached to the call node.
        /// </summary>
        public JSCall EmitExecStatement(List<JSExpr> argumentList, Dictionary<CommentPos, List<IComment>> originalComments = null)
        {
            var jsArgList = JsHelperGenerator.Js.ArgList(Sequence.Create<JSExpr, JSComma>(argumentList));
            var jsCall = JsHelperGenerator.Js.Call(
                   JsHelperGenerator.Js.SingleAccess("EXEC"), jsArgList
            );
            jsCall = jsCall.AddOriginalComments(originalComments);

            return jsCall;
        }

        /// <summary>
        /// Variant that returns the EWI message as a plain string, or null when there is none. It
        /// does not rewrite \' quotes, and it accepts a null context, in which case there are no
        /// bindings and no EWI.
        /// </summary>
        public JSCall GetExecWithBindingsAndIntoVariables(SqlCompound node, ICompound originalNode, OraEmbeddedStatementContext ctx, out string comments, Dictionary<CommentPos, List<IComment>> originalComments = null)
        {
            comments = null;
            var hasBindings = false;
            if (ctx != null)
            {
                // A null Bindings gives a null comparison, which is false, so hasBindings stays
                // false.
                hasBindings = ctx.Bindings?.Count > 0;
                if (hasBindings && ctx.StatementHasMissingDependencies)
                {
                    comments = ctx.EwiManager.ProcessEWI(originalNode, ctx, IssueName.NameMissingReferences);
                }
            }
          
            // Trimming happens after the backtick escaping, on the value passed to the literal.
            var stmtResult = CommonUtils.PrettyPrint(node, ctx?.CurrentFileLocator, decorated:ctx?.ItemInstance);
            stmtResult = stmtResult.Replace("`", "\\`");
            var literal = JsHelperGenerator.Js.Literal(stmtResult.Trim(), QuoteType.BackTick);
            List<JSExpr> argumentList = new List<JSExpr> { literal };
            if (hasBindings)
            {
                argumentList.Add(JsHelperGenerator.Js.ArrayLiteral(ctx?.Bindings));
            }

            var calledFunction = JsHelperGenerator.Js.SingleAccess("EXEC");
            return JsHelperGenerator.Js.Call(calledFunction, JsHelperGenerator.Js.ArgList(argumentList)).AddOriginalComments(originalComments);
        }

        #region impl FunctionExpr
        /// <summary>
        /// Yields EXEC(...)[0], taking the first element of whatever the EXEC call returns, so an
        /// expression can use a single value.
        /// </summary>
        public JSExpr GetExecFirstElement(SqlExpr node, OraToJsContext ctx)
        {
            var execCallFn = GetExecCallFunction(node, ctx);
            var jsExprElementAccess = JsHelperGenerator.Js.ExprElementAccess(execCallFn, JsHelperGenerator.Js.Literal(0));
            return jsExprElementAccess;
        }
        #endregion

        #region impl SqlStatements
        public bool IsUserDefinedFunction(SqlExpr node, OraToJsContext ctx)
        {
            // True only for a SqlFunctionExpr whose name the symbol resolver knows as a function.
            return node is SqlFunctionExpr funcExpr && ctx.SymbolResolver.IsFunction(funcExpr.GetNodeName());
        }
        #endregion

        #region Oracle Specific
        /// <summary>
        /// Delegates without original comments, so the returned call carries only what the
        /// statement printing produced.
        /// </summary>
        public override JSExpr ObtainCodeToExecuteInsideExec(SqlCompound node, IEmbeddedStatementContext ctx, out List<IComment> comments)
        {
            return GetExectWithParameterAndVariableTransformation(node, ctx, out comments);
        }

        /// <summary>
        /// The HasFetch flag keeps the var fetch declaration from being added more than once to the
        /// same context's helpers.
        /// </summary>
        private void AddFetchFunction(ToJsPostfixContext ctx)
        {
            if (ctx.HasFetch) return;
            ctx.HelpersManager.AddHelperStatement(CreateFetch(), true);
            ctx.HasFetch = true;
        }

        /// <summary>
        /// Anonymous function taking (stmt, binds, opts) whose body holds just the given try/catch.
        /// The generated code reads and reassigns these three parameters by name.
        /// </summary>
        public override JSExpr GetExecFunctionExpr(JSTry tryCatchBlock)
        {
            var parameterList = JsHelperGenerator.Js.ParamList(
              JsHelperGenerator.Js.Param("stmt"),
              JsHelperGenerator.Js.Param("binds"),
              JsHelperGenerator.Js.Param("opts")
              );
            return JsHelperGenerator.Js.FunctionExpr(null, null, parameterList,
                    JsHelperGenerator.Js.Block(Sequence.Create<JSStat>(tryCatchBlock))
                );
        }

        /// <summary>
        /// Replaces the caller's node with the Snowflake-transformed compound. The context is cast
        /// with as, so a context of another type reaches the utility as null.
        /// </summary>
        public override void TransformNodeToSnow(ref IAst node, IToJsContext context, out IEmbeddedStatementContext embeddedContext)
        {
            OraEmbeddedStatementContext embedded;
            node = OraToSnowTransformationUtils.TransformNodeToSnow(node as SqlCompound, context as OraToJsContext, out embedded);
            embeddedContext = embedded;
        }

        /// <summary>
        /// The context is cast with as; a context that is not OraToJsContext is passed on as null.
        /// </summary>
        public override JSExpr TransformExpressionToExec(SqlExpr sqlExpr, IToJsContext ctx)
        {
            return GetExecFirstElement(sqlExpr, ctx as OraToJsContext);
        }

        #region OraToJsStatements impl

        protected override bool ShouldUseExecCall(SqlExpr oldExpr, IAst newNode, OraToJsContext ctx)
        {
            // The && short-circuit guarantees oldExpr is a SqlFunctionExpr before the cast. The
            // result is true only when the rewritten node is still an expression and the
            // function's target transformation is ToSsProcedure.
            return newNode is SqlExpr && IsUserDefinedFunction(oldExpr, ctx) && FunctionConvertedToProcedures((SqlFunctionExpr)oldExpr, ctx);
        }

        protected override void CreateExec(OraToJsContext context)
        {
            // The base EXEC comes first. Then fetch, getRow, getObj, the procedure variables and
            // the implicit SQL cursor are declared, because the generated INTO,
            // BULK_INTO_COLLECTION and cursor code refer to them by name.
            base.CreateExec(context);
            AddFetchFunction(context);
            TransformToJsHelper.Instance.AddGetRowFunction(context);
            TransformToJsHelper.Instance.AddGetObjFunction(context);
            OraToJsProcedureUtils.DeclareProcedureVariables(context);
            OraToJsCursorUtils.DeclareProcedureSQLImplicitCursor(context);
        }

        protected override JSBlock GetTryBody()
        {
            // Appends to a copy of the base statements. The order matters at run time: the
            // opts.row === 2 early return precedes the INTO and BULK_INTO_COLLECTION declarations,
            // which must be assigned before the final if calls them.
            var tryBlockStatements = base.GetTryBody().Stats.ToList();

            // Inserts the binds/opts normalization at positions 0 and 1, ahead of every base
            // statement.
            GetArgumentsValidation(tryBlockStatements);

            tryBlockStatements.Add(UpdateSqlCursor());
            tryBlockStatements.Add(CheckSecondOptsRowCase());
            tryBlockStatements.Add(GetIntoClause());
            tryBlockStatements.Add(GetBulkIntoCollection());
            // Last statement of the try. When the row count is 0 it does nothing, and because the
            // try is the function's only statement, EXEC then returns undefined.
            tryBlockStatements.Add(GetIfInto());

            return JsHelperGenerator.Js.Block(tryBlockStatements);
        }

        /// <summary>
        /// The catch passes error.code, error.name and error.message to RAISE as three separate
        /// arguments.
        /// </summary>
        protected override JSTry ObtainTryCatchNode(JSBlock tryBlock)
        {
            var errAccess = JsHelperGenerator.Js.SingleAccess("error");
            var errCode = JsHelperGenerator.Js.ExprMemberAccess(errAccess, JsHelperGenerator.Js.Ident("code"));
            var errName = JsHelperGenerator.Js.ExprMemberAccess(errAccess, JsHelperGenerator.Js.Ident("name"));
            var errMessage = JsHelperGenerator.Js.ExprMemberAccess(errAccess, JsHelperGenerator.Js.Ident("message"));
            var arglst = JsHelperGenerator.Js.ArgList(errCode, errName, errMessage);
            var raiseCall = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.SingleAccess("RAISE"), arglst);
            return JsHelperGenerator.Js.Try(
                    tryBlock,
                    JsHelperGenerator.Js.Catch(
                        JsHelperGenerator.Js.Ident("error"),
                        JsHelperGenerator.Js.Block(
                            Sequence.Create<JSStat>(
                                JsHelperGenerator.Js.ExpressionStat(raiseCall)
                            )
                        )
                    )
                );
        }

        /// <summary>
        /// Registers generators under the names IS_NULL and fixBind, so the helpers manager can
        /// emit those helpers from OraToJsProcedureUtils.
        /// </summary>
        protected override void AddFixBindFunction(OraToJsContext ctx)
        {
            ctx.HelpersManager.AddHelperGenerator("IS_NULL", OraToJsProcedureUtils.EmitIsNullHelper);
            ctx.HelpersManager.AddHelperGenerator<OraToJsContext>("fixBind", OraToJsProcedureUtils.AddFixBindFunction);
        }
        #endregion
        #endregion

        #region Template

        /// <summary>
        /// Puts the missing-references EWI at index 0 so it precedes any comments already in the
        /// list. Nothing happens without bindings or with a non-Oracle context.
        /// </summary>
        protected override void HandleBindingsWithMissingDependencies(ICompound node, IEmbeddedStatementContext ctx, List<IComment> comments, bool hasBindings)
        {
            if (hasBindings && ctx.StatementHasMissingDependencies && ctx is OraEmbeddedStatementContext oraCtx)
            {
                var message = ctx.EwiManager.ProcessEWI(oraCtx.OriginalNode, oraCtx, IssueName.NameMissingReferences);
                comments.Insert(0, JsHelperGenerator.Js.LineComment(message));
            }
        }

        /// <summary>
        /// The error-handler argument takes precedence, so catchExecFunction is ignored when
        /// isErrorHandler is true. When neither applies, argumentList is left unchanged.
        /// </summary>
        protected override void AddArgumentsToExecCall(bool isErrorHandler, string catchExecFunction, bool hasBindings, List<JSExpr> argumentList)
        {
            if (isErrorHandler)
            {
                AddErrorHandlerToArguments(argumentList);
            }
            else if (catchExecFunction != null)
            {
                AddCatchExecToArguments(catchExecFunction, argumentList);
            }

        }

        #endregion

        #region postfix creation

        /// <summary>
        /// var fetch = (_RS, _ROWS, fmode) => _RS.getRowCount() && _ROWS.next() && (fmode ? getObj : getRow)(_ROWS) || (fmode ? new Object() : []);
        /// </summary>
        /// <returns></returns>
        private JSStat CreateFetch()
        {
            // Traced for one row: getRowCount() is 1 and next() is true. With fmode truthy the
            // result is getObj(_ROWS); with fmode falsy it is getRow(_ROWS). With zero rows, or if
            // the row helper returns a falsy value, the || yields a new Object or [] instead.
            var _RS = JsHelperGenerator.Js.SingleAccess("_RS");
            var _ROWS = JsHelperGenerator.Js.SingleAccess("_ROWS");
            var fmode = JsHelperGenerator.Js.SingleAccess("fmode");
            var arglst = JsHelperGenerator.Js.ArgList(_RS, _ROWS, fmode);
            var rowCountCall = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.ExprMemberAccess(_RS, JsHelperGenerator.Js.Ident("getRowCount")));
            var nextCall = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.ExprMemberAccess(_ROWS, JsHelperGenerator.Js.Ident("next")));
            var getRowCall = JsHelperGenerator.Js.Call(
                    JsHelperGenerator.Js.Nested(
                        JsHelperGenerator.Js.Cond(fmode, JsHelperGenerator.Js.SingleAccess("getObj"), JsHelperGenerator.Js.SingleAccess("getRow"))
                    ),
                    _ROWS
                );
            var emptyResult = JsHelperGenerator.Js.Nested(
                    JsHelperGenerator.Js.Cond(fmode, JsHelperGenerator.Js.NewObject(JsHelperGenerator.Js.SingleAccess("Object"), JsHelperGenerator.Js.ArgList()), JsHelperGenerator.Js.ArrayLiteral())
                );
            return JsHelperGenerator.Js.VarStat(
                    JsHelperGenerator.Js.VarDeclarator(
                        JsHelperGenerator.Js.Ident("fetch"),
                        JsHelperGenerator.Js.VarInit(
                            JsHelperGenerator.Js.ArrowFunction(
                                arglst,
                                JsHelperGenerator.Js.Or(
                                    JsHelperGenerator.Js.And(
                                        JsHelperGenerator.Js.And(rowCountCall, nextCall),
                                        getRowCall
                                    ),
                                    emptyResult
                                )
                            )
                        )
                    )
                );
        }

        private bool FunctionConvertedToProcedures(SqlFunctionExpr node, OraToJsContext ctx)
        {
            var name = node.GetNodeName();
            // A function name missing from the dictionary yields false.
            return ctx.UserDefinedFunctionTargetTransformation.TryGetValue(name, out var transformation) && transformation == FunctionTargetTransformation.ToSsProcedure;
        }
        #endregion

        #region New To Snow Migration Already done in Mssql

        /// <summary>
        /// Add the next to script
        /// 
        /// binds = !(arguments[1] instanceof Array) && (opts = arguments[1]) && [] || binds || [];
        /// opts = opts || new Object();
        /// </summary>
        /// <param name="statList"></param>
        private void GetArgumentsValidation(List<JSStat> statList)
        {
            // Traces of the generated code. EXEC(s, {row:1}) sets opts to {row:1} and binds to [].
            // EXEC(s, [5]) keeps binds = [5]. EXEC(s) leaves arguments[1] undefined; the
            // assignment is falsy, so binds falls back to binds || [], which is [].
            var args1 = JsHelperGenerator.Js.ExprElementAccess(JsHelperGenerator.Js.SingleAccess("arguments"), JsHelperGenerator.Js.Literal(1));
            var isBindsArrayExpr = JsHelperGenerator.Js.Not(JsHelperGenerator.Js.InstanceOf(args1, JsHelperGenerator.Js.SingleAccess("Array")));

            var assignOpts = JsHelperGenerator.Js.Assign(JsHelperGenerator.Js.SingleAccess("opts"), args1);
            var emptyBindCase = JsHelperGenerator.Js.And(isBindsArrayExpr,
                    JsHelperGenerator.Js.And(assignOpts, JsHelperGenerator.Js.ArrayLiteral())
                );
            var joinBindValidation = JsHelperGenerator.Js.Or(emptyBindCase, JsHelperGenerator.Js.Or(JsHelperGenerator.Js.SingleAccess("binds"), JsHelperGenerator.Js.ArrayLiteral()));
            var setBinds = JsHelperGenerator.Js.Assign(JsHelperGenerator.Js.SingleAccess("binds"), joinBindValidation);

            var rowValidation = JsHelperGenerator.Js.Assign(JsHelperGenerator.Js.SingleAccess("opts"),
                    JsHelperGenerator.Js.Or(JsHelperGenerator.Js.SingleAccess("opts"), JsHelperGenerator.Js.NewObject(JsHelperGenerator.Js.SingleAccess("Object"), JsHelperGenerator.Js.ArgList()))
                );
            // Both statements run before the base statements, so every later read sees binds as an
            // array and opts as an object.
            statList.Insert(0, JsHelperGenerator.Js.ExpressionStat(setBinds, true));
            statList.Insert(1, JsHelperGenerator.Js.ExpressionStat(rowValidation, true));
        }

        /// <summary>
        /// if (opts.sql !== 0) {
        ///    var isSelect = stmt.toUpperCase().trimStart().startsWith("SELECT");
        ///    var affectedRows = isSelect ? _RS.getRowCount() : _RS.getNumRowsAffected();
        ///    SQL.FOUND = affectedRows != 0;
        ///    SQL.NOTFOUND = affectedRows == 0;
        ///    SQL.ROWCOUNT = affectedRows;
        ///}
        /// </summary>
        /// <returns></returns>
        private JSStat UpdateSqlCursor()
        {
            // Because opts defaults to {}, opts.sql is normally undefined, which is !== 0, so the
            // cursor update runs. Only an explicit opts.sql of 0 skips it.
            var notExprEqual = JsHelperGenerator.Js.NotExactEql(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("opts"), JsHelperGenerator.Js.Ident("sql")), JsHelperGenerator.Js.Literal(0));
            var stats = new List<JSStat>
            {
                GetIsSelectAssigment(),
                GetAffectedRowsAssigment(),
            };

            GetSQLCursorAssigment(stats);

            return JsHelperGenerator.Js.If(
                    notExprEqual,
                    JsHelperGenerator.Js.Block(stats)
                );
        }

        private JSVarStat GetIsSelectAssigment()
        {
            // Case-insensitive prefix test after leading whitespace is removed. For example, "
            // select 1" becomes "SELECT 1", which starts with "SELECT", so the result is true.
            var isSelectExpr = JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("stmt"), JsHelperGenerator.Js.Ident("toUpperCase"));
            var isSelectCall = JsHelperGenerator.Js.Call(isSelectExpr);
            var trimExpr = JsHelperGenerator.Js.ExprMemberAccess(isSelectCall, JsHelperGenerator.Js.Ident("trimStart"));
            var trimCall = JsHelperGenerator.Js.Call(trimExpr);
            var finalExpr = JsHelperGenerator.Js.ExprMemberAccess(trimCall, JsHelperGenerator.Js.Ident("startsWith"));
            var finalCall = JsHelperGenerator.Js.Call(finalExpr, JsHelperGenerator.Js.Literal("SELECT"));
            var declarator = JsHelperGenerator.Js.VarDeclarator(JsHelperGenerator.Js.Ident("isSelect"), finalCall);
            return JsHelperGenerator.Js.VarStat(declarator);
        }

        /// <summary>
        /// var affectedRows = isSelect ? _RS.getRowCount() : _RS.getNumRowsAffected();
        /// </summary>
        /// <returns></returns>
        private JSVarStat GetAffectedRowsAssigment()
        {
            var getRowCountCall = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("_RS"), JsHelperGenerator.Js.Ident("getRowCount")));
            var getNumOfRowsAffectedCall = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("_RS"), JsHelperGenerator.Js.Ident("getNumRowsAffected")));
            // SELECT statements count the rows they return; other statements count the rows they
            // changed.
            var condition = JsHelperGenerator.Js.Cond(JsHelperGenerator.Js.SingleAccess("isSelect"), getRowCountCall, getNumOfRowsAffectedCall);
            var declarator = JsHelperGenerator.Js.VarDeclarator(JsHelperGenerator.Js.Ident("affectedRows"), condition);
            return JsHelperGenerator.Js.VarStat(declarator);
        }

        /// <summary>
        /// SQL.FOUND = affectedRows != 0;
        /// SQL.NOTFOUND = affectedRows == 0;
        /// SQL.ROWCOUNT = affectedRows;
        /// </summary>
        /// <param name="statList"></param>
        private void GetSQLCursorAssigment(List<JSStat> statList)
        {
            // Uses loose != and ==. For example, affectedRows 3 gives FOUND true, NOTFOUND false
            // and ROWCOUNT 3, while 0 gives the opposite flags.
            var affectRowsNotExactEqual = JsHelperGenerator.Js.NotEql(JsHelperGenerator.Js.SingleAccess("affectedRows"), JsHelperGenerator.Js.Literal(0));
            var affectRowsExactEqual = JsHelperGenerator.Js.Eql(JsHelperGenerator.Js.SingleAccess("affectedRows"), JsHelperGenerator.Js.Literal(0));
            var accessAffectedRows = JsHelperGenerator.Js.SingleAccess("affectedRows");

            var foundAssign = JsHelperGenerator.Js.Assign(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("SQL"), JsHelperGenerator.Js.Ident("FOUND")), affectRowsNotExactEqual);
            var notFoundAssign = JsHelperGenerator.Js.Assign(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("SQL"), JsHelperGenerator.Js.Ident("NOTFOUND")), affectRowsExactEqual);
            var rowsCountAssign = JsHelperGenerator.Js.Assign(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("SQL"), JsHelperGenerator.Js.Ident("ROWCOUNT")), accessAffectedRows);

            statList.Add(JsHelperGenerator.Js.ExpressionStat(foundAssign, true));
            statList.Add(JsHelperGenerator.Js.ExpressionStat(notFoundAssign, true));
            statList.Add(JsHelperGenerator.Js.ExpressionStat(rowsCountAssign, true));
        }

        private JSStat CheckSecondOptsRowCase()
        {
            /* if (opts.row === 2) { return _ROWS; }  */
            var expr = JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("opts"), JsHelperGenerator.Js.Ident("row"));
            // opts.row === 2 hands the caller the raw _ROWS result set before any INTO processing
            // or fetch call.
            var equalExpr = JsHelperGenerator.Js.ExactEql(expr, JsHelperGenerator.Js.Literal(2));
            return JsHelperGenerator.Js.If(equalExpr, JsHelperGenerator.Js.Block(JsHelperGenerator.Js.Return(JsHelperGenerator.Js.SingleAccess("_ROWS"))));
        }

        /*
         if (_ROWS.getRowCount() > 0) {
            return _ROWS.getRowCount() == 1 ? INTO(opts) : BULK_INTO_COLLECTION(opts);
         }
        */
        private JSIf GetIfInto()
        {
            var getRowCountCall = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("_ROWS"), JsHelperGenerator.Js.Ident("getRowCount")));
            var rowCountPos = JsHelperGenerator.Js.Gt(getRowCountCall, JsHelperGenerator.Js.Literal(0));
            var rowCountEquals1 = JsHelperGenerator.Js.Eql(getRowCountCall, JsHelperGenerator.Js.Literal(1));
            var optArgs = JsHelperGenerator.Js.ArgList(JsHelperGenerator.Js.SingleAccess("opts"));
            var jsCall = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.SingleAccess("INTO"), optArgs);
            var intoBulkCollection = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.SingleAccess("BULK_INTO_COLLECTION"), optArgs);
            // One row goes through INTO(opts) as a scalar, record or single fetch. Two or more
            // rows go through BULK_INTO_COLLECTION(opts), which fills opts and returns it.
            var returnCond = JsHelperGenerator.Js.Return(JsHelperGenerator.Js.Cond(rowCountEquals1, jsCall, intoBulkCollection));
            var ifBlock = JsHelperGenerator.Js.If(rowCountPos, JsHelperGenerator.Js.Block(returnCond));
            return ifBlock;
        }

        /*
        var INTO = function (opts) {
            if (opts.vars == 1 && _RS.getColumnCount() == 1 && _ROWS.next()) { ... }
            if (opts.rec instanceof Object && _ROWS.next()) { ... }
            return fetch(_RS, _ROWS, opts.row);
        }
         */
        private JSVarStat GetIntoClause()
        {
            // The three branches are tried in order. Each one advances _ROWS at most once, and the
            // fetch fallback passes INTO's own opts.row as fmode.
            var returnFetchCall = JsHelperGenerator.Js.Return(GetFetchCall());
            var body = JsHelperGenerator.Js.Block(
                IntoIfOptsVar(),
                IntoIfOptsRec(),
                returnFetchCall
                );
            // The parameter named opts shadows the EXEC opts inside INTO; GetIfInto passes the
            // same object.
            var intoFnExpr = JsHelperGenerator.Js.FunctionExpr(JsHelperGenerator.Js.ParamList(JsHelperGenerator.Js.Param("opts")), body);
            return JsHelperGenerator.Js.VarStat(JsHelperGenerator.Js.VarDeclarator(JsHelperGenerator.Js.Ident("INTO"), intoFnExpr));
        }

        private JSIf IntoIfOptsVar()
        {
            /*
            if (opts.vars == 1 && _RS.getColumnCount() == 1 && _ROWS.next()) {
                return _ROWS.getColumnValue(1);
             }
             */
            var getColumnCount = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("_ROWS"), JsHelperGenerator.Js.Ident("next")));
            var optsVarEquals1 = JsHelperGenerator.Js.Eql(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("opts"), JsHelperGenerator.Js.Ident("vars")), JsHelperGenerator.Js.Literal(1));
            var rsGetColumnCount = JsHelperGenerator.Js.Eql(JsHelperGenerator.Js.Call(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("_RS"), JsHelperGenerator.Js.Ident("getColumnCount"))), JsHelperGenerator.Js.Literal(1));
            // The variable getColumnCount holds the _ROWS.next() call. It is last in the && chain,
            // so the row cursor only advances when opts.vars == 1 and the result has exactly one
            // column. For example, a single-column select into one variable returns the bare
            // column 1 value.
            var andExpr = JsHelperGenerator.Js.And(JsHelperGenerator.Js.And(optsVarEquals1, rsGetColumnCount), getColumnCount);
            var returnValue = JsHelperGenerator.Js.Return(JsHelperGenerator.Js.Call(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("_ROWS"), JsHelperGenerator.Js.Ident("getColumnValue")), JsHelperGenerator.Js.Literal(1)));
            return JsHelperGenerator.Js.If(andExpr, JsHelperGenerator.Js.Block(returnValue));
        }

        private JSIf IntoIfOptsRec()
        {
            /*
             * if (opts.rec instanceof Object && _ROWS.next()) {
             *    var recordKeys = Object.keys(opts.rec);
             *    Object.assign(opts.rec, Object.fromEntries(new Map(getRow(_ROWS).map((element, Index) => [recordKeys[Index], element]))));
             *    return opts.rec;
             * }
             */
            var optsAccess = JsHelperGenerator.Js.SingleAccess("opts");
            var indexAccess = JsHelperGenerator.Js.SingleAccess("Index");
            var elementAccess = JsHelperGenerator.Js.SingleAccess("element");
            var optAccessRec = JsHelperGenerator.Js.ExprMemberAccess(optsAccess, JsHelperGenerator.Js.Ident("rec"));
            var objectAccess = JsHelperGenerator.Js.SingleAccess("Object");
            var getNextCall = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("_ROWS"), JsHelperGenerator.Js.Ident("next")));
            var isInstanceOfObject = JsHelperGenerator.Js.InstanceOf(optAccessRec, objectAccess);
            var getObjectKeyCall = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.ExprMemberAccess(objectAccess, JsHelperGenerator.Js.Ident("keys")), optAccessRec);
            var recordKeysDecl = JsHelperGenerator.Js.VarStat(JsHelperGenerator.Js.VarDeclarator(JsHelperGenerator.Js.Ident("recordKeys"), JsHelperGenerator.Js.VarInit(getObjectKeyCall)));
            var getRowMap = JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.Call(JsHelperGenerator.Js.SingleAccess("getRow"), JsHelperGenerator.Js.SingleAccess("_ROWS")), JsHelperGenerator.Js.Ident("map"));
            var arrowArguments = JsHelperGenerator.Js.ArgList(elementAccess, indexAccess);
            var recKeysAccessList = JsHelperGenerator.Js.ExprElementAccess(JsHelperGenerator.Js.SingleAccess("recordKeys"), indexAccess);
            // Pairs each row value with the record key at the same position. For example, opts.rec
            // {A:null, B:null} and row [1, 'x'] give [['A',1], ['B','x']]. The mapping therefore
            // relies on the record's key order matching the column order.
            var getRowAccess = JsHelperGenerator.Js.Call(getRowMap, JsHelperGenerator.Js.ArrowFunction(arrowArguments, JsHelperGenerator.Js.ArrayLiteral(recKeysAccessList, elementAccess)));
            JSExprMemberAccess assign = JsHelperGenerator.Js.ExprMemberAccess(objectAccess, JsHelperGenerator.Js.Ident("assign"));
            // Title-casing the word gives the JavaScript constructor name Map used in the new
            // Map(...) call below.
            var map = CultureInfo.CurrentCulture.TextInfo.ToTitleCase("map");
            JSExprMemberAccess fromEntries = JsHelperGenerator.Js.Dot(objectAccess, "fromEntries");
            JSCall fromEntriesCall = JsHelperGenerator.Js.Call(fromEntries, JsHelperGenerator.Js.NewObject(JsHelperGenerator.Js.SingleAccess(map), JsHelperGenerator.Js.ArgList(getRowAccess)));
            // Object.assign overwrites the matching properties on opts.rec in place, and the same
            // object is then returned.
            JSCall assignCall = JsHelperGenerator.Js.Call(assign, JsHelperGenerator.Js.ArgList(optAccessRec, fromEntriesCall));
            return JsHelperGenerator.Js.If(JsHelperGenerator.Js.And(isInstanceOfObject, getNextCall), JsHelperGenerator.Js.Block(recordKeysDecl, JsHelperGenerator.Js.ExpressionStat(assignCall), JsHelperGenerator.Js.Return(optAccessRec)));
        }

        private JSVarStat GetBulkIntoCollection()
        {
            /*
             *  var BULK_INTO_COLLECTION = function (into) {
                    for (var i = 0; i < _RS.getRowCount(); i++) {
                        FETCH_INTO_COLLECTIONS(into, fetch(_RS, _ROWS, opts.row));
                    }
                    return into;
                }
             */
            var args = new List<JSExpr> { JsHelperGenerator.Js.SingleAccess("INTO".ToLower()), GetFetchCall() };
            // Each loop pass calls fetch, which advances _ROWS by one row, and passes the row to
            // FETCH_INTO_COLLECTIONS with the target object.
            var into = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.SingleAccess("FETCH_INTO_COLLECTIONS"), JsHelperGenerator.Js.ArgList(Sequence.Create<JSExpr, JSComma>(args)));
            var i = JsHelperGenerator.Js.SingleAccess("i");
            var rowCountExpr = JsHelperGenerator.Js.Lt(i, JsHelperGenerator.Js.Call(JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("_RS"), JsHelperGenerator.Js.Ident("getRowCount"))));
            // The loop runs _RS.getRowCount() times. For example, 3 rows give 3 fetch calls and 3
            // FETCH_INTO_COLLECTIONS calls.
            var forVar = JsHelperGenerator.Js.ForVar(VarDeclarationKeyword.Var, JsHelperGenerator.Js.Ident("i"), JsHelperGenerator.Js.Literal(0), rowCountExpr, JsHelperGenerator.Js.Inc(i), JsHelperGenerator.Js.Block(
                    JsHelperGenerator.Js.ExpressionStat(into, true)
                ));
            // The parameter is the lower-case into, distinct from the INTO function because
            // JavaScript names are case-sensitive. It is returned after filling, and GetIfInto
            // passes opts here.
            var intoReturn = JsHelperGenerator.Js.Return(JsHelperGenerator.Js.SingleAccess("INTO".ToLower()));
            var block = JsHelperGenerator.Js.Block(forVar, intoReturn);
            var functionExpr = JsHelperGenerator.Js.FunctionExpr(JsHelperGenerator.Js.ParamList(JsHelperGenerator.Js.Param("INTO".ToLower())), block);
            return JsHelperGenerator.Js.VarStat(JsHelperGenerator.Js.VarDeclarator(JsHelperGenerator.Js.Ident("BULK_INTO_COLLECTION"), functionExpr));
        }

        private JSCall GetFetchCall()
        {
            var _RS = JsHelperGenerator.Js.SingleAccess("_RS");
            var _ROWS = JsHelperGenerator.Js.SingleAccess("_ROWS");
            // fmode is whatever opts is in scope where the call is emitted: INTO's parameter
            // inside INTO, the EXEC parameter inside BULK_INTO_COLLECTION.
            var fmode = JsHelperGenerator.Js.ExprMemberAccess(JsHelperGenerator.Js.SingleAccess("opts"), JsHelperGenerator.Js.Ident("row"));
            List<JSExpr> args = new List<JSExpr> { _RS, _ROWS, fmode };
            var callFunction = JsHelperGenerator.Js.Call(JsHelperGenerator.Js.SingleAccess("fetch"), JsHelperGenerator.Js.ArgList(Sequence.Create<JSExpr, JSComma>(args)));
            return callFunction;
        }


        #endregion
    }
}
