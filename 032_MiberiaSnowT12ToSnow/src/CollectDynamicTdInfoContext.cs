using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using static Miberia.Snow.Common.Decorations;

namespace Miberia.Snow.T12ToSnow
{
	/// <summary>
	/// Adds nothing over the base context but gives this conversion its own context type.
	/// </summary>
	public class CollectDynamicTdInfoContext : CollectDynamicSqlInfoContext

	{
		// This project does not require additional definitions
		public CollectDynamicTdInfoContext() : base()
		{ }
	}
}
