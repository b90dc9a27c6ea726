/*
 * Registers, for both the TSql and Sy pipelines, a BaseRemoveNodeReplacer for NOT FOR REPLICATION
 * option nodes with no overrides, so these nodes get the base class's default applicability and
 * handling.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlNotForReplicationReplacer
: BaseRemoveNodeReplacer<TSqlNotForReplicationOption, TSqlToSnowContext>
{
}
