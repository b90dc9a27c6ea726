/*
 * Supplies the Spark SQL pretty printer as one shared instance, exported for composition under the
 * base printer type. Its only customisation is which slot templates surround comments placed
 * above, below, left or right of a node. SetupContext installs those four templates into each
 * printing context, and Reset calls ResetSetup on an instance that already exists. A delegate
 * provider typed to the printing context is also declared, with nothing of its own beyond a public
 * constructor.
 */
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Spark.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Nil = Zenletia.Common.Nil;
using BaseSlotTemplate = Zenletia.Common.Tools.PrettyPrinter.BaseSlotTemplate;

namespace Miberia.Spark.Sql.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class SparkPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        [ExcludeFromCodeCoverage]
        private SparkPrettyPrinter() : base(null)
        {
        }

        /// <summary>
        /// Left null until Instance is first read.
        /// </summary>
        private static SparkPrettyPrinter instance;

        /// <summary>
        /// When threads race, CompareExchange stores only the first new printer and returns null to
        /// that caller, which then rereads the field; a losing caller gets the stored printer back.
        /// So every caller sees the same object, and surplus printers are dropped.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static SparkPrettyPrinter Instance => instance ??
                Interlocked.CompareExchange(ref instance, new SparkPrettyPrinter(), null) ?? instance;

        /// <summary>
        /// Does nothing if Instance was never read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal static void Reset() => instance?.ResetSetup();

        #region PrintOps

        internal static readonly PrintOp[] OptNewLineOp = new[] { PrintOp.OptNewLine };

        #endregion

        #region Templates

        /// <summary>
        /// The above and below templates differ only in which argument takes the optional newline;
        /// the left and right templates below mirror them with optional spaces.
        /// </summary>
        private static readonly AstTemplate aboveCommentsTemplate =
            Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);

        private static readonly AstTemplate belowCommentsTemplate =
            Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);

        private static readonly AstTemplate leftCommentsTemplate =
            Template.NewSlot(null, null, new[] { PrintOp.OptSpace }, null, null, new[] { PrintOp.OptSpace }, null);

        private static readonly AstTemplate rightCommentsTemplate =
            Template.NewSlot(null, new[] { PrintOp.OptSpace }, null, null, null, new[] { PrintOp.OptSpace }, null);

        #endregion

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        public override string Language => "SparkSQL";
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;
    }

    public class SparkPrettyPrinterDelegateProvider : SparkDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public SparkPrettyPrinterDelegateProvider() : base()
        {
        }
    }
}
