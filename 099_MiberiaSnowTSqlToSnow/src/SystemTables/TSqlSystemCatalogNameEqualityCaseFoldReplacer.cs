/*
 * Rewrites an equality between a rerouted system-catalog name column and a string literal so that
 * both sides pass through CaseSensitivityUtils.ApplyUpper. IsApplicable accepts the literal on
 * either side. For the other side, IsFoldedNameColumn first tries the shared name-column check. It
 * then tries the rerouted catalog-name operand check, which counts only when the schema-id
 * comparison reports that it converts its own WHERE comparisons. NewNode copies the node with both
 * operands folded.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Folds both operands of <c>= '&lt;name&gt;'</c> when one side is a rerouted catalog
/// <c>name</c> column and the other a string literal.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemCatalogNameEqualityCaseFoldReplacer : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    internal readonly ISystemCatalogMapper SystemCatalogMapper;
    private readonly ITSqlSchemaIdLiteralComparison schemaIdComparison;

    public override PriorityLevel SCPriority => PriorityLevel.TableDecorations;
    protected override object SelectionKey => AnyKey;

    [ImportingConstructor]
    public TSqlSystemCatalogNameEqualityCaseFoldReplacer(
        ISystemCatalogMapper systemCatalogMapper,
        ITSqlSchemaIdLiteralComparison schemaIdComparison)
    {
        this.SystemCatalogMapper = systemCatalogMapper;
        this.schemaIdComparison = schemaIdComparison;
    }

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
    {
        // Either operand order qualifies, so both name = 'x' and 'x' = name match.
        return (TSqlSystemCatalogNameCaseFold.IsStringLiteral(node.Right)
                    && IsFoldedNameColumn(node.Left, ctx))
            || (TSqlSystemCatalogNameCaseFold.IsStringLiteral(node.Left)
                    && IsFoldedNameColumn(node.Right, ctx));
    }

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // Both operands are folded, whichever side held the literal.
        return node.Copy(
            CaseSensitivityUtils.ApplyUpper(node.Left),
            null,
            CaseSensitivityUtils.ApplyUpper(node.Right),
            ctx);
    }

    private bool IsFoldedNameColumn(SqlExpr operand, TSqlToSnowContext ctx)
    {
        // The second branch needs both conditions; a rerouted catalog name alone does not qualify.
        return TSqlSystemCatalogNameCaseFold.IsReroutedNameColumn(operand, ctx, SystemCatalogMapper)
            || (TSqlReroutedCatalogNameOperand.IsReroutedCatalogName(operand, ctx, SystemCatalogMapper)
                    && schemaIdComparison.ConvertsOwnWhereComparisons(ctx));
    }
}
