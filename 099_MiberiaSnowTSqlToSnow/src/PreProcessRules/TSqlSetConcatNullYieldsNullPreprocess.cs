/*
 * Reuses the shared simple-SET preprocessing, supplying only the CONCAT_NULL_YIELDS_NULL option
 * name it matches.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlSetConcatNullYieldsNullPreprocess : TSqlSimpleSetStatementPreprocess
	{
		protected override string Option => "CONCAT_NULL_YIELDS_NULL";
	}
}
