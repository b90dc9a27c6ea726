/*
 * Abstract base for the items held in the Elements sequence of Db2UsingStogroup. It adds no
 * members and forwards each constructor form to Db2Compound.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Db2UsingStogroupElement
	/// </summary>
	public abstract class Db2UsingStogroupElement : Db2Compound {
		public const string NodeName = "UsingStogroupElement";
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingStogroupElement(int __filler) : base(0) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingStogroupElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingStogroupElement(Sequence<PlainAtom> text) : base(text) {
		}
		/// <summary>
		/// Passes true as the error flag, so nodes built from only a location are error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingStogroupElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingStogroupElement(PlainAtom node) : base(node) {
		}
	}
}
