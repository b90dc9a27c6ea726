/*
 * Registers a BaseRemoveNodeReplacer for TEXTIMAGE_ON nodes, with no overrides, in both the TSql
 * and Sy pipelines.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTextImageOnReplacer
: BaseRemoveNodeReplacer<TSqlTextImageOn, TSqlToSnowContext>
{
}
