using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow.AlterIndex;

/// <summary>
/// Handles standalone ALTER INDEX statements, which are not supported in Snowflake.
/// </summary>
[Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class SqlAlterIndexReplacer : TopLevelUnitReplaceAstDelegate<SqlAlterIndex, SqlAlterIndex, ToSnowContext>
{
    /// <summary>
    /// High priority makes this replacer run before lower-priority delegates that target the same
    /// statement.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override void BeforeChildren(SqlAlterIndex node, ToSnowContext ctx)
    {
        // Children are still visited, so nested nodes get their own transformations inside the
        // commented-out text.
        ctx.Visitor.SkipChildren(false);
    }

    /// <summary>
    /// Marks the ALTER INDEX statement as unsupported and comments it out.
    /// </summary>
    /// <param name="node">The SqlAlterIndex node to transform</param>
    /// <param name="ctx">The transformation context</param>
    /// <param name="result">The transformed node</param>
    /// <returns>True if the replacement was successful, false otherwise</returns>
    protected override bool ReplaceTopLevel(SqlAlterIndex node, ToSnowContext ctx, out SqlAlterIndex result)
    {
        // The node is returned unchanged; the statement stays in the output only as commented-out
        // text with a warning.
        result = node;
        // Add EWI to indicate the transformation
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedStatementStandAloneAlterIndex);
        // Comment out the entire ALTER INDEX statement since it's not supported in Snowflake        
        PrettyPrinter.CommentOut(ctx.ItemInstance, node);
        // Always reports success because commenting out the statement cannot be declined.
        return true;
    }
}
