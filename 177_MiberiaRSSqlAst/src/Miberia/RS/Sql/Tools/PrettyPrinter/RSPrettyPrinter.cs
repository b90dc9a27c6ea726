/*
 * Exports the RSSQL pretty printer and gives every printing context four comment templates:
 * comments placed above or below a node get optional line breaks, and comments placed left or
 * right of it get optional spaces. One shared printer is created lazily through Instance, and
 * Reset re-runs its setup.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.RS.Sql.Ast;

namespace Miberia.RS.Sql.Tools.PrettyPrinter
{
	[Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
	public class RSPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
	{
		public override string Language
		{
			get { return "RSSQL"; }
		}

		internal static readonly PrintOp[] OptNewLineOp = new PrintOp[] { PrintOp.OptNewLine };
        static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
        static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
        static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(null, null, new PrintOp[] { PrintOp.OptSpace }, null, null, new PrintOp[] { PrintOp.OptSpace }, null);
        static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(null, new PrintOp[] { PrintOp.OptSpace }, null, null, null, new PrintOp[] { PrintOp.OptSpace }, null);

		protected override void SetupContext(PrettyPrinterContext ctx)
		{
            ctx.AboveCommentsTemplate = aboveCommentsTemplate; 
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
		}

        [ExcludeFromCodeCoverage]
		private RSPrettyPrinter() : base(null) { }

        static RSPrettyPrinter instance; 
        [ExcludeFromCodeCoverage]
        public static RSPrettyPrinter Instance
        {
            get
            {
                var current = instance;
                if (current == null)
                {
                    var created = new RSPrettyPrinter();
                    // When two threads race here, CompareExchange stores only the first printer;
                    // the other thread gets that stored printer back and drops its own, so all
                    // callers share one object.
                    current = Interlocked.CompareExchange(ref instance, created, null) ?? created;
                }
                return current;
            }
        }

        [ExcludeFromCodeCoverage]
        internal static void Reset() { if (instance != null) instance.ResetSetup(); }

        /// <summary>
        /// Reading RSLanguageServices.InitToken here touches that class's static state whenever
        /// this type's statics are initialized.
        /// </summary>
        static readonly Nil InitToken = RSLanguageServices.InitToken;
	}

    public class RSPrettyPrinterDelegateProvider : RSDelegateProvider<PrettyPrinterContext>
	{
        [ExcludeFromCodeCoverage]
        public RSPrettyPrinterDelegateProvider()
        { }
	}
}
