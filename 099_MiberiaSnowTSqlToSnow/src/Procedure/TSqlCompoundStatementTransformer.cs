using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// <summary>
/// Turns a BEGIN...END block into a JavaScript block holding the translated statements.
/// </summary>
[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCompoundStatementTransformer : TSqlBaseTransformer<SqlCompoundStat, TSqlToJSContext>
{
    protected override void Transform(SqlCompoundStat node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Comments are copied before the children are set, so they attach to the block and are not
        // lost.
        var comments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.ADD);

		// Initialize array builder to hold all the statements generated.
		// Keep comments that belong to this node.
		var arrBuilder = new JSBlock.Builder().AddOriginalComments<JSBlock.Builder, JSBlock>(comments, JSLanguageServices.Instance);
		var stmtBuilder = arrBuilder.StatsBuilder;
        // Child statements are emitted into the block's statement list rather than straight into
        // the outer target.
        node.Statements.SetTarget(stmtBuilder, ctx);

        // Add the built array to the target.
        target.AddWithBuilder<JSBlock, JSBlock.Builder>(arrBuilder);
    }
}
