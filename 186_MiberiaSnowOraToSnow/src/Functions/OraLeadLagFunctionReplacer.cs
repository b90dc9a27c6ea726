using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Function that replaces imperfect matches for: <para/>
/// LAG(value[, offset [, default]] [IGNORE | RESPECT NULLS])
/// or
/// LEAD(value[, offset[, default]] [IGNORE | RESPECT NULLS])
/// <para/>
/// with<para/>
/// Lag(value[, offset[, default]]) or Lead(value[, offset[, default]]) [IGNORE | RESPECT NULLS]
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraLeadLagFunctionReplacer : OraSingleReplaceAstDelegate<SqlCompositeFunction, SqlCompositeFunction, OraToSnowContext>
{
	/// <inheritdoc/>
	protected override object[] GetSelectionKeys() => ["LEAD", "LAG"];

	/// <inheritdoc/>
	protected override SqlCompositeFunction NewNode(SqlCompositeFunction node, OraToSnowContext ctx)
	{
		// Copies are taken so the original node's argument and post-function sequences are left
		// untouched while the rewrite is built.
		var argumentList = node.ArgumentList.Arguments.ToList();
		var postFunctions = node.PostFunctions.ToList();

		// Must run before the LAG check below, because it replaces the first argument in place;
		// the argument count itself does not change.
		ProcessFirstArgument(argumentList, postFunctions);

		var result = Sql.CompositeFunction(
			node.Name,
			Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)argumentList),
			(Sequence<ISqlPostFunction>)postFunctions);

		// Only LAG with exactly three arguments (value, offset, default) is flagged; LEAD, and LAG
		// with one or two arguments, get no EWI.
		if (IsLagFunction(node.GetFunctionName()) && argumentList.Count == 3)
		{
			EwiProcessor.AddEwiDecoration(result, ctx, IssueName.LagDefaultValuesPositionMissplaced);
		}

		return result;
	}

	/// <summary>
	/// Determines whether the provided function name corresponds to LAG.
	/// </summary>
	private static bool IsLagFunction(string functionName) =>
		functionName.Equals("LAG", StringComparison.OrdinalIgnoreCase);

	/// <summary>
	/// Unwraps a composite first argument and hoists its null-treatment post argument,
	/// if present, into the function-level post function list.
	/// </summary>
	private static void ProcessFirstArgument(List<SqlArgumentBase> argumentList, List<ISqlPostFunction> postFunctions)
	{
		if (argumentList.FirstOrDefault() is not SqlCompositeArgument compositeArgument)
		{
			return;
		}

		// The composite wrapper is replaced by its bare value, so any other pre or post arguments
		// it held are dropped.
		argumentList[0] = compositeArgument.Argument.Value;
		if (compositeArgument.PostArguments.FirstOrDefault() is SqlNullTreatment nullTreatment)
		{
			// Inserted at index 0 so the null treatment comes before any existing post functions,
			// giving LAG(x, 1) IGNORE NULLS OVER (...).
			postFunctions.Insert(0, nullTreatment);
		}
	}
}
