using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Wraps LTRIM/RTRIM function calls with NULLIF(function(...), '') so that an empty string
/// result is converted to NULL, matching Oracle CHAR behaviour: trimming an all-whitespace
/// string yields NULL (CHAR '' IS NULL → TRUE), unlike Snowflake's TRIM which returns ''.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraLtrimRtrimFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
	/// <inheritdoc/>
	protected override object[] GetSelectionKeys() => ["LTRIM", "RTRIM"];

	/// <inheritdoc/>
	protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
	{
		// A call with no arguments skips the RAW handling and just gets the NULLIF wrapper.
		var inputExpr = node.ArgumentList.Arguments.Count > 0
			? FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0])
			: null;

		// A RAW input cannot be trimmed directly, so it is converted to VARCHAR, trimmed, passed
		// through NULLIF, and converted back to binary.
		if (inputExpr != null && OraTrimNullIfHelper.IsRawType(inputExpr, ctx.SymbolResolver))
		{
			var castToVarchar = OraTrimNullIfHelper.WrapWithToVarchar(inputExpr);
			var argumentsList = new List<SqlArgumentBase>
			{
				Sql.Argument(castToVarchar),
			};
			// Arguments after the first, such as the trim set, are copied through unchanged.
			for (var i = 1; i < node.ArgumentList.Arguments.Count; i++)
			{
				argumentsList.Add(node.ArgumentList.Arguments[i]);
			}

			var argumentList = Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(argumentsList));
			var functionExpression = Sql.FunctionExpr(node.Name, argumentList);
			var nullif = OraTrimNullIfHelper.WrapWithNullIf(functionExpression);
			var toBinary = OraTrimNullIfHelper.WrapWithToBinary(nullif);

			// The EWI goes on the outer binary conversion, because that is the node that replaces
			// the original call.
			EwiProcessor.AddEwiDecoration(toBinary, ctx, IssueName.SignatureDifferences);

			return toBinary;
		}

		// For non-RAW input only the NULLIF wrapper is added; the original call node is nested
		// inside it.
		return OraTrimNullIfHelper.WrapWithNullIf(node);
	}
}
