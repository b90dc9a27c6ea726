/*
 * Configures the Scala pretty printer as one shared instance. Four comment templates are built
 * once as static fields and attached to each context in SetupContext, while printing itself runs
 * in the inherited PrettyPrinter. Callers such as NodesHelper reach the printer through Instance.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;

[Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
public class SclPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
{
    internal static readonly PrintOp[] OptNewLineOp = new[] { PrintOp.OptNewLine };

    /// <summary>
    /// Above and left comments share one slot layout, with the optional line break in the third and
    /// sixth positions. Below and right comments put it in the second and sixth.
    /// </summary>
    private static readonly AstTemplate AboveCommentsTemplate =
       Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
    private static readonly AstTemplate BelowCommentsTemplate =
       Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
    private static readonly AstTemplate LeftCommentsTemplate =
       Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
    private static readonly AstTemplate RightCommentsTemplate =
       Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
    private static readonly AstTemplate NewLineInComments =
       Template.NewSlot(null, null, null, null, null, OptNewLineOp, null);

    public override string Language { get { return "Scala"; } }

    /// <summary>Scala's line ends are parsed as blank tokens: tokens keep where they were written.</summary>
    protected override bool KeepsLayout => true;

    private static readonly Nil InitToken = SclLanguageServices.InitToken;

    protected override void SetupContext(PrettyPrinterContext ctx)
    {
        // Assigns the same static template objects to every context, so all contexts share them.
        ctx.AboveCommentsTemplate = AboveCommentsTemplate;
        ctx.LeftCommentsTemplate = LeftCommentsTemplate;
        ctx.RightCommentsTemplate = RightCommentsTemplate;
        ctx.BelowCommentsTemplate = BelowCommentsTemplate;
    }

    [ExcludeFromCodeCoverage]
    private SclPrettyPrinter() : base(null) { }

    private static SclPrettyPrinter instance;
    [ExcludeFromCodeCoverage]
    public static SclPrettyPrinter Instance
    {
        // Creates the printer lazily without a lock. If two threads race, CompareExchange stores
        // only the first new printer. The winner gets null back and falls through to read
        // instance; the loser gets the stored printer, and its own is discarded.
        get { return instance ?? Interlocked.CompareExchange(ref instance, new SclPrettyPrinter(), null) ?? instance; }
    }

    [ExcludeFromCodeCoverage]
    internal static void Reset() { if (instance != null) instance.ResetSetup(); }
}
