/*
 * Builds JavaScript syntax trees for helper code that translated procedures call at run time. It
 * covers global state (_RS, _ROWS, SQLERRM, SQLCODE), a RAISE function, ROWTYPE, IS_NULL,
 * concatValue, fixBind with formatDate, and FETCH_INTO_COLLECTIONS. Some methods register their
 * output with the context's helpers manager, either directly or as a named generator, and set
 * context flags. Others only return a statement for the caller to place. The helpers depend on one
 * another by name: fixBind and concatValue call IS_NULL, and ROWTYPE calls EXEC and reads _RS and
 * _ROWS, so the emitted script must define those names.
 */
namespace Miberia.Snow.OraToSnow;

using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using static Miberia.Snow.Common.TransformToJsHelper;

/// <summary>
/// Utility methods for procedure-oriented JS generation (in the form of tacked on 
/// helper statements and functions)
/// </summary>
public static class OraToJsProcedureUtils
{
    /// <summary>
    ///  Emit global variables into the helper statements needed for procedures and triggers
    /// </summary>
    /// <param name="ctx"></param>
    public static void DeclareProcedureVariables(OraToJsContext ctx)
    {
        // The flag makes repeated calls idempotent, so the shared globals are declared once per
        // context and not redeclared for each procedure or trigger.
        if (ctx.HasProcedureVariables)
        {
            // Already done so we do not need to repeat
            return;
        }

        // Emits a single statement, var _RS, _ROWS, SQLERRM = "normal, successful completion",
        // SQLCODE = 0. The first two are left undefined and the last two start in the no-error
        // state.
        JSVarStat varStat = Js.VarStat(
            Sequence.Create<JSVarDecl, JSComma>(
                new List<JSVarDecl>
                {
                    Js.VarDeclarator(
                        Js.Ident("_RS")),
                    Js.VarDeclarator(
                        Js.Ident("_ROWS")),
                    Js.VarDeclarator(
                        Js.Ident("SQLERRM"),
                        Js.SimpleLiteralExpr("normal, successful completion")),
                    Js.VarDeclarator(
                        Js.Ident("SQLCODE"),
                        Js.Literal(0))
                },
                null,
                false));

        // The flag is set before the statement is handed to the helpers manager, so any later call
        // returns at the guard above.
        ctx.HasProcedureVariables = true;
        ctx.HelpersManager.AddHelperStatement(varStat, true);
    }

    /// <summary>
    /// Emits var RAISE = function(code, name, message) {...}. It builds an Error, records the code
    /// in SQLCODE and SQLERRM, and always ends by throwing.
    /// </summary>
    public static void CreateRaiseFunctionHelper(PostfixJsHelpersManager helpersManager)
    {
        JSSingleAccess nameRef = Js.SingleAccess("name");
        JSSingleAccess messageRef = Js.SingleAccess("message");
        // Emits message === undefined && ([name, message] = [message, name]), which lets RAISE be
        // called with only two arguments. For example, RAISE(-20001, 'boom') first has name 'boom'
        // and message undefined. After the swap, message is 'boom' and name is undefined.
        JSAnd condition = Js.And(
            Js.ExactEql(
                messageRef,
                Js.SingleAccess("undefined")),
            Js.Assign(
                Js.ArrayLiteral(nameRef, messageRef),
                Js.ArrayLiteral(messageRef, nameRef)));

        var varError = Js.VarDeclarator(
                Js.Ident("error"),
                Js.NewObject(
                    Js.SingleAccess("Error"),
                    Js.ArgList(Js.SingleAccess("message"))));

        JSAssign setErrorName = Js.Assign(
                Js.ExprMemberAccess(
                    Js.SingleAccess("error"),
                    Js.Ident("name")),
                nameRef);

        // The placeholder text chains assignments, so one evaluation stores code on error.code and
        // in SQLCODE. SQLERRM then becomes, for example, '-20001: boom'.
        var varSqlError = Js.Assign(
                Js.SingleAccess("SQLERRM"),
                Js.Literal("${(SQLCODE = (error.code = code))}: ${message}"));

        JSThrow throwError = Js.Throw(Js.SingleAccess("error"));

        JSParamList parameters = Js.ParamList(
            Js.Param(Js.Ident("code")),
            Js.Param(Js.Ident("name")),
            Js.Param(Js.Ident("message")));

        JSFunctionExpr raiseFnExpr = Js.FunctionExpr(
            parameters,
            Js.Block([
                Js.ExpressionStat(condition),
                Js.VarStat(varError),
                Js.ExpressionStat(setErrorName),
                Js.ExpressionStat(varSqlError),
                throwError]));

        JSVarStat js = Js.VarStat(
                Js.VarDeclarator(
                    Js.Ident("RAISE"),
                    raiseFnExpr));

        helpersManager.AddHelperStatement(js, true);
    }

    /// <summary>
    /// Add the helper function to move
    /// the result set fetch values to the right
    /// place.
    /// </summary>
    /// <param name="ctx"></param>
    public static void AddFetchIntoCollectionsFunction(OraToJsContext ctx)
    {
        // The function is registered only for contexts that emit exec-related helpers.
        // CreateFetchIntoCollections is passed as a delegate under the name FETCH_INTO_COLLECTIONS
        // and is not invoked here.
        if (ctx.ShouldEmitExecRelatedHelpers)
        {
            ctx.HelpersManager.AddHelperGenerator(
                "FETCH_INTO_COLLECTIONS",
                CreateFetchIntoCollections);
        }
    }

    /// <summary>
    /// Returns, without registering it, const ROWTYPE = (stmt, binds = [], obj = new Object())
    /// =&gt; {...}. It yields an object with one null-valued property per column of stmt.
    /// </summary>
    public static JSStat AddRowtypeHelperFunction()
    {
        JSSingleAccess obj = Js.SingleAccess("obj");
        JSSingleAccess i = Js.SingleAccess("i");
        JSSingleAccess rows = Js.SingleAccess("_ROWS");

        JSArgList argList = Js.ArgList(
            // Parameter 1 - the SQL statement we will use
            Js.SingleAccess("stmt"),
            Js.Assign(
                Js.SingleAccess("binds"),
                Js.ArrayLiteral()),
            Js.Assign(
                obj,
                Js.NewObject(
                    Js.SingleAccess("Object"))));

        // Wrapping stmt in a subquery with LIMIT 0 runs it for its column metadata while fetching
        // no rows.
        JSCall rowFetchStmt = Js.Call(
            Js.SingleAccess("EXEC"),
            Js.Literal("SELECT * FROM (${stmt}) LIMIT 0"),
            Js.SingleAccess("binds"));

        var rowColumnFetch = Js.ExprElementAccess(
                    obj,
                    Js.Call(
                        Js.ExprMemberAccess(
                            rows,
                            Js.Ident("getColumnName")),
                        i));

        var exprStmtAssignColumnFetch = Js.ExpressionStat(
                    Js.Assign(
                        rowColumnFetch,
                        Js.Null()),
                    true);

        // Column positions are 1-based, so the loop runs from 1 up to and including
        // _RS.getColumnCount(). For a query returning columns A and B, ROWTYPE returns {A: null,
        // B: null}.
        var lteColumnCount = Js.LtEq(
                i,
                Js.Call(
                    Js.ExprMemberAccess(
                        Js.SingleAccess("_RS"),
                        Js.Ident("getColumnCount"))));

        var forLoop = Js.ForVar(
                VarDeclarationKeyword.Let,
                Js.Ident("i"),
                Js.Literal(1),
                lteColumnCount,
                Js.Inc(i),
                exprStmtAssignColumnFetch);

        var jsb = Js.Block(
            Js.ExpressionStat(rowFetchStmt, true),
            forLoop,
            Js.Return(obj));

        var rowtypeVarDecl = Js.VarStat(
                VarDeclarationKeyword.Const,
                Js.VarDeclarator(
                    Js.Ident("ROWTYPE"),
                    Js.ArrowFunction(
                        argList,
                        jsb)));

        return rowtypeVarDecl;
    }

    /// <summary>
    /// Emit the function IS_NULL which
    /// can be used to test against SQL NULL.
    /// </summary>
    public static JSStat EmitIsNullHelper()
    {
        JSEmit e = JSEmit.Instance;

        JSSingleAccess arg = e.SingleAccess("arg");

        JSArgList args = e.ArgList(
            arg);

        JSOr or = e.Or(
                        arg,
                        e.ExactEql(
                            arg,
                            e.Literal(
                                0)));

        JSArrowFunction isNullArrowFunction = e.ArrowFunction(
            args,
            e.Not(or));

        JSVarDeclarator isNullFn = e.VarDeclarator(
            Js.Ident("IS_NULL"),
            isNullArrowFunction);

        JSStat isNullFnStat = e.VarStat(
            VarDeclarationKeyword.Const,
            isNullFn);

        return isNullFnStat;
    }

    /// <summary>
    /// Helper functions used to format
    /// date values and prepare bind values
    /// so that they can be passed to SQL statements.
    /// </summary>
    public static IEnumerable<JSStat> AddFixBindFunction(OraToJsContext ctx)
    {
        List<JSStat> statements = new List<JSStat>();

        statements.Add(Instance.FormatDate());
        statements.Add(FixBind());

        ctx.HasFixBind = true;

        return statements;
    }

    /// <summary>
    /// Emits var concatValue = arg =&gt; IS_NULL(arg) ? "" : arg. Null-like operands therefore
    /// contribute an empty string to a concatenation, and 0 passes through unchanged because
    /// IS_NULL(0) is false.
    /// </summary>
    public static JSStat CreateConcatValue()
    {
        JSEmit e = JSEmit.Instance;

        JSSingleAccess arg = Js.SingleAccess("arg");

        JSCond condition = Js.Cond(
            Js.Call(
                Js.SingleAccess("IS_NULL"),
                Js.ArgList(
                    arg)),
            Js.SimpleLiteralExpr(""),
            arg);

        JSArgList args = Js.ArgList(
            arg);

        JSArrowFunction concatArrowFunction = Js.ArrowFunction(
            args,
            condition);

        JSVarDeclarator concatValue = Js.VarDeclarator(
            Js.Ident("concatValue"),
            Js.VarInit(concatArrowFunction));

        JSStat concatValueStat = e.VarStat(
            concatValue);

        return concatValueStat;
    }

    /// <summary>
    /// Create a function that emits the statement to
    /// format Javascript Date values with formatDate
    /// and turn null-like values into null.
    /// </summary>
    static JSStat FixBind()
    {
        JSSingleAccess arg = Js.SingleAccess("arg");

        JSInstanceOf oracleDateFunction = Js.InstanceOf(
            arg,
            Js.SingleAccess("Date"));

        JSCall transformDateCall = Js.Call(
            Js.SingleAccess("formatDate"),
            Js.ArgList(
                arg));

        JSCall nullCheckCall = Js.Call(
            Js.SingleAccess("IS_NULL"),
            Js.ArgList(
                arg));

        JSCond nullCheckCond = Js.Cond(
            nullCheckCall,
            Js.Null(),
            arg);

        // The Date test comes before the null test, so a Date is always formatted. Of the rest, ''
        // and undefined become null, while 0 and non-empty strings are returned as given.
        JSCond cond = Js.Cond(
            oracleDateFunction,
            transformDateCall,
            nullCheckCond);

        JSAssign transformBind = Js.Assign(
            arg,
            cond);

        JSExpressionStat statement = Js.ExpressionStat(
            transformBind, true);

        JSReturn ret = Js.Return(
            arg);

        JSParamList parameters = Js.ParamList(
            Js.Param(
                Js.Ident("arg")));

        JSBlock block = Js.Block(
            statement,
            ret);

        JSFunctionExpr functionExpr = Js.FunctionExpr(
            parameters,
            block);

        JSVarDeclarator varFixBind = Js.VarDeclarator(
                Js.Ident("fixBind"),
                Js.VarInit(functionExpr)
            );

        JSStat varFixBindStatement = Js.VarStat(
            varFixBind);

        return varFixBindStatement;
    }

    /// <summary>
    /// Create helper function to emit statements in FETCH INTO
    /// clauses
    /// Reference: https://docs.oracle.com/cloud/help/en-US/mark2data/Analytics/AdminReference/IntoClause.htm
    /// </summary>
    /// <returns></returns>
    static JSStat CreateFetchIntoCollections()
    {
        JSEmit e = JSEmit.Instance;

        // Parameter1: collections
        JSSingleAccess collections = Js.SingleAccess("collections");
        string indexName = "i";
        JSSingleAccess i = Js.SingleAccess(indexName);

        // collections[i].push(fetchValues[i]);
        JSExpressionStat innerBody = Js.ExpressionStat(
            Js.Call(
                Js.ExprMemberAccess(
                    Js.ExprElementAccess(collections, i),
                    Js.Ident("push")),
                Js.ExprElementAccess(
                    Js.SingleAccess("fetchValues"),
                    i)), true);

        JSBlock body = Js.Block(
            innerBody);

        // for(let i = 0; i < collections.length; i++) ..
        JSStat forLoop = e.ForVar(
            VarDeclarationKeyword.Let,
            Js.Ident(indexName),
            Js.Literal(0),
            Js.Lt(
                i,
                Js.ExprMemberAccess(
                    collections,
                    Js.Ident("length"))),
            Js.Inc(
                i),
            body);


        // https://docs.oracle.com/en/database/oracle/oracle-database/21/lnpls/FETCH-statement.html) 
        // The FETCH statement returns a row from a result set 
        // and assigns the corresponding column values to variables.

        JSParamList parameters = Js.ParamList(
            Js.Param(
                Js.Ident("collections")),
            Js.Param(
                Js.Ident("fetchValues")));

        JSBlock jsb = Js.Block(
            forLoop);

        // function (collections, fetchValues) { ... }
        JSFunctionExpr fn = e.FunctionExpr(
            null,
            null,
            parameters,
            jsb);

        // FETCH_INTO_COLLECTIONS = ...
        var varFetchCollections = Js.VarDeclarator(
                Js.Ident("FETCH_INTO_COLLECTIONS"),
                fn);

        return Js.VarStat(
            varFetchCollections);
    }

    /// <summary>
    /// This shared emitter instance is the same object as JSEmit.Instance, which some methods hold
    /// in the local e, so Js and e calls build into one consistent set of nodes.
    /// </summary>
    private static JSEmit Js { get; } = JSEmit.Instance;
}
