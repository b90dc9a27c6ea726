using System.Threading;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Tools.PrettyPrinter
{
    public class Selectors
    {

    }

    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class SqlPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        /// <summary>
        /// The optional new line operation.
        /// </summary>
        internal static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };

        /// <summary>
        /// The complete static initialization method.
        /// </summary>
        /// <param name="leftCommentsTemplate">[out] The left comments template.</param>
        /// <returns>The right comments template.</returns>
        static AstTemplate CompleteStaticInit(out AstTemplate leftCommentsTemplate)
        {
            // The left and right comment slots share one optional-space array; the only difference
            // is whether the space comes before or after the comment text.
            PrintOp[] optSpace = { PrintOp.OptSpace };
            leftCommentsTemplate = Template.NewSlot(
                null, null, optSpace, null, null, optSpace, null
            );
            // This return value initialises rightCommentsTemplate while the out parameter fills
            // leftCommentsTemplate, so both are set by one static initialiser.
            return Template.NewSlot(
                null, optSpace, null, null, null, optSpace, null
            );
        }
        /// <summary>
        /// The above comments template.
        /// </summary>
        private static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(
            null, null, OptNewLineOp, null, null, OptNewLineOp, null
        );
        /// <summary>
        /// Below-comment slot: mirrors the above-comment slot, but the optional new line sits in
        /// the earlier position, so it is placed before the comment.
        /// </summary>
        private static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(
            null, OptNewLineOp, null, null, null, OptNewLineOp, null
        );
        /// <summary>
        /// The right comments template.
        /// </summary>
        private static AstTemplate leftCommentsTemplate, rightCommentsTemplate = CompleteStaticInit(out leftCommentsTemplate);

        /// <summary>
        /// The init token.
        /// </summary>
        private static readonly Nil InitToken = SqlLanguageServices.InitToken;

        /// <summary>
        /// Gets the language.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public override string Language { get { return "Ansi Sql"; } }

        /// <summary>
        /// Setups the context.
        /// </summary>
        /// <param name="ctx">The context.</param>
        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            // All four comment placement templates are set together, so every context built by
            // this printer places comments the same way.
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        
        /// <summary>
        /// Singleton instance for the sql pretty printer.
        /// </summary>
        static SqlPrettyPrinter instance;
        /// <summary>
        /// Gets the pretty printer instance.
        /// </summary>
        /// <value>The instance.</value>
        [ExcludeFromCodeCoverage]
        public static SqlPrettyPrinter Instance { get { return instance ?? Interlocked.CompareExchange(ref instance, new SqlPrettyPrinter(), null) ?? instance; } }

        /// <summary>
        /// Resets this instance of the printer. This method makes it possible to construct a new printer and apply new rules.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Reset does nothing before the first Instance access; otherwise the same object is
            // kept and only its setup is cleared.
            if (instance != null)
            {
                instance.ResetSetup();
            }
        }

        /// <summary>
        /// The private constructor keeps Instance as the only way to obtain this printer outside
        /// MEF export.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private SqlPrettyPrinter()
          : base(null)
        {
        }
    }
}
