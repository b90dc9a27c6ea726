/*
 * Maps Netezza Nvarchar2 and Nvarchar to the Varchar alias. Because it is exported as a "Nz->Snow"
 * ITypeReplaceDelegate, NzDataTypeMapper receives it through its contract-scoped import.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Netezza.Sql.Ast;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.NzToSnow.DataTypes
{
	[Export("Nz->Snow", typeof(ITypeReplaceDelegate))]
	public class NzSimpleDataTypeReplacer : TypeReplaceDelegate
	{
		protected override IDictionary<SqlType, SqlTypeAlias> Mappings { get; } =
			System.Collections.Immutable.ImmutableDictionary.Create<SqlType, SqlTypeAlias>()
				.Add(NzsSqlType.Nvarchar2, SqlTypeAlias.Varchar)
				.Add(NzsSqlType.Nvarchar, SqlTypeAlias.Varchar);
	}
}
