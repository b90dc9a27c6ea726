// Added: the PowerCenter AST's pretty printer that InfPcLanguageServices names but the first commit does not
// hold; written after the DTSX AST's DtsxPrettyPrinter (037).
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Threading;
using Zenletia.Common.Tools.PrettyPrinter;

using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.InfPc.Tools.PrettyPrinter
{
    /// <summary>
    /// Exported through MEF so the pretty printer for this language can be found by discovery.
    /// </summary>
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class InfPcPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        static readonly Zenletia.Common.Nil InitToken = InfPcLanguageServices.InitToken;

        // This is a Singleton
        static InfPcPrettyPrinter instance = null;
        public override string Language => "InfPc";
        protected override void SetupContext(PrettyPrinterContext ctx)
        {
        }

        [ExcludeFromCodeCoverage]
        private InfPcPrettyPrinter() : base(null) { }

        /// <summary>
        /// CompareExchange keeps the first instance stored; if another thread won the race, its
        /// instance is returned and the extra one is dropped.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static InfPcPrettyPrinter Instance => instance ?? Interlocked.CompareExchange(ref instance, new InfPcPrettyPrinter(), null) ?? instance;

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Does nothing when no instance has been created yet.
            instance?.ResetSetup();
        }
    }
}
