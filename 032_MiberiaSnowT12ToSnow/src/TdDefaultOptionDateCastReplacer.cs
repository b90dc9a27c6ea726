/*
 * Replaces a TdDefaultOptionDate whose Date reports HasValue2 with a default expression that casts
 * the literal's text to DATE.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDefaultOptionDateCastReplacer : TdSingleReplaceAstDelegate<TdDefaultOptionDate, SqlDefaultOptionExpression, T12ToSnowReplacerContext>
{
   protected override bool IsApplicable(TdDefaultOptionDate node, T12ToSnowReplacerContext context)
   {
      return node.Date.HasValue2;
   }

   protected override SqlDefaultOptionExpression NewNode(TdDefaultOptionDate node, T12ToSnowReplacerContext ctx)
   {
      // Date.Value2 must be a SqlLiteralExpr, or the cast throws. Every single quote is stripped
      // from the literal text, so only the bare date text goes into the new literal.
      return Sql.DefaultOptionExpression(
         Sql.ExplicitCast(
                     Sql.LiteralExpr(((SqlLiteralExpr)node.Date.Value2).Literal.Text.Replace("'", null)),
                     Sql.DateTimeType(Sql.Date())));
   }
}
