/*
 * Abstract base for column storage directives that share a Column keyword and an encoding. Its
 * public Copy is non-virtual and dispatches to an abstract per-subclass copy method, so callers
 * can replace the encoding without knowing the concrete node type. Every constructor touches a
 * static token so that language-service initialization has run before any node exists.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.GP.Sql.Ast
{
	/// <summary>
	/// GPColumnReferenceStorageDirective ::= Column GPEncoding
	/// </summary>
	public abstract class GPColumnReferenceStorageDirective : SqlTableElement
	{
        /// <summary>
        /// The <see cref="AstNode" />type of this <see cref="AstNode" />, which is ColumnReferenceStorageDirective.
        /// </summary>
        public const string NodeName = "ColumnReferenceStorageDirective";
        /// <summary>
        /// Reading this field in each constructor forces this class's static initializer, and with
        /// it the read of GPLanguageServices.InitToken, to run first.
        /// </summary>
        private static readonly Nil InitToken = GPLanguageServices.InitToken; 

		public readonly SqlKeyword Column;
		public readonly GPEncoding Encoding;

        /// <summary>
        /// Creates a copy of this instance, optionally overriding member values. 
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected abstract GPColumnReferenceStorageDirective CopyColumnReferenceStorageDirective(GPEncoding encoding, ICopyTrackerTokenSource trackerTokenSource); 
        /// <summary>
        /// A null encoding keeps the existing one; the concrete subclass decides which other
        /// members survive.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public GPColumnReferenceStorageDirective Copy(GPEncoding encoding = default, ICopyTrackerTokenSource trackerTokenSource = default) => 
			this.CopyColumnReferenceStorageDirective(encoding, trackerTokenSource);

		#region Constructors

		/// <summary>
		/// Unvalidated constructor used by subclasses; the int parameter only distinguishes the
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPColumnReferenceStorageDirective(SqlKeyword column, GPEncoding encoding, int __filler) : base(0) {
			_ = InitToken;
			this.Column = column;
			this.Encoding = encoding;
		}

		[ExcludeFromCodeCoverage]
		protected GPColumnReferenceStorageDirective(ref LocationInfo locationInfo, SqlKeyword column, GPEncoding encoding) : base(ref locationInfo, false) {
			_ = InitToken;
			this.Column = column;
			this.Encoding = encoding;
		}

		/// <summary>
		/// Error-node constructors leave Column and Encoding null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPColumnReferenceStorageDirective(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{ _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected GPColumnReferenceStorageDirective(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

		/// <summary>
		/// Always marks the node as an error by passing true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPColumnReferenceStorageDirective(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected GPColumnReferenceStorageDirective(PlainAtom node) : base(node) { _ = InitToken; }
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Binds every directive node to the GP language services.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public override LanguageServices Services => GPLanguageServices.Instance;
		#endregion Properties 
	}
}
