/*
 * Abstract base for table compression option nodes. It adds no children and only forwards each
 * constructor form to OraCompound, so a subclass such as OraTableCompressionBasicAdvanced can
 * build valid, error or text-based nodes.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	
	public abstract class OraTableCompressionOption : OraCompound	
{
		public const string NodeName = "TableCompressionOption";
		
		[ExcludeFromCodeCoverage]
		protected OraTableCompressionOption(int __filler) : base(0) { }

		[ExcludeFromCodeCoverage]
		protected OraTableCompressionOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected OraTableCompressionOption(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Always produces an error node, because isError is fixed to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTableCompressionOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true ) {}
		
		[ExcludeFromCodeCoverage]
		protected OraTableCompressionOption(PlainAtom node) : base(node) {}

	}
}
