/*
 * Declares the Python delegate provider typed to PrettyPrinterContext; it adds only an empty
 * public constructor to its generic base.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Python.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.Tools.PrettyPrinter
{
	public class PyPrettyPrinterDelegateProvider : PyDelegateProvider<PrettyPrinterContext>
	{
		[ExcludeFromCodeCoverage]
		public PyPrettyPrinterDelegateProvider()
		{
		}
	}
}
