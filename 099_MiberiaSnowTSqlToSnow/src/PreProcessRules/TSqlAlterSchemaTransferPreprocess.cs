using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles AlterSchemaTransfer statements
///     Snowflake: There is no ALTER SCHEMA TRANSFER statement in Snowflake,
///     so the entire ALTER SCHEMA TRANSFER command is dropped with a comment.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlAlterSchemaTransferPreprocess : BaseSearchAstDelegate<TSqlAlterSchemaTransfer, TSqlPreProcessContext>
{
    /// <summary>
    /// Tags the transfer with its own issue code; no reason text is given, so the issue's default
    /// wording applies.
    /// </summary>
    protected override void Visit(TSqlAlterSchemaTransfer node, TSqlPreProcessContext ctx)
    {
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.UnsupportedAlterSchemaTransfer);
    }
}
