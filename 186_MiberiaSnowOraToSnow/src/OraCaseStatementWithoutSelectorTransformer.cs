/*
 * Turns a CASE statement without a selector into a nested if/else-if chain. Its children are JSIf
 * nodes from the WHEN transformer and an optional JSElse from the ELSE transformer. Transform
 * sorts them by kind, and CreateResultIf folds them from last to first so that WHEN order is
 * preserved.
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
public class OraCaseStatementWithoutSelectorTransformer : OraBaseTransformAstDelegate<OraPlCaseStatement, OraToJsContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.Low;

	protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

	protected override bool IsApplicable(OraPlCaseStatement delegator, OraToJsContext context)
	{
		return !delegator.ValueToMatch.HasValue;
	}

	protected override bool Transform(OraPlCaseStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
	{
		List<JSIf> list = new List<JSIf>();
		JSElse caseElse = null;
		for (int i = 0; i < postfixResult.Count; i++)
		{
			ICompound compound = postfixResult[i];
			if (compound is JSIf whenCase)
			{
				list.Add(whenCase);
				continue;
			}
			if (compound is JSElse elseCase)
			{
				// If more than one else arrives, the last one is kept.
				caseElse = elseCase;
			}
		}
		result = CreateResultIf(list, caseElse);
		return true;
	}

	/// <summary>
	/// Requires at least one WHEN, or whenCases[0] throws ArgumentOutOfRangeException. Example with
	/// W0, W1, W2 and else E: index 2 gives else if(W2){..} else E, index 1 wraps that as else
	/// if(W1), and the result is if(W0){..} else if(W1){..} else if(W2){..} else E.
	/// </summary>
	private JSIf CreateResultIf(List<JSIf> whenCases, JSElse caseElse)
	{
		JSElse elseBranch = caseElse;
		JSIf firstCase = whenCases[0];
		for (int index = whenCases.Count - 1; index > 0; index--)
		{
			JSIf whenCase = whenCases[index];
			// With no ELSE, the last WHEN's JSIf is wrapped as-is. Its else is empty because the
			// WHEN transformer builds it with null.
			elseBranch = ((elseBranch == null) ? Js.Else(whenCase, default(Comments)) : Js.Else(Js.If(whenCase.Condition, whenCase.Then, elseBranch, default(Comments)), default(Comments)));
		}
		return Js.If(firstCase.Condition, firstCase.Then, elseBranch, default(Comments));
	}
}
