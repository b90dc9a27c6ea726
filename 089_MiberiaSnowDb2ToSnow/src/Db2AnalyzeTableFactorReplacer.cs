/*
 * Registers a Db2->Snow delegate for Db2AnalyzeTableFactor nodes that reuses its comment-out base
 * class and supplies only the issue to attach.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2AnalyzeTableFactorReplacer : BaseCommentOutEwiReplacer<Db2AnalyzeTableFactor, Db2ToSnowContext>
{
	/// <summary>
	/// Every matched node gets TableFunctionRemoved, whatever the node or context holds.
	/// </summary>
	protected override IssueName IssueToApply(Db2AnalyzeTableFactor node, Db2ToSnowContext ctx) => IssueName.TableFunctionRemoved;
}
