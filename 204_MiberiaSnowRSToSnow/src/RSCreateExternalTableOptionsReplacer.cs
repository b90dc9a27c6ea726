/*
 * Keeps every CREATE EXTERNAL TABLE option except the AS SELECT content in the tree, but prints it
 * as a comment. It acts only while the context's IsExternalTable flag is true.
 */
namespace Miberia.Snow.RSToSnow;

using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;

/// <summary>
/// Comments out the Redshift table options of CREATE EXTERNAL TABLE statements,
/// except the AS SELECT content.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSCreateExternalTableOptionsReplacer
    : SingleReplaceAstDelegate<ISqlCreateTableOption, ISqlCreateTableOption, RSToSnowContext>
{
    protected override bool IsApplicable(ISqlCreateTableOption node, RSToSnowContext context)
    {
        // RSAsSelectTableContent is excluded, so this delegate neither comments it out nor skips
        // its children.
        return context.IsExternalTable && node is not RSAsSelectTableContent;
    }

    protected override void BeforeChildren(ISqlCreateTableOption node, RSToSnowContext ctx)
    {
        // Skipping children stops the visitor from rewriting nodes inside an option that is being
        // commented out as a whole.
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    protected override ISqlCreateTableOption NewNode(ISqlCreateTableOption node, RSToSnowContext ctx)
    {
        ISqlCreateTableOption retVal = node;
        // The node itself is returned unchanged; only how it prints changes, and no extra comment
        // lines are given (a default, uninitialized ImmutableArray).
        PrettyPrinter.CommentOut(ctx.ItemInstance, node, default(ImmutableArray<string>));
        return retVal;
    }
}
