/*
 * Supplies the single pretty printer for the SnowFlake SQL AST and exports it through MEF as a
 * PrettyPrinter. The lazily created Instance is configured through SetupContext, which installs
 * the comment-placement templates on every printing context it is given. Reset clears that setup
 * on an existing instance and creates none.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading;

using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.SnowFlake.Sql.Tools.PrettyPrinter
{
    /// <summary>
    /// Represents a <see cref="PrettyPrinter"/> for the SnowFlake SQL AST.
    /// </summary>
    /// <remarks>
    /// This class is a singleton. Use the <see cref="Instance"/> property to access the unique instance.
    /// </remarks>
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class SfPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        public override string Language { get { return "T12DataScript"; } }

        #region Setup

        /// <summary>
        /// A shared one-element op array, reused by the above, below and in-comments templates.
        /// </summary>
        internal static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };

        /// <summary>
        /// The above and below templates both use OptNewLine ops but in different argument
        /// positions; the left and right templates place OptSpace in the same mirrored positions.
        /// </summary>
        private static readonly AstTemplate AboveCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
        private static readonly AstTemplate BelowCommentsTemplate = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
        private static readonly AstTemplate LeftCommentsTemplate = Template.NewSlot(null, null, new[] { PrintOp.OptSpace }, null, null, new[] { PrintOp.OptSpace }, null);
        private static readonly AstTemplate RightCommentsTemplate = Template.NewSlot(null, new[] { PrintOp.OptSpace }, null, null, null, new[] { PrintOp.OptSpace }, null);

        private static readonly AstTemplate NewLineInComments = Template.NewSlot(null, null, null, null, null, OptNewLineOp, null);

        /// <summary>
        /// Assigns the four positional comment templates, so comments above or below a node get
        /// optional line breaks and comments beside it get optional spaces.
        /// </summary>
        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = AboveCommentsTemplate;
            ctx.LeftCommentsTemplate = LeftCommentsTemplate;
            ctx.RightCommentsTemplate = RightCommentsTemplate;
            ctx.BelowCommentsTemplate = BelowCommentsTemplate;
        }

        #endregion Setup

        #region Singleton stuff

        private static readonly Zenletia.Common.Nil InitToken = SfLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        private SfPrettyPrinter()
        : base(null)
        {
        }

        private static SfPrettyPrinter instance;

        [ExcludeFromCodeCoverage]
        public static SfPrettyPrinter Instance
        {
            // Lock-free lazy init: racing threads may each construct a printer, but
            // CompareExchange stores only the first one, and every caller gets that stored
            // instance.
            get { return instance ?? (Interlocked.CompareExchange(ref instance, new SfPrettyPrinter(), null) ?? instance); }
        }

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Does nothing when Instance was never read, so no printer is created just to be
            // reset.
            if (instance != null) instance.ResetSetup();
        }
        #endregion Singleton stuff
    }
}
