using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.Dsx.Tools.PrettyPrinter {
    /// <summary>
    /// Provider for the Dsx language delegates designed to work with the dsx <see cref="PrettyPrinterContext"/>
    /// </summary>
    public class DsxPrettyPrinterDelegateProvider : DsxDelegateProvider<PrettyPrinterContext> {
        /// <summary>
        /// Parameterless public constructor so plugin discovery can create the provider; it adds
        /// nothing beyond the base delegate provider.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DsxPrettyPrinterDelegateProvider() : base() {}
    }
}
