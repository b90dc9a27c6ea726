/*
 * Generates JavaScript for a helper that stores a SQL query's result in a temporary table, and for
 * calls to that helper. AddInsertTempDeclaration emits one `var INSERT_TEMP = function(query,
 * parameters)` per transformer context. AddInsertTempCall emits `INSERT_TEMP(query, bindings)`
 * statements. The emitted function names each table from temptable_prefix plus the current length
 * of tablelist and records that name in tablelist. It then runs CREATE OR REPLACE TEMPORARY TABLE
 * ... AS the query with the parameters bound, and returns the name.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Utilities;

public class InsertTempFunctionGenerator
{
    protected static JSEmit Js { get; } = JSEmit.Instance;
    protected static TransformToJsEmitter Emitter { get; } = TransformToJsEmitter.Instance;

    private static InsertTempFunctionGenerator instance;
    public static InsertTempFunctionGenerator Instance => instance ??= new InsertTempFunctionGenerator();

    public void AddInsertTempDeclaration(IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // The HasInsertTemp flag is set only after the declaration is added, so later calls on the
        // same context return here and the function is declared once.
        if(ctx.HasInsertTemp)
        {
            return;
        }

        TargetUtils.Add(target, CreateInsertTempDeclaration());
        ctx.HasInsertTemp = true;
    }

    public void AddInsertTempCall(IBuilderSlot target, SqlCompound node, T12EmbeddedStatementContext ctx)
    {
        var comments = CommentUtils.ExtractAndPruneComments(ref node);

        var bindingList = Js.ArrayLiteral();

        var query = Js.Literal(
            CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator), QuoteType.BackTick);

        // With no bindings the second argument stays an empty array literal, so the emitted call
        // always passes two arguments.
        if (ctx.Bindings.Count > 0)
        {
            bindingList = Js.ArrayLiteral(Sequence.Create<JSExpr, JSComma>(ctx.Bindings));
        }

        var emitInsertTempCall = Js.Call(
            Js.SingleAccess(Js.Ident("INSERT_TEMP")),
                Js.ArgList(Sequence.Create<JSExpr, JSComma>(new List<JSExpr>
                { query, bindingList })));

        var exprStat = Js.ExpressionStat(emitInsertTempCall);

        // Comments pruned from the SQL node at the start are attached again to the emitted
        // statement, so they survive in the JavaScript output.
        exprStat = NodeCommentsUtils.CommentAsJs(comments, exprStat);

        TargetUtils.Add(target, exprStat);
    }

    //----------------------- Private counterparts ---------------------------------//

    private List<JSStat> CreateInsertTempBody()
    {
        var resultSet = new List<JSStat>();

        resultSet.Add(TransformToJsHelper.Instance.CreateInsertTempTablePrefixInit());

        // The name is computed before the push below, so the suffix counts earlier calls: with
        // temptable_prefix "T_" the first call yields T_0 and the second T_1.
        var tableNameDeclaration = Js.VarStat(Js.VarDeclarator("tablename",
            Js.Plus(Js.SingleAccess(Js.Ident("temptable_prefix")),
                Js.ExprMemberAccess(Js.SingleAccess("tablelist"), Js.Ident("length")))));

        resultSet.Add(tableNameDeclaration);

        resultSet.Add(Js.ExpressionStat(BuildPushCallForResultSet()));

        var sqlStmt = Js.VarStat(BuildSqlStmtForResultSet());

        resultSet.Add(sqlStmt);

        resultSet.Add(Js.ExpressionStat(TransformToJsHelper.Instance
            .BuildSnowFlakeExecuteAndVariableBinds("parameters", "sql_stmt")));

        resultSet.Add(Js.Return(Js.SingleAccess("tablename")));

        return resultSet;
    }

    private JSVarDeclarator BuildSqlStmtForResultSet()
    {
        // Backticks make this a JavaScript template literal, so tablename and query are
        // substituted when the emitted function runs, not when this C# runs.
        return Js.VarDeclarator(
            "sql_stmt",
            Js.Literal("CREATE OR REPLACE TEMPORARY TABLE ${tablename} AS ${query}", QuoteType.BackTick));
    }

    private JSStat CreateInsertTempDeclaration()
    {
        var insertTempFunctionExpression = Js.FunctionExpr(
            Js.ParamList(new List<IJSParameter> { Js.Param("query"), Js.Param("parameters") }),
            Js.Block(Sequence.Create(CreateInsertTempBody())));

        return Js.VarStat(Js.VarDeclarator("INSERT_TEMP", insertTempFunctionExpression));
    }

    private JSCall BuildPushCallForResultSet()
    {
        var args = Js.ArgList(Sequence.Create<JSExpr, JSComma>(new List<JSExpr>
        {
            Js.SingleAccess("tablename")
        }));

        return Js.Call(Js.Dot(Js.SingleAccess("tablelist"), "push"), args);
    }


}
