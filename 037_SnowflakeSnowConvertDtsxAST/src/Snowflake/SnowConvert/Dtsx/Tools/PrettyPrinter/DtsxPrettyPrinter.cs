/*
 * Dtsx pretty printer exported through MEF as a lazily created singleton; it sets up no context of
 * its own and passes null to its base.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Threading;
using Zenletia.Common.Tools.PrettyPrinter;

using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.Dtsx.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class DtsxPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        static readonly Zenletia.Common.Nil InitToken = DtsxLanguageServices.InitToken;

        // This is a Singleton
        static DtsxPrettyPrinter instance = null;
        public override string Language => "Dtsx";
        protected override void SetupContext(PrettyPrinterContext ctx)
        {
        }

        [ExcludeFromCodeCoverage]
        private DtsxPrettyPrinter() : base(null) { }

        [ExcludeFromCodeCoverage]
        public static DtsxPrettyPrinter Instance => instance ?? Interlocked.CompareExchange(ref instance, new DtsxPrettyPrinter(), null) ?? instance;

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            instance?.ResetSetup();
        }
    }
}
