using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Marks a <see cref="SqlGroupBy"/> that cannot use COLLATE with an EWI when a case
/// specified characteristic (e.g. CASE_SPECIFIC) was detected on the GROUP BY element.
/// <para>
/// The node is only a pass through target: when COLLATE can be used it is left
/// untouched, otherwise it is wrapped with the EWI decoration. Extends
/// <see cref="TdSingleReplaceAstDelegate{TTeradataNode, TTargetNode, TContext}"/> with
/// the target also typed <see cref="SqlGroupBy"/>.
/// </para>
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdGroupByWithoutCollateReplacer :
    TdSingleReplaceAstDelegate<SqlGroupBy, SqlGroupBy, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Both helpers are imported with AllowDefault, so either may be null when no export exists;
    /// the methods below use them without checks.
    /// </summary>
    private readonly TdSessionModeDecorationsHelper tdSessionModeDecorationsHelper;
    private readonly TdSessionModeConversionService TdSessionModeConversionService;

    /// <summary>
    /// Injects the session mode helpers used to decorate the GROUP BY and to decide whether COLLATE can be used.
    /// </summary>
    [ImportingConstructor]
    public TdGroupByWithoutCollateReplacer(
        [Import(AllowDefault = true)] TdSessionModeDecorationsHelper tdSessionModeDecorationsHelper, 
        [Import(AllowDefault = true)] TdSessionModeConversionService tdSessionModeConversionService)
    {
        this.tdSessionModeDecorationsHelper = tdSessionModeDecorationsHelper;
        this.TdSessionModeConversionService = tdSessionModeConversionService;
    }

    /// <inheritdoc />
    /// <remarks>
    /// Applies only when COLLATE is unavailable for the current session mode
    /// (<see cref="TdSessionModeConversionService.UseCollateForCaseSpecification"/> is
    /// false) and the enclosing select body has no HAVING clause; otherwise the GROUP BY
    /// is left to the regular delegate chain untouched.
    /// </remarks>
    protected override bool IsApplicable(SqlGroupBy node, T12ToSnowReplacerContext context)
    {
        // Only the direct parent is checked: a GROUP BY whose select body also has a HAVING clause
        // is skipped.
        bool isPartOfHavingClause = (context.Parent as TdSelectBody)?.HavingClause is not null;

        return !TdSessionModeConversionService.UseCollateForCaseSpecification 
               && !isPartOfHavingClause;
    }

    /// <inheritdoc />
    protected override void BeforeChildren(SqlGroupBy node, T12ToSnowReplacerContext ctx)
    {
        // Decorations are added before the children are visited, so the case sensitivity markers
        // read in NewNode are already there.
        tdSessionModeDecorationsHelper.AddDecorationForGroupBy(node, ctx);
    }

    /// <inheritdoc />
    /// <remarks>
    /// Adds an EWI to the GROUP BY when any case sensitivity marker is still found on
    /// it, since case sensitivity cannot be honoured without COLLATE.
    /// </remarks>
    protected override SqlGroupBy NewNode(SqlGroupBy node, T12ToSnowReplacerContext ctx)
    {
        var result = node;
        // The same node is returned; only an EWI is attached when case sensitivity markers are
        // present, and nothing changes when none are.
        if (TdDecorations.GetCaseSensitivities(node, ctx.ItemInstance).Count > 0)
        {
            EwiProcessor.AddEwiDecoration(
                result,
                ctx,
                Issues.IssueName.CaseSpecificUsageNotSupported);
        }
        return result;
    }
}
