/*
 * Declares the abstract base type for the items of an ORDER BY column sequence. It adds no
 * children and only forwards each construction form, including the error and raw-text forms, to
 * the compound base.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST {
	public abstract class SqlOrderByValue : SqlCompound {
		#region Members

		public const string NodeName = "OrderByValue";
		#endregion // Members

		#region Constructors and Factory

		/// <summary>
		/// The int argument is ignored, and the base always receives 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOrderByValue(int __filler) : base(0) {
		}

		/// <summary>
		/// isError is forwarded unchanged, unlike the location-only form, which always passes true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOrderByValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOrderByValue(Sequence<PlainAtom> text) : base(text) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOrderByValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOrderByValue(PlainAtom node) : base(node) {
		}
		#endregion
	}
}
