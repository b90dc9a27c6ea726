/*
 * Rewrites a TRANSLATE_CHK call whose first argument carries a USING clause into a call to
 * PUBLIC.TRANSLATE_CHK_UDF with the value and the quoted charset name, registering the UDF with
 * the context's UDF manager when one is set.
 */
namespace Miberia.Snow.T12ToSnow
{
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools.Composition;
  using Miberia.AnsiSql.AST;
  using Miberia.Snow.Common;
  using System.Collections.Generic;
  using System.ComponentModel.Composition;

  /// <summary>
  /// Converts a Teradata-only TRANSLATE_CHK ... USING call expression into
  /// a call to a Snowflake UDF.
  /// </summary>
  [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
  public class TdTranslateChkFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
  {
    private const string TranslateChkUdf = "TRANSLATE_CHK_UDF";
    private const string PublicTranslateChkUdf = "PUBLIC.TRANSLATE_CHK_UDF";

    protected override object SelectionKey { get { return "TRANSLATE_CHK"; } }

    protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
      // Without a first argument that has a value and at least one post-argument, the call is
      // returned unchanged.
      if (node.ArgumentList.Arguments.IsEmpty
        || node.ArgumentList.Arguments.First is not SqlCompositeArgument { Argument.HasValue: true,
            PostArguments.IsEmpty: false } translateArgument)
      {
        return node;
      }

      // These direct casts throw InvalidCastException if the first post-argument is not a USING
      // expression over a single name.
      var charsetName = ((SqlSingleNameExpr)((SqlUsingExpression)translateArgument.PostArguments.First).Expr).Name.Text;
      ctx.UdfManager?.AddUDF(TranslateChkUdf, ctx);

      var udfName = CommonUtils.EmitSqlName(PublicTranslateChkUdf);
      // The charset name is wrapped in quotes inside a name expression, so its text reads as a
      // string literal.
      var argumentList = Sql.ArgumentList(
        new List<SqlArgumentBase>
        {
          translateArgument.Argument.Value,
          Sql.Argument(Sql.SingleNameExpr($"'{charsetName}'"))
        });
      return node.Copy(CommonUtils.EmitSqlExprName(udfName.GetName(NameFormat.Unquoted)), argumentList);
    }
  }
}
