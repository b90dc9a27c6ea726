/*
 * Decorates each TRIM function node with a left-pad length computed by an injected helper, storing
 * the value on the node for the current item.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Calculates the <c>LPAD</c> length needed to reproduce Teradata
/// <c>TRIM(result_value FORMAT '...')</c>.
/// </summary>
[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdTrimFunctionWithCastFormatPreProcess
    : BaseSearchAstDelegate<SqlTrimFunction, T12PreProcessContext>
{
    private readonly ITrimFunctionWithCastFormatHelper TrimFunctionWithCastFormatHelper;

    /// <summary>
    /// MEF builds this class through this constructor; AllowDefault lets composition succeed
    /// without a matching export, in which case the field holds null.
    /// </summary>
    [ImportingConstructor]
    public TdTrimFunctionWithCastFormatPreProcess(
        [Import(AllowDefault = true)]
        ITrimFunctionWithCastFormatHelper trimFunctionWithCastFormatHelper)
    {
        TrimFunctionWithCastFormatHelper = trimFunctionWithCastFormatHelper;
    }

    protected override void Visit(SqlTrimFunction node, T12PreProcessContext ctx)
    {
        // The length comes entirely from the helper, and this class does no calculation of its own
        // before storing it.
        var leftPadLength = TrimFunctionWithCastFormatHelper.CalculateLeftPadLength(node);
        TdDecorations.SetDecorationLPadLengthArgument(node, ctx.ItemInstance, leftPadLength);
    }
}
