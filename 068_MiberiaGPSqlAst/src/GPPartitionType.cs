/*
 * Abstract base for partition-type nodes. It supplies only protected constructors that forward to
 * GPCompound: a plain one, located ones with or without an error flag, and error forms built from
 * text or a single atom. It adds no children, slots or builder of its own.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast {
	public abstract class GPPartitionType: GPCompound {
        public const string NodeName = "PartitionType";
        [ExcludeFromCodeCoverage]
        protected GPPartitionType
            (
            int __filler 
            )
            : base (0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPPartitionType
			(
			ref LocationInfo locationInfo,
			bool isError
			)
			:
			base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPPartitionType(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPPartitionType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected GPPartitionType(PlainAtom node)
			: base(node)
		{ }
	}
}
