/*
 * Declares the three read-only members of the exceptions clause node: a leading keyword, a second
 * keyword and a table name. The OraExceptionsClause constructors assign them, and they are never
 * reassigned afterward.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	#region Productions/Members/Keywords
	public partial class OraExceptionsClause
	{
		public readonly OraKeyword Exceptions;
		public readonly SqlKeyword Into;
		public readonly SqlName TableName;
	}
	#endregion
	#region Productions/Members/OrderedMembersChains

	#endregion
	#region Tokens

	#endregion
	#region Productions
	#region UnitaryNodes

	#endregion
	#region Sequences

	#endregion
	#region Enums

	#endregion
	#region ChoiceNodes

	#endregion
	#region Abstract Classes
	#endregion
	#endregion
	#region CompilationUnit
	#endregion
}
