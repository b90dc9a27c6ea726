/*
 * Declares an internal class whose only member is a private long constant named uniqueKey.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
	internal class OraAlterEditionableOrNonEditionableOption {
		const long uniqueKey = 638441145207079330L;
	}
}
