/*
 * Rebuilds a procedure body, passing the original statements and exception section through
 * CompoundStat, Stat and DoubleDollarSignBody. An empty body gets a single return of 'SUCCESS';
 * when the context reports out parameters, a return statement built from the argument symbols is
 * appended after the original statements.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.BQToSnow.CreateProcedure;

[System.ComponentModel.Composition.Export("BQ->Snow", typeof(IExtensibleAstDelegate))]

public class BQProcedureBodyReplacer : BaseReplaceAstDelegate<BQRoutineBody, Miberia.SnowFlake.Sql.Ast.SfRoutineBody, BQToSnowContext>
{

    /// <summary>
    /// Imported with AllowDefault, so it can be null when no export exists; it is only used when
    /// out parameters are present.
    /// </summary>
    private readonly IOutParameterHelper OutParameterHelper;
    [System.ComponentModel.Composition.ImportingConstructor]
    public BQProcedureBodyReplacer(
      [System.ComponentModel.Composition.Import(AllowDefault = true)] IOutParameterHelper outParameterHelper
    ) : base()
    {
        OutParameterHelper = outParameterHelper;
    }
    protected override bool IsApplicable(BQRoutineBody node, BQToSnowContext context)
    {
        return context.IsProcedure;
    }

    protected override bool Replace(BQRoutineBody node, BQToSnowContext ctx, out Miberia.SnowFlake.Sql.Ast.SfRoutineBody result)
    {
        // The exception section of the original compound is carried over alongside the rewritten
        // statement list.
        var sfCompound = Sf.CompoundStat(null, GetRoutineBody(node.RoutineBody, ctx), node.RoutineBody.Exception.Value);
        var sfStat = Sf.Stat(sfCompound, true);
        var doubleBody = Sf.DoubleDollarSignBody(new List<ISqlStatement>() { sfStat });
        result = Sf.RoutineBody(doubleBody);
        return true;

    }
    //TRANSFORMS THE BODY OF AN ANSI PROCEDURE NODE INTO A SF RETURN
    //BASED ON PROCCESED PARAMETERS (IF ANY)
    private Sequence<ISqlStatement> GetRoutineBody(SqlCompoundStat node, BQToSnowContext ctx)
    {
        // An empty body is checked first, so a procedure with no statements returns 'SUCCESS' even
        // when it has out parameters.
        if (node.Statements.IsEmpty)
        {
            return CreateDefaultReturnStatement();
        }
        if (!ctx.OutParameterInfo.HasOutParameters)
        {
            return node.Statements;
        }
        // The return statement is appended last so it follows every original statement.
        SqlStat sfRetrieveParametersStatement = OutParameterHelper.BuildReturnStat(ctx.ArgumentSymbols);

        var statementList = node.Statements.ToList();
        statementList.Add(sfRetrieveParametersStatement);
        return statementList;
    }

    private static Sequence<ISqlStatement> CreateDefaultReturnStatement()
    {
        var returnStat = Sf.Stat(Sql.ReturnStatement(Sql.LiteralExpr("SUCCESS")), true);
        return new List<ISqlStatement>() { Sf.Stat(returnStat) };
    }
}
