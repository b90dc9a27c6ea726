using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Threading;
using GLG = Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.Dsx.Tools.PrettyPrinter {
    /// <summary>
    /// DSX pretty printer
    /// </summary>
    /// <preliminary/>
    [Export(typeof(GLG.PrettyPrinter))]
    public class DsxPrettyPrinter : GLG.PrettyPrinter
    {
        /// <summary>
        /// Ensures the static constructor of the parent class is called
        /// </summary>
        /// <remarks>
        /// See <see cref="Snowflake.SnowConvert.Dsx.AST.DsxLanguageServices.InitToken"/> for more
        /// details.
        /// </remarks>
        static readonly Zenletia.Common.Nil InitToken = DsxLanguageServices.InitToken;

        /// <inheritdoc/>
        public override string Language {get {return "DSX"; } }


        /// <inheritdoc/>
        protected override void SetupContext(GLG.PrettyPrinterContext ctx)
        {
        }
        
        /// <summary>
        /// Static instance of the pretty printer
        /// </summary>
        static DsxPrettyPrinter instance;
        /// <summary>
        /// Gets the instance of the pretty printer
        /// </summary>
        /// <returns>Instance of the pretty printer</returns>
        [ExcludeFromCodeCoverage]
        public static DsxPrettyPrinter Instance {
            // Reads the field once into a local so the null check and the return see the same
            // reference even if another thread publishes an instance in between.
            get {
                DsxPrettyPrinter current = instance;
                // Several threads may reach this branch at once and each build its own printer;
                // only the first to publish wins.
                if (current == null) {
                    DsxPrettyPrinter created = new DsxPrettyPrinter();
                    // CompareExchange stores the new printer only if the field is still null and
                    // returns the previous value; when that value is null this thread's printer
                    // was stored, so the coalesce returns it, otherwise the losing thread's
                    // printer is dropped and the stored one is used.
                    current = Interlocked.CompareExchange(ref instance, created, null) ?? created;
                }
                // Every caller gets the same published instance, even a thread whose own printer
                // was discarded.
                return current;
            }
        }
        /// <summary>
        /// Initializes <see cref="instance"/>, if it is not yet.
        /// Constructor call is necessary to have the delegates setup.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private DsxPrettyPrinter() : base(null) { }

        /// <summary>
        /// <para>PRIVATE when running.</para>
        /// Reset the environment.
        /// (For testing purposes only.)
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal static void Reset() {
            // Before the first use of Instance there is no printer and so no setup to reset, so
            // the call is skipped.
            if (instance != null)
                instance.ResetSetup();
        }
    }
}
