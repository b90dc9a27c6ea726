/*
 * Supplies the pretty printer for the "TSqlScript" language and decides how comments attached to
 * nodes are placed around the code. Four static slot templates describe the optional breaks around
 * comments above, below, left of and right of a node, and SetupContext installs all four on the
 * context it is given. One shared instance is created lazily and published with
 * Interlocked.CompareExchange. Reset asks an instance that already exists to redo its setup.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.Transact.Script.Ast;

namespace Miberia.Transact.Script.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class TSqlsPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        /// <summary>
        /// One-element op list shared by the above and below templates; the left and right
        /// templates build their own OptSpace lists instead.
        /// </summary>
        internal static readonly PrintOp[] OptNewLineOp = 
        {
            PrintOp.OptNewLine,

        };

        /// <summary>
        /// The above and below templates differ only in where their first optional newline sits:
        /// the third argument here, the second argument in the below template.
        /// </summary>
        private static readonly AstTemplate aboveCommentsTemplate =
            Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);

        private static readonly AstTemplate belowCommentsTemplate =
            Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);

        /// <summary>
        /// The left and right templates mirror the above and below pair, using an optional space
        /// instead of a newline.
        /// </summary>
        private static readonly AstTemplate leftCommentsTemplate =
            Template.NewSlot(null, null, new PrintOp[] {PrintOp.OptSpace}, null, null, new PrintOp[] {PrintOp.OptSpace}, null);

        private static readonly AstTemplate rightCommentsTemplate =
            Template.NewSlot(null, new PrintOp[] {PrintOp.OptSpace}, null, null, null, new PrintOp[] {PrintOp.OptSpace}, null);

        /// <summary>
        /// A static initializer that reads TSqlsLanguageServices.InitToken forces that class's
        /// static initialization to run first.
        /// </summary>
        private static readonly Nil InitToken = TSqlsLanguageServices.InitToken;

        private static TSqlsPrettyPrinter instance;

        public override string Language
        {
            get { return "TSqlScript"; }
        }

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain a printer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private TSqlsPrettyPrinter() 
        	: base(null)
        {                
        }
        
        [ExcludeFromCodeCoverage]
        public static TSqlsPrettyPrinter Instance
        {
            get 
            {                
                // On first use the field is null, CompareExchange stores the new printer and
                // returns null, and the last ?? then reads the stored field. If another thread
                // stored one first, CompareExchange returns that printer and the extra one is
                // dropped.
                return instance ?? Interlocked.CompareExchange(ref instance, new TSqlsPrettyPrinter(), null) ?? instance;
            }
        }

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Never creates the singleton; calling this before Instance has been read does
            // nothing.
            if (instance != null) instance.ResetSetup();
        }
    }
}
