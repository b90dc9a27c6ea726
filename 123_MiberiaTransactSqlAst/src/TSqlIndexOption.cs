/*
 * Serves as the abstract base for T-SQL index option nodes. It declares no members of its own and
 * only forwards each constructor form to TSqlCompound, so that derived options can chain to it.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Language = Zenletia.Common.AST.LanguageServices;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast
{
	[ExcludeFromCodeCoverage()]
	public abstract class TSqlIndexOption : TSqlCompound, ITSqlAst
	{
		#region Public Fields

		public const string NodeName = "IndexOption";

		#endregion

		#region Constructors and Initializers

		// This first protected constructor is the one that is actually called by its children.
		protected TSqlIndexOption(int __filler)
			: base(0)
		{
		}

		protected TSqlIndexOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		// This public constructor is required for reflective construction.
		protected TSqlIndexOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always produces an error node, whatever the caller wants.
		/// </summary>
		protected TSqlIndexOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		protected TSqlIndexOption(PlainAtom node)
			: base(node)
		{
		}

		#endregion
	}
}
