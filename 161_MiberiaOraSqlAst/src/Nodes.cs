using System.Collections.Immutable;

using Zenletia.Common.AST;

using Zenletia.Common.Serialization;

using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Contains definitions and constants for OraSubpartitionTemplate.
	/// </summary>
	public partial class OraSubpartitionTemplate
	{
		/// <summary>
		/// The name of this nodeType: "SubpartitionTemplate".
		/// </summary>
		public const string NodeName = "SubpartitionTemplate";
	}

	/// <summary>
	/// Contains definitions and constants for OraSubpartsSequence.
	/// </summary>
	public partial class OraSubpartsSequence
	{
		/// <summary>
		/// The name of this nodeType: "SubpartsSequence".
		/// </summary>
		public const string NodeName = "SubpartsSequence";

	}

	/// <summary>
	/// Contains definitions and constants for OraTableSubpartitioningClause.
	/// </summary>
	public partial class OraTableSubpartitioningClause
	{
		/// <summary>
		/// The name of this nodeType: "TableSubpartitioningClause".
		/// </summary>
		public const string NodeName = "TableSubpartitioningClause";

	}
}
