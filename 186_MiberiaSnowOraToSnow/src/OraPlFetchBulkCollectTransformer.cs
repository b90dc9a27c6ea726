/*
 * Condenses a BULK COLLECT fetch into a two-element argument list `(into, limit)`. The loop picks
 * the collection target and the limit out of the transformed child results.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow
{
	[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
	public class OraPlFetchBulkCollectTransformer : OraBaseTransformAstDelegate<OraFetchBulkCollect, Miberia.Snow.OraToSnow.OraToJsContext>
	{
		protected override ICompound DefaultValue
		{
			get
			{
				return Js.ArgList(null, default(Comments));
			}
		}

		protected override bool Transform(OraFetchBulkCollect node, ref PostfixResult postfixResult, Miberia.Snow.OraToSnow.OraToJsContext context, out ICompound result)
		{
			JSArrayLiteral into = null;
			JSExpr limit = null;
			// The last array literal becomes into, and the last other expression becomes limit.
			// Because array literals are tested first, limit is never an array literal.
			for (int i = 0; i < postfixResult.Count; i++)
			{
				ICompound value = postfixResult[i];
				JSArrayLiteral arrayLiteral;
				if ((arrayLiteral = (value as JSArrayLiteral)) == null)
				{
					JSExpr expr;
					if ((expr = (value as JSExpr)) != null)
					{
						limit = expr;
					}
				}
				else
				{
					into = arrayLiteral;
				}
			}
			// The order of the two slots is fixed. Either one is null when no matching child
			// appeared; for example, a fetch with only an array target yields `(into, null)`.
			result = JSEmitExt.ArgList(Js, new JSExpr[2]
			{
				into,
				limit
			});
			return true;
		}
	}
}
