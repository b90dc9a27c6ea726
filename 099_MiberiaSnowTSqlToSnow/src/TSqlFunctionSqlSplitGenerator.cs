/*
 * Builds the syntax tree of a JavaScript generator function `sqlsplit(sql)` and puts it at the
 * start of a target slot. The generated code walks the SQL text one character at a time and yields
 * one statement per semicolon, keeping the semicolon. Text between `$$` markers is copied whole,
 * so semicolons inside it do not split.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Constants;
using static Miberia.Snow.Common.TargetUtils;

namespace Miberia.Snow.TSqlToSnow;

public class TSqlFunctionSqlSplitGenerator
{
    // Using singleton pattern for TSqlFunctionSqlSplitGenerator
    private static TSqlFunctionSqlSplitGenerator instance;
    public static TSqlFunctionSqlSplitGenerator Instance =>
        instance ?? (instance = new TSqlFunctionSqlSplitGenerator());

    /// <summary>
    /// Shared emitter used to build every JavaScript node below.
    /// </summary>
    protected static JSEmit Js { get; } = JSEmit.Instance;

    /// <summary>
    /// Inserts at index 0 so the helper is declared before any code in `target` that calls it.
    /// </summary>
    public virtual void CreateFunctionSqlSplit(IBuilderSlot target, TSqlToJSContext ctx)
    {
        var body = CreateFunctionSqlSplitBody();
        var ps = Js.ParamList(new List<IJSParameter> { Js.Param("sql") });
        // The body contains `yield`, so the `true` flag must make this a generator function.
        var func = Js.ExpressionStat(Js.FunctionExpr(true, "sqlsplit", ps, body));
        target.Insert(func, 0);
    }

    private JSBlock CreateFunctionSqlSplitBody()
    {
        // `ismark` reads the loop's `i` from the enclosing scope, so it always tests the scanner's
        // current position for `$$`.
        var isMarkCondition = Js.And(
            Js.Eql(Js.ExprElementAccess(Js.SingleAccess("sql"), Js.SingleAccess("i")), Js.Literal("$")),
            Js.Eql(Js.ExprElementAccess(Js.SingleAccess("sql"), Js.Plus(Js.SingleAccess("i"), Js.SimpleLiteralExpr(1))),
                Js.Literal("$")));

        // Each evaluation of this node reads one character and advances `i`, so using it twice
        // copies both marker characters.
        var nextChar = Js.ExprElementAccess(Js.SingleAccess("sql"), Js.Inc(Js.SingleAccess("i")));

        // Inside a marker block, characters are copied until the next `$$` or the end of the
        // input. The closing pair is then appended, and any semicolons seen in between are kept as
        // text.
        var elseStatement = Js.If(
            Js.Call(Js.SingleAccess("ismark")),
            Js.Block(new List<JSStat>
            {
                Js.ExpressionStat(Js.Assign(Js.SingleAccess("part"), AsgOperator.Plus,
                    Js.Plus(nextChar, nextChar))),
                Js.While(
                    Js.And(
                        Js.Lt(Js.SingleAccess("i"), Js.ExprMemberAccess(Js.SingleAccess("sql"), "length")),
                        Js.Not(Js.Call(Js.SingleAccess("ismark"), Js.ArgList()))),
                    Js.Block(new List<JSStat>
                    {
                        Js.ExpressionStat(Js.Assign(Js.SingleAccess("part"), AsgOperator.Plus,
                            Js.ExprElementAccess(Js.SingleAccess("sql"), Js.Inc(Js.SingleAccess("i")))))
                    })),
                Js.ExpressionStat(Js.Assign(Js.SingleAccess("part"), AsgOperator.Plus,
                    Js.Plus(
                        Js.ExprElementAccess(Js.SingleAccess("sql"), Js.SingleAccess("i")),
                        Js.ExprElementAccess(Js.SingleAccess("sql"), Js.Inc(Js.SingleAccess("i"))))))
            }),
            Js.Else(Js.ExpressionStat(Js.Assign(Js.SingleAccess("part"), AsgOperator.Plus,
                Js.ExprElementAccess(Js.SingleAccess("sql"), Js.SingleAccess("i"))))));

        // A leftover made only of whitespace is not yielded. For example, "a; " yields only "a;",
        // while "x; y" yields "x;" and then " y".
        var body = Js.Block(new List<JSStat>
        {
            Js.VarStat(new List<JSVarDecl>
            {
                Js.VarDeclarator("part", Js.VarInit(Js.Literal(string.Empty)))
            }),
            Js.VarStat(new List<JSVarDecl>
            {
                Js.VarDeclarator("ismark", Js.VarInit(Js.ArrowFunction(Js.ArgList(), isMarkCondition)))
            }),
            Js.ForVar("i", Js.SimpleLiteralExpr(0), Js.Lt(Js.SingleAccess("i"), Js.ExprMemberAccess(Js.SingleAccess("sql"), "length")), Js.Inc(Js.SingleAccess("i")),
                Js.Block(new List<JSStat>
                {
                    Js.If(
                        Js.Eql(Js.ExprElementAccess(Js.SingleAccess("sql"), Js.SingleAccess("i")), Js.Literal(";")),
                        Js.Block(new List<JSStat>
                        {
                            Js.YieldStat(Js.Plus(Js.SingleAccess("part"),
                                Js.ExprElementAccess(Js.SingleAccess("sql"), Js.SingleAccess("i")))),
                            Js.ExpressionStat(Js.Assign(Js.SingleAccess("part"), Js.Literal(string.Empty)))
                        }),
                        Js.Else(elseStatement))
                })),
            Js.If(Js.ExprMemberAccess(Js.Call(Js.ExprMemberAccess(Js.SingleAccess("part"), "trim")), "length"),
                Js.YieldStat(Js.SingleAccess("part")))
        });

        return body;
    }
}
