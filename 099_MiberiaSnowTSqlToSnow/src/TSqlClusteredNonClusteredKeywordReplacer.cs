using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Removes TSqlClusteredNonClusteredKeyword nodes, which Snowflake does not support.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlClusteredNonClusteredKeywordReplacer()
    : BaseRemoveNodeReplacer<TSqlClusteredNonClusteredKeyword, TSqlToSnowContext>;
