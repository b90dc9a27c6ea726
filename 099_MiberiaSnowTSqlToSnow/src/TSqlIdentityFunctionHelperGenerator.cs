/*
 * Emits into a JavaScript target a let-bound arrow function IdentityHelper(seed, increment). Its
 * body builds a CREATE OR REPLACE SEQUENCE statement from the two arguments and returns the result
 * of passing that statement to EXEC. The shared helper's bind-fixing function is then added after
 * the declaration.
 */
using Miberia.Transact.Parser;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(TSqlIdentityFunctionHelperGenerator))]
public class TSqlIdentityFunctionHelperGenerator
{
    protected static JSEmit JS { get; } = JSEmit.Instance;

    private const string SeedParam = "seed";
    private const string IncrementParam = "increment";
    private const string SequenceVar = "sequenceString";
    /// <summary>
    /// Backtick template, so seed and increment are filled in when the generated JavaScript runs:
    /// IdentityHelper(10, 5) yields START = 10 INCREMENT = 5.
    /// </summary>
    private const string CreateSequence =
        $$"""
        `CREATE OR REPLACE SEQUENCE SnowConvert_Temp_Seq START = ${{{SeedParam}}} INCREMENT = ${{{IncrementParam}}}`
        """;

    /// <summary>
    /// Emits the helper on every call, since no flag on the context is checked or set here.
    /// </summary>
    public virtual void ValidateInsertIntoFunction(IBuilderSlot target, TSqlToJSContext ctx)
    {
        CreateIdentityHelper(target, ctx);
    }

    public void CreateIdentityHelper(IBuilderSlot target, TSqlToJSContext ctx)
    {
        var argList = JS.ArgList(
            JS.SingleAccess(SeedParam),
            JS.SingleAccess(IncrementParam)
        );
        var block = CreateBlock();

        var arrow = JS.ArrowFunction(argList, block);
        var varstat = JS.VarStat(
             VarDeclarationKeyword.Let,
            JS.VarDeclarator(JS.Ident("IdentityHelper"), arrow)
        );

        target.Add(varstat);
        TransformToJsHelper.Instance.AddFixBindFunction(target, ctx);
    }

    private JSBlock CreateBlock()
    {
        var variables = new JSExpr[]
        {
            JS.SingleAccess(JS.Ident(SequenceVar)),
        };

        var declaration = JS.VarStat(
            VarDeclarationKeyword.Let,
            JS.VarDeclarator(JS.Ident(SequenceVar), JS.Literal(CreateSequence))
        );

        // EXEC receives the sequenceString variable declared just above, not the template text
        // itself.
        var call = JS.Call(JS.SingleAccess("EXEC"), variables);

        var declaration2 = JS.Return(call);

        return JS.Block([
            declaration,
            declaration2
        ]);
    }
}
