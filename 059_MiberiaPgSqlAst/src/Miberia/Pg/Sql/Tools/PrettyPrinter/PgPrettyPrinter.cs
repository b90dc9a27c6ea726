
/*
 * Provides the PostgreSQL pretty printer, reported under the language name "PgSQL" and exported
 * for composition. Its SetupContext installs four comment templates on each printer context: above
 * and below comments use optional newlines, and left and right comments use optional spaces. A
 * single instance is published lazily through Interlocked.CompareExchange.
 * PgPrettyPrinterDelegateProvider specialises PgDelegateProvider for PrettyPrinterContext and adds
 * no members.
 */
using Miberia.Pg.Sql.Ast;

using ArtAst = Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using PP = Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class PgPrettyPrinter : PP.PrettyPrinter
    {
        public override string Language => "PgSQL";

        /// <summary>
        /// One array instance is shared by the above and below templates.
        /// </summary>
        internal static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };
        /// <summary>
        /// Above and left templates put their op in the third argument, while below and right put
        /// it in the second. The sixth argument is the same op in each pair.
        /// </summary>
        private static readonly AstTemplate aboveCommentsTemplate =

            Template.NewSlot( 
                    null, null, OptNewLineOp,
                    null, null, OptNewLineOp, null );

        private static readonly AstTemplate belowCommentsTemplate =

            Template.NewSlot( 
                    null, OptNewLineOp, null,
                    null, null, OptNewLineOp, null );
        private static readonly AstTemplate leftCommentsTemplate =

            Template.NewSlot( 
                    null, null, new[] { PrintOp.OptSpace },
                    null, null, new[] { PrintOp.OptSpace }, null );
        private static readonly AstTemplate rightCommentsTemplate =

            Template.NewSlot( 
                    null, new[] { PrintOp.OptSpace }, null,
                    null, null, new[] { PrintOp.OptSpace }, null );
        private static readonly Zenletia.Common.Nil InitToken = PgLanguageServices.InitToken;

        protected override void SetupContext(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate  = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        #region Singleton

        [ExcludeFromCodeCoverage]
        private PgPrettyPrinter()
            : base()
        { }
        private static PgPrettyPrinter instance;

        [ExcludeFromCodeCoverage]
        public static PgPrettyPrinter Instance
        {
            get
            {
                // On the first call, CompareExchange stores the new printer and returns the
                // previous null, so the final ?? reads the stored instance. If another thread
                // stored one first, its instance is returned and the locally built printer is
                // discarded.
                return instance 
                    ?? Interlocked.CompareExchange( 
                        ref PgPrettyPrinter.instance, 
                        new PgPrettyPrinter(),
                        null ) 
                    ?? instance;
            }
        }

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Does nothing when no instance has been created yet.
            instance?.ResetSetup();
        }

#endregion

    }
        
    public class PgPrettyPrinterDelegateProvider  :  PgDelegateProvider<Zenletia.Common.Tools.PrettyPrinter.PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public PgPrettyPrinterDelegateProvider()
            : base()
        {
        }


    }
}
