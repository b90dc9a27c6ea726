/*
 * Abstract base for view-option nodes in the ANSI SQL syntax tree. It adds no members and only
 * forwards each constructor form (plain, located, error and raw-text) to SqlCompound.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	public abstract class SqlViewOption : SqlCompound, ISqlViewOption
	{
		public const string NodeName = nameof(SqlConstants.ViewOption);

		#region Construction and Factory
		[ExcludeFromCodeCoverage]
		protected SqlViewOption(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlViewOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlViewOption(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Location-only form always builds an error node, because isError is passed as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlViewOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlViewOption(PlainAtom node)
			: base(node)
		{ }
		#endregion
	}
}
