/*
 * Builds the JavaScript syntax trees that route converted SQL statements through a generated EXEC
 * helper, and the runtime helpers that this helper calls after each statement. Call builders wrap
 * a statement or statement-name variable with a bindings array as EXEC arguments. The overrides
 * supply the helper's signature and argument list, and extend its try body. That body records row
 * counts, calls HANDLE_NOTFOUND when it is defined, and handles INTO, dynamic results and the temp
 * option. AddNotFoundHelpers and GetExecInto depend on flags held in the shared
 * T12ToJsTransformerContext, so their output changes with earlier calls on the same context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Issues;
using static Miberia.Snow.Common.CommonUtils;
using static Miberia.Snow.Common.JsHelperGenerator;
using static Miberia.Snow.Common.NodeCommentsUtils;
using static Miberia.Snow.Common.SnowToJsTransformerConstants;
using static Miberia.Snow.Common.TargetUtils;
using LiteralValue = Zenletia.JavaScript.AST.LiteralValue;

namespace Miberia.Snow.T12ToSnow.Utilities;

public class TdExecHelperGenerator : ExecHelperGenerator<T12ToJsTransformerContext>
{
    /// <summary>
    /// Statement keywords whose "not found" check uses getRowCount(). Any other leading keyword
    /// falls to the switch default, which uses getNumRowsAffected().
    /// </summary>
    private readonly List<string> isNotFoundCases = ["CALL", "DROP", "CREATE", "ALTER", "SELECT"];
    /// <summary>
    /// Identifiers and literals written into the generated IS_NOT_FOUND and HANDLE_NOTFOUND code.
    /// Gsi is the flags argument passed to both comment-stripping RegExp constructions.
    /// </summary>
    private const string Cmd = "cmd";
    private const string Match = "match";
    private const string Matched = "matched";
    private const string Gsi = "gsi";
    private const string N = "n";
    private const string NotFound = "NOT_FOUND";

    /// <summary>
    /// Shared instance exposed through Instance.
    /// </summary>
    private static TdExecHelperGenerator instance = new();

    public static TdExecHelperGenerator Instance => instance;

    public JSExpr CreateJSStatementExecCallJs(JSExpr node, Dictionary<CommentPos, List<IComment>> originalComments = null, bool isErrorHandler = false, IDecorable itemInstance = null)
    {
        // The statement node is always the first EXEC argument.
        var itemsList = new List<JSExpr> { node };

        // For error handlers an empty bindings array and a literal true are appended as the second
        // and third EXEC arguments, giving EXEC(node, [], true).
        itemsList = isErrorHandler
            ? AddToList<JSExpr>(Js.SingleAccess(JsLit("true")), AddToList<JSExpr>(Js.ArrayLiteral(null), itemsList))
            : itemsList;

        // Joins the arguments with commas.
        var argsList = Js.ArgList(Sequence.Create<JSExpr, JSComma>(itemsList));

        return NodeCommentsUtils.AddOriginalComments(
            Js.Call(
                Js.SingleAccess(JsLit("EXEC")),
                argsList),
            originalComments);
    }

    public JSCall CreateExecStatementExpression(string stmt = null, bool sysExec = false, List<JSExpr> bindings = null!)
    {
        if (string.IsNullOrEmpty(stmt))
        {
            // A null or empty name falls back to the default variable sql_stmt.
            stmt = "sql_stmt";
        }

        // For system execution the variable name is upper-cased; for example, sql_stmt becomes
        // SQL_STMT.
        var sqlTextVarName = Js.Ident(sysExec ? stmt.ToUpper() : stmt);
        var singleAccess = Js.SingleAccess(sqlTextVarName);
        var bindingsList = new List<JSExpr> { singleAccess };
        // Produces EXEC(name, [b1, b2, ...]) when bindings are given, and EXEC(name, [])
        // otherwise.
        bindingsList = bindings != null
            ? AddToList(Js.ArrayLiteral(bindings), bindingsList)
            : AddToList(Js.ArrayLiteral(null), bindingsList);

        var argsList = Js.ArgList(Sequence.Create<JSExpr, JSComma>(bindingsList));

        return Js.Call(Js.SingleAccess(JsLit("EXEC")), argsList);
    }

    public override JSExpr ObtainCodeToExecuteInsideExec(SqlCompound node, IEmbeddedStatementContext ctx, out List<IComment>? comments)
    {
        comments = null;
        // The out value from the delegate replaces the null assigned above.
        return GetExectWithParameterAndVariableTransformation(node, ctx, out comments);
    }

    /// <summary>
    ///     Builds a call to INTO on the select expression of the node, taking its first element
    ///     when an earlier call has already been generated
    /// </summary>
    public JSExpr GetExecInto(SqlExpr node, T12ToJsTransformerContext ctx)
    {
        // Registers the INTO helper on the context so that it is emitted with the other helpers.
        ctx.HelpersManager.AddHelperAdderMethod<ToJsContext>("INTO", TdToJsTransformationUtilities.Instance.CreateInto);

        var selectExpression = GetExecSelectExpression(node, ctx);

        var intoMemberAccess = Js.ExprMemberAccess(selectExpression, JsLit("INTO"));

        var callInto = Js.Call(intoMemberAccess);

        // NeedsSubZero lives on the shared context and is never reset here. The first call on a
        // context returns select.INTO() and sets the flag; every later call returns
        // select.INTO()[0].
        if (ctx.NeedsSubZero)
        {
            var zeroArrayAccess = Js.SimpleLiteralExpr(Js.SimpleLiteral(0));
            return Js.ExprElementAccess(callInto, zeroArrayAccess);
        }

        ctx.NeedsSubZero = true;

        return callInto;
    }

    public void AddNotFoundHelpers(IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // When the not-found helpers are needed, HANDLE_NOTFOUND is inserted before IS_NOT_FOUND.
        // Both are var-declared arrow functions, and IS_NOT_FOUND is looked up only when
        // HANDLE_NOTFOUND runs.
        if (ctx.NeedsHandleNotFound)
        {
            Insert(target, CreateHandleNotFound());
            Insert(target, CreateIsNotFoundMethod());
        }
        else
        {
            // Otherwise the output gets `let HANDLE_NOTFOUND;` with no value. The guard
            // `HANDLE_NOTFOUND && HANDLE_NOTFOUND(_RS)` in the EXEC try body then short-circuits
            // on undefined and skips the call.
            var handleNotFound = JSEmit.Instance.VarStat(
                VarDeclarationKeyword.Let,
                JSEmit.Instance.VarDeclarator(JsLit("HANDLE_NOTFOUND"), null));
            Insert(target, handleNotFound);
        }
    }

    public override JSExpr GetExecFunctionExpr(JSTry tryCatchBlock)
    {
        // Gives the helper its parameters: stmt, binds, noCatch, catchFunction and opts. The try
        // body reads opts in IfOpts, so the parameter name must stay opts.
        var args = Js.ParamList([
                Js.Param(JsLit("stmt")),
            Js.Param(JsLit("binds")),
            Js.Param(JsLit("noCatch")),
            Js.Param(JsLit("catchFunction")),
            Js.Param(JsLit("opts"))]);

        // The generated function body holds only the supplied try/catch statement.
        var body = Js.Block(
            Sequence.Create<JSStat>(tryCatchBlock));

        return Js.FunctionExpr(
            args,
            body);
    }

    public override void TransformNodeToSnow(ref IAst node, IToJsContext context,
        out IEmbeddedStatementContext embeddedContext)
    {
        // The cast throws if the context is not a T12ToJsTransformerContext. The node may be
        // replaced through ref, and the embedded context created there is returned through the out
        // parameter.
        TdToSnowTransformationUtilities.ApplyTransformToSnow(ref node, (T12ToJsTransformerContext)context, out T12EmbeddedStatementContext embeddedStatementContext);
        embeddedContext = embeddedStatementContext;
    }

    public override JSExpr TransformExpressionToExec(SqlExpr sqlExpr, IToJsContext ctx)
    {
        return GetExecInto(sqlExpr, (T12ToJsTransformerContext)ctx);
    }

    protected override void HandleBindingsWithMissingDependencies(ICompound node, IEmbeddedStatementContext ctx, List<IComment> comments,
        bool hasBindings)
    {
        // The missing-dependency warning is added only when there are bindings, the statement has
        // missing dependencies, and the context is the T12 embedded type. It goes in at index 0,
        // so it precedes any other collected comments.
        if (hasBindings && ctx.StatementHasMissingDependencies)
        {
            if (ctx is T12EmbeddedStatementContext t12Ctx)
            {
                comments.Insert(0, Js.LineComment(t12Ctx?.EwiProcessor.ProcessEWI(t12Ctx.OriginalNode, t12Ctx, IssueName.IOStatementMissingDependency)));
            }
        }
    }

    protected override List<JSExpr> InitializeArgumentListForExecCall(IEmbeddedStatementContext ctx, bool hasBindings, JSSimpleLiteralExpr codeWithBindings)
    {
        // EXEC receives the code and then the bindings array. The array is empty when there are no
        // bindings.
        var bindingsArrayLiteral = hasBindings
            ? Js.ArrayLiteral(ctx.Bindings)
            : Js.ArrayLiteral(null);

        return
        [
            codeWithBindings,
            bindingsArrayLiteral
        ];
    }

    protected override void CreateExec(IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // Procedure variable declarations are inserted after the base EXEC definition.
        base.CreateExec(target, ctx);
        TdToJsTransformationUtilities.Instance.DeclareProcedureVariables(target, ctx);
    }

    protected override JSBlock GetTryBody()
    {
        // Statements are appended after the base try body in a fixed order. ROW_COUNT and
        // ACTIVITY_COUNT are set before HANDLE_NOTFOUND can throw, so they are already assigned
        // when it does. IfOpts is last because it can return from the helper, which would skip
        // anything after it.
        var tryBody = base.GetTryBody().Stats.ToList();
        // ROW_COUNT = _RS.getRowCount();
        var getRowCountMemberAccess = Js.ExprMemberAccess(
            Js.SingleAccess(JsLit("_RS")),
            JsLit("getRowCount"));
        var getRowCountCall = Js.Call(getRowCountMemberAccess, Js.ArgList(null));
        var getRowCountStat = Js.ExpressionStat(Js.Assign(Js.SingleAccess(JsLit("ROW_COUNT")), JsAssignOperator.EqsToken, getRowCountCall));

        // ACTIVITY_COUNT = _RS.getNumRowsAffected();
        var getNumRowsAffectedMemberAccess = Js.ExprMemberAccess(
            Js.SingleAccess(JsLit("_RS")),
            JsLit("getNumRowsAffected"));
        var getNumRowsAffectedCall = Js.Call(getNumRowsAffectedMemberAccess, Js.ArgList(null));
        var getNumRowsAffectedStat = Js.ExpressionStat(Js.Assign(Js.SingleAccess(JsLit("ACTIVITY_COUNT")), JsAssignOperator.EqsToken, getNumRowsAffectedCall));

        // HANDLE_NOTFOUND && HANDLE_NOTFOUND(_RS);
        var handleNotFoundStat = Js.ExpressionStat(Js.And(Js.SingleAccess(JsLit("HANDLE_NOTFOUND")), Js.Call(Js.SingleAccess(JsLit("HANDLE_NOTFOUND")), Js.SingleAccess(JsLit("_RS")))));

        tryBody.Add(getRowCountStat);
        tryBody.Add(getNumRowsAffectedStat);
        tryBody.Add(handleNotFoundStat);
        tryBody.Add(IfInto());
        tryBody.Add(IfDynamicResults());
        tryBody.Add(IfOpts());

        return Js.Block(tryBody);
    }

    private JSStat IfDynamicResults()
    {
        // Query ids are pushed only while fewer than DYNAMIC_RESULTS are stored. For example, with
        // DYNAMIC_RESULTS = 2 and two ids already in _OUTQUERIES, 2 < 2 is false and nothing is
        // pushed.
        var outQueriesMember = Js.Dot(Js.SingleAccess(JsLit("_OUTQUERIES")), "length");
        var ifDynCondition = Js.Lt(outQueriesMember, Js.SingleAccess(JsLit("DYNAMIC_RESULTS")));

        // _OUTQUERIES.push(_ROWS.getQueryId());
        var getQueryIdMemberAccess = Js.ExprMemberAccess(Js.SingleAccess(JsLit("_ROWS")), JsLit("getQueryId"));
        var getQueryIdCall = Js.Call(getQueryIdMemberAccess, Js.ArgList(null));
        var addQueryIdToOutQueriesMemberAccess = Js.Dot(Js.SingleAccess(JsLit("_OUTQUERIES")), "push");
        var addQueryIdToOutQueriesCall = Js.Call(addQueryIdToOutQueriesMemberAccess, Js.ArgList(new List<JSExpr> { getQueryIdCall }));

        return Js.If(ifDynCondition,
            Js.ExpressionStat(addQueryIdToOutQueriesCall));
    }

    private JSStat IfOpts()
    {
        // When opts.temp is truthy, the helper returns the query id of _ROWS. Without opts, the
        // first operand stops the check before opts.temp is read.
        var optsCondition = Js.And(Js.SingleAccess(JsLit("opts")), Js.Dot(Js.SingleAccess(JsLit("opts")), "temp"));

        var getqueryIdMemberAccess = Js.ExprMemberAccess(Js.SingleAccess(JsLit("_ROWS")), JsLit("getQueryId"));
        var getQueryIdCall = Js.Call(getqueryIdMemberAccess, Js.ArgList(null));
        var getQueryIdReturn = Js.Return(getQueryIdCall);
        return Js.If(optsCondition, getQueryIdReturn);
    }

    private JSVarStat CreateIsNotFoundMethod()
    {
        var emit = JSEmit.Instance;
        // n starts at -1 and is changed only inside the matched branch. If no keyword is found, n
        // stays -1 and the final comparison with 0 fails, so the statement is not reported as not
        // found.
        var nVarDecl = emit.VarDeclarator(
            JsLit(N),
            emit.VarInit(emit.SimpleLiteralExpr(emit.Int(-1))));

        var stmtVarDecl = emit.VarStat(VarDeclarationKeyword.Var, [nVarDecl]);

        // command
        var methodCallRowCountArgList = emit.ArgList();

        // Reads the SQL text from the statement passed to IS_NOT_FOUND.
        var methodCallRowCount = emit.Call(
            emit.ExprMemberAccess(
                emit.SingleAccess(JsLit("stmt")),
                JsLit("getSqlText")),
            methodCallRowCountArgList);

        var replaceArgList = emit.ArgList(
        [
            emit.NewObject(
                emit.SingleAccess(JsLit("RegExp")),
                emit.ArgList(
                [
                    emit.Lit("\\\\/\\\\*.*\\\\*\\\\/"),
                    emit.Lit(Gsi),
                ])),
            emit.Lit(
                emit.String(string.Empty))
        ]);

        // Removes comment text from the SQL in two passes, each with a RegExp built from the gsi
        // flags, so that the keyword match below sees the statement itself.
        var cmdWithSpace = emit.Call(
                emit.ExprMemberAccess(
                        methodCallRowCount,
                        JsLit("replace")),
            replaceArgList);

        var replaceArgListWithoutComments = emit.ArgList(
        [
            emit.NewObject(
                emit.SingleAccess(JsLit("RegExp")),
                emit.ArgList(
                [
                    emit.Lit("--.*?\\\\n"),
                    emit.Lit(Gsi),
                ])),
            emit.Lit(
                emit.String(string.Empty))
        ]);

        var cmdVarDecl = emit.VarDeclarator(
            JsLit(Cmd),
            emit.VarInit(emit.Call(
                            emit.ExprMemberAccess(
                                    cmdWithSpace,
                                    JsLit("replace")),
                                replaceArgListWithoutComments)));

        var cmdVarDeclaration = emit.VarStat(VarDeclarationKeyword.Var, [cmdVarDecl]);

        // match
        var matchArgList = emit.ArgList(
        [
            emit.NewObject(
                emit.SingleAccess(JsLit("RegExp")),
                emit.ArgList(
                [
                    emit.Lit("\\\\s*(\\\\w+)\\\\s+"),
                ])),
            emit.Lit(
                emit.String(string.Empty))
        ]);

        // Captures the first word that is followed by whitespace. matched[1] holds that word.
        var matchMethodCall = emit.Call(
                emit.ExprMemberAccess(
                        emit.SingleAccess(JsLit(Cmd)),
                        JsLit(Match)),
                matchArgList);

        var matchedVarDecl = emit.VarDeclarator(
            JsLit(Matched),
            emit.VarInit(matchMethodCall));

        var matchedVarDeclaration = emit.VarStat(VarDeclarationKeyword.Var, [matchedVarDecl]);

        // cmd = matched[1].toUpperCase();
        var matchedElementAccess = emit.ExprElementAccess(emit.SingleAccess(JsLit(Matched)), emit.Lit(1));
        var toUpperCase = emit.ExprMemberAccess(matchedElementAccess, JsLit("toUpperCase"));
        var toUpperCaseCall = emit.Call(toUpperCase);

        // Upper-casing lets the switch compare the keyword against the upper-case entries of
        // isNotFoundCases regardless of the case used in the SQL.
        var cmdAssign = emit.Assign(emit.SingleAccess(JsLit(Cmd)), toUpperCaseCall);

        var methodCall = emit.Call(
            emit.ExprMemberAccess(
                emit.SingleAccess(JsLit("stmt")),
                JsLit("getRowCount")),
            emit.ArgList());

        var methodAssignment = emit.Assign(emit.SingleAccess(JsLit(N)), methodCall);

        var activityCountCall = emit.Call(
            emit.ExprMemberAccess(
                emit.SingleAccess(JsLit("stmt")),
                JsLit("getNumRowsAffected")),
            emit.ArgList());

        var activityAssignment = emit.Assign(emit.SingleAccess(JsLit(N)), activityCountCall);

        // One case label is made per keyword in isNotFoundCases. All of them share a single
        // section that assigns getRowCount() to n.
        var caseList = isNotFoundCases
            .Select(item => emit.Case(emit.Lit(item)))
            .ToList();

        var caseStats = new List<JSStat>()
        {
            emit.ExpressionStat(methodAssignment),
            emit.Break(),
        };

        var caseBlock = emit.SwitchSection(
            caseList.ToSeq<JSSwitchLabel>(),
            caseStats.ToSeq());

        // Keywords not in the list fall through to the default section, which uses
        // getNumRowsAffected(). For example, an UPDATE that touches no rows sets n to 0.
        var defaultCase = emit.DefaultSwitchSection(
            emit.ExpressionStat(activityAssignment),
            emit.Break());

        var cmdSwitch = emit.Switch(
            emit.SingleAccess(JsLit(Cmd)),
            caseBlock,
            defaultCase);

        var condIf = emit.If(
            emit.SingleAccess(JsLit(Matched)),
            emit.Block(
                emit.ExpressionStat(cmdAssign),
                cmdSwitch));

        // The function reports not found only when the chosen count equals 0.
        var methodReturn = emit.Return(emit.Eql(emit.SingleAccess(JsLit(N)), emit.Lit(0)));

        var methodBody = emit.Block(
            stmtVarDecl,
            cmdVarDeclaration,
            matchedVarDeclaration,
            condIf,
            methodReturn);

        var methodBodyArrowFunc = emit.ArrowFunction(
            emit.ArgList(emit.SingleAccess(JsLit("stmt"))),
            methodBody);

        var isNotFoundVarDecl = emit.VarDeclarator(
            JsLit("IS_NOT_FOUND"),
            emit.VarInit(methodBodyArrowFunc));

        return emit.VarStat(VarDeclarationKeyword.Var, [isNotFoundVarDecl]);
    }

    private JSVarStat CreateHandleNotFound()
    {
        var emit = JSEmit.Instance;

        var argsList = emit.ArgList(emit.SingleAccess(JsLit("stmt")));

        var isNotFoundCall = emit.Call(
            emit.SingleAccess(JsLit("IS_NOT_FOUND")),
            argsList);

        // Each operand after the IS_NOT_FOUND call is an assignment whose value is truthy: an
        // Error object, true and an array. The && chain therefore runs all of them in order, but
        // only when IS_NOT_FOUND returns true, and then the throw follows.
        var errorAssignment = emit.Nested(emit.Assign(emit.SingleAccess(JsLit("error")), emit.NewObject(emit.SingleAccess(JsLit("Error")), emit.ArgList(emit.SimpleLiteralExpr(emit.SimpleLiteral($"'{NotFound}'"))))));

        // Sets the NOT_FOUND flag before the error is thrown.
        var notFoundAssignment = emit.Nested(emit.Assign(emit.SingleAccess(JsLit(NotFound)), emit.SimpleLiteralExpr(emit.SimpleLiteral(LiteralValue.True))));

        var errorCode = emit.SimpleLiteralExpr(emit.SimpleLiteral("'020000'"));

        // A destructuring assignment writes the same literal to both error.code and error.state.
        var codeAndStateAssignment = emit.Nested(emit.Assign(emit.ArrayLiteral(emit.ExprMemberAccess(emit.SingleAccess(JsLit("error")), JsLit("code")), emit.ExprMemberAccess(emit.SingleAccess(JsLit("error")), JsLit("state"))), emit.ArrayLiteral(errorCode, errorCode)));

        var throwError = emit.Throw(emit.SingleAccess(JsLit("error")));

        var condIf = emit.If(
            emit.And(
                emit.And(
                    emit.And(
                        isNotFoundCall,
                        errorAssignment),
                    notFoundAssignment),
            codeAndStateAssignment),
            throwError);

        var methodBodyArrowFunc = emit.ArrowFunction(
            emit.ArgList(emit.SingleAccess(JsLit("stmt"))),
            emit.Block(condIf));

        // The helper is declared with var under the same name that AddNotFoundHelpers declares
        // with let when the helpers are not needed. Only one of the two declarations is inserted.
        var handleNotFoundVarDecl = emit.VarDeclarator(
            JsLit("HANDLE_NOTFOUND"),
            emit.VarInit(methodBodyArrowFunc));

        return emit.VarStat(
            VarDeclarationKeyword.Var,
            [handleNotFoundVarDecl]);
    }
}
