/*
 * Marks every CHECKPOINT statement met during preprocessing with an issue saying Snowflake cannot
 * run it. The class is found through its PreProcessContract MEF export.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles CHECKPOINT statements
///     This is not supported in Snowflake
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCheckpointPreprocess
    : BaseSearchAstDelegate<TSqlCheckpointStat, TSqlPreProcessContext>
{
    protected override void Visit(TSqlCheckpointStat node, TSqlPreProcessContext ctx)
    {
        // Unlike the rules that pass a reason string, this call adds only the issue code.
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.CheckpointStatementNotSupported);
    }
}
