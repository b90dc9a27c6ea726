/*
 * Marks each CREATE USER node during pre-processing with the CreateUserStatementIssue code,
 * through SetIssueCodeForComment. The issue is recorded against the context's current item
 * instance.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCreateUserPreprocess : BaseSearchAstDelegate<TSqlCreateUser, TSqlPreProcessContext>
{
    protected override void Visit(TSqlCreateUser node, TSqlPreProcessContext ctx)
    {
        Decorations.SetIssueCodeForComment(
            node,
            ctx.ItemInstance,
            IssueName.CreateUserStatementIssue);
    }
}
