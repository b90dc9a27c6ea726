/*
 * Supplies the singleton pretty printer for the "GPSQL" language, exported for MEF discovery under
 * the base PrettyPrinter type. Four static slot templates decide how comments attached above,
 * below, left of or right of a node are spaced. SetupContext installs them on each printing
 * context. Instance creates the printer lazily without locking. Reset clears the setup of that
 * instance if one exists.
 */
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Visitor;
using Miberia.GP.Sql.Ast;
using System.ComponentModel.Composition;
using System.Threading;
using static Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter;

namespace Miberia.GP.Sql.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class GPPrettyPrinter :  Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        internal static readonly PrintOp[] OptNewLineOp = new PrintOp[]
        {
            PrintOp.OptNewLine
        };

        /// <summary>
        /// Above-comments and below-comments both get optional new lines, but at different template
        /// positions: third and sixth here, second and sixth below.
        /// </summary>
        private static readonly AstTemplate aboveCommentsTemplate 
            = Template.NewSlot
            (
                null, null, OptNewLineOp, null, null, OptNewLineOp, null
            );

        private static readonly AstTemplate belowCommentsTemplate
            = Template.NewSlot
            (  
                null, OptNewLineOp, null, null, null, OptNewLineOp, null
            );

        /// <summary>
        /// Side comments use optional spaces instead of new lines, at the same positions as the
        /// corresponding above and below templates.
        /// </summary>
        private static readonly AstTemplate leftCommentsTemplate
            = Template.NewSlot
            (
                null,
                null,
                new PrintOp[]
                {
                    PrintOp.OptSpace
                },
                null,
                null,
                new PrintOp[]
                {
                    PrintOp.OptSpace
                },
                null
            );

        private static readonly AstTemplate rightCommentsTemplate
            = Template.NewSlot
            (
                null,
                new PrintOp[]
                {
                    PrintOp.OptSpace
                },
                null,
                null,
                null,
                new PrintOp[]
                {
                    PrintOp.OptSpace
                },
                null
            );


        private static readonly Zenletia.Common.Nil InitToken = GPLanguageServices.InitToken;
        public override string Language => "GPSQL";

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        static GPPrettyPrinter? instance;

        private GPPrettyPrinter() : base(null) { }

        public static GPPrettyPrinter Instance
        {
            get
            {
                // If two threads race, CompareExchange stores only the first printer. The losing
                // thread discards its own and returns the stored one.
                GPPrettyPrinter current = instance;
                if (current == null)
                {
                    GPPrettyPrinter created = new GPPrettyPrinter();
                    current = Interlocked.CompareExchange(ref instance, created, null) ?? created;
                }
                return current;
            }
        }
        
        /// <summary>
        /// Does nothing if Instance has never been read.
        /// </summary>
        internal static void Reset()
        {
            instance?.ResetSetup();
        }
    }

    /// <summary>
    /// Has no members of its own, and all behaviour comes from GPDelegateProvider specialized for
    /// PrettyPrinterContext.
    /// </summary>
    public class GPPrettyPrinterDelegateProvider : GPDelegateProvider<PrettyPrinterContext>
    {
    }
}
