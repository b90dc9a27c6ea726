/*
 * Supplies the Oracle SQL pretty printer as one shared instance, exported through MEF under the
 * common PrettyPrinter type. SetupContext gives each context the four templates that place
 * comments above, below, left and right of a node.
 */
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common;
using System.Diagnostics.CodeAnalysis;
using Miberia.Ora.Sql.Ast;
using System.Threading;
using System.ComponentModel.Composition;
namespace Miberia.Ora.Sql.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class OraPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        #region Setup definition

        /// <summary>
        /// Shared one-element op array reused by the templates below.
        /// </summary>
        internal static readonly PrintOp[] OptNewLineOp = new [] { PrintOp.OptNewLine };

        /// <summary>
        /// The above and below templates ask for optional new lines, while the left and right ones
        /// ask for optional spaces, so comments beside a node are set off by spaces rather than
        /// line breaks.
        /// </summary>
        static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
        static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
        static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(null, null, new [] { PrintOp.OptSpace }, null, null, new [] { PrintOp.OptSpace }, null);
        static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(null, new [] { PrintOp.OptSpace }, null, null, null, new [] { PrintOp.OptSpace }, null);

        static readonly AstTemplate newLineInComments = Template.NewSlot(null, null, null, null, null, OptNewLineOp, null);

        static readonly Zenletia.Common.Nil InitToken = Miberia.Ora.Sql.Ast.OraLanguageServices.InitToken;

        #endregion
        /// <inheritdoc />
        public override string Language => "OracleScript";

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        [ExcludeFromCodeCoverage] 
        private OraPrettyPrinter() { }

        private static OraPrettyPrinter instance;

        /// <summary>
        /// The first thread to store an instance wins: CompareExchange returns null to it, so it
        /// falls back to the stored field. A losing thread gets the stored instance, and its own
        /// new object is dropped.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        public static OraPrettyPrinter Instance => instance ?? (Interlocked.CompareExchange(ref instance, new OraPrettyPrinter(), null) ?? instance);

        [ExcludeFromCodeCoverage] 
        internal static void Reset()
        {
            // Does nothing if Instance was never read.
            if (instance != null)
            {
                instance.ResetSetup();
            }
        }
    }
}
