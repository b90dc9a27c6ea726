using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Replacer for default BigQuery DDL options that don't need specific handling.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQDefaultDdlOptionReplacer : SingleReplaceAstDelegate<SqlNameExprValue, ISqlDdlOption, BQToSnowContext>
{
    /// <summary>
    /// Negative priority lets specific option replacers such as description handle a node first;
    /// this one catches the rest.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)(-100);
    /// <summary>
    /// Determines whether the specified node is applicable for transformation.
    /// </summary>
    /// <param name="node">The node to evaluate.</param>
    /// <param name="context">The transformation context.</param>
    /// <returns><c>true</c> if the node is applicable; otherwise, <c>false</c>.</returns>
    protected override bool IsApplicable(SqlNameExprValue node, BQToSnowContext context)
    {
        // Only options inside an OPTIONS list match.
        return context.Parent is BQOptions;
    }

    /// <summary>
    /// Processes the node before visiting its children to skip transformation of child nodes.
    /// </summary>
    /// <param name="node">The node being processed.</param>
    /// <param name="ctx">The transformation context.</param>
    protected override void BeforeChildren(SqlNameExprValue node, BQToSnowContext ctx)
    {
        // we skip because the parent was already transformed
        ctx.Visitor.SkipChildren(false);
    }
    /// <summary>
    /// The node is returned unchanged, so unhandled options pass through as they are.
    /// </summary>
    protected override ISqlDdlOption NewNode(SqlNameExprValue node, BQToSnowContext ctx)
    {
        return node;
    }
}
