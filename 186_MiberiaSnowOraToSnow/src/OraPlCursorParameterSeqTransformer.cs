/*
 * Collects the transformed cursor parameters, in order, into a JavaScript argument list. This is
 * the kind of list the cursor definition transformer picks up as its arrow-function parameters.
 */
using System.Collections.Generic;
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
	public class OraPlCursorParameterSeqTransformer : OraBaseTransformAstDelegate<OraPlCursorParameterSeq, Miberia.Snow.OraToSnow.OraToJsContext>
	{
		protected override ICompound DefaultValue
		{
			get
			{
				// An empty argument list gives a cursor with no parameters.
				return Js.ArgList(null, default(Comments));
			}
		}

		protected override bool Transform(OraPlCursorParameterSeq node, ref PostfixResult postfixResult, Miberia.Snow.OraToSnow.OraToJsContext context, out ICompound result)
		{
			List<JSExpr> list = new List<JSExpr>();
			// Each child must be a JSExpr, or the cast throws InvalidCastException. Source order
			// is preserved.
			for (int i = 0; i < postfixResult.Count; i++)
			{
				list.Add((JSExpr)postfixResult[i]);
			}
			result = Js.ArgList(list, default(Comments));
			return true;
		}
	}
}
