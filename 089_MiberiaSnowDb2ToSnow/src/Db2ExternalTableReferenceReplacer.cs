/*
 * Registers a Db2->Snow comment-out delegate for Db2ExternalTableReference nodes, supplying the
 * issue its base class records.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2ExternalTableReferenceReplacer : BaseCommentOutEwiReplacer<Db2ExternalTableReference, Db2ToSnowContext>
{
	/// <summary>
	/// Always EXTERNALTABLEConvertedToEXTERNAL_TABLE, whatever the node holds.
	/// </summary>
	protected override IssueName IssueToApply(Db2ExternalTableReference node, Db2ToSnowContext ctx) => IssueName.EXTERNALTABLEConvertedToEXTERNAL_TABLE;
}
