/*
 * Provides the JavaScript pretty printer, exported for composition as a PrettyPrinter whose
 * language is "JS". SetupContext installs four static comment templates into each
 * PrettyPrinterContext. Callers obtain the single shared printer through Instance, and Reset asks
 * it to redo its setup. Selectors chooses a layout variant for while statements based on their
 * body.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.JavaScript.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Zenletia.JavaScript.Tools.PrettyPrinter
{
    [Export(typeof(global::Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class JSPrettyPrinter : global::Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        public override string Language { get { return "JS"; } }

        /// <summary>
        /// The four comment templates differ only in which NewSlot positions hold an op and whether
        /// that op is OptNewLine or OptSpace. Above and Left use the third and sixth positions;
        /// Right and Below use the second and sixth.
        /// </summary>
        private static readonly AstTemplate AboveCommentsTemplate =
            Template.NewSlot
            (null, null, new[] { PrintOp.OptNewLine }, null, null, new[] { PrintOp.OptNewLine }, null);
        private static readonly AstTemplate LeftCommentsTemplate =
            Template.NewSlot(
                 null, null, new[] { PrintOp.OptSpace }, null, null, new[] { PrintOp.OptSpace }, null
             );
        private static readonly AstTemplate RightCommentsTemplate =
            Template.NewSlot(
                 null, new[] { PrintOp.OptSpace }, null, null, null, new[] { PrintOp.OptSpace }, null
             );
        private static readonly AstTemplate BelowCommentsTemplate =
            Template.NewSlot(
                 null, new[] { PrintOp.OptNewLine }, null, null, null, new[] { PrintOp.OptNewLine }, null
             );

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = AboveCommentsTemplate;
            ctx.LeftCommentsTemplate = LeftCommentsTemplate;
            ctx.RightCommentsTemplate = RightCommentsTemplate;
            ctx.BelowCommentsTemplate = BelowCommentsTemplate;
        }

        [ExcludeFromCodeCoverage]
        private JSPrettyPrinter() : base(null) { }

        private static readonly Nil InitToken = JSLanguageServices.InitToken;

        private static JSPrettyPrinter instance;
        [ExcludeFromCodeCoverage]
        public static JSPrettyPrinter Instance
        {
            get
            {
                // Creation is lazy and lock-free. If two threads race, CompareExchange stores only
                // the first object and returns it to the other thread, whose own object is
                // dropped. A null result means this thread's object was the one stored.
                var firstRead = instance;
                if (firstRead != null) return firstRead;
                var created = new JSPrettyPrinter();
                return Interlocked.CompareExchange(ref instance, created, null)
                       ?? created;
            }
        }

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Does nothing when no instance has been created yet.
            instance?.ResetSetup();
        }
    }

    public class Selectors
    {
        public virtual int While(ICompound node)
        {
            // Returns 0 when the loop body is a JSBlock and 1 otherwise; the cast throws if node
            // is not a JSWhile.
            return ((JSWhile)node).Body is JSBlock ? 0 : 1;
        }
    }
}
