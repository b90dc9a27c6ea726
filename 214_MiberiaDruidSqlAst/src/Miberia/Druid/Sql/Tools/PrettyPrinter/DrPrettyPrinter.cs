// Added: DrPrettyPrinter (DrLanguageServices.PrettyPrinter, GetPrettyPrinterTemplate, OnLanguageSetUpdated) is
// used by the first commit but not held by it; written in the form of the other dialects' printers (CalPrettyPrinter).
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Threading;

using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.Druid.Sql.Tools.PrettyPrinter;

/// <summary>
/// The DrPrettyPrinter helps to pretty print an AST.
/// </summary>
[Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
public class DrPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
{
    /// <summary>
    /// Gets the language.
    /// </summary>
    /// <value>The language.</value>
    public override string Language => "DruidSQL";

    /// <summary>
    /// Shared by the comment slot templates below, so each comment group may begin or end on a
    /// fresh line.
    /// </summary>
    internal static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };

    //print ops to apply to comment slots.
    static readonly AstTemplate aboveCommentsTemplate =
        Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);

    /// <summary>
    /// Comments below a node get an optional newline before and after them, so they never join the
    /// node's last line.
    /// </summary>
    static readonly AstTemplate belowCommentsTemplate =
        Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);

    static readonly AstTemplate leftCommentsTemplate =
        Template.NewSlot(null, null, new[] { PrintOp.OptSpace }, null, null, new[] { PrintOp.OptSpace }, null);

    /// <summary>
    /// Comments to the right are kept on the same line and are set apart from the node only by
    /// optional spaces.
    /// </summary>
    static readonly AstTemplate rightCommentsTemplate =
        Template.NewSlot(null, new[] { PrintOp.OptSpace }, null, null, null, new[] { PrintOp.OptSpace }, null);

    static readonly Nil InitToken = Miberia.Druid.Sql.Ast.DrLanguageServices.InitToken;

    /// <summary>
    /// Setups the context for comments to work.
    /// </summary>
    /// <param name="ctx">The context.</param>
    protected override void SetupContext(PrettyPrinterContext ctx)
    {
        // Each of the four comment positions must get a template here, otherwise that position is
        // printed without the line or spacing rules above.
        ctx.AboveCommentsTemplate = aboveCommentsTemplate;
        ctx.LeftCommentsTemplate = leftCommentsTemplate;
        ctx.RightCommentsTemplate = rightCommentsTemplate;
        ctx.BelowCommentsTemplate = belowCommentsTemplate;
    }

    #region Singleton methods for lazy initialization

    /// <summary>
    /// Initializes a new instance of the DrPrettyPrinter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    DrPrettyPrinter() : base(null) { }

    /// <summary>
    /// Built lazily, and the instance only changes through Instance.
    /// </summary>
    static DrPrettyPrinter instance;
    /// <summary>
    /// Gets the instance of the DrPrettyPrinter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static DrPrettyPrinter Instance => instance
        ?? Interlocked.CompareExchange(ref instance, new DrPrettyPrinter(), null)
        ?? instance;

    [ExcludeFromCodeCoverage]
    internal static void Reset()
    {
        // Does nothing if Instance was never read, because no setup exists yet to clear.
        instance?.ResetSetup();
    }

    #endregion
}
