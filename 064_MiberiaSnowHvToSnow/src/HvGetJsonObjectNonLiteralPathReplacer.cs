using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.HvToSnow
{
  /// <summary>
  /// Handles GET_JSON_OBJECT with non-literal (dynamic/concatenated) JSON paths.
  /// Transforms to: JSON_EXTRACT_PATH_TEXT(expr, LTRIM(path, '$.'))
  /// 
  /// Example transformations:
  ///   GET_JSON_OBJECT(json, CONCAT('$.', dynamic_name)) 
  ///   -> JSON_EXTRACT_PATH_TEXT(json, LTRIM(CONCAT('$.', dynamic_name), '$.'))
  ///   
  ///   GET_JSON_OBJECT(json, CONCAT('$.user.', field_name)) 
  ///   -> JSON_EXTRACT_PATH_TEXT(json, LTRIM(CONCAT('$.user.', field_name), '$.'))
  /// </summary>
  [Export(Constants.ExtensionPoint.Hv.Name, typeof(IExtensibleAstDelegate))]
  [Export(Constants.ExtensionPoint.Spark.Name, typeof(IExtensibleAstDelegate))]
  [Export(Constants.ExtensionPoint.Dbx.Name, typeof(IExtensibleAstDelegate))]
  public class HvGetJsonObjectNonLiteralPathReplacer : HvGetJsonObjectBaseReplacer
  {
    /// <summary>
    /// Mirrors the literal replacer's check with the literal test inverted; the two must stay
    /// complementary.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext ctx)
    {
      // Must have exactly 2 arguments
      if (node.ArgumentList == null || node.ArgumentList.Arguments?.Count != 2) return false;

      // Second argument must NOT be a literal (could be function call, concatenation, etc.)
      SqlArgumentBase? secondArg = FunctionArgumentUtils.GetArgumentAt(node, 1);
      if (FunctionArgumentUtils.GetExpression(secondArg) is SqlLiteralExpr) return false;

      return base.IsApplicable(node, ctx);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
    {
      SqlExpr jsonExpr = FunctionArgumentUtils.GetExpression(FunctionArgumentUtils.GetArgumentAt(node, 0));
      // Any expression other than a literal is accepted here, including function calls and
      // concatenations, so the prefix can only be removed at runtime.
      SqlExpr? pathExpr = FunctionArgumentUtils.GetExpression(FunctionArgumentUtils.GetArgumentAt(node, 1));

      // Wrap the non-literal path with LTRIM to strip the prefix at runtime,
      // e.g. CONCAT('$', expr) -> LTRIM(CONCAT('$', expr), '$.')
      SqlFunctionExpr pathExprInLTrimFunc = EmitLTrimFunction(pathExpr);
      
      // Build arguments: (jsonExpr, LTRIM(pathExpr, '$.'))
      List<SqlArgumentBase> paramsList = new()
      {
        Sql.Argument(jsonExpr),
        Sql.Argument(pathExprInLTrimFunc)
      };

      // Create new function: JSON_EXTRACT_PATH_TEXT(jsonExpr, LTRIM(pathExpr, '$.'))
      SqlSingleNameExpr newFuncName = Sql.SingleNameExpr(
        Sql.Ident("JSON_EXTRACT_PATH_TEXT")
      );

      SqlArgumentList newArgs = Sql.ArgumentList(paramsList);
      
      // The json argument is reused as is; only the path argument gets the LTRIM wrapper.
      return node.Copy(newFuncName, newArgs, ctx);
    }
  }
}
