/*
 * Selects the function calls handled by the inherited SqlMaterializedViewFunctionReplacer logic.
 * CustomIsApplicable is true only for a call that the type solver resolves as user-defined and
 * whose name the context's target-transformation map assigns SnowScriptUDF.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Oracle function replacer for materialized view optimization.
/// Handles user-defined functions that can be optimized for materialized view contexts.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraMaterializedViewFunctionReplacer : SqlMaterializedViewFunctionReplacer
{
  protected override bool CustomIsApplicable(
    SqlFunctionExpr node,
    ToSnowContext context)
  {
    bool isUdf = context.TypeSolver.IsUserDefinedFunction(
      node,
      key => context.SymbolResolver.GetSymbol(key),
      out _,
      out _);

    string functionName = FunctionArgumentUtils.GetFunctionName(node);

    // A null map, or a name missing from it, short-circuits to false before the transformation is
    // compared.
    return isUdf &&
           context.UserDefinedFunctionTargetTransformation is { } targetTransformations &&
           UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
             targetTransformations,
             functionName,
             out FunctionTargetTransformation transformation) &&
           transformation == FunctionTargetTransformation.SnowScriptUDF;
  }
}
