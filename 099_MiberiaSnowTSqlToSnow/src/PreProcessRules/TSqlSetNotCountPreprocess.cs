using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlSetNotCountPreprocess : TSqlSimpleSetStatementPreprocess
	{
		protected override string Option => "NOCOUNT";
	}
}
