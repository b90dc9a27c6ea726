/*
 * Pretty printer for the Dbx tree. It installs four comment-placement templates into each printing
 * context: above and below use optional new lines, while left and right use optional spaces. It
 * exposes one shared instance that is created lazily and can be reset without being replaced.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Databricks.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Snowflake.SnowConvert.Databricks.Tools.PrettyPrinter;

/// <summary>
/// PrettyPrinter for the Dbx AST.
/// </summary>
[Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
public class DbxPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
{
    /// <summary>
    /// A single shared operation array, reused by both the above and the below templates.
    /// </summary>
    private static readonly PrintOp[] OptNewLineOp = [PrintOp.OptNewLine];

    // Comments templates
    private static readonly AstTemplate AboveCommentsTemplate
        = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);

    private static readonly AstTemplate BelowCommentsTemplate
        = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);

    private static readonly AstTemplate LeftCommentsTemplate
        = Template.NewSlot(null, null, [PrintOp.OptSpace], null, null, [PrintOp.OptSpace], null);

    private static readonly AstTemplate RightCommentsTemplate
        = Template.NewSlot(null, null, null, null, null, [PrintOp.OptSpace], null);

    /// <inheritdoc/>
    public override string Language => "Dbx";

    /// <summary>
    /// Reading this field during type initialization triggers the static setup of
    /// DbxLanguageServices.
    /// </summary>
    private static readonly Nil InitToken = DbxLanguageServices.InitToken;

    /// <inheritdoc/>
    protected override void SetupContext(PrettyPrinterContext ctx)
    {
        // Each context receives the same four static templates, so every printing run places
        // comments the same way.
        ctx.AboveCommentsTemplate = AboveCommentsTemplate;
        ctx.LeftCommentsTemplate = LeftCommentsTemplate;
        ctx.RightCommentsTemplate = RightCommentsTemplate;
        ctx.BelowCommentsTemplate = BelowCommentsTemplate;
    }

    #region Singleton

    /// <summary>
    /// A DbxPrettyPrinter singleton instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static DbxPrettyPrinter Instance
    {
        get
        {
            // CompareExchange installs a new instance only if the field is still null. It returns
            // null when it succeeds, so the code falls back to reading the field. If another
            // thread got there first, the winner is returned and the extra instance is dropped.
            return instance ?? Interlocked.CompareExchange(ref instance, new(), null) ?? instance;
        }
    }
    private static DbxPrettyPrinter instance = null;

    [ExcludeFromCodeCoverage]
    private DbxPrettyPrinter() : base(null)
    {
    }

    #endregion

    #region ResetSetups
    /// <summary>
    /// Reset the pretty printer singleton
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal static void Reset()
    {
        // Does nothing if the instance has never been created; otherwise it resets the setup of
        // the existing instance rather than replacing it.
        instance?.ResetSetup();
    }

    #endregion
}
