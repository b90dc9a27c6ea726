/*
 * Provides the T-SQL pretty printer as a single process-wide instance, exported through MEF under
 * the shared PrettyPrinter base type. SetupContext places four static slot templates on the
 * context, one each for comments above, below, left of and right of a node. The Instance getter
 * creates the printer on first read, and Reset calls ResetSetup on that printer without discarding
 * it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Miberia.Transact.Sql.Tools.PrettyPrinter
{
    /// <summary>
    /// PrettyPrinter Singleton
    /// </summary>
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    #pragma warning disable CA1878
    #pragma warning disable CA1716
    #pragma warning disable CA1303
    #pragma warning disable CA1707
    #pragma warning disable CA1805
    public class TSqlPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        public override string Language => "TSqlScript";

        /// <summary>
        /// A single shared array, reused by several templates so each template does not allocate
        /// its own one-element array.
        /// </summary>
        internal static readonly PrintOp[] OptNewLineOp = [PrintOp.OptNewLine];
        /// <summary>
        /// The above and below templates differ only in which argument positions hold the optional
        /// new line; the left and right templates follow the same pattern with optional spaces.
        /// </summary>
        private static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
        private static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
        private static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(null, null, [PrintOp.OptSpace], null, null, [PrintOp.OptSpace], null);
        private static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(null, [PrintOp.OptSpace], null, null, null, [PrintOp.OptSpace], null);
        private static readonly AstTemplate newLineInComments = Template.NewSlot(null, null, null, null, null, OptNewLineOp, null);

        /// <summary>
        /// Called with the context being prepared, and replaces whatever comment templates the
        /// context held before.
        /// </summary>
        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        /// <summary>
        /// Reading TSqlLanguageServices.InitToken during this class's static initialization makes
        /// the runtime initialize TSqlLanguageServices first.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        private TSqlPrettyPrinter() : base(null) { }

        private static TSqlPrettyPrinter instance;

        /// <summary>
        /// The Singleton instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static TSqlPrettyPrinter Instance
        {
            // When instance is null, CompareExchange stores a new printer only if no other thread
            // stored one first, and it returns the previous value. If that value was null, this
            // thread won and the trailing ?? reads back its own printer. Otherwise the winner's
            // printer is returned and the extra one is dropped.
            get => instance ?? Interlocked.CompareExchange(ref instance, new TSqlPrettyPrinter(), null) ?? instance;
        }

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Has no effect before Instance has been read once. The cached printer is kept, and
            // only its setup is reset.
            if (instance != null)
            {
                instance.ResetSetup();
            }
        }
    }

    public class TSqlPrettyPrinterDelegateProvider : TSqlDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public TSqlPrettyPrinterDelegateProvider() { }
    }
}
