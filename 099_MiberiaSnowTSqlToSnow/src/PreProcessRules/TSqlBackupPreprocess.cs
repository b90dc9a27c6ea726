/*
 * Marks every BACKUP DATABASE statement met during preprocessing with an unsupported-backup issue.
 * MEF discovers the class through its PreProcessContract export.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles TSqlBackupDatabase statement
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlBackupPreprocess : BaseSearchAstDelegate<TSqlBackupDatabase, TSqlPreProcessContext>
{
    protected override void Visit(TSqlBackupDatabase node, TSqlPreProcessContext ctx)
    {
        // The issue is recorded against ctx.ItemInstance and carries no extra reason text.
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.UnsupportedBackup);
    }
}
