/*
 * Provides the Netezza pretty printer as one lazily created shared instance, exported through MEF
 * under the common PrettyPrinter type. SetupContext puts four static comment templates into the
 * printing context, one for each place a comment can sit beside a node. Comments above and below
 * use optional newlines, and comments left and right use optional spaces. Reset asks an existing
 * instance to redo its setup and does nothing if none has been created.
 */
using System.ComponentModel.Composition;
using System.Threading;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Netezza.Sql.Ast;

namespace Miberia.Netezza.Sql.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class NzPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        public override string Language { get { return "Netezza"; } }

        #region Templates

        /// <summary>
        /// A single optional-newline op, shared by the above and below comment templates.
        /// </summary>
        internal static readonly PrintOp[] OptNewLineOp = new PrintOp[]
        {
            PrintOp.OptNewLine,
        };

        /// <summary>
        /// Above and below differ only in which NewSlot argument takes the first newline list; left
        /// and right mirror that pattern with optional spaces.
        /// </summary>
        static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
        static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
        static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(null, null, new PrintOp[] { PrintOp.OptSpace }, null, null, new PrintOp[] { PrintOp.OptSpace }, null);
        static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(null, new PrintOp[] { PrintOp.OptSpace }, null, null, null, new PrintOp[] { PrintOp.OptSpace }, null);

        #endregion

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        /// <summary>
        /// The constructor is private, so Instance is the only way to obtain a printer.
        /// </summary>
        NzPrettyPrinter() : base(null) { }

        /// <summary>
        /// Reading NzLanguageServices.InitToken makes that class's static initialization run when
        /// this type is initialized.
        /// </summary>
        static readonly Nil InitToken = NzLanguageServices.InitToken;
        static NzPrettyPrinter instance = null;
        public static NzPrettyPrinter Instance
        {
            // If two threads race, both may construct a printer, but CompareExchange stores only
            // the first; the loser gets back that non-null value and the winner gets null and
            // falls back to the stored instance.
            get { return instance ?? (Interlocked.CompareExchange(ref instance, new NzPrettyPrinter() , null) ?? instance); }
        }
        /// <summary>
        /// Creates nothing: with no instance yet there is no setup to reset.
        /// </summary>
        internal static void Reset()
        {
            if (instance != null)
                instance.ResetSetup();
        }
    }

    public class NzPrettyPrinterDelegateProvider : NzDelegateProvider<PrettyPrinterContext>
    { }
}
