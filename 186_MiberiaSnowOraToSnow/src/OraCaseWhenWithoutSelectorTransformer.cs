/*
 * Converts each WHEN branch of a CASE statement without a selector into a JavaScript if with a
 * block body and no else. The last expression child becomes the condition, and statement children
 * fill the block. The empty else is later filled in when
 * OraCaseStatementWithoutSelectorTransformer chains these ifs together.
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
public class OraCaseWhenWithoutSelectorTransformer : OraBaseTransformAstDelegate<SqlCaseWhenStatement, OraToJsContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.Low;

	protected override ICompound DefaultValue => Js.If(JSDefaults.DefaultCondition, JSDefaults.DefaultStatement, null, default(Comments));

	protected override bool IsApplicable(SqlCaseWhenStatement delegator, OraToJsContext context)
	{
		if (context.Parent is OraPlCaseStatement oraPlCaseStatement)
		{
			return !oraPlCaseStatement.ValueToMatch.HasValue;
		}
		return false;
	}

	protected override bool Transform(SqlCaseWhenStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
	{
		// DefaultCondition is used if the WHEN yields no expression child.
		JSExpr condition = JSDefaults.DefaultCondition;
		List<JSStat> statements = new List<JSStat>();
		for (int i = 0; i < postfixResult.Count; i++)
		{
			ICompound compound = postfixResult[i];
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
		// The else is left null so that the chaining step can attach the following branch.
		result = Js.If(condition, Js.Block((Sequence<JSStat>)statements, default(Comments)), null, default(Comments));
		return true;
	}
}
