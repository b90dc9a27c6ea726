/*
 * Supplies the pretty printer reported under the language name "SparkSQL". One shared instance is
 * exported through MEF as the general PrettyPrinter, and SetupContext installs four
 * comment-placement templates into each context it is given. The delegate provider at the end
 * binds the Spark delegate base to the same PrettyPrinterContext type.
 */
using System.ComponentModel.Composition;
using System.Threading;
using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.CodeModeling.Spark.Sql.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class SparkPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        internal static readonly PrintOp[] OptNewLineOp = new[] { PrintOp.OptNewLine };

        /// <summary>
        /// Above and left templates use the same two op positions, and below and right share
        /// another pair; the vertical pair uses optional newlines and the horizontal pair optional
        /// spaces.
        /// </summary>
        private static readonly AstTemplate aboveCommentsTemplate 
            = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
        private static readonly AstTemplate belowCommentsTemplate 
            = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
        private static readonly AstTemplate leftCommentsTemplate
            = Template.NewSlot(null, null, new[] { PrintOp.OptSpace }, null, null, new[] { PrintOp.OptSpace }, null);
        private static readonly AstTemplate rightCommentsTemplate
            = Template.NewSlot(null, new[] { PrintOp.OptSpace }, null, null, null, new[] { PrintOp.OptSpace }, null);

        public override string Language => "SparkSQL";

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        [ExcludeFromCodeCoverage]
        private SparkPrettyPrinter() : base() { }

        private static SparkPrettyPrinter instance;
        /// <summary>
        /// If instance is null, CompareExchange stores a new printer and returns null, so the
        /// trailing ?? reads back the stored one; a thread that loses the race gets the winner back
        /// and its own printer is dropped.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new SparkPrettyPrinter Instance => instance ?? Interlocked.CompareExchange(ref instance, new SparkPrettyPrinter(), null) ?? instance;

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Never creates the printer; with no instance yet there is nothing to reset.
            if (instance != null)
            {
                instance.ResetSetup();
            }
        }

        private static readonly Nil InitToken = Snowflake.CodeModeling.Spark.Sql.AST.SparkLanguageServices.InitToken;
    }

    public class SparkPrettyPrinterDelegateProvider : Snowflake.CodeModeling.Spark.Sql.AST.SparkDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public SparkPrettyPrinterDelegateProvider()
        { }
    }
}
