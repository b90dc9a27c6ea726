using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Json;
using Miberia.Snow.Constants;
using Miberia.AnsiSql.SymbolTable;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.T12ToSnow;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;

namespace Miberia.Snow.T12ToSnow
{
	/// <summary>
	/// Per-node state kept while a JSON_TABLE call is rewritten.
	/// </summary>
	public struct TdJsonTableFunctionLocalContext
	{
		/// <summary>
		/// Valid second column, flag if the second column to add is not valid
		/// </summary>
		public bool IsValidSecondColumn { get; set; }

		/// <summary>
		/// Missing semantic information, flag if the Context Navigation was missing
		/// </summary>
		public bool MissingSemanticInformation { get; set; }

		/// <summary>
		/// The first column of the JsonTable output expression
		/// </summary>
		public SqlExpr JsonColumn { get; set; }
	}
}
