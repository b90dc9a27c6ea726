/*
 * Abstract base for partition body nodes; it holds no children and only forwards each constructor
 * form to BQCompound, so subclasses can make valid, error and raw-text nodes.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

namespace Miberia.BQ.Sql.Ast
{
	public abstract class BQPartitionBody : BQCompound 
	{
		 
    	 
    	public const string NodeName = "PartitionBody";

        [ExcludeFromCodeCoverage]
		protected BQPartitionBody(int __filler) : base(0)
		{
		}

        [ExcludeFromCodeCoverage]
		protected BQPartitionBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

        [ExcludeFromCodeCoverage]
		protected BQPartitionBody(Sequence<PlainAtom> text) : base(text)
		{
		}

        [ExcludeFromCodeCoverage]
		protected BQPartitionBody(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}

        [ExcludeFromCodeCoverage]
		protected BQPartitionBody(PlainAtom node) : base(node)
		{
		}
	}
}
