/*
 * Abstract base for the query part of a view definition, tagged with the grammar rule `AS
 * query_expr`. It holds no children and only forwards plain, located, error and raw-text
 * constructors to SqlCompound for subclasses.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	[Category("DDL Content", true, false)]
	[GrammarElement("AS query_expr", true, false)]
	public abstract class SqlViewQuery : SqlCompound
	{
		public const string NodeName = nameof(SqlConstants.ViewQuery);

		#region Construction and Factory

		[ExcludeFromCodeCoverage]
		protected SqlViewQuery(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlViewQuery(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlViewQuery(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// With only a location, the node is always built as an error (isError true).
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlViewQuery(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlViewQuery(PlainAtom node)
			: base(node)
		{ }
		#endregion

	}
}
