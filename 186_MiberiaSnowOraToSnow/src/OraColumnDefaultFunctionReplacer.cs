/*
 * Decides whether a column DEFAULT that calls a function is handled by the inherited
 * SqlColumnDefaultFunctionReplacer logic. CustomIsApplicable accepts the call only when the type
 * solver resolves it as a user-defined function and the context's target-transformation map
 * assigns that function name SnowScriptUDF.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Handles DEFAULT clauses that directly invoke a Snowflake-authored UDF.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraColumnDefaultFunctionReplacer : SqlColumnDefaultFunctionReplacer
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

    // The conditions are checked left to right, so a null map or a name missing from it returns
    // false before the transformation is compared.
    return isUdf &&
           context.UserDefinedFunctionTargetTransformation is { } targetTransformations &&
           UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
             targetTransformations,
             functionName,
             out FunctionTargetTransformation transformation) &&
           transformation == FunctionTargetTransformation.SnowScriptUDF;
  }
}
