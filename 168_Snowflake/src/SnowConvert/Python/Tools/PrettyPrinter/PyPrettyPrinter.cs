/*
 * Prints Python syntax trees by configuring the shared pretty-printer base. Four static templates
 * control the spacing of comments above, below, left of and right of a node, and SetupContext
 * installs them on each printing context. One process-wide instance is created lazily without
 * locks, and Reset clears that instance's cached setup.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Python.AST;
using Template = Zenletia.Common.Tools.PrettyPrinter.Template;
using PrettyPrinters = Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter;

namespace Snowflake.SnowConvert.Python.Tools.PrettyPrinter;

[Export(typeof(PrettyPrinters))]
public class PyPrettyPrinter : PrettyPrinters
{
    private static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };

    /// <summary>
    /// The above and below comment templates use optional newlines; the left and right ones use
    /// optional spaces.
    /// </summary>
    private static readonly AstTemplate AboveCommentsTemplate = Template.NewSlot(
        null,
        null,
        OptNewLineOp,
        null,
        null,
        OptNewLineOp,
        null
    );

    private static readonly AstTemplate BelowCommentsTemplate = Template.NewSlot(
        null,
        OptNewLineOp,
        null,
        null,
        null,
        OptNewLineOp,
        null
    );

    private static readonly AstTemplate LeftCommentsTemplate = Template.NewSlot(
        null,
        null,
        new[] { PrintOp.OptSpace },
        null,
        null,
        new[] { PrintOp.OptSpace },
        null
    );

    private static readonly AstTemplate RightCommentsTemplate = Template.NewSlot(
        null,
        null,
        null,
        null,
        null,
        new[] { PrintOp.OptSpace },
        null
    );

    private static readonly Nil InitToken = PyLanguageServices.InitToken;

    private static PyPrettyPrinter instance;

    public override string Language => "Py";

    /// <summary>Python's blocks are its lines and indentation: tokens keep where they were written.</summary>
    protected override bool KeepsLayout => true;

    /// <summary>A statement a converter adds goes on a line of its own (no template says so).</summary>
    protected override bool StartsLine(Zenletia.Common.AST.ICompound node) => node is PyStat;

    /// <summary>
    /// Runs for each printing context, so every print uses the same four comment templates.
    /// </summary>
    protected override void SetupContext(PrettyPrinterContext ctx)
    {
        ctx.AboveCommentsTemplate = AboveCommentsTemplate;
        ctx.LeftCommentsTemplate = LeftCommentsTemplate;
        ctx.RightCommentsTemplate = RightCommentsTemplate;
        ctx.BelowCommentsTemplate = BelowCommentsTemplate;
    }

    [ExcludeFromCodeCoverage]
    private PyPrettyPrinter() : base(null) { }

    [ExcludeFromCodeCoverage]
    public static PyPrettyPrinter Instance
    {
        get
        {
            var current = instance;
            if (current == null)
            {
                var created = new PyPrettyPrinter();
                // If another thread stored an instance first, CompareExchange returns it and this
                // thread's object is discarded; otherwise it returns null and the new object is
                // kept, so all callers share one printer.
                current = Interlocked.CompareExchange(ref instance, created, null) ?? created;
            }
            return current;
        }
    }

    [ExcludeFromCodeCoverage]
    internal static void Reset()
    {
        // Does nothing when no instance has been created yet.
        instance?.ResetSetup();
    }
}
