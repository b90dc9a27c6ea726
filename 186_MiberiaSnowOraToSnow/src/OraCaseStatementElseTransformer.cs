/*
 * Converts the ELSE branch of a CASE statement that has a selector (the parent's ValueToMatch has
 * a value) into a switch section labelled default. The converted child statements form the section
 * body and are followed by a break. OraCaseStatementWithSelectorTransformer gathers this section
 * into the final switch.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraCaseStatementElseTransformer : OraBaseTransformAstDelegate<SqlCaseElseStatement, OraToJsContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.Low;

	/// <summary>
	/// Fallback shape is a default label with an empty body.
	/// </summary>
	protected override ICompound DefaultValue => Js.SwitchSection((Sequence<JSSwitchLabel>)new List<JSSwitchLabel>
	{
		Js.DefaultCase(default(Comments))
	}, (Sequence<JSStat>)new List<JSStat>());

	protected override bool IsApplicable(SqlCaseElseStatement delegator, OraToJsContext context)
	{
		if (context.Parent is OraPlCaseStatement oraPlCaseStatement)
		{
			return oraPlCaseStatement.ValueToMatch.HasValue;
		}
		return false;
	}

	protected override bool Transform(SqlCaseElseStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
	{
		List<JSStat> list = new List<JSStat>();
		for (int i = 0; i < postfixResult.Count; i++)
		{
			// Each converted child is cast to JSStat, so a non-statement child would throw
			// InvalidCastException.
			list.Add((JSStat)postfixResult[i]);
		}
		// Without this break the default section would fall through under JavaScript switch rules.
		// With no children, the section holds only the break.
		list.Add(Js.Break(null, default(bool?), default(Comments)));
		result = Js.SwitchSection((Sequence<JSSwitchLabel>)new List<JSSwitchLabel>
		{
			Js.DefaultCase(default(Comments))
		}, (Sequence<JSStat>)list);
		return true;
	}
}
