/*
 * Provides the BQSQL pretty printer as one lazily created shared instance, also exported for
 * composition. It configures each printing context with comment templates that put optional line
 * breaks around comments above and below a node and optional spaces around comments on its left
 * and right.
 */
using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.BQ.Sql.Ast;
 using System.Threading; 
namespace Miberia.BQ.Sql.Tools.PrettyPrinter;
  
[Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
 public class BQPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
{   

    internal static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };

    /// <summary>
    /// Above and left pass their ops as the third and sixth arguments; below and right pass them as
    /// the second and sixth.
    /// </summary>
    private static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
    private static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
    private static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(null, null, new[] { PrintOp.OptSpace }, null, null, new[] { PrintOp.OptSpace }, null);
    private static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(null, new[] { PrintOp.OptSpace }, null, null, null, new[] { PrintOp.OptSpace }, null);

    private static readonly Nil InitToken = BQLanguageServices.InitToken;

    public override string Language => "BQSQL";

    protected override void SetupContext(PrettyPrinterContext ctx)
    {
        ctx.AboveCommentsTemplate = aboveCommentsTemplate;
        ctx.LeftCommentsTemplate = leftCommentsTemplate;
        ctx.RightCommentsTemplate = rightCommentsTemplate;
        ctx.BelowCommentsTemplate = belowCommentsTemplate;
    }

    [ExcludeFromCodeCoverage]
    private BQPrettyPrinter() : base(null)
    {
    }

    private static BQPrettyPrinter instance;
 
    /// <summary>
    /// CompareExchange returns the previous value. That is null when this call stored the new
    /// instance, so ?? instance then reads it; otherwise it is the instance another thread stored
    /// first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static BQPrettyPrinter Instance => instance ?? Interlocked.CompareExchange(
            ref instance, new(), null)
        ?? instance;

    /// <summary>
    /// Does nothing if Instance was never read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal static void Reset()
    {
        if (instance != null)
            instance.ResetSetup();
    }
}
