/*
 * Emits a let-bound arrow function insertIntoTemporaryTable(sql) into a JavaScript target, at most
 * once per conversion context. Its body sets table to SnowConvertPivotTemporaryTable and returns
 * EXEC called with a CREATE OR REPLACE TEMPORARY TABLE ... AS statement built from table and sql.
 * The bind-fixing helper is added right after the declaration.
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

[Export(typeof(TSqlInsetIntoExecHelperGenerator))]
public class TSqlInsetIntoExecHelperGenerator
{
    private const string FunctionInsertIntoTemporaryTable = "insertIntoTemporaryTable";
    private const string ParamSqlStatement = "sql";
    private const string TableVar = "table";
    private const string TemporaryTableVariable = "SnowConvertPivotTemporaryTable";
    private const string EXECCall = "EXEC";
    /// <summary>
    /// The $$ raw string turns {{{TableVar}}} into {table}, so the emitted text reads ${table} and
    /// ${sql}.
    /// </summary>
    private const string CreateTemporaryTable =
        $$"""
        'CREATE OR REPLACE TEMPORARY TABLE ${{{TableVar}}} AS ${{{ParamSqlStatement}}}'
        """;
    protected static JSEmit JS { get; } = JSEmit.Instance;

    public virtual void ValidateInsertIntoFunction(IBuilderSlot target, TSqlToJSContext ctx)
    {
        if (ctx.HasInsertIntoTemp)
        {
            return;
        }

        // The flag is set before emitting, so any later call on the same context returns early and
        // the function is declared only once.
        ctx.HasInsertIntoTemp = true;
        CreateInsertIntoExec(target, ctx);
    }

    public void CreateInsertIntoExec(IBuilderSlot target, TSqlToJSContext ctx)
    {
        var argList = JS.ArgList(
            JS.SingleAccess(ParamSqlStatement)
        );
        var block = CreateBlock();

        var arrow = JS.ArrowFunction(argList, block);
        var varstat = JS.VarStat(
             VarDeclarationKeyword.Let,
            JS.VarDeclarator(JS.Ident(FunctionInsertIntoTemporaryTable), arrow)
        );

        target.Add(varstat);
        TransformToJsHelper.Instance.AddFixBindFunction(target, ctx);
    }

    private JSBlock CreateBlock()
    {
        var param = JS.SingleAccess(JS.Ident(CreateTemporaryTable));

        // table is declared first so the statement passed to EXEC can refer to it.
        var declaration = JS.VarStat(
            VarDeclarationKeyword.Let,
            JS.VarDeclarator(JS.Ident(TableVar), JS.Literal(TemporaryTableVariable))
        );

        var call = JS.Call(JS.SingleAccess(EXECCall), param);

        var declaration2 = JS.Return(call);
        return JS.Block([
            declaration,
            declaration2
        ]);
    }
}
