/*
 * Flags each FILEGROUP_NAME call selected by this replacer as having no Snowflake equivalent,
 * while leaving the call itself in the output. NewNode records a pending migration status on the
 * original node when it is a function expression. It then attaches an issue that names the
 * function and returns the same node unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Marks the FILEGROUP_NAME function as not supported and keeps the call
/// </summary>
[Export($"{SourceLanguages.TSql}->{SourceLanguages.Snow}", typeof(IExtensibleAstDelegate))]
public sealed class TSqlFileGroupNameFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    protected override object SelectionKey => "FILEGROUP_NAME";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) => TSqlFunctionIdentity.HasUnqualifiedName(node);

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The status is set on ctx.OriginalNode, not on node, and nothing is recorded when the
        // original is not a SqlFunctionExpr.
        if (ctx.OriginalNode is SqlFunctionExpr originalNode)
        {
            originalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);
        }
        
        // SelectionKey.ToString() gives "FILEGROUP_NAME", which fills the single argument of the
        // FunctionNotSupportedArg1 message.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.FunctionNotSupportedArg1, default, new[] { SelectionKey.ToString() });
        return node;
    }
}
