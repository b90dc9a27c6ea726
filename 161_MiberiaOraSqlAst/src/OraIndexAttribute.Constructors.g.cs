using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Miberia.Ora.Sql.Ast
{

	/// <summary>
	/// Abstract base for index attribute nodes; it declares no children of its own.
	/// </summary>
	public abstract partial class OraIndexAttribute : OraClause
	{
		#region Members

		public const string NodeName = "IndexAttribute";
		
		#endregion
		#region Constructors
		/// <summary>
		/// The argument only selects this overload and carries no value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraIndexAttribute(int __filler)
			: base(0) {
		}

		/// <summary>
		/// The flag is passed on unchanged, so subclasses choose whether the node is marked as an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraIndexAttribute(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		/// <summary>
		/// Explicit error constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraIndexAttribute(Sequence<PlainAtom> text)
            : base(text) {
		}

		/// <summary>
		/// Partial initialization constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraIndexAttribute(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}

		/// <summary>
		/// Builds the node from a single plain atom, passed on to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraIndexAttribute(PlainAtom node)
			: base(node) {
		}
		
		#endregion
		#region Accessors

		#endregion
	}
}
