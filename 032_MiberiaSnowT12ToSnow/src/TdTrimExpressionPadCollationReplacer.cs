namespace Miberia.Snow.T12ToSnow;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;

/// <summary>
/// Exported into the MEF catalog for this conversion; it only decorates collated trims whose
/// trimming character is not a literal, and leaves the node itself unchanged.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdTrimExpressionPadCollationReplacer : TdSingleReplaceAstDelegate<SqlTrimFunction, SqlTrimFunction, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Low priority funciton replacer.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    /// <summary>
    /// Defines if node is expression and is COLLATE column valid.
    /// </summary>
    /// <param name="node">SqlTrimFunction node.</param>
    /// <param name="context">Replacer context.</param>
    /// <returns>It's tru if consition pass.</returns>
    protected override bool IsApplicable(SqlTrimFunction node, T12ToSnowReplacerContext context)
    {
        if (node.Operands.Specification.HasValue && node.Operands.Specification.Value.Character.HasValue)
        {
            // Literal trimming characters are left to the one-character literal collation
            // replacer, so only non-literal characters get the warning here.
            if (node.Operands.Specification.Value.Character.Value is SqlLiteralExpr)
            {
                return false;
            }

            return CollationUtils.IsCollateColumn(node.Operands.Source, context);
        }
        return false;
    }

    /// <summary>
    /// Set warning deocorator with a  full comment using <see cref="IssueName.TransactSqlTrim3WithCollation"/>.
    /// </summary>
    /// <param name="node">Original node.</param>
    /// <param name="ctx">Replacer context.</param>
    /// <returns>Transformed node.</returns>
    protected override SqlTrimFunction NewNode(SqlTrimFunction node, T12ToSnowReplacerContext ctx)
    {
        // The warning is attached as a suffix comment and the same node is returned, so the trim
        // expression passes through unchanged.
        this.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.TransactSqlTrim3WithCollation, CommentPos.Sufix);
        return node;
    }
}
