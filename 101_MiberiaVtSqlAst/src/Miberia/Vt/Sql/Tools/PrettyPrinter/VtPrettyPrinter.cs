/*
 * Configures pretty-printing of Vt SQL syntax trees by registering where comments attached above,
 * below, left of or right of a node are laid out. A single shared instance is created lazily. The
 * comment templates are passed to each printing context by SetupContext, and Reset lets the shared
 * instance redo that setup.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools;
using Miberia.Vt.Sql.Ast;
namespace  Miberia.Vt.Sql.Tools.PrettyPrinter 
{ 

using AstBuilder=Zenletia.Common.Tools.PrettyPrinter.PrettyPrinterContext;
/// <summary>
/// The MEF export makes this printer discoverable as an implementation of the shared PrettyPrinter
/// base type.
/// </summary>
[Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
public class VtPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
{
   internal static readonly PrintOp[] OptNewLineOp = new PrintOp[] { PrintOp.OptNewLine };
   /// <summary>
   /// The above and below templates differ only in which argument position holds the
   /// optional-newline op. The left and right templates below follow the same pattern with optional
   /// spaces.
   /// </summary>
   static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(null,null,OptNewLineOp,null,null,OptNewLineOp,null);
   static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(null,OptNewLineOp,null,null,null,OptNewLineOp,null);
   static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(null,null,new PrintOp[] { PrintOp.OptSpace },null,null,new PrintOp[] { PrintOp.OptSpace },null);
   static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(null,new PrintOp[] { PrintOp.OptSpace },null,null,null,new PrintOp[] { PrintOp.OptSpace },null);
   static readonly Nil InitToken = VtLanguageServices.InitToken;

   public override string Language
   {
      get { return "VtSQL"; }
   }

   protected override void SetupContext(PrettyPrinterContext ctx)
   {
      ctx.AboveCommentsTemplate = aboveCommentsTemplate;
      ctx.LeftCommentsTemplate = leftCommentsTemplate;
      ctx.RightCommentsTemplate = rightCommentsTemplate;
      ctx.BelowCommentsTemplate = belowCommentsTemplate;
   }

   /// <summary>
   /// The private constructor leaves the shared Instance property as the only way to obtain a
   /// printer.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   private VtPrettyPrinter() : base(null)
   {
   }
   
   static VtPrettyPrinter instance;
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public static VtPrettyPrinter Instance
   {
      // CompareExchange stores a new printer only while the field is still null and returns the
      // old value, so a null result falls through to the just-stored instance. If threads race,
      // they all read back the one printer that got published.
      get { return instance ?? System.Threading.Interlocked.CompareExchange(ref instance, new VtPrettyPrinter(), null) ?? instance; } 
   }
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal static void Reset()
   {
      // Nothing is reset if Instance has never been read.
      if (instance != null) instance.ResetSetup();
   }
}

public class VtPrettyPrinterDelegateProvider : VtDelegateProvider<PrettyPrinterContext>
{
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public VtPrettyPrinterDelegateProvider() {}

}

} // end of namespace Miberia.Vt.Sql.Tools.PrettyPrinter
