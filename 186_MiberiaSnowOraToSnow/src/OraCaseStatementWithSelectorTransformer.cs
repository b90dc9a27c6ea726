/*
 * Builds a JavaScript switch from a PL/SQL CASE statement that has a selector (ValueToMatch
 * present). The selector arrives as a JSExpr child. The WHEN and ELSE branches arrive as
 * JSSwitchSection children built by the WHEN and ELSE transformers, and they are kept in the order
 * received.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraCaseStatementWithSelectorTransformer : OraBaseTransformAstDelegate<OraPlCaseStatement, OraToJsContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.Low;

	protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

	protected override bool IsApplicable(OraPlCaseStatement delegator, OraToJsContext context)
	{
		return delegator.ValueToMatch.HasValue;
	}

	protected override bool Transform(OraPlCaseStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
	{
		// DefaultExpression stands in if no expression child arrives. If several arrive, the last
		// one is used.
		JSExpr value = JSDefaults.DefaultExpression;
		List<JSSwitchSection> list = new List<JSSwitchSection>();
		for (int i = 0; i < postfixResult.Count; i++)
		{
			ICompound compound = postfixResult[i];
			if (compound is JSExpr expression)
			{
				value = expression;
				continue;
			}
			// Children of any other kind are ignored.
			if (compound is JSSwitchSection section)
			{
				list.Add(section);
			}
		}
		// With no sections collected, the switch has an empty body.
		result = Js.Switch(value, (Sequence<JSSwitchSection>)list, default(Comments));
		return true;
	}
}
