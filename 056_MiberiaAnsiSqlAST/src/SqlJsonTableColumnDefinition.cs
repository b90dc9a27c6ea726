/*
 * Abstract syntax-tree node base with no children of its own, offering the constructor shapes the
 * concrete nodes use and passing each one straight to SqlCompound.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
	public abstract class SqlJsonTableColumnDefinition : SqlCompound
	{
		public const string NodeName = "JsonTableColumnDefinition";
			[ExcludeFromCodeCoverage]
		protected SqlJsonTableColumnDefinition(int __filler)
			: base(0)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected SqlJsonTableColumnDefinition(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected SqlJsonTableColumnDefinition(Sequence<PlainAtom> text) : base(text)
		{
		}
	
		/// <summary>
		/// Passes isError true to the base, so a node built here is an error node at the given
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlJsonTableColumnDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected SqlJsonTableColumnDefinition(PlainAtom node) : base(node)
		{
		}
	}
}
