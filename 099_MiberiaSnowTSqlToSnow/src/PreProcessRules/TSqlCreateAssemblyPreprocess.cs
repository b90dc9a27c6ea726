/*
 * Flags each CREATE ASSEMBLY statement during preprocessing, since Snowflake has no CLR
 * assemblies. The class holds no state and registers itself through a MEF export under
 * PreProcessContract.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles  CreateAssembly statements
///     CLR assemblies are not supported in Snowflake.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCreateAssemblyPreprocess : BaseSearchAstDelegate<TSqlCreateAssembly, TSqlPreProcessContext>
{
    protected override void Visit(TSqlCreateAssembly node, TSqlPreProcessContext ctx)
    {
        // Only the issue code is passed, with no extra reason text.
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.CreateAssemblyNotSupported);
    }
}
