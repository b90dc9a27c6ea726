/*
 * Reuses the shared simple-SET preprocessing and supplies only the FMTONLY option name.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlSetFmtOnlyPreprocess : TSqlSimpleSetStatementPreprocess
	{
		protected override string Option => "FMTONLY";
	}
}
