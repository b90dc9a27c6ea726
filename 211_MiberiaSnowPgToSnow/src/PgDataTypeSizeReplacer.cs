/*
 * Drops a data type's size specification when its precision argument is MAX, for the GP, Nz, Pg
 * and RS conversions. The base remove-node replacer does the removal, and this class only decides
 * which nodes qualify.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Atom = Zenletia.Common.AST.Atom;
using BaseRemoveNodeReplacer = Miberia.Snow.Common.BaseRemoveNodeReplacer<Miberia.AnsiSql.AST.SqlDataTypeSize, Miberia.Snow.PgToSnow.PgToSnowContext>;

namespace Miberia.Snow.PgToSnow
{
	/// <summary>
	/// Removes the size specification of a data type when its precision is MAX.
	/// </summary>
	[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
	[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
	[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
	[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
	public class PgDataTypeSizeReplacer : BaseRemoveNodeReplacer
	{
		protected override bool IsApplicable(Miberia.AnsiSql.AST.SqlDataTypeSize node, PgToSnowContext context)
		{
			// Only the precision argument is checked: a size of (MAX) matches, while a numeric
			// precision such as (10) leaves the node untouched.
			var firstArgument = node.Precision.Value;
			return firstArgument is Miberia.AnsiSql.AST.SqlMaxArgument;
		}
	}
}
