// Added: NzsPrettyPrinter of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsPrettyPrinter of 048_MiberiaPgScriptAst.
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Visitor;
using Miberia.Netezza.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Miberia.Netezza.Script.Tools.PrettyPrinter
{
    /// <summary>
    /// Exported through MEF as the base PrettyPrinter type so the composition container can find
    /// it.
    /// </summary>
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class NzsPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        #region Comments templates
        internal static readonly PrintOp[] OptNewLineOp = new PrintOp[] { PrintOp.OptNewLine };
        /// <summary>
        /// Comments above a node each get an optional newline before and after, so they sit on
        /// their own lines.
        /// </summary>
        private static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
        private static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
        /// <summary>
        /// Comments on the left of a node are set apart only by optional spaces, so they stay on
        /// the same line.
        /// </summary>
        private static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(null, null, new PrintOp[] { PrintOp.OptSpace }, null, null, new PrintOp[] { PrintOp.OptSpace }, null);
        private static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(null, new PrintOp[] { PrintOp.OptSpace }, null, null, null, new PrintOp[] { PrintOp.OptSpace }, null);
        #endregion

        /// <summary>
        /// Copied into a static field when the type is first initialized, so it holds whatever the
        /// language services give at that time.
        /// </summary>
        private static readonly Nil InitToken = NzsLanguageServices.InitToken;

        /// <summary> Gets the language supported by this pretty printer instance. </summary>
        public override string Language => "Nzscript";

        /// <summary> Initializes a new context for this pretty printer method. </summary>
        /// <param name="ctx"> The context to initialize. </param>
        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            // Sets the four comment placements for each new context. Without them, comment layout
            // falls back to whatever the base context gives.
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        #region Singleton definition
        [ExcludeFromCodeCoverage]
        private NzsPrettyPrinter() : base(null) { }
        private static NzsPrettyPrinter instance = null;
        /// <summary> Returns the only instance of this class. </summary>
        [ExcludeFromCodeCoverage]
        public static NzsPrettyPrinter Instance
        {
            get
            {
                // Fast path. If two threads race, both may build an instance, but CompareExchange
                // keeps only the first one stored and both callers return it.
                if (instance != null)
                    return instance;
                var created = new NzsPrettyPrinter();
                return Interlocked.CompareExchange(ref instance, created, null) ?? created;
            }
        }
        /// <summary> 
        /// Removes the instance so it can be reconstructed.
        /// This is to re-register the class after serialization has been initialized.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Resets the setup of the existing instance instead of clearing the field, so callers
            // keep the same object. It does nothing if no instance has been built yet.
            if (instance != null)
                instance.ResetSetup();
        }
        #endregion
    }
}
