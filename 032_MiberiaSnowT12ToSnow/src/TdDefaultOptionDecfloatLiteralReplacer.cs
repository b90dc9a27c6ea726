/*
 * Rewrites a default value expression into a TdDecfloatLiteral when its value yields numeric text
 * and the column's data type maps to decfloat in this context.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDefaultOptionDecfloatLiteralReplacer : TdSingleReplaceAstDelegate<SqlDefaultOptionExpression, SqlDefaultOptionExpression, T12ToSnowReplacerContext>
{
   protected override bool IsApplicable(SqlDefaultOptionExpression node, T12ToSnowReplacerContext context)
   {
      // The numeric text is discarded here and extracted again in NewNode, so both calls must read
      // the same ValueExpression.
      if (!TdDecfloatLiteral.TryGetNumericText(node.ValueExpression, out _))
      {
         return false;
      }

      bool hasColumnType = ColumnDefinitionUtils.TryGetColumnDataTypeFromContext(context, out var dataType);
      // A type that was found but is null is rejected before MapsToDecfloat sees it.
      return hasColumnType && dataType != null && TdDecfloatLiteral.MapsToDecfloat(dataType, context);
   }

   protected override SqlDefaultOptionExpression NewNode(SqlDefaultOptionExpression node, T12ToSnowReplacerContext ctx)
   {
      TdDecfloatLiteral.TryGetNumericText(node.ValueExpression, out var numericText);

      return node.Copy(TdDecfloatLiteral.Create(numericText), ctx);
   }
}
