/*
 * Converts an Oracle CREATE FUNCTION into the Snowflake form set by that function's target
 * transformation. InitTopLevelDependencies records the implicit schema. BeforeChildren resets
 * per-function state and sets context flags and the procedural context from the transformation, so
 * child replacers see them, and AfterChildren clears those flags. ReplaceProceduralScope lifts
 * nested functions out before handing the node to OraUdfTransformationService.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCreateFunctionReplacer
  : OraProceduralScopeReplaceAstDelegate<SqlCreateFunction, SqlDataDefinitionLanguage>
{
  /// <summary>
  /// Imported with AllowDefault, so the container can supply null when no service is exported.
  /// </summary>
  private readonly OraUdfTransformationService UdfTransformationService;

  public override bool PreserveInnerComments => false; // Drop unused comments

  [ImportingConstructor]
  public OraCreateFunctionReplacer(
    [Import("Embedded", AllowDefault = true)]
    ISqlCodeUnitStateHandler embeddedUnitStateHandler,
    [Import(AllowDefault = true)]
    OraUdfTransformationService udfTransformationService)
    : base(embeddedUnitStateHandler)
  {
    UdfTransformationService = udfTransformationService;
  }

  protected override void InitTopLevelDependencies(SqlCreateFunction node, OraToSnowContext ctx)
  {
    // ReplaceProceduralScope resets this to an empty string when it finishes.
    ctx.SetCurrentImplicitSchemaName(node.SchemaQualifiedRoutineName);
  }

  protected override void BeforeChildren(SqlCreateFunction node, OraToSnowContext ctx)
  {
    // Per-function counters and scratch collections start fresh, so state from a previously
    // converted function does not carry into this one.
    ctx.TemporaryCursorCounter = 0;
    ctx.CursorForLoopVariableNames.Clear();
    ctx.ExecuteImmediateSelectIntoCounter = 0;
    ctx.PackageVariableSelectIntoScratchVariables.Clear();

    // Paired with DecreaseEmbeddedLevel in AfterChildren.
    ctx.IncreaseEmbeddedLevel();
    string routineName = node.GetName().GetName();
    // The lookup's success flag is discarded; the flags below are set from whatever transformation
    // value it returns.
    _ = UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
      ctx.UserDefinedFunctionTargetTransformation,
      routineName,
      out FunctionTargetTransformation transformation);

    // Each flag is true for at most one transformation value, and AfterChildren resets all of them
    // to false.
    ctx.IsUdfUseInSnowScriptUDF = transformation == FunctionTargetTransformation.SnowScriptUDF;
    ctx.IsInsidePipelinedTableFunction = transformation == FunctionTargetTransformation.InlineTabularScalar;
    ctx.IsInsideLiftedSqlFunction = transformation == FunctionTargetTransformation.LiftScalar;
    ctx.IsInsideCountExistenceFunction = node.HasCountExistenceFunction(ctx.ItemInstance);

    OraUdfTransformationService.GetProceduralContextInformation(
      transformation,
      out ProceduralObjectKind replacementKind,
      out Constants.TargetLanguages useSnowScriptTargetLanguages);

    ctx.ProceduralContext.Update(
      ProceduralObjectKind.Function,
      replacementKind,
      useSnowScriptTargetLanguages);

    // A function kept as a SQL UDF has no Snowflake Scripting body: its body converts as plain SQL,
    // as a package function's does (OraPlPackageFunctionDefinitionReplacer).
    if (ctx.ShouldMigrateToSnowScript && transformation == FunctionTargetTransformation.UDF)
    {
      // For a function kept as a plain UDF under Snowflake Scripting migration, the procedural
      // context is updated a second time, now with the SQL target language.
      ctx.ProceduralContext.Update(ProceduralObjectKind.Function, replacementKind, Constants.TargetLanguages.SQL);
    }

    // Set from the replacementKind that GetProceduralContextInformation returned for the
    // transformation.
    ctx.IsInsideFunctionConvertedToProcedure =
      replacementKind == ProceduralObjectKind.Procedure;

    // A function wrapped by a stored procedure (SpWrapUdf) is updated again with the SnowScript
    // target language under Snowflake Scripting migration.
    if (ctx.ShouldMigrateToSnowScript && transformation == FunctionTargetTransformation.SpWrapUdf)
    {
      ctx.ProceduralContext.Update(
        ProceduralObjectKind.Function,
        replacementKind,
        Constants.TargetLanguages.SnowScript);
    }

    // Called last, so the base class sees the context already prepared for this function.
    base.BeforeChildren(node, ctx);
  }

  protected override void AfterChildren(SqlCreateFunction node, OraToSnowContext ctx)
  {
    ctx.PackageVariableSelectIntoScratchVariables.Clear();
    ctx.IsUdfUseInSnowScriptUDF = false;
    ctx.IsInsidePipelinedTableFunction = false;
    ctx.IsInsideLiftedSqlFunction = false;
    ctx.IsInsideCountExistenceFunction = false;
    ctx.IsInsideFunctionConvertedToProcedure = false;
    // Undoes the IncreaseEmbeddedLevel from BeforeChildren before the base class runs.
    ctx.DecreaseEmbeddedLevel();
    base.AfterChildren(node, ctx);
  }

  protected override bool ReplaceProceduralScope(
    SqlCreateFunction node,
    OraToSnowContext ctx,
    out SqlDataDefinitionLanguage result)
  {
    // The pre-conversion node supplies the lift checks, names and captured locals; node is the
    // converted one.
    SqlCreateFunction originalNode = (SqlCreateFunction)ctx.OriginalNode;

    if (originalNode.IsNestedFunctionLiftOwner(ctx.ItemInstance))
    {
      // TakeLiftedFunctions must run before WithoutLiftedFunctions, because it reads the nested
      // declarations that the second call removes from node.
      OraNestedFunctionLiftHelper.TakeLiftedFunctions(node, originalNode, ctx);
      node = OraNestedFunctionLiftHelper.WithoutLiftedFunctions(node, ctx);
    }

    SqlName originalNodeName = originalNode.SchemaQualifiedRoutineName;
    string routineName = originalNode.GetName().GetName();
    // Both the converted and the original qualified names are passed, and the bare routine name
    // comes from the original.
    result = UdfTransformationService.TransformUserDefinedFunction(
      node,
      node.SchemaQualifiedRoutineName,
      originalNodeName,
      routineName,
      ctx);

    OraToSnowTransformationUtils.AddObjectVersioningWarning(node, result, ctx);
    // Clears the implicit schema set in InitTopLevelDependencies.
    ctx.CurrentImplicitSchema = string.Empty;

    // Nested routines that could not be converted leave a warning on the result.
    if (originalNode.HasUnconvertedNestedRoutines(ctx.ItemInstance))
    {
      EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UserDefinedFunctionNotConvertedToSnowflake);
    }

    return true;
  }
}
