/*
 * Turns a macro-creation node into a procedure-creation node with a JavaScript body, a string
 * return type and one parameter per macro column. ReplaceTopLevel builds the body first, then the
 * routine characteristics, then the procedure itself. It attaches the query-level collation
 * warning last. AfterChildren clears the context's cursor-prepare state before the base delegate
 * runs. The replacer declines when the context asks for snow-script output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
  [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
  public class TdCreateMacroReplacer : TdBaseProcedureReplaceAstDelegate<TdCreateMacro, SfCreateProcedure>
  {
    [ImportingConstructor]
    public TdCreateMacroReplacer([Import(AllowDefault = true)] IOutParameterHelper outParameterHelper, TdOutParameterTransformer outParameterTransformer)
      : base(outParameterHelper, outParameterTransformer)
    { }

    public override bool PreserveInnerComments => false;

    protected override bool IsApplicable(TdCreateMacro node, T12ToSnowReplacerContext context) =>
      !context.ShouldMigrateToSnowScript;

    protected override void AfterChildren(TdCreateMacro node, T12ToSnowReplacerContext ctx)
    {
      // The cursor-prepare counter and name list live on the shared context, so they are reset
      // here; otherwise names gathered inside this macro would carry into the next routine.
      ctx.CurrentPrepareCursorNameCount = 0;
      ctx.CursorPrepareWithQueryNames.Clear();
      base.AfterChildren(node, ctx);
    }

    protected override bool ReplaceTopLevel(TdCreateMacro node, T12ToSnowReplacerContext ctx, out SfCreateProcedure result)
    {
      string macroName = node.MacroName.GetName();
      // If building the body throws, the procedure gets an empty body and an error-in-input
      // warning that carries the macro name and the source line, as TdCreateProcedureReplacer does.
      SqlRoutineBody body;
      try
      {
        body = Sf.ProcedureJsBody(GetJsBodyForProcedure(node, ctx, macroName));
      }
      catch (Exception)
      {
        body = Sf.AsStringBody(Sf.ProcedureBodyString(EmptyBodyExceptionString));
        EwiProcessor.AddEwiDecoration(body, ctx, IssueName.ErrorInInput, CommentPos.Left,
          macroName, LocationService.GetLocation(ctx.OriginalNode, ctx).Line.ToString());
      }
      // The order here is the order in the output: the language clause, then any tag comment the
      // provider adds, then EXECUTE AS CALLER.
      var characteristics = new List<ISqlRoutineCharacteristic>() {
        Sql.LanguageClause(Sf.SpecificLanguague(Sf.LanguagueNameKeyword(Miberia.SnowFlake.Sql.Ast.LanguageName.Javascript))),
      };
      ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(characteristics, ctx);
      characteristics.Add(Sf.ExecuteAsClause(Sf.Caller()));
      // The procedure keeps the macro's name, is emitted as CREATE OR REPLACE and always declares
      // a string return, whether or not the body built.
      result = Sf.CreateProcedure(
        Sql.CreateProcedureStart(new SqlStartOption[] { Sql.OrReplace() }),
        node.MacroName,
        Sql.ReturnsClause(Sql.ReturnsDataType(Sf.StringType())),
        body,
        TransformMacroColumnsIntoParameters(node),
        Sequence.Create(characteristics),
        commentClause: null, null);
      // This runs after the result is built, so the warning is attached to the new procedure node.
      AddQueryLevelCollationWarning(result, ctx);
      return true;
    }

    private SqlParameterList TransformMacroColumnsIntoParameters(TdCreateMacro macroBody)
    {
      List<SqlParameterDeclaration> parameters;
      // A macro without a column list still gets a parameter list, only an empty one, instead of
      // null.
      if (!macroBody.MacroColumns.HasValue)
      {
        return Sql.ParameterList(true, new List<SqlParameterDeclaration>(), true);
      }

      parameters = new List<SqlParameterDeclaration>();
      foreach (var arg in macroBody.MacroColumns.Value.ColumnSequence)
      {
        // Each column's name is taken as a non-top-level name and then passed through
        // PrepareArgumentName. The column's declared type is kept unchanged as the parameter type.
        string name = NameManipulationUtils.PrepareArgumentName(NamingUtils.GetNonTopLevelObjectName(arg));
        parameters.Add(
            Sql.ParameterDeclarationValue(
              arg.ColumnType,
              null, // macro parameters have no IN/OUT/INOUT mode
              Sql.SimpleName(name)));
      }
      return Sql.ParameterList(true, parameters, true);
    }
  }
}
