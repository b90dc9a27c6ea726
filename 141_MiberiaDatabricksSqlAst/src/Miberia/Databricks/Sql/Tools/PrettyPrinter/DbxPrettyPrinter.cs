/*
 * Databricks pretty printer, exported through MEF, that places four comment templates into each
 * PrettyPrinterContext in SetupContext. Comments above and below a node get optional newlines, and
 * comments to the left and right get optional spaces. A single lazily created instance is shared,
 * and Reset asks it to redo its setup if it already exists.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Databricks.Sql.Ast;

namespace Miberia.Databricks.Sql.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class DbxPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        /// <summary>
        /// nameof yields the literal Databricks, the last segment of the namespace name.
        /// </summary>
        public override string Language => nameof(Databricks);

        internal static readonly PrintOp[] OptNewLineOp = [PrintOp.OptNewLine];

        /// <summary>
        /// Above and below differ only in which NewSlot argument holds the first OptNewLineOp,
        /// third here and second below; the left and right pair mirrors this with OptSpace.
        /// </summary>
        private static readonly AstTemplate aboveCommentsTemplate =
            Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);

        private static readonly AstTemplate belowCommentsTemplate =
            Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);

        private static readonly AstTemplate leftCommentsTemplate =
            Template.NewSlot(null, null, [PrintOp.OptSpace], null, null, [PrintOp.OptSpace], null);

        private static readonly AstTemplate rightCommentsTemplate =
            Template.NewSlot(null, [PrintOp.OptSpace], null, null, null, [PrintOp.OptSpace], null);

        private static readonly Nil InitToken = DbxLanguageServices.InitToken;

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        [ExcludeFromCodeCoverage]
        private DbxPrettyPrinter() : base()
        {
            InitToken.Noop();
        }

        private static DbxPrettyPrinter? instance;
        [ExcludeFromCodeCoverage]
        public static DbxPrettyPrinter Instance
        {
            get
            {
                if (instance != null)
                    return instance;
                DbxPrettyPrinter created = new DbxPrettyPrinter();
                // If two threads race, both get whichever instance was stored first, and the other
                // new object is dropped.
                return Interlocked.CompareExchange(ref instance, created, null) ?? created;
            }
        }
        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Does nothing when Instance was never read, and it keeps the existing instance rather
            // than replacing it.
            if (instance != null)
                instance.ResetSetup();
        }
    }

    public class DbxPrettyPrinterDelegateProvider : DbxDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public DbxPrettyPrinterDelegateProvider()
        {
        }
    }
}
