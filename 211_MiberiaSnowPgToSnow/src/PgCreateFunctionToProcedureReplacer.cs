/*
 * Turns a CREATE FUNCTION marked ToSsProcedure into a CREATE OR REPLACE PROCEDURE. It reuses the
 * function's name, body, parameters and merged specs, and supplies an Unknown-typed returns clause
 * when the function has none. An EWI issue is attached whose kind depends on whether the resolved
 * function symbol has type void. BeforeChildren publishes the inside-function flag, the argument
 * symbols and the target transformation on the context for the children, and AfterChildren clears
 * the flag, HasLetRaiseMessage and the target.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.PgToSnow
{
  [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
  [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
  public class PgCreateFunctionToProcedureReplacer : PgTopLevelObjectReplaceAstDelegate<PgCreateFunction, SqlCreateProcedure>
  {
    public override PriorityLevel SCPriority => PriorityLevel.Medium;
    protected override bool IsApplicable(PgCreateFunction node, PgToSnowContext ctx) =>
      node.GetDecorationFunctionTargetTransformation(ctx.ItemInstance) is FunctionTargetTransformation.ToSsProcedure;

    protected override SqlCreateProcedure NewNode(PgCreateFunction node, PgToSnowContext ctx)
    {
      SqlCreateProcedure sqlCreateProcedure = EmitNewProcedure(node, ctx);

      var originalNode = (PgCreateFunction)ctx.OriginalNode;
      // The symbol is resolved from ctx.OriginalNode rather than from node.
      var resolvedFunctionSymbol = ctx.SymbolResolver.GetSymbol<IFunctionSymbol>(originalNode);
      // The as cast gives null for any symbol that is not a ScalarFunction. Then
      // functionSymbol?.Type is null, the comparison with void is false, and the else branch is
      // taken.
      var functionSymbol = resolvedFunctionSymbol as ScalarFunction;

      if (functionSymbol?.Type == (SqlType)PgType.Void)
      {
        EwiProcessor.AddEwiDecoration(sqlCreateProcedure, ctx, IssueName.ProcedureConvertedFromVoidFunction);
      }
      else
      {
        // In this branch the issue is anchored at the original function's FunctionStart rather
        // than at the whole procedure.
        var createFunction = (SqlCreateFunction)ctx.OriginalNode;
        EwiProcessor.AddEwiDecoration(sqlCreateProcedure, createFunction.FunctionStart, ctx,
        IssueName.FunctionToProcedureReplacementWithoutReturns);
      }

      return sqlCreateProcedure;
    }

    protected override void BeforeChildren(PgCreateFunction node, PgToSnowContext ctx)
    {
      ctx.IsInsideFunction = true;
      // The parameter symbols are resolved up front so that children can look up arguments while
      // the body is rewritten.
      ctx.ArgumentSymbols = PgFunctionUtils.GetFunctionParameterSymbols(node, ctx.SymbolResolver);
      ctx.FunctionTargetTransformation = node.GetDecorationFunctionTargetTransformation(ctx.ItemInstance);
    }

    protected override void AfterChildren(PgCreateFunction node, PgToSnowContext ctx)
    {
      ctx.IsInsideFunction = false;
      // HasLetRaiseMessage is cleared so that a value set while this function was visited does not
      // carry into the next one.
      ctx.HasLetRaiseMessage = false;
      ctx.FunctionTargetTransformation = FunctionTargetTransformation.Undefined;
    }

    private SqlCreateProcedure EmitNewProcedure(PgCreateFunction node, PgToSnowContext ctx)
    {
      var specs = new List<ISqlRoutineCharacteristic>(node.Specs.Concat(node.Characteristics));

      // PgCreateFunctionReplacer (same priority, before this one) may have tagged the function already.
      if (!specs.OfType<SfCommentClause>().Any())
        ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(specs, ctx);

      var emittedSpecs = Sequence.Create(specs);

      // A function without a RETURNS clause gets RETURNS with an Unknown type alias, because a
      // returns clause is always passed to CreateProcedure.
      SqlReturnsClause returnsClause = node.ReturnsClause.HasValue
        ? node.ReturnsClause.Value
        : Sql.ReturnsClause(Sql.ReturnsDataType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Unknown), null), null));

      return Sf.CreateProcedure(
        Sql.CreateProcedureStart([Sql.OrReplace()]),
        node.SchemaQualifiedRoutineName,
        returnsClause,
        node.Body.Value,
        (SqlParameterList)node.ParameterList,
        emittedSpecs);
    }
  }
}
