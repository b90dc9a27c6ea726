using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Base for all AST type that represents the HierarchicalQueryClauseItem grammar rule.
	/// </summary>
	public abstract class SqlHierarchicalQueryClauseItem : SqlCompound
	{
		/// <summary>
		/// Name for the HierarchicalQueryClauseItem node used in grammars.
		/// </summary>
		public const string NodeName = "HierarchicalQueryClauseItem";

		/// <summary>
		/// Abstract base shared by CONNECT BY and START WITH items. Its constructors only forward
		/// to SqlCompound, so that each subclass can pick the matching base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlHierarchicalQueryClauseItem(int __filler)
		:
			base(0)
		{}

		[ExcludeFromCodeCoverage]
		protected SqlHierarchicalQueryClauseItem(ref LocationInfo locationInfo, bool isError)
		:
			base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected SqlHierarchicalQueryClauseItem(Sequence<PlainAtom> text)
		:
			base(text)
		{
		}

		/// <summary>
		/// Calls the error-node form of the base constructor (isError true), used when parsing
		/// fails at a known location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlHierarchicalQueryClauseItem(ref LocationInfo locationInfo)
		:
			base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlHierarchicalQueryClauseItem(PlainAtom node)
		:
			base(node)
		{
		}

			}
}
