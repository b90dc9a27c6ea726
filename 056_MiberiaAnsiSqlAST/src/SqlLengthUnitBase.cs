/*
 * Declares the abstract base for length-unit nodes. It holds no members of its own and forwards
 * each constructor form to SqlCompound, leaving children, slots and serialization to subclasses
 * such as SqlLengthUnit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	public abstract class SqlLengthUnitBase : SqlCompound
	{
		public const string NodeName = "LengthUnitBase";

		[ExcludeFromCodeCoverage]
		protected SqlLengthUnitBase(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlLengthUnitBase(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected SqlLengthUnitBase(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// This location-only form always marks the node as an error by passing true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlLengthUnitBase(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected SqlLengthUnitBase(PlainAtom node)
			: base(node) { }
	}
}
