/*
 * Moves Oracle nested functions out of their owning function so they can be emitted as separate
 * functions. TakeLiftedFunctions copies each nested function declaration into
 * ctx.LiftedNestedFunctions, adding a parameter for each outer local it captures.
 * WithoutLiftedFunctions then rebuilds the owner without those declarations. Captured locals and
 * initializers come from the original node and declared types from the converted node, all keyed
 * by name case-insensitively.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using NameFormat = Miberia.AnsiSql.AST.NameFormat;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Helper for lifted Oracle nested functions.
/// </summary>
public static class OraNestedFunctionLiftHelper
{
  private static readonly SqlEmit Sql = SqlEmit.Instance;
  private static readonly SfEmit Sf = SfEmit.Instance;

  /// <summary>
  /// Collects the nested functions declared inside the given node into the context.
  /// </summary>
  public static void TakeLiftedFunctions(ICompound node, SqlCreateFunction originalNode, OraToSnowContext ctx)
  {
    // The three lookups are built once and shared by every lifted function below.
    Dictionary<string, List<string>> capturedLocalsByFunctionName = CapturedLocalsByFunctionName(originalNode, ctx);
    Dictionary<string, SqlDataType> declaredTypes = DeclaredLocalTypes(node);
    Dictionary<string, SqlExpr> initializers = LocalInitializers(originalNode);

    // Every declaration item under node, at any depth, whose item is a DDL statement is treated as
    // a lifted function.
    foreach (SqlDataDefinitionLanguage liftedFunction in node
      .DescendentCompounds(includeSelf: false)
      .OfType<SqlDeclarationItemWithSemiColon>()
      .Select(item => item.Item)
      .OfType<SqlDataDefinitionLanguage>())
    {
      ctx.LiftedNestedFunctions.Add(WithCapturedParameters(
        liftedFunction,
        capturedLocalsByFunctionName,
        declaredTypes,
        initializers,
        ctx));
    }
  }

  /// <summary>
  /// The owner without the lifted functions' declarations, which TakeLiftedFunctions has taken to emit before
  /// it; a DECLARE section left empty is dropped.
  /// </summary>
  public static SqlCreateFunction WithoutLiftedFunctions(SqlCreateFunction node, OraToSnowContext ctx)
  {
    // Only a routine body with a dollar body (Value2) is rewritten; any other body shape returns
    // node unchanged.
    if (!node.Body.HasValue || node.Body.Value is not SfRoutineBody { RoutineBody.Value2: { } dollarBody } routineBody)
    {
      return node;
    }

    List<ISqlStatement> stats = [];
    foreach (ISqlStatement stat in dollarBody.Stats)
    {
      // Only statements directly in the dollar body are inspected, and only a compound statement
      // with a non-empty declaration list is rebuilt.
      if (stat is SfStat { Stat: SfCompoundStat { DeclareSection: { HasValue: true } declare } compound } sfStat &&
          declare.Value.Value is { HasValue: true } declareBody &&
          declareBody.Value is SqlDeclarationItemList list)
      {
        // Keeps every declaration that is not DDL, dropping only the items that
        // TakeLiftedFunctions collected.
        List<SqlDeclarationItemWithSemiColon> kept = list.List.Where(item => item.Item is not SqlDataDefinitionLanguage).ToList();
        // If nothing remains, the DECLARE section is removed entirely rather than emitted empty.
        Option<SqlDeclareStatement> section = kept.Count == 0
          ? Option.Empty
          : new Option<SqlDeclareStatement>(declare.Value.Copy(value: new Option<SqlDeclareStatementBody>(list.Copy(Sequence.Create(kept), ctx)), trackerTokenSource: ctx));
        stats.Add(sfStat.Copy(compound.Copy(declareSection: section, trackerTokenSource: ctx), trackerTokenSource: ctx));
        continue;
      }

      stats.Add(stat);
    }

    // The rebuilt statement list becomes the dollar body of a copied routine body on a copied
    // node.
    return node.Copy(body: new Option<SqlRoutineBody>(routineBody.Copy(dollarBody.Copy(Sequence.Create(stats), ctx), ctx)), trackerTokenSource: ctx);
  }

  private static SqlDataDefinitionLanguage WithCapturedParameters(
    SqlDataDefinitionLanguage liftedFunction,
    IReadOnlyDictionary<string, List<string>> capturedLocals,
    IReadOnlyDictionary<string, SqlDataType> declaredTypes,
    IReadOnlyDictionary<string, SqlExpr> initializers,
    OraToSnowContext ctx)
  {
    // Anything other than a named SqlCreateFunction with a captured-locals entry is lifted as it
    // is.
    if (liftedFunction is not SqlCreateFunction sf ||
        sf.SchemaQualifiedRoutineName?.GetName(NameFormat.ToText) is not { } functionName ||
        !capturedLocals.TryGetValue(functionName, out List<string> names))
    {
      return liftedFunction;
    }

    // Existing parameters stay first, and captured locals are appended in the order listed.
    List<SqlParameterDeclaration> parameters = sf.ParameterList.Value?.ParametersDeclarionList.ToList() ?? [];
    foreach (string name in names)
    {
      // If any captured local lacks a declared type or an initializer, the function is returned
      // with no parameters added at all.
      if (!declaredTypes.TryGetValue(name, out SqlDataType dataType) ||
          !initializers.TryGetValue(name, out SqlExpr initializer))
      {
        return liftedFunction;
      }

      // Example: a nested function that captures local rate, declared NUMBER := 0.5, gains a
      // parameter rate of type NUMBER with DEFAULT 0.5.
      parameters.Add(Sf.ParameterDeclaration(
        dataType,
        Sql.SimpleName(name),
        defaultClause: Sql.DefaultClause(Sql.DefaultOptionExpression(initializer), new()))
      );
    }

    return sf.Copy(
      parameterList: Option.New(Sql.ParameterList(true, parameters, true, new())),
      trackerTokenSource: ctx);
  }

  private static Dictionary<string, List<string>> CapturedLocalsByFunctionName(
    SqlCreateFunction node,
    OraToSnowContext ctx)
  {
    // Maps each nested function's name to the outer locals it captures, as recorded on the
    // OraPlFunctionDefinition nodes of the original function.
    Dictionary<string, List<string>> result = new(StringComparer.OrdinalIgnoreCase);
    foreach (OraPlFunctionDefinition element in node
      .DescendentCompounds(includeSelf: false)
      .OfType<OraPlFunctionDefinition>())
    {
      List<string> capturedLocals =
        element.GetLiftedNestedFunctionCapturedLocals(ctx.ItemInstance);
      // Functions without a name or without a captured-locals list are skipped; a repeated name
      // overwrites the earlier entry.
      string functionName = element.GetName()?.GetName(NameFormat.ToText);
      if (capturedLocals is not null && !string.IsNullOrEmpty(functionName))
      {
        result[functionName] = capturedLocals;
      }
    }
    return result;
  }

  private static Dictionary<string, SqlDataType> DeclaredLocalTypes(ICompound node)
  {
    Dictionary<string, SqlDataType> result = new(StringComparer.OrdinalIgnoreCase);

    foreach (SqlLocalVariableDeclare declare in node
      .DescendentCompounds(includeSelf: false)
      .OfType<SqlLocalVariableDeclare>())
    {
      // Only the first name of each declaration is used.
      string name = declare.VariablesNames.Names.First?.GetName(NameFormat.ToText);
      // Only declarations whose data type is a SqlDataTypeAttribute carrying a type are recorded;
      // when a name is declared twice, the later one found wins.
      if (!string.IsNullOrEmpty(name) &&
          declare.DataType is var dataType &&
          dataType.HasValue &&
          dataType.Value is SqlDataTypeAttribute dataTypeAttribute &&
          dataTypeAttribute.DataType is { } declaredType)
      {
        result[name] = declaredType;
      }
    }

    return result;
  }

  private static Dictionary<string, SqlExpr> LocalInitializers(ICompound node)
  {
    Dictionary<string, SqlExpr> result = new(StringComparer.OrdinalIgnoreCase);

    foreach (SqlLocalVariableDeclare declare in node
      .DescendentCompounds(includeSelf: false)
      .OfType<SqlLocalVariableDeclare>())
    {
      // Locals without an assignment expression are left out, so WithCapturedParameters leaves any
      // function that captures them unchanged.
      string name = declare.VariablesNames.Names.First?.GetName(NameFormat.ToText);
      if (!string.IsNullOrEmpty(name) &&
          declare.AssignExpression is var assignment &&
          assignment.HasValue &&
          assignment.Value is { } assignmentValue &&
          assignmentValue.Value is SqlExpr initializer)
      {
        result[name] = initializer;
      }
    }

    return result;
  }
}
