/*
 * Replaces a bare CURRENT_TIMESTAMP name in the JavaScript output with a Snowflake expression,
 * placed in a SELECT through the shared select utility. The expression is CURRENT_TIMESTAMP called
 * as a function and explicitly cast to a timestamp type. The transformer runs at high priority.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCurrentTimestampTransformer : TSqlBaseTransformer<TSqlSingleNameExpr, TSqlToJSContext>
{
	private const string CURRENT_TIMESTAMP = "CURRENT_TIMESTAMP";

	public override Snow.Common.PriorityLevel SCPriority => Snow.Common.PriorityLevel.HIGH;

	protected override bool IsApplicable(TSqlSingleNameExpr delegator, TSqlToJSContext context)
	{
		// The match ignores case and delimiters, so [current_timestamp] also matches. The
		// comparison is ordinal and does not depend on the current culture.
		return delegator.GetName(NameFormat.NameWithNoDelimitersOrBrackets).Equals(CURRENT_TIMESTAMP, StringComparison.OrdinalIgnoreCase);
	}

	protected override void Transform(TSqlSingleNameExpr node, IBuilderSlot target, TSqlToJSContext ctx)
	{
		// The name is rebuilt as a function call rather than reused as a plain name expression.
		var tsqlFunction = Sql.FunctionExpr(Sql.SingleNameExpr(CURRENT_TIMESTAMP));
		var left = Sql.ExplicitCast(tsqlFunction,
			Sql.DateTimeType(Sql.Timestamp(null, null)));

		// The cast expression is wrapped in a SELECT and written to the target.
		TSqlExprIntoSelectUtilities.Instance.CreateSelectWithSnowflakeExpression(left, target, ctx);

	}
}
