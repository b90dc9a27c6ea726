/*
 * Builds JavaScript syntax trees for a cursor helper: a CURSOR constructor function emitted once
 * per context, plus expressions that create, open and read cursor instances. AddJsCursorHelper
 * first adds the fix-bind and fetch helper functions, then the CURSOR declaration, guarded by the
 * context's HasCursorHelper flag. The constructor body declares closure variables (statement
 * object, result set, row count, open flag, table name, self) and attaches CURRENT, INTO, OPEN,
 * NEXT, FETCH and CLOSE. Subclasses supply the parameter list and the OPEN, FETCH and CLOSE
 * bodies, assembling them from the protected statement builders here. Those builders refer to the
 * closure variables through the same name properties that declare them.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Common;

/// <summary>
/// Helper libraries for AVOs
/// https://www.ibm.com/docs/en/db2/11.5?topic=procedures-positioned-updates-deletes-stand-alone-programs-local-host-variables
/// </summary>
public abstract class CursorHelperGenerator<T, TEmbeddedStatementContext>
    : JsHelperGenerator
    where T : class, IToJsContext
    where TEmbeddedStatementContext : ToSnowContext, IEmbeddedStatementContext
{
    /// <summary>
    /// These name properties are the JavaScript identifiers of the constructor's closure variables;
    /// CreateCursorVarDeclarationsList declares them and every builder reads them through the same
    /// property, so a subclass override renames both the declaration and all its uses together.
    /// </summary>
    protected virtual string StatementObjVar { get; set; } = "StatementObjVar";
    protected virtual string ResultSetObjVar { get; set; } = "ResultSetObjVar";
    protected virtual string TotalRowCountVar { get; set; } = "TotalRowsVar";
    protected virtual string IsOpenVar { get; set; } = "IsOpenVar";
    protected virtual string ResultSetTableVar { get; set; } = "ResultSetTableVar";

    /// <summary>
    /// Subclasses supply the CURSOR constructor parameters and the bodies of OPEN, FETCH and CLOSE;
    /// these are called each time CreateCursorHelperDeclaration builds the declaration.
    /// </summary>
    protected abstract JSParamList CreateCursorParameterList();
    protected abstract JSBlock CreateCursorOpenBody();
    protected abstract JSBlock CreateFetchBody();
    protected abstract JSBlock CreateCursorCloseBody();

    /// <summary>
    /// The fix-bind and fetch functions are requested on every call, but the CURSOR declaration is
    /// added only while ctx.HasCursorHelper is false; setting the flag right after adding it makes
    /// later calls with the same context skip the declaration.
    /// </summary>
    public virtual void AddJsCursorHelper(IBuilderSlot target, T ctx)
    {
        TransformToJsHelper.Instance.AddFixBindFunction(target, ctx);
        TransformToJsHelper.Instance.AddFetchFunction(target, ctx);
        if (!ctx.HasCursorHelper)
        {
            target.Add(CreateCursorHelperDeclaration());
            ctx.HasCursorHelper = true;
        }
    }

    /// <summary>
    /// Appends the declaration built by GetCursorInit to the target; the cursor is never opened
    /// immediately here.
    /// </summary>
    public void AddCursorInit(IBuilderSlot target,
        JSIdent cursorName,
        VarDeclarationKeyword varDeclarationKeyword,
        List<IComment> comments = null,
        params JSExpr[] arguments)
    {
        var init = GetCursorInit(cursorName, varDeclarationKeyword, comments, arguments);
        target.Add(init);
    }

    /// <summary>
    /// Produces "keyword name = new CURSOR(args)" with the given comments attached, using the first
    /// CreateCursorInit overload with openImmediately left false.
    /// </summary>
    public JSVarStat GetCursorInit(
        JSIdent cursorName,
        VarDeclarationKeyword varDeclarationKeyword,
        List<IComment> comments = null,
        params JSExpr[] arguments)
    {
        var init = Js.VarStat(varDeclarationKeyword, CreateCursorInit(cursorName, arguments: arguments));
        return NodeCommentsUtils.CommentAsJs(comments, init);
    }

    /// <summary>
    /// Emits an assignment statement rather than a declaration, for a cursor variable declared
    /// elsewhere; the named-argument call resolves to the expression overload below with
    /// openImmediately false.
    /// </summary>
    public void AssignCursorInit(IBuilderSlot target,
        string cursorName,
        List<IComment> comments = null,
        params JSExpr[] arguments)
    {
        var init = Js.ExpressionStat(AssignCursorInit(cursorName, arguments: arguments), true);
        init = NodeCommentsUtils.CommentAsJs(comments, init);
        target.Add(init);
    }

    /// <summary>
    /// Builds "name = new CURSOR(args)", or "name = new CURSOR(args).OPEN()" when openImmediately
    /// is set; in that case the variable receives OPEN's return value rather than the new cursor
    /// object itself.
    /// </summary>
    public JSExpr AssignCursorInit(
        string cursorName,
        bool openImmediately = false,
        params JSExpr[] arguments)
    {
        JSExpr newCursor = Js.NewObject(Js.SingleAccess("CURSOR"), Js.ArgList(arguments));
        newCursor = openImmediately ? newCursor.Access(Js.Ident("OPEN")).Call() : newCursor;
        return Js.SingleAccess(cursorName).Assign(newCursor);
    }

    public JSVarDeclarator CreateCursorInit(
        JSIdent cursorName,
        bool openImmediately = false,
        params JSExpr[] arguments)
    {
        JSExpr newCursor = Js.NewObject(Js.SingleAccess("CURSOR"), Js.ArgList(arguments));
        newCursor = openImmediately ? newCursor.Access(Js.Ident("OPEN")).Call() : newCursor;
        return Js.VarDeclarator(cursorName, newCursor);
    }

    /// <summary>
    /// Same as the overload above, but takes an argument list that is already built instead of
    /// individual expressions.
    /// </summary>
    public JSVarDeclarator CreateCursorInit(
        JSIdent cursorName,
        JSArgumentList arguments,
        bool openImmediately = false)
    {
        JSExpr newCursor = Js.NewObject(Js.SingleAccess("CURSOR"), arguments);
        newCursor = openImmediately ? newCursor.Access(Js.Ident("OPEN")).Call() : newCursor;
        return Js.VarDeclarator(cursorName, newCursor);
    }

    /// <summary>
    /// Emits "var record = cursor.CURRENT;". NEXT replaces CURRENT with a new object for each row,
    /// so the record variable keeps the row that was current when this statement ran.
    /// </summary>
    public JSStat CreateUpdateCurrentStatement(JSIdent cursorRecordName, JSIdent cursorName)
    {
        var SingleAccess = Js.SingleAccess(cursorName);
        return Js.VarStat(
            VarDeclarationKeyword.Var,
            Js.VarDeclarator(
                cursorRecordName,
                SingleAccess.ExprMemberAccess("CURRENT")));
    }

    /// <summary>
    /// The issue decoration is added only when a context exists, it has at least one binding, and
    /// it reports missing dependencies; in every other case the method returns without changing the
    /// node.
    /// </summary>
    public void AddStatementHasMissingDependenciesWarning<TCompound>(TCompound node, TEmbeddedStatementContext ctx)
            where TCompound : JSStat
    {
        if (ctx == null)
        {
            return;
        }

        var bindings = ctx.Bindings;
        if (bindings is null || !bindings.Any())
        {
            return;
        }

        if (!ctx.StatementHasMissingDependencies)
        {
            return;
        }

        ctx.EwiManager.AddEwiDecoration(node, ctx.OriginalNode, ctx, IssueName.StatementHasMissingDependencies);
    }

    /// <summary>
    /// Emits "var CURSOR = function(params) { ... }", a constructor meant for use with "new", as
    /// GetCursorInit and AssignCursorInit generate.
    /// </summary>
    protected JSVarStat CreateCursorHelperDeclaration()
    {
        var fn = Js.FunctionExpr(CreateCursorParameterList(), Js.Block(CreateCursorHelperBody()));
        return Js.VarStat(Js.VarDeclarator("CURSOR", fn));
    }

    /// <summary>
    /// Order matters: the variable declarations come first so every method closes over them, and
    /// CURRENT starts as an empty object before NEXT ever replaces it.
    /// </summary>
    protected virtual List<JSStat> CreateCursorHelperBody()
    {
        return
        [
            CreateCursorProperties(),
            CreateCursorCurrent(),
            CreateCursorInto(),
            CreateCursorOpen(),
            CreateCursorNext(),
            CreateCursorFetch(),
            CreateCursorClose()
        ];
    }

    protected virtual JSVarStat CreateCursorProperties()
    {
        return Js.VarStat(CreateCursorVarDeclarationsList());
    }

    /// <summary>
    /// Statement object, result set and row count start undefined, the open flag starts false and
    /// the table name an empty string; self captures the constructor's this so method bodies reach
    /// res through self however they are called.
    /// </summary>
    protected virtual List<JSVarDecl> CreateCursorVarDeclarationsList()
    {
        return
        [
            Js.VarDeclarator(StatementObjVar),
            Js.VarDeclarator(ResultSetObjVar),
            Js.VarDeclarator(TotalRowCountVar),
            Js.VarDeclarator(IsOpenVar, Js.Literal(false)),
            Js.VarDeclarator(ResultSetTableVar, Js.Literal(string.Empty, QuoteType.DoubleQuote)),
            Js.VarDeclarator("self", Js.This())
        ];
    }

    /// <summary>
    /// Reads finalBinds and finalStmt, so in a generated body it must come after EvaluateStmt and
    /// FixBinds, which declare them; the statement is created but not executed here.
    /// </summary>
    protected JSStat AssignStmtObj()
    {
        var stmtObjAssService = Js.SingleAccess(StatementObjVar);

        var buildSnowFlakeExecute = TransformToJsHelper.Instance.BuildSnowFlakeCreateStatementWithoutExecuteAndVariableBinds("finalBinds", "finalStmt");
        return Js.ExpressionStat(stmtObjAssService.Assign(buildSnowFlakeExecute), true);
    }

    protected JSStat EvaluateStmt()
    {
        var stmt = Js.SingleAccess("stmt");
        // Produces "var finalStmt = stmt instanceof Function ? stmt() : stmt;", so statement text
        // may be passed as a function and computed when the cursor opens.
        return Js.VarStat(Js.VarDeclarator("finalStmt", stmt.InstanceOf(Js.SingleAccess("Function")).Cond(stmt.Call([]), stmt)));
    }

    protected JSStat AssignResultSetObj()
    {
        var stmtObjAssService = Js.SingleAccess(StatementObjVar);
        var resultObjAssService = Js.SingleAccess(ResultSetObjVar);

        // Executes the statement created by AssignStmtObj and keeps the result set for NEXT and
        // the fetch helper.
        return Js.ExpressionStat(resultObjAssService.Assign(stmtObjAssService.ExprMemberAccess("execute").Call()), true);
    }

    protected JSStat AssignTotalRowCount()
    {
        var totalRowCountAssService = Js.SingleAccess(TotalRowCountVar);
        var stmtObjAssService = Js.SingleAccess(StatementObjVar);

        // Stores the executed statement's row count; NEXT tests it before advancing, so a count of
        // zero stops iteration without calling next.
        return Js.ExpressionStat(totalRowCountAssService.Assign(stmtObjAssService.ExprMemberAccess("getRowCount").Call()), true);
    }

    protected JSStat AssignActivityCount()
    {
        var totalRowCountAssService = Js.SingleAccess("ACTIVITY_COUNT");
        var stmtObjAssService = Js.SingleAccess(StatementObjVar);

        // Writes the same row count to ACTIVITY_COUNT, which the cursor helper does not declare,
        // so it resolves in the scope around the generated code.
        return Js.ExpressionStat(totalRowCountAssService.Assign(stmtObjAssService.ExprMemberAccess("getRowCount").Call()), true);
    }

    /// <summary>
    /// Produces "if (binds instanceof Function) binds = binds();" so bind values may also be
    /// computed lazily at open time.
    /// </summary>
    protected JSStat EvaluateBinds()
    {
        var binds = Js.SingleAccess("binds");
        var isFunction = binds.InstanceOf(Js.SingleAccess("Function"));
        var evalFunction = binds.Assign(binds.Call());
        return Js.If(isFunction, Js.ExpressionStat(evalFunction, true));
    }

    protected JSStat FixBinds()
    {
        // Produces "var finalBinds = binds && binds.map(fixBind);"; an undefined or null binds is
        // passed through unchanged instead of calling map on it.
        return Js.VarStat(Js.VarDeclarator("finalBinds", Js.VarInit(CallFixBind("binds"))));
    }

    /// <summary>
    /// Both literal helpers emit "name = literal;", for example AssignBooleanLiteral(IsOpenVar,
    /// true) gives "IsOpenVar = true;".
    /// </summary>
    protected JSStat AssignBooleanLiteral(string variableName, bool value)
    {
        var varThrow = Js.SingleAccess(variableName);
        var literalTrue = Js.Literal(value);

        return Js.ExpressionStat(varThrow.Assign(literalTrue), true);
    }

    protected JSStat AssignIntegerLiteral(string variableName, int value)
    {
        var varThrow = Js.SingleAccess(variableName);
        var integerLiteral = Js.Literal(value);

        return Js.ExpressionStat(varThrow.Assign(integerLiteral), true);
    }

    /// <summary>
    /// By default OPEN and FETCH take no parameters; subclasses override these to add them.
    /// </summary>
    protected virtual JSParamList CreateOpenParameters()
    {
        return Js.ParamList();
    }

    protected virtual JSParamList CreateFetchParameters()
    {
        return Js.ParamList();
    }

    protected JSExpr SelfResSingleAccess()
    {
        return Js.SingleAccess("self").ExprMemberAccess("res");
    }

    /// <summary>
    /// Produces "self.res = [];", clearing rows left by an earlier fetch.
    /// </summary>
    protected JSStat ResetSelfRes()
    {
        var selfAccess = SelfResSingleAccess();
        var assigment = selfAccess.Assign(Js.ArrayLiteral());
        return Js.ExpressionStat(assigment, true);
    }

    /// <summary>
    /// Produces "self.res = fetch(TotalRowsVar, ResultSetObjVar, StatementObjVar);", calling the
    /// fetch function that AddJsCursorHelper adds alongside the cursor.
    /// </summary>
    protected virtual JSStat AssignFetchToRes()
    {
        var selfAccess = SelfResSingleAccess();

        var argList = Js.ArgList([
            Js.SingleAccess(TotalRowCountVar),
            Js.SingleAccess(ResultSetObjVar),
            Js.SingleAccess(StatementObjVar)
        ]);

        var expr = Js.Call(
            Js.SingleAccess("fetch"),
            argList);

        var assignExpr = Js.Assign(selfAccess, AsgOperator.Assign, expr);
        return Js.ExpressionStat(assignExpr, true);
    }

    protected JSExpr FetchSelfResLengthCheck()
    {
        var selfAccess = SelfResSingleAccess();
        var lengthAccess = Js.ExprMemberAccess(selfAccess, "length");
        var literalExpr = Js.Literal(0);

        return Js.Gt(lengthAccess, literalExpr);
    }

    protected JSExpr FetchSuccessfulValidation()
    {
        var selfAccess = SelfResSingleAccess();
        var lengthCheck = FetchSelfResLengthCheck();
        // Produces "self.res && self.res.length > 0", so an undefined or null res counts as an
        // unsuccessful fetch instead of throwing on length.
        return Js.And(selfAccess, lengthCheck);
    }

    /// <summary>
    /// Nests each assignment inside the next: for ("a", "b") the first pass gives "a = undefined",
    /// the second "b = a = undefined". With no names it emits a bare "undefined;".
    /// </summary>
    protected JSStat ResetCursorVariables(params string[] variables)
    {
        JSExpr assignIds = Js.SingleAccess("undefined");
        foreach (string identVariable in variables)
        {
            assignIds = Js.SingleAccess(identVariable).Assign(assignIds);
        }
        return Js.ExpressionStat(assignIds, true);
    }

    protected JSStat CreateCursorMethod(
        string methodName,
        JSBlock statements,
        JSParamList paramList = null)
    {
        // The method is an anonymous function assigned as a property of this, so it becomes a
        // member of each cursor instance the constructor builds.
        var function = Js.FunctionExpr(null, name: null, paramList, statements);

        var thisAccess = Js.This();
        var identFunctionName = Js.Ident(methodName);

        return Js.ExpressionStat(Js.ExprMemberAccess(thisAccess, identFunctionName)
                                   .Assign(function), true);
    }

    protected JSStat CreateCursorClose()
    {
        return CreateCursorMethod("CLOSE", CreateCursorCloseBody());
    }
    /// <summary>
    /// Produces "if (usingParams) binds = usingParams;", letting truthy USING values replace the
    /// cursor's binds.
    /// </summary>
    protected JSStat UseUsingParams()
    {
        var usingParams = Js.SingleAccess("usingParams");
        var binds = Js.SingleAccess("binds");

        var assignBindsUsingParams = binds.Assign(usingParams);

        return Js.If(usingParams, Js.ExpressionStat(assignBindsUsingParams, true));
    }

    protected JSStat CreateCursorOpen()
    {
        return CreateCursorMethod("OPEN", CreateCursorOpenBody(), CreateOpenParameters());
    }

    protected JSStat CreateCursorFetch()
    {
        return CreateCursorMethod("FETCH", CreateFetchBody(), CreateFetchParameters());
    }

    protected JSStat CreateCursorCurrent()
    {
        // Produces "this.CURRENT = new Object();", an empty row object; NEXT reuses this statement
        // to start each row fresh.
        var defaultJsObject = Js.NewObject(Js.SingleAccess("Object"));
        var selfThisAccess = Js.This();
        return Js.ExpressionStat(
            selfThisAccess.ExprMemberAccess("CURRENT").Assign(defaultJsObject), true);
    }

    protected JSStat CreateCursorInto()
    {
        // INTO returns self.res, the array left by the most recent fetch.
        var block = Js.Block(Js.Return(SelfResSingleAccess()));
        return CreateCursorMethod("INTO", block);
    }

    /// <summary>
    /// NEXT advances the result set only when the row count is truthy, then copies every column
    /// into a fresh CURRENT keyed by column name. Columns are 1-based, so i runs from 1 to
    /// getColumnCount() inclusive: with columns A and B and a row (5, 'x'), CURRENT becomes {A: 5,
    /// B: 'x'} and NEXT returns true. When no row remains, it returns false and CURRENT keeps the
    /// previous row.
    /// </summary>
    protected JSStat CreateCursorNext()
    {
        var iVarName = "i";
        var self = Js.This();
        var stmtObjAssService = Js.SingleAccess(StatementObjVar);
        var resultObjAssService = Js.SingleAccess(ResultSetObjVar);
        var indexIdentExpr = Js.SingleAccess(iVarName);

        // Despite the variable name this is an if condition; the && short-circuits, so next() is
        // never called when the row count is zero or undefined.
        var whileLoopCondition = Js.And(
            Js.SingleAccess(TotalRowCountVar),
            resultObjAssService.ExprMemberAccess("next").Call());

        var statementGetColumnNameExpr = stmtObjAssService.ExprMemberAccess("getColumnName").Call([indexIdentExpr]);

        var leftHandSideExpr = self.ExprMemberAccess("CURRENT").ExprElementAccess(statementGetColumnNameExpr);
        var resultGetColumnValueExpr = resultObjAssService.ExprMemberAccess("getColumnValue").Call([indexIdentExpr]);
        var expressionStatForLoop = Js.ExpressionStat(leftHandSideExpr.Assign(resultGetColumnValueExpr), true);

        var rightHandSideLoopExpr = stmtObjAssService.ExprMemberAccess("getColumnCount").Call();
        var limitLoopExpr = Js.LtEq(indexIdentExpr, rightHandSideLoopExpr);
        var incrementLoopExpr = Js.Inc(indexIdentExpr);
        var forStatementBlock = Js.Block(expressionStatForLoop);

        var forStatement = Js.ForVar(VarDeclarationKeyword.Var, iVarName, Js.Literal(1), limitLoopExpr, incrementLoopExpr, forStatementBlock);

        var ifBlock = Js.Block(CreateCursorCurrent(), forStatement, Js.Return(Js.Literal(true)));
        var elseBlock = Js.Return(Js.Literal(false));

        var ifStatement = Js.If(
                whileLoopCondition,
                ifBlock, Js.Else(elseBlock));

        var methodBodyBlock = Js.Block(ifStatement);
        // The method name becomes "NEXT", matching the upper-case names of the other cursor
        // methods.
        return CreateCursorMethod("next".ToUpper(), methodBodyBlock);
    }

    protected JSExpr CallFixBind(string bindVariableName)
    {
        var bindAccess = Js.SingleAccess(bindVariableName);
        // Produces "binds && binds.map(fixBind)"; fixBind is the function AddFixBindFunction adds,
        // applied to each bind value.
        var mapArgList = Js.ArgList([Js.SingleAccess("fixBind")]);
        var mapCall = Js.Call(bindAccess.ExprMemberAccess("map"), mapArgList);
        return Js.And(bindAccess, mapCall);
    }

    /// <summary>
    /// Recursively unwraps nested queries until it reaches a node that is not one; a query nested
    /// twice yields the inner select, and any other node is returned as given.
    /// </summary>
    protected IAst GetSelectOrSetOperation(ref IAst node)
    {
        if (node is SqlNestedQuery sqlNestedQuery)
        {
            IAst temp = sqlNestedQuery.Select;
            return GetSelectOrSetOperation(ref temp);
        }
        return node;
    }
}
