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
  /// Handles GET_JSON_OBJECT with literal JSON paths.
  /// Transforms to: JSON_EXTRACT_PATH_TEXT(expr, 'path')
  /// 
  /// Example transformations:
  ///   GET_JSON_OBJECT(json, '$.user.name') 
  ///   -> JSON_EXTRACT_PATH_TEXT(json, 'user.name')
  ///   
  ///   GET_JSON_OBJECT(json, '$.user.items[0].price') 
  ///   -> JSON_EXTRACT_PATH_TEXT(json, 'user.items[0].price')
  ///   
  ///   GET_JSON_OBJECT(json, '$') 
  ///   -> PARSE_JSON(json)
  /// </summary>
  [Export(Constants.ExtensionPoint.Hv.Name, typeof(IExtensibleAstDelegate))]
  [Export(Constants.ExtensionPoint.Spark.Name, typeof(IExtensibleAstDelegate))]
  [Export(Constants.ExtensionPoint.Dbx.Name, typeof(IExtensibleAstDelegate))]
  public class HvGetJsonObjectLiteralPathReplacer : HvGetJsonObjectBaseReplacer
  {
    /// <summary>
    /// This and the non-literal replacer split on whether argument 1 is a literal, so exactly one
    /// of them can match a two-argument call.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext ctx)
    {
      // Must have exactly 2 arguments
      if (node.ArgumentList == null || node.ArgumentList.Arguments?.Count != 2) return false;

      // Second argument must be a literal
      SqlArgumentBase? secondArg = FunctionArgumentUtils.GetArgumentAt(node, 1);
      // A literal path can be rewritten at conversion time, while any other expression is left to
      // the non-literal replacer.
      if (FunctionArgumentUtils.GetExpression(secondArg) is not SqlLiteralExpr) return false;

      return base.IsApplicable(node, ctx);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
    {
      // Extract arguments
      SqlExpr jsonExpr = FunctionArgumentUtils.GetExpression(FunctionArgumentUtils.GetArgumentAt(node, 0));
      // Text still carries its enclosing quote characters, e.g. "'$.a'", which both the '$' check
      // and StripJsonPathPrefix rely on.
      string pathLiteralValue = ((SqlLiteralExpr)FunctionArgumentUtils.GetExpression(FunctionArgumentUtils.GetArgumentAt(node, 1))).Literal.Text;

      // Special case: get_json_object(x, '$') means "parse the entire string as JSON".
      // No path navigation is needed, so emit PARSE_JSON(x) followed by an explicit cast back to VARCHAR.
      // The cast is required because PARSE_JSON returns VARIANT, while Hive's get_json_object always returns STRING.
      if (pathLiteralValue == "'$'" || pathLiteralValue == "\"$\"") 
      {
        // Only a bare '$' path, in single or double quotes, reaches this branch; '$.' falls
        // through and yields an empty path.
        SqlSingleNameExpr snowParseFunc = Sql.SingleNameExpr(Sql.Ident("PARSE_JSON"));
        SqlEmit sqlEmit = Sql;
        Sequence<SqlArgumentBase, SqlComma> snowParseFuncParams = new List<SqlArgumentBase> { Sql.Argument(jsonExpr) };
        SqlArgumentList snowParseFuncArgs = sqlEmit.ArgumentList(snowParseFuncParams);
        // Copying from the original node carries its context over to the replacement call.
        SqlFunctionExpr snowParseFuncExpr = node.Copy(snowParseFunc, snowParseFuncArgs, ctx);
        return Sql.ExplicitCast(snowParseFuncExpr, Sf.StringType());
      }

      // Strip the "$."/"$" prefix from the path, since Snowflake's JSON_EXTRACT_PATH_TEXT expects a path without it.
      string pathLiteralWithoutJsonPrefix = StripJsonPathPrefix(pathLiteralValue);

      // Create new literal for the path string
      SqlLiteralExpr newPathExpr = Sql.LiteralExpr((SqlLiteral)pathLiteralWithoutJsonPrefix);

      // Build the new arguments list: (jsonExpr, 'path')
      List<SqlArgumentBase> paramsList = new() {
        Sql.Argument(jsonExpr),
        Sql.Argument(newPathExpr)
      };

      // Create new function: JSON_EXTRACT_PATH_TEXT(jsonExpr, 'path')
      SqlSingleNameExpr newFuncName = Sql.SingleNameExpr(
        Sql.Ident("JSON_EXTRACT_PATH_TEXT")
      );

      SqlArgumentList newArgs = Sql.ArgumentList(paramsList);
      
      // StripJsonPathPrefix returns the path without quotes, so the new literal is built from bare
      // text, e.g. 'user.name' from '$.user.name'.
      return node.Copy(newFuncName, newArgs, ctx);
    }
  }
}
