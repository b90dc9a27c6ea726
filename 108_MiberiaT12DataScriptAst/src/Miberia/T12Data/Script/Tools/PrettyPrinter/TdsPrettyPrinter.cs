/*
 * Provides the pretty printer for the T12Data script language as one shared instance, exported
 * through MEF as the common PrettyPrinter type. It takes its language name from
 * TdsLanguageServices. Its SetupContext override puts comment layout templates into a
 * PrettyPrinterContext; the templates are built once as static fields. A separate delegate
 * provider ties TdsDelegateProvider to PrettyPrinterContext.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class TdsPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        #region Templates
        /// <summary>
        /// All the templates below share this one array, so changing its contents would change
        /// every one of them.
        /// </summary>
        internal static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };
        static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, null, null, null, null);
        static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, OptNewLineOp, null, null, null);
        static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, new[] { PrintOp.OptSpace }, null, null, null);
        static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(new[] { PrintOp.OptSpace }, null, OptNewLineOp, new[] { PrintOp.OptSpace }, null, null, null);
        static readonly AstTemplate newLineInComments = Template.NewSlot(null, null, OptNewLineOp, null, null, null, null);        
        #endregion
            
        public override string Language { get { return TdsLanguageServices.Instance.Name; } }

        /// <summary>
        /// Only the four positional comment templates are set here; every other context setting
        /// keeps the base class default.
        /// </summary>
        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            // Comment templates            
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        #region Pretty Printer Singleton
        static readonly Nil InitToken = TdsLanguageServices.InitToken;
        static TdsPrettyPrinter instance;

        [ExcludeFromCodeCoverage] 
        TdsPrettyPrinter() : base() { }

        [ExcludeFromCodeCoverage] 
        public static TdsPrettyPrinter Instance { get { return instance ?? Interlocked.CompareExchange(ref instance, new TdsPrettyPrinter(), null) ?? instance; } }

        [ExcludeFromCodeCoverage] 
        internal static void Reset() { if (instance != null) instance.ResetSetup(); }
        #endregion
    }

    public class TdsPrettyPrinterDelegateProvider : TdsDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage] 
        public TdsPrettyPrinterDelegateProvider() : base() { }
    }
}
