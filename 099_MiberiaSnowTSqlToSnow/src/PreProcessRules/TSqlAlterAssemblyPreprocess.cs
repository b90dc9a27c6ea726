using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles  AlterAssembly statements
///     CLR assemblies are not supported in Snowflake, so the
///     ALTER ASSEMBLY action is dropped with a comment.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlAlterAssemblyPreprocess : BaseSearchAstDelegate<TSqlAlterAssembly, TSqlPreProcessContext>
{
    /// <summary>
    /// Marks the statement with an issue comment; CLR assemblies cannot be carried over, so the
    /// ALTER is dropped.
    /// </summary>
    protected override void Visit(TSqlAlterAssembly node, TSqlPreProcessContext ctx)
    {
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.AlterAssemblyNotSupported);
    }
}
