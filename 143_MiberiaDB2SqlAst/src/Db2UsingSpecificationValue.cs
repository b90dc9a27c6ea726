/*
 * Abstract base for the value carried in a USING specification, of which Db2UsingStogroup is one
 * subtype. It adds no members and only forwards each constructor form to Db2Compound.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Db2UsingSpecificationValue
	/// </summary>
	public abstract class Db2UsingSpecificationValue : Db2Compound {
		public const string NodeName = "UsingSpecificationValue";
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingSpecificationValue(int __filler) : base(0) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingSpecificationValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingSpecificationValue(Sequence<PlainAtom> text) : base(text) {
		}
		/// <summary>
		/// Passes true as the error flag, so nodes made this way are error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingSpecificationValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingSpecificationValue(PlainAtom node) : base(node) {
		}
	}
}
