namespace Miberia.DB2.Sql.Tools.PrettyPrinter
{
    using Zenletia.Common.Tools.PrettyPrinter;
    using Miberia.DB2.Sql.Ast;
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// Base provider of printer delegates for every grammar construct
    /// </summary>
    public class Db2PrettyPrinterDelegateProvider : Db2DelegateProvider<PrettyPrinterContext>
    {
        /// <summary>
        /// Parameterless constructor that adds nothing to the base provider; it exists so the type
        /// can be created without arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2PrettyPrinterDelegateProvider() { }
    }
}
