/*
 * Builds the JavaScript that runs translated SQL through a generated `EXEC` function, and the
 * calls to it. CreateExec declares `var EXEC = ...`. Its body, from the subclass's
 * GetExecFunctionExpr, wraps a try block and a catch block. The try block normalizes `binds`,
 * creates `_RS` and executes it into `_ROWS`. The catch block records the error fields, runs an
 * optional `catchFunction`, then either calls `ERROR_HANDLERS` or throws.
 * GetExectWithParameterAndVariableTransformation and GetExecCallFunction produce the matching
 * `EXEC(...)` call sites, and subclasses supply the four abstract steps.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Issues;


namespace Miberia.Snow.Common;

public abstract class BaseExecHelperGenerator<T> : JsHelperGenerator, IExecHelperGenerator
    where T:IToJsContext
{
    /// <summary>
    /// Name of the generated JS local that holds the formatted error text; the same name is used
    /// when it is declared and when it is passed to the thrown Error.
    /// </summary>
    private const string MsgConst = "msg";
    public abstract JSExpr ObtainCodeToExecuteInsideExec(SqlCompound node, IEmbeddedStatementContext ctx, out List<IComment> comments);

    public abstract JSExpr GetExecFunctionExpr(JSTry tryCatchBlock);

    public abstract void TransformNodeToSnow(ref IAst node, IToJsContext context,
        out IEmbeddedStatementContext embeddedContext);

    public abstract JSExpr TransformExpressionToExec(SqlExpr sqlExpr, IToJsContext ctx);

    /// <summary>
    /// Turns a function expression into a SQL CALL statement with the simple qualified name and the
    /// same argument list, and copies the comments on the name onto the new Call node so they
    /// survive the rewrite.
    /// </summary>
    public SqlCall ConvertFunctionExprToCallFunction(SqlFunctionExpr functionExpr)
    {
        var sqlEmit = Sql;
        var routineInvocation = sqlEmit.RoutineInvocation(
            CommonUtils.EmitSqlName(((ISqlName)functionExpr.Name).GetName(NameFormat.SimpleQualified)),
            functionExpr.ArgumentList);
        var originalComments = CommentUtils.CopyNodeComments(functionExpr.Name,
            EmbeddedCommentsBehavior.All, default,
            null);
        return NodeCommentsUtils.AddOriginalComments(Sql.Call(routineInvocation, default),
            originalComments);
    }

    public virtual JSExpr GetExectWithParameterAndVariableTransformation(ICompound node,
        IEmbeddedStatementContext ctx, out List<IComment> comments, 
        Dictionary<CommentPos, List<IComment>>? originalComments = null, 
        bool isErrorHandler = false, string? catchExecFunction = null)
    {
        // When ctx.Bindings is null, the count is taken as 0, so a null list counts as having
        // no bindings and InitializeArgumentListForExecCall adds no bindings array.
        var hasBindings = (ctx.Bindings?.Count ?? 0) != 0;
        // Starts empty, so an EWI inserted at index 0 by HandleBindingsWithMissingDependencies is
        // the first comment returned.
        comments = [];
        HandleBindingsWithMissingDependencies(node, ctx, comments, hasBindings);
        // The printed query is quoted with backticks, which makes it a JS template literal in the
        // generated code.
        var prettyQuery = CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator, true, false,
             ctx.ItemInstance);
        var codeWithBindings = Js.Literal(prettyQuery, QuoteType.BackTick);
        
        // Arguments are ordered as query, then the bindings array if any, then the extras. For
        // example, with bindings and catch function `f`, the call is ``EXEC(`...`, [..],
        // undefined, f)``.
        var argumentList = InitializeArgumentListForExecCall(ctx, hasBindings, codeWithBindings);
        AddArgumentsToExecCall(isErrorHandler, catchExecFunction, hasBindings, argumentList);

        var args = Js.ArgList(Sequence.Create<JSExpr, JSComma>(argumentList));
        return NodeCommentsUtils.AddOriginalComments(CallExec(args, ctx), originalComments);
    }

    protected virtual void AddArgumentsToExecCall(bool isErrorHandler, string? catchExecFunction, bool hasBindings,
        List<JSExpr> argumentList)
    {
        // The error-handler flag takes precedence over a catch function; when neither is given, no
        // extra argument is added.
        if (isErrorHandler)
        {
            AddErrorHandlerToArguments(argumentList);
        }
        else if (catchExecFunction != null)
        {
            AddCatchExecToArguments(catchExecFunction, argumentList);
        }
    }

    protected virtual void AddErrorHandlerToArguments(List<JSExpr> argumentList)
    {
        argumentList.Add(Js.SingleAccess("true"));
    }

    protected virtual void AddCatchExecToArguments(string catchExecFunction, List<JSExpr> argumentList)
    {
        // The undefined placeholder fills the slot that the error-handler path fills with true, so
        // the catch function name lands one position after it.
        argumentList.Add(Js.SingleAccess("undefined"));
        argumentList.Add(Js.SingleAccess(catchExecFunction));
    }

    protected virtual void HandleBindingsWithMissingDependencies(ICompound node, IEmbeddedStatementContext ctx, List<IComment> comments,bool hasBindings)
    {
        // An EWI is added only when all of these hold: there are bindings, the statement has
        // missing dependencies, and the context can process EWIs.
        if (!hasBindings || !ctx.StatementHasMissingDependencies ||
            ctx is not IEwiProcessorContext itemInstanceContext)
        {
            return;
        }
        // The node is commented with an EWI since it contains a variable bind without an sql-variables-evaluating
        // as the object with the variables could not be found 
        comments.Insert(0, Js.LineComment(ctx.EwiManager.ProcessEWI(node, itemInstanceContext,
            IssueName.SQLEWI0391, false)));
    }

    protected virtual List<JSExpr> InitializeArgumentListForExecCall(IEmbeddedStatementContext ctx, bool hasBindings,
        JSSimpleLiteralExpr codeWithBindings)
    {
        List<JSExpr> argumentList = [codeWithBindings];
        if (hasBindings)
        {
            argumentList.Add(Js.ArrayLiteral(ctx.Bindings));
        }

        return argumentList;
    }
    
    /// <summary>
    /// Order matters: the try body is built first, then wrapped in try/catch, then handed to the
    /// subclass to become the function assigned to `EXEC`, the name that CallExec targets.
    /// </summary>
    protected JSVarStat CreateExec()
    {
        var tryBody = GetTryBody();
        var tryNode = ObtainTryCatchNode(tryBody);
        var execFunction = GetExecFunctionExpr(tryNode);
        
        var execDeclarator = Js.VarDeclarator(Js.Ident("EXEC"), execFunction);
        return Js.VarStat(Sequence.Create<JSVarDecl, JSComma>(new List<JSVarDecl>() { execDeclarator }));
    }

    protected virtual JSExpr GetExecCallFunction(SqlExpr node, T ctx)
    {
        IAst newNode = node;
        // The transform may replace the node through the ref parameter; the original node is still
        // passed to ShouldUseExecCall alongside the new one.
        TransformNodeToSnow(ref newNode, ctx, out var embeddedContext);
        JSExpr JSCall;
        List<IComment> comments;
        // By default only a transformed function expression becomes a CALL, which is what makes
        // the cast below match.
        if (ShouldUseExecCall(node, newNode, ctx))
        {
            var convertedFunctionCall = ConvertFunctionExprToCallFunction((SqlFunctionExpr)newNode);
            JSCall = ObtainCodeToExecuteInsideExec(convertedFunctionCall, embeddedContext, out comments);
        }
        else
        {
            // Any other expression is wrapped in a bare SELECT with no other clauses. For example,
            // `1 + 1` becomes `SELECT 1 + 1`.
            var wrappedSelect = Sql.Select(
                Sql.SelectBody(null, new ArrayList<SqlExpr>() { (SqlExpr)newNode }, null));
            JSCall = ObtainCodeToExecuteInsideExec(wrappedSelect, embeddedContext, out comments);
        }

        // Comments produced while building the exec code are placed above the resulting JS
        // expression.
        JSCall = NodeCommentsUtils.AddOriginalComments(JSCall,
            new Dictionary<CommentPos, List<IComment>>() { [CommentPos.Above] = comments });
        return JSCall;
    }

    protected virtual bool ShouldUseExecCall(SqlExpr oldExpr, IAst newNode, T ctx)
    {
        return newNode is SqlFunctionExpr;
    }
    protected virtual JSBlock GetTryBody()
    {
        // Builds `binds = binds ? binds.map(fixBind) : binds;`, so a falsy `binds` is left as it
        // is and only a present array is mapped.
        var binds = Js.SingleAccess("binds");
        var mapArgs = Js.ArgList(Js.SingleAccess("fixBind"));
        var map = Js.Call(Js.ExprMemberAccess(binds, "map"), mapArgs);
        var cond = Js.Cond(binds, map, binds);
        var assign = Js.Assign(binds, AsgOperator.Assign, cond);
        var stat = Js.ExpressionStat(assign);

        var rsCreateStat = GetRSCreateStatement();
        var rowsExecuteCall = GetRowsExecuteCall();
        
        // Statement order is bind fixing, statement creation, then execution, because `_RS` must
        // be assigned before `_RS.execute()` runs.
        return Js.Block(Sequence.Create<JSStat>(new List<JSStat>() { stat, rsCreateStat, rowsExecuteCall }));
    }

    protected JSStat GetRSCreateStatement()
    {
        // The helper receives the names `binds` and `stmt`, so the generated function must have
        // variables with those names in scope.
        return  Js.ExpressionStat(
            Js.Assign(Js.SingleAccess("_RS"),AsgOperator.Assign, 
            TransformToJsHelper.Instance.BuildSnowFlakeCreateStatementWithoutExecuteAndVariableBinds("binds", "stmt"))
            );
    }

    protected JSStat GetRowsExecuteCall()
    {
        var rsMemberAccess = Js.ExprMemberAccess(Js.SingleAccess("_RS"), "execute");
        // execute is called with no arguments and its result is stored in `_ROWS`.
        var executeCall = Js.Call(rsMemberAccess, Js.ArgList(null));
        
        return Js.ExpressionStat(
            Js.Assign(Js.SingleAccess("_ROWS"),AsgOperator.Assign,executeCall)
        );
    }
    
    protected virtual JSCall CallExec(JSArgList arguments, IEmbeddedStatementContext ctx)
    {
        return Js.Call(Js.SingleAccess("EXEC"), arguments);
    }
    
    protected virtual JSTry ObtainTryCatchNode(JSBlock tryBlock)
    {
        // The catch block first copies error.message, error.code and error.state into
        // MESSAGE_TEXT, SQLCODE and SQLSTATE; the message template below reads them, so these
        // assignments must come first.
        var messageTextStatement = Js.ExpressionStat(Js.Assign(Js.SingleAccess("MESSAGE_TEXT"), AsgOperator.Assign,
            Js.ExprMemberAccess(Js.SingleAccess("error"), "message")));
        var sqlCodeStatement = Js.ExpressionStat(Js.Assign(Js.SingleAccess("SQLCODE"), AsgOperator.Assign,
            Js.ExprMemberAccess(Js.SingleAccess("error"), "code")));
        var sqlStateStatement = Js.ExpressionStat(Js.Assign(Js.SingleAccess("SQLSTATE".ToUpper()), AsgOperator.Assign,
                Js.ExprMemberAccess(Js.SingleAccess("error"), "state")));
        
        var caughtMessage = Js.VarStat(Js.VarDeclarator((JSIdent)MsgConst,Js.Literal("ERROR CODE: ${SQLCODE} SQLSTATE: ${" + "SQLSTATE".ToUpper() + "} MESSAGE: ${MESSAGE_TEXT}", QuoteType.BackTick)));
        // The generated code calls `ERROR_HANDLERS(error)` only when `noCatch` is falsy and
        // `ERROR_HANDLERS` is set; otherwise it throws `new Error(msg)`.
        var condition = Js.And(Js.Not(Js.SingleAccess("noCatch")),Js.SingleAccess("ERROR_HANDLERS") );
        var errorStat = Js.If(condition, Js.ExpressionStat(Js.Call(Js.Id("ERROR_HANDLERS"), Js.ArgList(Js.SingleAccess("error")))), Js.Else(Js.Throw(Js.NewObject(Js.Id("Error"),Js.ArgList(Js.SingleAccess(MsgConst))))));
        
        var catchFunctionAccess = Js.SingleAccess("catchFunction");
        // A truthy `catchFunction` is called with the error before the handler-or-throw decision,
        // so it runs even when the error is rethrown.
        var customCatchFunction = Js.If(catchFunctionAccess, Js.ExpressionStat(Js.Call(Js.Id("catchFunction"),Js.ArgList(Sequence.Create<JSExpr, JSComma>(Js.SingleAccess("error"))))));
        return Js.Try(tryBlock, Js.Catch("error", Js.Block(Sequence.Create<JSStat>(messageTextStatement,
            sqlCodeStatement,
            sqlStateStatement, caughtMessage, customCatchFunction, errorStat))));
    }
}
