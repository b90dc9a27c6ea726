/*
 * Specializes the T-SQL script delegate provider for PrettyPrinterContext, adding only a public
 * parameterless constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Transact.Script.Ast;

namespace Miberia.Transact.Script.Tools.PrettyPrinter
{
    public class TSqlsPrettyPrinterDelegateProvider : TSqlsDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public TSqlsPrettyPrinterDelegateProvider()
        {
        }
    }
}
