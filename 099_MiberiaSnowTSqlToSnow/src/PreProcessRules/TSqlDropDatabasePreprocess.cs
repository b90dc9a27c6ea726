using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles DROP DATABASE statements
///     The statement is not carried over and is dropped with a comment.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDropDatabasePreprocess : BaseSearchAstDelegate<TSqlDropDatabase, TSqlPreProcessContext>
{
    /// <summary>
    /// Flags DROP DATABASE with its issue code; the statement is not carried over.
    /// </summary>
    protected override void Visit(TSqlDropDatabase node, TSqlPreProcessContext ctx)
    {
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.UnsupportedDropDatabase);
    }
}
