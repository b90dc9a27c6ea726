/*
 * Provides the OracleScript pretty printer as one shared instance, which is also exported through
 * MEF as a Zenletia PrettyPrinter. SetupContext fills a context with four comment slot templates
 * that are built once as static fields. Reset calls ResetSetup on the instance only if one already
 * exists. A second, empty class supplies the Oras delegate provider typed for
 * PrettyPrinterContext.
 */
using Zenletia.Common.Tools.PrettyPrinter;
using System.Threading;

using Miberia.Ora.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Script.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class OrasPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        public override string Language
        {
            get
            {
                return "OracleScript";
            }
        }

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            // Each comment position gets its own template; these casts throw InvalidCastException
            // if Template.NewSlot returns some other AstTemplate type.
            ctx.AboveCommentsTemplate = (BaseSlotTemplate)aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = (BaseSlotTemplate)leftCommentsTemplate;
            ctx.RightCommentsTemplate = (BaseSlotTemplate)rightCommentsTemplate;
            ctx.BelowCommentsTemplate = (BaseSlotTemplate)belowCommentsTemplate;
        }

        /// <summary>
        /// One-element op array shared by the above and below templates, so neither allocates its
        /// own.
        /// </summary>
        internal static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };
        /// <summary>
        /// The above and below templates put OptNewLine ops into their slot arguments, and the left
        /// and right templates put OptSpace ops into the matching positions.
        /// </summary>
        private static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
        private static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
        private static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(null, null, new[] { PrintOp.OptSpace }, null, null, new[] { PrintOp.OptSpace }, null);
        private static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(null, new[] { PrintOp.OptSpace }, null, null, null, new[] { PrintOp.OptSpace }, null);

        private static readonly Zenletia.Common.Nil InitToken = OrasLanguageServices.InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private OrasPrettyPrinter()
            : base(null)
        { }

        private static OrasPrettyPrinter instance;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static OrasPrettyPrinter Instance
        {
            get
            {
                // No lock is taken: racing threads may each build an instance, but CompareExchange
                // stores only the first one, and the read below hands that stored one to every
                // caller.
                if (instance == null)
                    Interlocked.CompareExchange(ref instance, new OrasPrettyPrinter(), null);
                return instance;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Does nothing when no instance exists yet, so a reset never forces one to be created.
            if (instance != null) instance.ResetSetup();
        }
    }

    public class OrasPrettyPrinterDelegateProvider : OrasDelegateProvider<PrettyPrinterContext>
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OrasPrettyPrinterDelegateProvider()
            : base()
        { }
    }

}
