// Added: the first commit holds only the declared half of this node class (marked for a code generator
// with [Compound]); the generated half (its constructors) is not in it. Written in the form of the other
// abstract node bases.
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
	public abstract partial class SqlMergeInsertBaseBody
	{
		[ExcludeFromCodeCoverage]
		protected SqlMergeInsertBaseBody(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlMergeInsertBaseBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlMergeInsertBaseBody(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlMergeInsertBaseBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlMergeInsertBaseBody(PlainAtom node) : base(node)
		{
		}
	}
}
