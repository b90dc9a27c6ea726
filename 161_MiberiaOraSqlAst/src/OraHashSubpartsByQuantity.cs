/*
 * Abstract base for the forms a hash-subpartition-by-quantity node can take; it holds no children
 * and only passes construction, error-node and text-node arguments on to OraCompound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public abstract class OraHashSubpartsByQuantity : OraCompound
	{
		public const string NodeName = "HashSubpartsByQuantity";

		/// <summary>
		/// The filler argument only tells the normal constructor apart from the error-node
		/// overloads; the base is always given 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraHashSubpartsByQuantity(int __filler) : base(0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraHashSubpartsByQuantity(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraHashSubpartsByQuantity(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraHashSubpartsByQuantity(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraHashSubpartsByQuantity(PlainAtom node) : base(node)
		{
		}
	}
}
