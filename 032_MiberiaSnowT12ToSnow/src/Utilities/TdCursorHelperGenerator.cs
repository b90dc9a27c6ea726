/*
 * Builds the JavaScript AST for a cursor helper, filling in the open, fetch and close bodies and
 * the parameter lists that the base CursorHelperGenerator asks for through its overrides. The
 * emitted open body runs a fixed sequence of steps inside a try/catch, and it can route the query
 * through a temporary result table; the close body undoes that state. Fetch sets SQLCODE and
 * SQLSTATE from one of three fixed code/state pairs, depending on whether the cursor is open and
 * whether a row came back. The public helpers turn an embedded query into a backtick statement
 * literal and a bindings arrow function.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Utilities;

[Export(typeof(TdCursorHelperGenerator))]
public class TdCursorHelperGenerator : CursorHelperGenerator<T12ToJsTransformerContext, T12EmbeddedStatementContext>
{
    #region Sql constants

    /// <summary>
    /// The fetch body writes these code/state pairs to SQLCODE and SQLSTATE: success when a row is
    /// fetched, no-results when the cursor is open but has no row, and not-opened when the opened
    /// flag is false.
    /// </summary>
    private const int SuccessCode = 0;
    private const string SuccessState = "00000";
    private const int NoResultsCode = 7362;
    private const string NoResultsState = "02000";
    private const int NotOpenedCode = 7631;
    private const string NotOpenedState = "24501";

    #endregion

    #region Cursor variable names

    /// <summary>
    /// Names given to the cursor's variables in the emitted JavaScript; resultsetTable holds the
    /// temporary table id produced when withReturn is set, and close clears it to an empty string.
    /// </summary>
    protected override string StatementObjVar { get; set; } = "rs";

    protected override string ResultSetObjVar { get; set; } = "rows";

    protected override string TotalRowCountVar { get; set; } = "row_count";

    protected override string IsOpenVar { get; set; } = "opened";

    protected override string ResultSetTableVar { get; set; } = "resultsetTable";

    #endregion

    #region Overrided methods

    public override void AddJsCursorHelper(IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // Creates variables to temporary holds DECLARE procedures calls results
        TdToJsTransformationUtilities.Instance.DeclareProcedureVariables(target, ctx);
        // Procedure result variables are written into the target before the base helper, so they
        // come before it in the emitted code.
        base.AddJsCursorHelper(target, ctx);
    }

    #endregion

    #region Helper methods

    public JSExpr GetCursorArrowStatement(SqlName statementVariable)
    {
        // The JavaScript form of the name is upper-cased, so a name rendered as stmt1 yields the
        // arrow function () => STMT1.
        string stmt = statementVariable.GetName(NameFormat.Javascript).ToUpper();
        return Js.ArrowFunction(Js.ArgList(), Js.SingleAccess(stmt));
    }

    public bool GetCursorNewSelectStatementAndBinds(ICompound query, out JSExpr statement, out JSExpr bindings, T12ToJsTransformerContext ctx)
    {
        // Both outs are set before the transform call because && short-circuits: when
        // ApplyTransformToSnow fails, the second overload never runs and the caller gets an empty
        // array and null. toProcess is passed by ref, so the second overload receives the
        // transformed node.
        bindings = Js.ArrayLiteral();
        IAst? toProcess = query;
        statement = Js.Null();
        return TdToSnowTransformationUtilities.ApplyTransformToSnow(ref toProcess, ctx, out T12EmbeddedStatementContext embeddedContext)
            && GetCursorNewSelectStatementAndBinds(toProcess, embeddedContext, out statement, out bindings, ctx);
    }

    public bool GetCursorNewSelectStatementAndBinds(IAst? convertedNode, T12EmbeddedStatementContext embeddedContext, out JSExpr statement, out JSExpr bindings, T12ToJsTransformerContext ctx)
    {
        // Generate bindings arrow definition
        bindings = Js.ArrayLiteral();
        statement = Js.Null();
        // A null node, or one with no select or set operation, returns false with statement still
        // null and bindings still an empty array literal.
        if (convertedNode is not null)
        {
            // If the embedded query is a set operation we gonna map it based on the first select, so we only need to convert our select node in such cases
            IAst? convertedSelectOrSetOperation = GetSelectOrSetOperation(ref convertedNode);
            if (convertedSelectOrSetOperation is not null)
            {
                // But we will use the complete SqlCompoundNode in order to print it
                if (embeddedContext.Bindings.Count > 0)
                {
                    // Parameterized, generate bindings arrow definition
                    bindings = Js.ArrowFunction(Js.ArgList(), Js.ArrayLiteral(Zenletia.Common.AST.Sequence.Create<JSExpr, JSComma>(embeddedContext.Bindings)));
                }

                // Replace the statement arrow definition using from database statements
                var sqlCompound = convertedNode as SqlCompound;
                // The whole compound, not only the select found above, is pretty-printed and
                // wrapped in backticks as the statement literal.
                statement = Js.Literal(CommonUtils.PrettyPrint(sqlCompound, embeddedContext.CurrentFileLocator, true), QuoteType.BackTick);
                return true;
            }
        }

        return false;
    }

    #endregion

    #region CursorHelperGenerator members

    /// <summary>
    /// withReturn is read in the open body, to route the query through a temporary result, and in
    /// the close body, to drop that result from _OUTQUERIES.
    /// </summary>
    protected override JSParamList CreateCursorParameterList()
    {
        // cursor_function(stmt, binds, withReturn)
        return Js.ParamList(Js.Param("stmt"), Js.Param("binds"), Js.Param("withReturn"));
    }

    protected override JSBlock CreateCursorOpenBody()
    {
        // Evaluate uninitialized using parameters
        List<JSStat> opennedBlock = [UseUsingParams(), EvaluateBinds(), FixBinds(), EvaluateStmt(), ValidateStmtWithReturn(), AssignStmtObj(), AssignResultSetObj(), AssignTotalRowCount(), AssignActivityCount(), AssignBooleanLiteral(IsOpenVar, true), Js.Return(Js.This())];
        // The order of opennedBlock matters: ValidateStmtWithReturn reads finalStmt and finalBinds
        // after EvaluateStmt and rewrites them before AssignStmtObj. The opened flag is set to
        // true only after every assignment has run, and then the function returns this.
        JSSingleAccess errorHandlers = Js.SingleAccess("ERROR_HANDLERS");
        JSSingleAccess errorVar = Js.SingleAccess("error");
        // An exception from any open step is caught and passed to ERROR_HANDLERS only when that
        // global is truthy; the remaining steps, including setting opened to true, are skipped.
        JSExpressionStat sqlexceptionCallback = Js.ExpressionStat(Js.And(errorHandlers, Js.Call(errorHandlers, Js.ArgList(errorVar))), true);

        // Try-Catch to avoid raising the exceptions maintaining T-SQL semantics
        JSTry resultValidation = Js.Try(Js.Block(opennedBlock),
                                        Js.Catch("error", Js.Block(sqlexceptionCallback)));

        return Js.Block(resultValidation);
    }

    protected override JSParamList CreateOpenParameters() => Js.ParamList(Js.Param("usingParams"));

    protected override JSBlock CreateFetchBody()
    {
        // On a not-found fetch, the emitted code builds an Error with this message, copies the
        // just-assigned SQLCODE and SQLSTATE onto its code and state properties, and hands it to
        // ERROR_HANDLERS if that is set; the not-opened branch only sets the code pair.
        JSArgList errorArgument = Js.ArgList(Js.Literal("There are not rows in the response"));
        JSVarDeclarator newDeclarator = Js.VarDeclarator("fetchError", Js.NewObject(Js.SingleAccess("Error"), errorArgument));
        JSSingleAccess errorHandlers = Js.SingleAccess("ERROR_HANDLERS");
        JSSingleAccess fetchErrorVar = Js.SingleAccess("fetchError");

        // Success block by select instruction
        JSBlock successBlock = Js.Block(SqlCodeAssign(SuccessCode),
                                        SqlStateAssign(SuccessState));

        // Not found block for fetch instruction
        JSBlock notFoundBlock = Js.Block(SqlCodeAssign(NoResultsCode),
                                         SqlStateAssign(NoResultsState),
                                         Js.VarStat(newDeclarator),
                                         AssingFetchErrorProperty("code", "SQLCODE"),
                                         AssingFetchErrorProperty("state", "SQLSTATE"),
                                         Js.If(
                                            errorHandlers,
                                            Js.ExpressionStat(Js.Call(errorHandlers, Js.ArgList(fetchErrorVar)), true)
                                            )
                                        );

        // Cursor not openned block for fetch instruction
        JSBlock notOpennedBlock = Js.Block(SqlCodeAssign(NotOpenedCode),
                                           SqlStateAssign(NotOpenedState));

        // Another If to return a boolean based on a result
        JSIf resultSetValidation = Js.If(FetchSelfResLengthCheck(), successBlock, Js.Else(notFoundBlock));

        // Another If to return a boolean that differentiate the results
        JSIf fetchOpennedValidation = Js.If(Js.SingleAccess(IsOpenVar), resultSetValidation, Js.Else(notOpennedBlock));
        // The emitted fetch first resets and reloads its row, then branches on opened and then on
        // the row check, and finally returns the successful-validation expression.
        JSReturn returnStmt = Js.Return(FetchSuccessfulValidation());
        List<JSStat> fetchBlock =
        [
            ResetSelfRes(),
            AssignFetchToRes(),
            fetchOpennedValidation,
            returnStmt
        ];
        return Js.Block(fetchBlock);
    }

    protected override JSBlock CreateCursorCloseBody()
    {
        // Result set index validation for current cursor
        JSSingleAccess resultSetTableAccess = Js.SingleAccess(ResultSetTableVar);
        JSSingleAccess outputTables = Js.SingleAccess("_OUTQUERIES");
        JSCall indexOfResultInOutputTables = Js.Call(Js.ExprMemberAccess(outputTables, "indexOf"), Js.ArgList([resultSetTableAccess]));
        JSExpressionStat cleanOutputTable = Js.ExpressionStat(
            Js.Call(Js.ExprMemberAccess(outputTables, "splice"), Js.ArgList([indexOfResultInOutputTables, Js.Literal(1)])), true);
        // The includes check guards the indexOf/splice pair, because splice(-1, 1) would remove
        // the last entry of _OUTQUERIES when the table is absent.
        JSCall foundInOutputs = Js.Call(Js.ExprMemberAccess(outputTables, "includes"), Js.ArgList([resultSetTableAccess]));
        JSAnd cleanValidation = Js.And(Js.SingleAccess("withReturn"), foundInOutputs);
        JSIf indexCleanup = Js.If(cleanValidation, Js.Block(cleanOutputTable));

        // Index clean up and reset variables
        JSStat resetVars = ResetCursorVariables(TotalRowCountVar, ResultSetObjVar, StatementObjVar);
        JSStat resetControlVar = AssignBooleanLiteral(IsOpenVar, false);
        // resultsetTable is emptied after the cleanup, so a later close no longer matches an entry
        // in _OUTQUERIES.
        JSExpressionStat resetProcResultSetVar = Js.ExpressionStat(Js.Assign(resultSetTableAccess, Js.Literal(string.Empty)), true);

        List<JSStat> closeBlock =
        [
            indexCleanup,
            resetVars,
            resetControlVar,
            resetProcResultSetVar
        ];

        return Js.Block(closeBlock);
    }

    #endregion

    #region Auxiliar methods

    private JSStat AssingFetchErrorProperty(string property, string value)
    {
        // Sets fetchError.<property> to the global named by the upper-cased value; for example
        // ("code", "SQLCODE") emits fetchError.code = SQLCODE.
        return Js.ExpressionStat(Js.Assign(Js.ExprMemberAccess(Js.SingleAccess("fetchError"), property),
            Js.SingleAccess(value.ToUpper())),
            true);
    }

    private JSStat SqlCodeAssign(int value)
    {
        JSSingleAccess sqlcodeAccess = Js.SingleAccess("SQLCODE");
        // For example, SqlCodeAssign(SuccessCode) emits SQLCODE = 0.
        return Js.ExpressionStat(Js.Assign(sqlcodeAccess, Js.Literal(value)), true);
    }

    private JSStat SqlStateAssign(string value)
    {
        JSSingleAccess sqlStateAccess = Js.SingleAccess("SQLSTATE".ToUpper());
        return Js.ExpressionStat(Js.Assign(sqlStateAccess, Js.Literal(value)), true);
    }

    private JSStat ValidateStmtWithReturn()
    {
        JSSingleAccess withReturn = Js.SingleAccess("withReturn");
        JSSingleAccess finalStmt = Js.SingleAccess("finalStmt");
        JSSingleAccess finalBinds = Js.SingleAccess("finalBinds");
        JSSingleAccess resultsetTable = Js.SingleAccess(ResultSetTableVar);
        JSSimpleLiteralExpr constantTrue = Js.Literal(true);
        JSObjectLiteral execOptions = Js.ObjectLiteral(Js.NameValuePropertyAssignment("temp", Js.Literal(true)));
        // EXEC is called with the statement, its binds, true, null and { temp: true }, and its
        // return value is stored as the result table id.
        JSCall execCall = Js.Call(Js.SingleAccess("EXEC"), finalStmt, finalBinds, constantTrue, Js.Null(), execOptions);

        JSExpressionStat executeWithResultScan = Js.ExpressionStat(Js.Assign(resultsetTable, execCall), true);
        // The backtick literal is a JavaScript template, so ${resultsetTable} is filled in at run
        // time with the id returned by EXEC; binds are emptied because the scan query has no
        // placeholders.
        string resultScanQuery = "SELECT * FROM TABLE(RESULT_SCAN('${resultsetTable}'))";
        JSSimpleLiteralExpr resultScanQueryExpr = Js.Literal(resultScanQuery, QuoteType.BackTick);
        JSExpressionStat assignResultQueryToStatement = Js.ExpressionStat(Js.Assign(finalStmt, resultScanQueryExpr), true);
        JSExpressionStat assignEmptyBindings = Js.ExpressionStat(Js.Assign(finalBinds, Js.ArrayLiteral()), true);
        // Without withReturn, finalStmt and finalBinds are left as they were evaluated.
        return Js.If(withReturn, Js.Block(executeWithResultScan, assignResultQueryToStatement, assignEmptyBindings));
    }
    #endregion
}
