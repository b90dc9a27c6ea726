using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
	/// <summary>
	/// Handles the explicit ANSI_NULLS activation with a warning that Snowflake keeps the ANSI
	/// semantics active by default.
	/// </summary>
	[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
	[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
	public class TSqlSetAnsiNullsOnReplacer : BaseCommentOutEwiReplacer<TSqlSimpleSetStatement, TSqlToSnowContext>
	{
		/// <inheritdoc/>
		public override PriorityLevel SCPriority => PriorityLevel.DuringBooster;

		/// <inheritdoc/>
		protected override bool IsApplicable(TSqlSimpleSetStatement node, TSqlToSnowContext context)
			=> TSqlSimpleSetStatementUtils.IsOption(node, "ANSI_NULLS") && TSqlSimpleSetStatementUtils.IsArgumentOn(node);

		/// <inheritdoc/>
		protected override IssueName IssueToApply(TSqlSimpleSetStatement node, TSqlToSnowContext ctx)
			=> IssueName.ANSINullsAlwaysSet;
	}
}
