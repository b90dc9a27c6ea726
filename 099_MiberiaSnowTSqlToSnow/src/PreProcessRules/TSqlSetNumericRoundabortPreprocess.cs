/*
 * Reuses the shared simple-SET preprocessing and supplies only the NUMERIC_ROUNDABORT option name.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlSetNumericRoundabortPreprocess : TSqlSimpleSetStatementPreprocess
	{
		protected override string Option => "NUMERIC_ROUNDABORT";
	}
}
