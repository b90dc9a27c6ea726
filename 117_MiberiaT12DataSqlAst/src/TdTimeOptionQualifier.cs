using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast {
	/// <summary>
	/// Qualifier of a time option.
	/// </summary>
    public abstract class TdTimeOptionQualifier : SqlSelectBodyClause {
		public const string NodeName = "TimeOptionQualifier";

		#region Internals
		/// <summary>
		/// Reading TdLanguageServices.InitToken in the static constructor forces that type to
		/// initialize before any qualifier is created.
		/// </summary>
		private static readonly Nil InitToken;

		static TdTimeOptionQualifier() {
			InitToken = TdLanguageServices.InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TdTimeOptionQualifier"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeOptionQualifier(int __filler) : base(0) {
			// Touching InitToken makes every constructor run the static constructor first,
			// whichever overload a subclass calls.
			var _ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TdTimeOptionQualifier"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeOptionQualifier(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			var _ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TdTimeOptionQualifier"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeOptionQualifier(Sequence<PlainAtom> text) : base(text) {
			var _ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TdTimeOptionQualifier"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeOptionQualifier(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			var _ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TdTimeOptionQualifier"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeOptionQualifier(PlainAtom node) : base(node) {
			var _ = InitToken;
		}

		/// <summary>
		/// Gets a <see cref="LanguageServices"/> instance associated with the SQL language.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;
		#endregion
	}
}
