/*
 * Jupyter-specific pretty printer, exported through MEF under the common PrettyPrinter type. A
 * lazily created singleton is published with Interlocked.CompareExchange. SetupContext installs
 * four static comment-placement templates that add optional new lines above and below a node's
 * comments and optional spaces beside them. Reset asks an existing instance to redo its setup and
 * does nothing before the first access.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Threading;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Jupyter.AST;
using static Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator;

namespace Snowflake.SnowConvert.Jupyter.Tools.PrettyPrinter;

[Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
public class JupyterPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
{
    public override string Language
    {
        get
        {
            return "Jupyter";
        }
    }

    /// <summary>
    /// Assigns the four static templates to the context, so every context set up here shares the
    /// same template objects.
    /// </summary>
    protected override void SetupContext(PrettyPrinterContext ctx)
    {
        ctx.AboveCommentsTemplate = AboveCommentsTemplate;
        ctx.LeftCommentsTemplate = LeftCommentsTemplate;
        ctx.RightCommentsTemplate = RightCommentsTemplate;
        ctx.BelowCommentsTemplate = BelowCommentsTemplate;
    }

    [ExcludeFromCodeCoverage]
    private JupyterPrettyPrinter() : base(null)
    {

    }

    [ExcludeFromCodeCoverage]
    public static JupyterPrettyPrinter Instance
    {
        get
        {
            var tmp = instance;
            if (tmp == null)
            {
                // When the exchange succeeds, CompareExchange returns the old null, so ?? rereads
                // instance and gets the printer just stored. When another thread has won the race,
                // it returns that thread's printer and the new one is dropped, so all callers get
                // one instance.
                tmp = Interlocked.CompareExchange(ref instance, new JupyterPrettyPrinter(), null) ?? instance;
            }
            return tmp;
        }
    }

    [ExcludeFromCodeCoverage]
    static internal void Reset()
    {
        // If the singleton was never created, there is no setup to reset.
        if (instance != null)
        {
            instance.ResetSetup();
        }
    }

    #region Templates
    /// <summary>
    /// One shared single-op array, reused by the above and below templates.
    /// </summary>
    private static readonly PrintOp[] OptNewLineOp = [PrintOp.OptNewLine];
    /// <summary>
    /// The above and below templates differ only in which Template.NewSlot argument gets the
    /// new-line op besides the sixth: the fourth for above, the second for below.
    /// </summary>
    private static readonly AstTemplate AboveCommentsTemplate = Template.NewSlot(default, default, OptNewLineOp, default, default, OptNewLineOp, default);
    private static readonly AstTemplate BelowCommentsTemplate = Template.NewSlot(default, OptNewLineOp, default, default, default, OptNewLineOp, default);
    /// <summary>
    /// Left comments get optional spaces in two slots; right comments get one only in the sixth.
    /// </summary>
    private static readonly AstTemplate LeftCommentsTemplate = Template.NewSlot(default, default, [PrintOp.OptSpace], default, default, [PrintOp.OptSpace], default);
    private static readonly AstTemplate RightCommentsTemplate = Template.NewSlot(default, default, default, default, default, [PrintOp.OptSpace], default);
    private static readonly Zenletia.Common.Nil InitToken = JupyterLanguageServices.InitToken;
    static JupyterPrettyPrinter instance;
    #endregion

}
