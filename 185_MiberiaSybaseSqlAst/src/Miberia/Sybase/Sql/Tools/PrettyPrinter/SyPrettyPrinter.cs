/*
 * Supplies the Sybase pretty printer as a MEF export of the shared PrettyPrinter type, plus an
 * empty Sybase delegate provider over PrettyPrinterContext. SetupContext copies four static slot
 * templates into the context, one for each comment placement. The above and below templates use
 * optional newlines, and the left and right templates use optional spaces. Instance is created
 * lazily and shared. Reset only calls ResetSetup on an instance that already exists.
 */
using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Sybase.Sql.Ast;
namespace Miberia.Sybase.Sql.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
  public class SyPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
  {
    /// <summary>
    /// One array shared by the above and below templates, so both templates reuse the same object.
    /// </summary>
    internal static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };

    /// <summary>
    /// The above and below templates differ only in which arguments to NewSlot receive the optional
    /// newline op.
    /// </summary>
    private static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(
        null,
        null,
        OptNewLineOp,
        null,
        null, OptNewLineOp, null);

    private static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(
        null,
        OptNewLineOp,
        null,
        null,
        null,
        OptNewLineOp,
        null);

    private static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(
        null,
        null,
        new PrintOp[] { PrintOp.OptSpace },
        null,
        null, new PrintOp[] { PrintOp.OptSpace }, null);

    private static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(
        null,
        new PrintOp[] { PrintOp.OptSpace },
        null,
        null,
        null, new PrintOp[] { PrintOp.OptSpace }, null);

    /// <summary>
    /// Reading this field when the class's statics initialise makes SyLanguageServices initialise
    /// first.
    /// </summary>
    private static readonly Nil InitToken = SyLanguageServices.InitToken;

    ///<inheritdoc/>
    public override string Language
    {
        get { return "Sybase"; }
    }

    ///<inheritdoc/>
    protected override void SetupContext(PrettyPrinterContext ctx)
    {
      ctx.AboveCommentsTemplate = (BaseSlotTemplate)aboveCommentsTemplate;
      ctx.LeftCommentsTemplate = (BaseSlotTemplate)leftCommentsTemplate;
      ctx.RightCommentsTemplate = (BaseSlotTemplate)rightCommentsTemplate;
      ctx.BelowCommentsTemplate = (BaseSlotTemplate)belowCommentsTemplate;
    }

    #region Singleton Code
    [ExcludeFromCodeCoverage]
    private SyPrettyPrinter()
      : base(null)
    {
    }

    private static SyPrettyPrinter instance = null;

    [ExcludeFromCodeCoverage]
    public static SyPrettyPrinter Instance
    {
      get
      {
        // The field is read once so that the null check and the return see the same value.
        var result = instance;
        if (result == null)
        {
          var created = new SyPrettyPrinter();
          // If two threads race here, CompareExchange stores only the first printer. The winner
          // gets null back, so ?? yields its own created printer. The loser gets the stored
          // printer back and drops its own.
          result = System.Threading.Interlocked.CompareExchange(ref instance, created, null) ?? created;
        }
        return result;
      }
    }

    [ExcludeFromCodeCoverage]
    internal static void Reset()
    {
      // Does nothing until Instance has been read once. The field is never cleared, so later reads
      // return the same printer.
      if (instance != null)
        instance.ResetSetup();
    }
    #endregion
  }

  /// <summary>
  /// Provides Sybase PrettyPrinter delegates
  /// </summary>
  public class SyPrettyPrinterDelegateProvider :
      Miberia.Sybase.Sql.Ast.SyDelegateProvider<PrettyPrinterContext>
  {
    ///<inheritdoc/>
    [ExcludeFromCodeCoverage]
    public SyPrettyPrinterDelegateProvider()
    {
    }
  }
}
