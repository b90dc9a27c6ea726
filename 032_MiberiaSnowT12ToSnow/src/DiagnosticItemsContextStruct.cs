using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
	/// <summary>
	/// Stores diagnostics information found during the transformation of any AST
	/// </summary>
	public struct DiagnosticItemsContextStruct
	{
		/// <summary>
		/// Gets or sets the list of diagnostic items
		/// </summary>
		public List<SqlInformationItem> DiagnosticItems { get; set; }

		/// <summary>
		/// Gets or sets the hash set of row count items
		/// </summary>
		public HashSet<SqlInformationItem> RowCountItems { get; set; }
	}
}
