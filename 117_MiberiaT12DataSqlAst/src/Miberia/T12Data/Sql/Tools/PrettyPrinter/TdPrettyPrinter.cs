/*
 * Provides the T12DataScript pretty printer, exported through MEF under the base PrettyPrinter
 * type. One shared instance is created lazily. When a printing context is set up, its four
 * comment-placement slots are filled from static templates that Template.NewSlot builds once. The
 * static InitToken field reads TdLanguageServices.InitToken, so that type is initialized along
 * with this one. Reset reruns setup on the existing instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Threading;

using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.T12Data.Sql.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class TdPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        #region Op references
        internal static readonly PrintOp[] OptNewLineOp = new PrintOp[1] { PrintOp.OptNewLine };
        #endregion

        #region Templates
        // templates for comments
        static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
        /// <summary>
        /// The below template differs from the above template only in which argument holds the
        /// optional newline, and the left and right templates below differ in the same way with an
        /// optional space.
        /// </summary>
        static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
        static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(null, null, new PrintOp[1] { PrintOp.OptSpace }, null, null, new PrintOp[1] { PrintOp.OptSpace }, null);
        static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(null, new PrintOp[1] { PrintOp.OptSpace }, null, null, null, new PrintOp[1] { PrintOp.OptSpace }, null);
        static readonly AstTemplate newLineInComments = Template.NewSlot(null, null, null, null, null, OptNewLineOp, null);
        #endregion

        static readonly Zenletia.Common.Nil InitToken = Ast.TdLanguageServices.InitToken;

        static TdPrettyPrinter instance;

        public override string Language => "T12DataScript";

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = (BaseSlotTemplate)aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = (BaseSlotTemplate)leftCommentsTemplate;
            ctx.RightCommentsTemplate = (BaseSlotTemplate)rightCommentsTemplate;
            ctx.BelowCommentsTemplate = (BaseSlotTemplate)belowCommentsTemplate;
        }

        [ExcludeFromCodeCoverage]
        private TdPrettyPrinter() : base()
        {
        }

        /// <summary>
        /// If two threads race, CompareExchange stores only the first new printer and returns it to
        /// the loser, which discards its own, so every caller gets the same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static TdPrettyPrinter Instance => instance ?? Interlocked.CompareExchange(ref instance, new TdPrettyPrinter(), null) ?? instance;

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Does nothing until Instance has been read, because no printer exists before then.
            if (instance != null) instance.ResetSetup();
        }
    }
}
