/*
 * Converts each WHEN branch of a CASE statement that has a selector into a JavaScript switch
 * section with a single case label. The converted children arrive mixed. An expression child
 * becomes the case value, and statement children become the body, which is closed with a break.
 * The sections are later collected into a switch by OraCaseStatementWithSelectorTransformer.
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
public class OraCaseStatementWhenTransformer : OraBaseTransformAstDelegate<SqlCaseWhenStatement, OraToJsContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.Low;

	protected override ICompound DefaultValue => Js.SwitchSection((Sequence<JSSwitchLabel>)new List<JSSwitchLabel>
	{
		Js.Case(JSDefaults.DefaultCondition, default(Comments))
	}, (Sequence<JSStat>)new List<JSStat>());

	protected override bool IsApplicable(SqlCaseWhenStatement delegator, OraToJsContext context)
	{
		if (context.Parent is OraPlCaseStatement oraPlCaseStatement)
		{
			return oraPlCaseStatement.ValueToMatch.HasValue;
		}
		return false;
	}

	protected override bool Transform(SqlCaseWhenStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
	{
		// Starts from DefaultCondition so a WHEN without an expression child still gets a label.
		JSExpr condition = JSDefaults.DefaultCondition;
		List<JSStat> statements = new List<JSStat>();
		for (int i = 0; i < postfixResult.Count; i++)
		{
			ICompound compound = postfixResult[i];
			// Each expression overwrites condition, so if several appear the last one wins. For
			// example, the children [A, S1, S2] give case A: S1; S2; break;.
			if (compound is JSExpr expression)
			{
				condition = expression;
				continue;
			}
			// Children that are neither expressions nor statements are dropped.
			if (compound is JSStat statement)
			{
				statements.Add(statement);
			}
		}
		// The break keeps one section from falling into the next.
		statements.Add(Js.Break(null, default(bool?), default(Comments)));
		JSCase caseLabel = Js.Case(condition, default(Comments));
		result = Js.SwitchSection((Sequence<JSSwitchLabel>)new List<JSSwitchLabel>
		{
			caseLabel
		}, (Sequence<JSStat>)statements);
		return true;
	}
}
