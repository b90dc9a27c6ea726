/*
 * Abstract base for DB2 tablespace body option nodes; it declares no children of its own, and each
 * constructor passes its arguments straight to Db2Compound.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	public abstract class Db2TablespaceBodyOption :
			Db2Compound
	{
		public const string NodeName = "TablespaceBodyOption";

		#region AST Necessities

		[ExcludeFromCodeCoverage]
		protected Db2TablespaceBodyOption(int __filler)
			:	base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2TablespaceBodyOption(ref LocationInfo locationInfo, bool isError)
			:	base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2TablespaceBodyOption(Sequence<PlainAtom> text)
			:	base(text)
		{
		}

		/// <summary>
		/// Always sets isError to true; the two-argument overload lets the caller choose the flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2TablespaceBodyOption(ref LocationInfo locationInfo)
			:	base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2TablespaceBodyOption(PlainAtom node)
			:	base(node)
		{
		}

		#endregion
	}
}
