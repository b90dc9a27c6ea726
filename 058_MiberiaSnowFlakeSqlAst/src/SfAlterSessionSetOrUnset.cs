/*
 * Abstract base from which SfAlterSessionSet derives. It adds no members and passes each
 * constructor form on to SfCompound, and the form that takes only a LocationInfo marks the node as
 * an error.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	public abstract class SfAlterSessionSetOrUnset : SfCompound
	{
		public const string NodeName = "AlterSessionSetOrUnset";

		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSetOrUnset(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSetOrUnset(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSetOrUnset(Sequence<PlainAtom> text)
			: base(text) { }

		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSetOrUnset(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSetOrUnset(PlainAtom node)
			: base(node) { }
	}
}
