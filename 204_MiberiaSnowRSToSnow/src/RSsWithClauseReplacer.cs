/*
 * Performs the same WITH-to-temporary-tables rewrite for script statements that carry a
 * terminator. Each statement the helper produces becomes its own terminated top-level script
 * element.
 */
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.RS.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSsWithClauseReplacer
    : MultiReplaceAstDelegate<RSsStatWithTermination, RSsStatWithTermination, RSToSnowContext>
{
    private readonly IRSWithClauseHelper WithClauseHelper;
    private static RSsEmit RSs => RSsEmit.Instance;

    [ImportingConstructor]
    public RSsWithClauseReplacer([Import(AllowDefault = true)] IRSWithClauseHelper withClauseHelper)
    {
        WithClauseHelper = withClauseHelper;
    }

    /// <summary>
    /// The same decoration check as the plain statement replacer selects the nodes to rewrite.
    /// </summary>
    protected override bool IsApplicable(RSsStatWithTermination node, RSToSnowContext context)
        => RSDecorations.ShouldTransformWithClause(node, context.ItemInstance);

    protected override RSsStatWithTermination[] NewNodes(RSsStatWithTermination node, RSToSnowContext ctx)
    {
        // The cast throws if the terminated statement does not wrap a WITH.
        var stmt = (SqlWithCte)node.Stat;
        // The helper's order is kept (creates, main statement, drops), and each element is cast to
        // a top-level script element before wrapping.
        return WithClauseHelper.TransformWithClause(stmt, ctx)
            .Select(stat => RSs.StatWithTermination((IScriptTopLevelElement)stat))
            .ToArray();
    }
}
