/*
 * Serves as the abstract base for mismatch values such as OraMissingData and OraTypeError, adding
 * only a node name and constructors that forward to OraCompound.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	public abstract class OraOnMismatchValue : OraCompound
	{
		[ExcludeFromCodeCoverage]
		protected OraOnMismatchValue(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraOnMismatchValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraOnMismatchValue(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Unlike the location constructor that takes isError, this one always marks the node as an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraOnMismatchValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraOnMismatchValue(PlainAtom node) : base(node)
		{
		}

		public const string NodeName = "OnMismatchValue";
	}
}
