using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Abstract base for the USING source of a MERGE. It adds no children, and each concrete source
	/// defines its own slots.
	/// </summary>
	public abstract class SqlMergeUsing : SqlCompound
	{
		public const string NodeName = "MergeUsing";

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUsing"/> class.
		/// Use only for manually creating constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeUsing(int __filler)
			: base(0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUsing"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeUsing(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUsing"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeUsing(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUsing"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeUsing(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUsing"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeUsing(PlainAtom node)
			: base(node) { }
	}
}
