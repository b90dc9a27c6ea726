using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Handles the replacement of declaration statements that are not supported in the target database.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSDeclarationStatementNotReplaced : OraToSSDeclarationItemReplacer
{
    /// <summary>
    /// Initializes an instance of OraToSSDeclarationStatementNotReplaced.
    /// </summary>
    [ImportingConstructor]
    public OraToSSDeclarationStatementNotReplaced([Import(AllowDefault = true)] MissingDependenciesHelper missingDependenciesHelper) : base(missingDependenciesHelper) {}
    /// <summary>
    /// Restriction priority lets this rule claim the declaration ahead of ordinary rewrites.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Skips the children of the declaration statement before processing it.
    /// </summary>
    /// <param name="node">The declaration statement being processed.</param>
    /// <param name="ctx">The context for the Oracle to Snowflake transformation.</param>
    protected override void BeforeChildren(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
    {
        // Children are skipped so no other rule rewrites parts of a declaration that may be
        // commented out whole.
        ctx.Visitor.SkipChildren();
        // The base hook still runs after the skip so its own bookkeeping is kept.
        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// Determines if a declaration statement requires commenting out.
    /// </summary>
    /// <param name="node">The declaration statement being processed.</param>
    /// <param name="context">The context for the Oracle to Snowflake transformation.</param>
    /// <returns>True if the declaration statement should be commented out, otherwise false.</returns>
    protected override bool CustomIsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
        => ShouldCommentOut(node.Item) && !node.Item.IsError;

    /// <summary>
    /// Comments out the declaration statement, capturing its type, and returns the modified node.
    /// </summary>
    /// <param name="node">The declaration statement being processed.</param>
    /// <param name="ctx">The context for the Oracle to Snowflake transformation.</param>
    /// <returns>The modified declaration statement node.</returns>
    protected override SqlDeclarationItemWithSemiColon NewNode(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
    {
        var nodeName = NamingUtils.GetNodeTypeName(node.Item);
        var declarationItemWithSemiColon = node;
        // Dependencies are recorded before the node is commented out, so they are still reported
        // for code that no longer appears in the output.
        this.AddMissingDependencies<OraPlPragma>(declarationItemWithSemiColon, ctx);
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OraPlTypeDefinitionNotReplaced, CommentPos.Inline, [nodeName]);
        // The warning is attached before commenting out so it travels with the commented text.
        PrettyPrinter.CommentOut(ctx.ItemInstance, declarationItemWithSemiColon, default(ImmutableArray<string>));
        return declarationItemWithSemiColon;
    }
    private bool ShouldCommentOut(ISqlTopLevelStatement declaration) => declaration switch
    {
        OraPlPragmaAutonomousTransaction => false,
        OraPlPragma => true,
        _ => false
    };
}
