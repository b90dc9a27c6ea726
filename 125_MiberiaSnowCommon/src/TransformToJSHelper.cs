/*
 * Builds JavaScript syntax trees for generated Snowflake stored procedures. It produces
 * `snowflake.createStatement`/`execute` calls, an `includes` translation for IN predicates, a
 * temp-table prefix initializer and small runtime helpers (`fetch`, `getRow`, `getObj`, `fixBind`,
 * `formatDate`, `PROCRESULTS`). Each Add* method emits its helper at most once per context: it
 * returns early when the context's flag is set and sets the flag only after adding. Helpers go
 * either into a builder slot or through a postfix context's helpers manager. The Create* methods
 * and FixBind/FormatDate build a new tree on every call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Contexts;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Constants;
using System;
using System.Collections.Generic;
using Miberia.Snow.Issues;
using Miberia.Snow.Configuration;

namespace Miberia.Snow.Common
{
    public class TransformToJsHelper
    {
        /// <summary>
        /// Shared emitter through which every node in this class is constructed.
        /// </summary>
        protected static Zenletia.JavaScript.AST.JSEmit Js { get; } = JSEmit.Instance;

        /// <summary>
        /// Protected so subclasses can exist; other callers use Instance.
        /// </summary>
        protected TransformToJsHelper() { }

        private static TransformToJsHelper instance = null;

        /// <summary>
        /// The instance is created on first access and returned on every later access.
        /// </summary>
        public static TransformToJsHelper Instance => instance ?? (instance = new TransformToJsHelper());

        /// <summary>
        /// Inserts `var fetch = ...` at index 0 of the target. A repeated call with the same
        /// context does nothing because HasFetch is already true.
        /// </summary>
        public void AddFetchFunction(IBuilderSlot target, IToJsContext ctx)
        {
            if (ctx.HasFetch) return;
            TargetUtils.Insert<JSStat>(target, CreateFetch(), 0);
            ctx.HasFetch = true;
        }
        /// <summary>
        /// Unlike the other helpers, PROCRESULTS is appended with Add rather than inserted at index
        /// 0.
        /// </summary>
        public void AddProcresult( IBuilderSlot target, ToJsContext ctx)
        {
            if (ctx.HasProcresults) return;
            TargetUtils.Add<JSVarStat>(target, CreateProcresults());
            ctx.HasProcresults = true;
        }        
        
        public void AddGetRowFunction(IBuilderSlot target,ToJsContext ctx)
        {
            if (ctx.HasGetRow) return;
            TargetUtils.Insert<JSStat>(target, CreateGetRow(), 0);
            ctx.HasGetRow = true;
        }
        /// <summary>
        /// Postfix-context overload: the helper goes through HelpersManager instead of a slot, but
        /// it shares the same HasGetRow guard.
        /// </summary>
        public void AddGetRowFunction(ToJsPostfixContext ctx)
        {
            if (ctx.HasGetRow) return;
            ctx.HelpersManager.AddHelperStatement(CreateGetRow(), true);
            ctx.HasGetRow = true;
        }
        
        public void AddGetObjFunction(IBuilderSlot target, ToJsContext ctx)
        {
            if (ctx.HasGetObj) return;
            TargetUtils.Insert<JSStat>(target, CreateGetObj(), 0);
            ctx.HasGetObj = true;
        }
        public void AddGetObjFunction(ToJsPostfixContext ctx)
        {
            if (ctx.HasGetObj) return;
            ctx.HelpersManager.AddHelperStatement(CreateGetObj(), true);
            ctx.HasGetObj = true;
        }
        /// <summary>
        /// The emitted fixBind body calls formatDate, so both declarations are added under the
        /// single HasFixBind flag. Both are inserted at index 0, and formatDate is inserted second.
        /// </summary>
        public void AddFixBindFunction(IBuilderSlot target, IToJsContext ctx)
        {
            if (ctx.HasFixBind) return;
            TargetUtils.Insert<JSStat>(target, FixBind(), 0);
            TargetUtils.Insert<JSStat>(target, FormatDate(), 0);
            ctx.HasFixBind = true;
        }
        public void AddFixBindFunction(ToJsPostfixContext context)
        {
            if (context.HasFixBind) return;
            context.HelpersManager.AddHelperStatement(FixBind(), true);
            context.HelpersManager.AddHelperStatement(FormatDate(), true);
            context.HasFixBind = true;
        }
        /// <summary>
        /// Emits `snowflake.createStatement({sqlText: &lt;stmt&gt;, binds: [&lt;bindings&gt;]})`.
        /// Here stmt names a JavaScript variable holding the SQL, not the SQL text itself, and null
        /// or empty falls back to `sql_stmt`.
        /// </summary>
        public JSCall BuildSnowFlakeCreateStatementWithoutExecute(string stmt, List<JSExpr> bindings = null)
        {
            if (string.IsNullOrEmpty(stmt))
            {
                stmt = "sql_stmt";
            }
            JSNameValuePropertyAssignment sqlPropAsg = Js.NameValuePropertyAssignment("sqlText", Js.SingleAccess((JSIdent)stmt));
            JSNameValuePropertyAssignment bindParamPropAsg = Js.NameValuePropertyAssignment("binds", Js.ArrayLiteral(bindings));
            JSExprMemberAccess access = Js.ExprMemberAccess(Js.SingleAccess((JSIdent)"snowflake"), Js.Ident("createStatement"));
            JSObjectLiteral objectCreation = Js.ObjectLiteral(sqlPropAsg, bindParamPropAsg);
            return Js.Call(access, Js.ArgList(objectCreation));
        }        
        /// <summary>
        /// Same shape, but `binds` refers to a JavaScript variable instead of an array literal.
        /// With the defaults this yields `snowflake.createStatement({sqlText: stmt, binds:
        /// binds})`.
        /// </summary>
        public JSCall BuildSnowFlakeCreateStatementWithoutExecuteAndVariableBinds(string binds = "binds", string stmt = "stmt")
        {
            JSNameValuePropertyAssignment sqlPropAsg = Js.NameValuePropertyAssignment("sqlText", Js.SingleAccess((JSIdent)stmt));
            JSNameValuePropertyAssignment bindParamPropAsg = Js.NameValuePropertyAssignment("binds", Js.SingleAccess((JSIdent)binds));
            JSExprMemberAccess access = Js.ExprMemberAccess(Js.SingleAccess((JSIdent)"snowflake"), Js.Ident("createStatement"));
            JSObjectLiteral objectCreation = Js.ObjectLiteral(sqlPropAsg, bindParamPropAsg);
            return Js.Call(access, Js.ArgList(objectCreation));
        }
        /// <summary>
        /// Emits `snowflake.execute({sqlText: stmt, binds: binds})`, which runs the statement in
        /// one call instead of creating it first.
        /// </summary>
        public JSCall BuildSnowFlakeExecuteAndVariableBinds(string binds = "binds", string stmt = "stmt")
        {
            JSNameValuePropertyAssignment sqlPropAsg = Js.NameValuePropertyAssignment("sqlText", Js.SingleAccess((JSIdent)stmt));
            JSNameValuePropertyAssignment bindParamPropAsg = Js.NameValuePropertyAssignment("binds", Js.SingleAccess((JSIdent)binds));
            JSExprMemberAccess access = Js.ExprMemberAccess(Js.SingleAccess((JSIdent)"snowflake"), Js.Ident("execute"));
            JSObjectLiteral objectCreation = Js.ObjectLiteral(sqlPropAsg, bindParamPropAsg);
            return Js.Call(access, Js.ArgList(objectCreation));
        }
        /// <summary>
        /// Wraps the createStatement call as `snowflake.createStatement({...}).execute()`. When
        /// sysExec is true, the variable name is uppercased, so `sql_stmt` becomes `SQL_STMT`.
        /// </summary>
        public JSCall CreateExecuteStatementExpression(string stmt, bool sysExec = false, List<JSExpr> bindings = null)
        {
            if (string.IsNullOrEmpty(stmt))
            {
                stmt = "sql_stmt";
            }
            JSCall createStmtCall = BuildSnowFlakeCreateStatementWithoutExecute(sysExec? stmt.ToUpper(): stmt,bindings);
            JSExprMemberAccess containerAccess = Js.ExprMemberAccess(createStmtCall, Js.Ident("execute"));
            return Js.Call(containerAccess, Js.ArgList());
        }
        /// <summary>
        /// Emits `if (!temptable_prefix) { var sql_stmt = "select ..."; var rs = ...execute();
        /// temptable_prefix = rs.next() &amp;&amp; (procname + "_TEMP_" + rs.getColumnValue(1) +
        /// "_"); }`. The guard keeps the query from rerunning once a truthy prefix exists.
        /// </summary>
        public JSStat CreateInsertTempTablePrefixInit()
        {
            JSVarStat tempTablePrefixInitialValue = Js.VarStat(
                Js.VarDeclarator(Js.Ident("sql_stmt"), Js.VarInit(Js.Literal("select current_session() || '_' || to_varchar(current_timestamp, 'yyyymmddhh24missss')")))
            );
            JSVarStat rs = Js.VarStat(Js.VarDeclarator(Js.Ident("rs"), Js.VarInit(CreateExecuteStatementExpression("sql_stmt"))));
            JSCall next = Js.Call(Js.ExprMemberAccess(Js.SingleAccess(Js.Ident("rs")), Js.Ident("next")));
            JSSimpleLiteralExpr prefix = Js.Literal("_");
            JSSimpleLiteralExpr infix = Js.Literal("_TEMP_");
            JSCall placeholderName = Js.Call(Js.ExprMemberAccess(Js.SingleAccess(Js.Ident("rs")), Js.Ident("getColumnValue")), Js.ArgList(Js.SimpleLiteralExpr(Js.SimpleLiteral(1))));
            // Left-nested additions give the order procname, "_TEMP_", first column value, "_".
            // For procname MYPROC and query value V, the result is `MYPROC_TEMP_V_`.
            JSPlus declaration = Js.Plus(Js.Plus(Js.Plus(Js.SingleAccess(Js.Ident("procname")), infix), placeholderName), prefix);
            // If rs.next() is false, `&&` assigns false, so the prefix stays falsy and the
            // if-block runs again on the next pass.
            JSExpressionStat setTempTablePrefix = Js.ExpressionStat(
                    Js.Assign(Js.SingleAccess(Js.Ident("temptable_prefix")),
                        Js.And(next, Js.Nested(declaration))
                        )
                );
            JSBlock ifBlock = Js.Block(
                    tempTablePrefixInitialValue,
                    rs,
                    setTempTablePrefix
                );
            return Js.If(
                    Js.Not(Js.SingleAccess(Js.Ident("temptable_prefix"))),
                    ifBlock
                );
        }

        /// <summary>
        /// When the predicate has a NOT, the call builder is nested inside a JSNot, so the result
        /// renders as `!x.includes(...)`. Either way the caller receives a builder for the call
        /// itself.
        /// </summary>
        public JSCall.Builder GetIncludesCallBuilder(SqlInPredicate node,IBuilderSlot<JSExpr> slot)
        {
            return node.Not.HasValue ? slot.GetBuilder<JSNot, JSNot.Builder>(JSNot.Factory).GetExprBuilder<JSCall, JSCall.Builder>(JSCall.Factory) : slot.GetBuilder<JSCall, JSCall.Builder>(JSCall.Factory);
        }
        /// <summary>
        /// Fills the call as `&lt;expr&gt;.includes(&lt;RowValuePredicand&gt;)`: expr becomes the
        /// owner the method is invoked on, and the tested value becomes the argument. Any negation
        /// must already be in place through GetIncludesCallBuilder.
        /// </summary>
        public void TransformInPredicate(SqlInPredicate node, SqlExpr expr, JSCall.Builder call, ToJsContext ctx)
        {
            var methodBuilder = call.GetMethodBuilder<JSExprMemberAccess, JSExprMemberAccess.Builder>(JSExprMemberAccess.Factory);
            methodBuilder.Member = Js.Ident("includes");
            expr.SetTarget(methodBuilder.GetOwnerExprSlot(), JSDefaults.DefaultExpression, ctx);
            var argumentsBuilder = call.GetArgumentsBuilder<JSArgList, JSArgList.Builder>(JSArgList.Factory).ArgumentsBuilder;
            node.RowValuePredicand.SetTarget(argumentsBuilder, JSDefaults.DefaultExpression, ctx);
        }

        /// <summary>
        /// Emits `Array.apply(null, Array(stmt.getColumnCount()))`. Spreading through apply turns
        /// the holes of `Array(n)` into real undefined entries, so a later `.map` visits every
        /// index; `map` skips holes.
        /// </summary>
        public JSCall ArrayApply(JSSingleAccess stmt)
        {
            var arrayIdent = Js.SingleAccess((JSIdent)"Array");
            var method = "apply";
            var colCount = Js.Call(Js.ExprMemberAccess(stmt, Js.Ident("getColumnCount")));
            var arrayCount = Js.Call(arrayIdent, colCount);
            var apply = Js.ExprMemberAccess(arrayIdent, Js.Ident(method));
            return Js.Call(apply, Js.Null(), arrayCount);
        }
        /// <summary>
        /// Emits `invoker.map((currentValue, currentIndex) =&gt; function)`. The two names become
        /// the arrow's parameters, and function is its expression body.
        /// </summary>
        public JSCall ArrayMap(JSExpr invoker, JSExpr function, string currentValueIdent, string currentIndexIdent)
        {
            var args = Js.ArgList(Js.SingleAccess(currentValueIdent), Js.SingleAccess(currentIndexIdent));
            var arrowFunction = Js.ArrowFunction(args, function);
            var expr = Js.ExprMemberAccess(invoker, Js.Ident("map"));
            return Js.Call(expr, arrowFunction);
        }
        /// <summary>
        /// Emits `var formatDate = arg =&gt; (new Date(arg - (arg.getTimezoneOffset() *
        /// 60000))).toISOString().slice(0, -1)`. Offset minutes times 60000 gives milliseconds. For
        /// example, at UTC+1 the offset is -60, so 3,600,000 ms are added and local 10:00 prints as
        /// `...T10:00:00.000`. The slice drops the trailing `Z`.
        /// </summary>
        public JSStat FormatDate()
        {
            var arg = Js.SingleAccess(Js.Ident("arg"));
            var dateTime = Js.SingleAccess(Js.Ident("Date"));
            var offset = Js.Nested(Js.Mult(Js.Call(Js.ExprMemberAccess(arg, Js.Ident("getTimezoneOffset"))), Js.Literal(60000)));
            var localDate = Js.Nested(Js.NewObject(dateTime, Js.ArgList(Js.Minus(arg, offset))));
            var strDate = Js.Call(Js.ExprMemberAccess(Js.Call(Js.ExprMemberAccess(localDate, Js.Ident("toISOString"))), Js.Ident("slice")), Js.ArgList(Js.Literal(0), Js.Literal(-1)));
            var arrowFunction = Js.ArrowFunction(Js.ArgList(arg), strDate);
            return Js.VarStat(Js.VarDeclarator(Js.Ident("formatDate"), Js.VarInit(arrowFunction)));
        }
        /// <summary>
        /// Emits `var fetch = (count, rows, stmt) =&gt; (count &amp;&amp; rows.next() &amp;&amp;
        /// &lt;column array&gt;) || []`. A call yields one row's column values, or `[]` when count
        /// is falsy (for example 0) or no row remains.
        /// </summary>
        JSStat CreateFetch()
        {
            var count = Js.SingleAccess("COUNT".ToLower());
            var resultSet = Js.SingleAccess("rows");
            var stmt = Js.SingleAccess("stmt");
            var fetchArgs = Js.ArgList(count, resultSet, stmt);
            var next = Js.Call(Js.ExprMemberAccess(resultSet, Js.Ident("next")));
            var and_One = Js.And(count, next);
            var and_Two = ArrayApplyMap(stmt);
            var and_Total = Js.And(and_One, and_Two);
            var cond = Js.Nested(and_Total);            
            var container = Js.Or(cond, Js.ArrayLiteral());
            var fetchFunction = Js.ArrowFunction(fetchArgs, container);
            var fetchDec = Js.VarDeclarator(Js.Ident("fetch"), Js.VarInit(fetchFunction));
            return Js.VarStat(fetchDec);
        }

        /// <summary>
        /// Emits `var PROCRESULTS = (...OUTPARAMS) =&gt; JSON.stringify([...OUTPARAMS,
        /// [..._OUTQUERIES]])`. The passed values come first, and the last element is a copy of
        /// `_OUTQUERIES`, which must be defined in the emitted scope when PROCRESULTS is called.
        /// </summary>
        JSVarStat CreateProcresults()
        {
            var rows = Js.SingleAccess("OUTPARAMS");
            var rowsAsArray = Js.Spread(rows);
            var outqueries = Js.ArrayLiteral(new JSExpr[] { Js.Spread(Js.SingleAccess("_OUTQUERIES")) });
            var combineResults = Js.ArrayLiteral(new JSExpr[] { rowsAsArray, outqueries });
            var argList = Js.ArgList(rowsAsArray);
            var stringify = Js.ExprMemberAccess(Js.SingleAccess("JSON"), Js.Ident("stringify"));
            var retCall = Js.ArrowFunction(argList, Js.Call(stringify, combineResults));
            return Js.VarStat(VarDeclarationKeyword.Var, Js.VarDeclarator(Js.Ident("PROCRESULTS"), retCall));
        }

        /// <summary>
        /// Emits `var getObj = _rs =&gt; Object.assign(new Object(), _rs)`, a shallow copy of the
        /// argument's own enumerable properties into a fresh object.
        /// </summary>
        JSStat CreateGetObj()
        {
            var rs = Js.SingleAccess("_RS".ToLower());            
            var args_One = Js.ArgList(new JSExpr[] { Js.NewObject(Js.SingleAccess("Object"),Js.ArgList()), rs });
            var call_One = Js.Call(Js.ExprMemberAccess(Js.SingleAccess("Object"), "assign"), args_One);
            var arg_One = Js.ArgList(rs);
            var arrow = Js.ArrowFunction(arg_One, call_One);
            var varDec = Js.VarDeclarator(Js.Ident("getObj"), Js.VarInit(arrow));
            return Js.VarStat(varDec);
        }

        /// <summary>
        /// Emits `var getRow = _rs =&gt; (values = Object.values(_rs)) &amp;&amp; (values =
        /// values.splice(-1 * _rs.getColumnCount())) &amp;&amp; values`. Arrays are truthy even
        /// when empty, so the chain always ends in `values`.
        /// </summary>
        JSStat CreateGetRow()
        {
            var rs = Js.SingleAccess("_RS".ToLower());
            var rows = Js.SingleAccess("values");            
            var assign_One = Js.Assign(rows, Js.Call(Js.ExprMemberAccess(Js.SingleAccess("Object"), "values"), rs));
            var two = Js.Literal(-1);
            var times_one = Js.Call(Js.ExprMemberAccess(rs, "getColumnCount"));
            var times = Js.Mult(two, times_one);
            // `splice` with a negative start returns the last n elements. With 5 own values and 3
            // columns, the result is values 3 to 5. A column count of 0 gives -0, which splice
            // treats as 0, so every value is returned.
            var assign_Two = Js.Assign(rows, Js.Call(Js.ExprMemberAccess(rows, "splice"), times));
            var args = Js.ArgList(rs);
            var and_One = Js.And(assign_One, assign_Two);
            var and_Two = rows;
            var and_total = Js.And(and_One, and_Two);
            var arrow = Js.ArrowFunction(args, and_total);
            var varDec = Js.VarDeclarator(Js.Ident("getRow"), Js.VarInit(arrow));
            return Js.VarStat(varDec);
        }

        /// <summary>
        /// Builds the column-array part of fetch: `Array.apply(...).map((_, i) =&gt;
        /// rows.getColumnValue(i + 1))`. The `+ 1` maps the zero-based map index onto the one-based
        /// column positions that getColumnValue is called with.
        /// </summary>
        private JSExpr ArrayApplyMap(JSSingleAccess stmt)
        {
            var arr = ArrayApply(stmt);
            var rs = Js.SingleAccess("rows");
            var get = Js.ExprMemberAccess(rs, Js.Ident("getColumnValue"));
            var args = Js.ArgList(Js.Plus(Js.SingleAccess("i"), Js.SimpleLiteralExpr(Js.SimpleLiteral(1))));
            var call = Js.Call(get, args);
            return ArrayMap(arr, call, "_", "i");
        }

        /* Method Helpers */
        private JSStat FixBind()
        {
            // Emits `var fixBind = function(arg) { arg = arg == undefined ? null : (arg instanceof
            // Date ? formatDate(arg) : arg); return arg; }`. The equality operator actually
            // rendered is whatever Js.Eql produces.
            string arg = "arg";
            string Date = "Date";
            string formatDate = "formatDate";
            string method = "fixBind";
            var argument = Js.SingleAccess(arg);
            var instanceOf = Js.InstanceOf(argument, Js.SingleAccess(Date));
            var formatted = Js.Call(Js.SingleAccess(formatDate),Js.ArgList(argument));
            // Date instances are replaced by formatDate's string, and any other value passes
            // through unchanged.
            var first = Js.Cond(instanceOf, formatted, argument);
            var undefined = Js.SingleAccess("undefined");
            var undefinedTest = Js.Eql(argument, undefined);
            // The undefined test wraps the Date test, so an undefined argument becomes null before
            // the Date check is reached.
            var condNull = Js.Cond(undefinedTest, Js.Null(), first);
            var arg1 = Js.Assign(argument, AsgOperator.Assign, condNull);
            var ifs = Js.ExpressionStat(arg1);
            var ret = Js.Return(argument);
            var funtionArguments = Js.ParamList(Js.Param((JSIdent)arg));
            var functionBlock = Js.Block(ifs, ret);
            var func = Js.FunctionExpr(funtionArguments, functionBlock);
            var fix = Js.VarDeclarator((JSIdent)method, Js.VarInit(func));
            return Js.VarStat(fix);
        }
    }
}
