/*
 * Narrows the generic interval literal replacer for Oracle input. A literal qualifies only when
 * the base class accepts it and it carries neither the under-binary decoration nor the
 * qualified-to-interval-literal decoration.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow 
{

	[Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate)),]
  public class OraSqlIntervalLiteralReplacer : SqlIntervalLiteralReplacer
	{
		protected override bool IsApplicable(SqlIntervalLiteral node, Miberia.Snow.Common.ToSnowContext context) {
			  // The base check runs first, so the decoration lookups apply only to literals it
			  // already accepts.
			  if (!base.IsApplicable(node, context))
            return false;
         return !Miberia.Snow.Common.Decorations.GetDecorationIntervalLiteralUnderBinary(node, context.ItemInstance)
                && !OraDecorations.GetDecorationQualifiedToIntervalLiteral(node, context.ItemInstance);
      }
	}
}
