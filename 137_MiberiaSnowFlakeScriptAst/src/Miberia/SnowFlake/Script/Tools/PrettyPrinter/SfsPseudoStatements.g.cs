#pragma warning disable 1591
namespace Miberia.SnowFlake.Script.Tools.PrettyPrinter
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.PrettyPrinter;
    using Miberia.SnowFlake.Script.Ast;
    using _ = Zenletia.Common.Nil;
    
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class SfsPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        internal static readonly PrintOp[] OptNewLineOp = new[] { PrintOp.OptNewLine };
        private static readonly AstTemplate AboveCommentsTemplate = Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);
        private static readonly AstTemplate BelowCommentsTemplate = Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);
        private static readonly AstTemplate LeftCommentsTemplate = Template.NewSlot(null, null, new[] { PrintOp.OptSpace }, null, null, new[] { PrintOp.OptSpace }, null);
        private static readonly AstTemplate RightCommentsTemplate = Template.NewSlot(null, new[] { PrintOp.OptSpace }, null, null, null, new[] { PrintOp.OptSpace }, null);
        private static readonly _ InitToken = SfsLanguageServices.InitToken;
        private static SfsPrettyPrinter instance;

        public override string Language => "SnowFlakeScript";

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = (BaseSlotTemplate)AboveCommentsTemplate;
            ctx.LeftCommentsTemplate = (BaseSlotTemplate)LeftCommentsTemplate;
            ctx.RightCommentsTemplate = (BaseSlotTemplate)RightCommentsTemplate;
            ctx.BelowCommentsTemplate = (BaseSlotTemplate)BelowCommentsTemplate;
        }

        [ExcludeFromCodeCoverage]
        private SfsPrettyPrinter() : base(null)
        {
        }

        [ExcludeFromCodeCoverage]
        public static SfsPrettyPrinter Instance
        {
            get
            {
                var current = instance;
                if (current == null)
                {
                    var created = new SfsPrettyPrinter();
                    current = Interlocked.CompareExchange(ref instance, created, null) ?? created;
                }

                return current;
            }
        }

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            instance?.ResetSetup();
        }
    }
    
    public class SfsPrettyPrinterDelegateProvider : SfsDelegateProvider<Zenletia.Common.Tools.PrettyPrinter.PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public SfsPrettyPrinterDelegateProvider()
        {
        }
    }
}
