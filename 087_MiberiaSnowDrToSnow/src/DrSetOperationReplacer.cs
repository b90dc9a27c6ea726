/*
 * Registers set-operation nodes in the Dr->Snow export set, relying entirely on the behaviour
 * inherited from its base delegate.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.DrToSnow
{
	[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
	public class DrSetOperationReplacer : TopLevelQueryReplaceAstDelegate<SqlSetOperation, SqlSetOperation, ToSnowContext>
	{
		public DrSetOperationReplacer()
		{
		}
	}
}
