/*
 * Abstract base for the referential-action node kinds in the SQL syntax tree; it declares no
 * children and only forwards each constructor form to SqlCompound, so subclasses can build normal,
 * located, error or text-backed nodes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Represents the ReferentialAction nonterminal.
	/// </summary>
	public abstract class SqlReferentialAction : SqlCompound
	{
		public const string NodeName = "ReferentialAction";

		[ExcludeFromCodeCoverage]
		protected SqlReferentialAction(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlReferentialAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlReferentialAction(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// A location on its own yields an error node, since isError is passed as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlReferentialAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlReferentialAction(PlainAtom node) : base(node)
		{
		}
	}
}
