/*
 * Turns the ELSE branch of a PL/SQL CASE statement that has no selector into a JavaScript else
 * clause wrapping a block. The delegate applies only when the parent case statement's ValueToMatch
 * has no value. OraCaseStatementWithoutSelectorTransformer then attaches the resulting else to the
 * end of its if/else-if chain.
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
public class OraCaseElseWithoutSelectorTransformer : OraBaseTransformAstDelegate<SqlCaseElseStatement, OraToJsContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.Low;

	protected override ICompound DefaultValue => Js.Else(JSDefaults.DefaultStatement, default(Comments));

	protected override bool IsApplicable(SqlCaseElseStatement delegator, OraToJsContext context)
	{
		// An ELSE whose parent is not a PL/SQL case statement is declined outright.
		if (context.Parent is OraPlCaseStatement oraPlCaseStatement)
		{
			return !oraPlCaseStatement.ValueToMatch.HasValue;
		}
		return false;
	}

	protected override bool Transform(SqlCaseElseStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
	{
		List<JSStat> statements = new List<JSStat>();
		for (int i = 0; i < postfixResult.Count; i++)
		{
			// Every converted child is cast to JSStat, so a child of any other kind would throw
			// InvalidCastException here.
			statements.Add((JSStat)postfixResult[i]);
		}
		result = Js.Else(Js.Block((Sequence<JSStat>)statements, default(Comments)), default(Comments));
		return true;
	}
}
