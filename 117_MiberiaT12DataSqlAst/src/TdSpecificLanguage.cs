/*
 * Defines a syntax-tree node that names a routine's language through a single keyword slot, and
 * reports the routine as out of scope when that keyword is not SQL. Its constructors follow the
 * same pattern as the other nodes: the internal overloads validate the keyword against null, the
 * protected overloads assign it, and the error overloads leave it null. The serializer writes and
 * reads the one child. Unlike nodes whose builders hold child nodes, this Builder stores only the
 * keyword's enum kind. Copy turns a supplied kind into a fresh keyword node through TdEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	///		<para> Specific language ... </para>
	///		<para> Start 'LanguageNameKeyword' finish 'LanguageNameKeyword' </para>
	/// </summary>
	public class TdSpecificLanguage : SqlLanguageName, ISqlOutOfScopeFlagger
	{
		/// <summary>Slot 'Languague'</summary>
		public readonly TdLanguageNameKeyword Languague;
		/// <summary>NodeName corresponding to this class</summary>
		public const string NodeName = "SpecificLanguage";

        /// <summary>
        /// Any language keyword other than SQL flags the routine as out of scope. Error nodes have
        /// a null Languague and are not flagged.
        /// </summary>
        public bool IsOutOfScope => Languague != null && Languague.Kind != Keyword.SQL;

		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so a null keyword throws
		/// before the object is initialised.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSpecificLanguage(TdLanguageNameKeyword languague) :
			this(MemberValidation(languague) ? languague : null, 0) {
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdLanguageNameKeyword languague) {
			// With a single member, the only message possible names "Languague".
			string param = (
				languague == null ? "Languague" :
                 null);
			if (param != null) {
				throw new System.ArgumentNullException(param, "TdSpecificLanguage must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Constructors read this field so that its initializer, which pulls
		/// TdLanguageServices.InitToken, has run first.
		/// </summary>
		static readonly Nil InitToken = TdLanguageServices.InitToken;

		/// <summary>
		/// The int argument only selects this overload; it skips validation and serves both the
		/// validated constructor and CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSpecificLanguage(TdLanguageNameKeyword languague, int __filler) : base(0) {
			_ = InitToken;
			Languague = languague;
		}

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal TdSpecificLanguage(TdLanguageNameKeyword languague, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(languague) ? languague : null) {
		}

		[ExcludeFromCodeCoverage]
		protected TdSpecificLanguage(ref LocationInfo locationInfo, TdLanguageNameKeyword languague) : base(ref locationInfo, false) {
			_ = InitToken;
			Languague = languague;
		}

		/// <summary>
		/// Error-node constructors leave Languague null, which is why IsOutOfScope tests for null
		/// first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSpecificLanguage(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdSpecificLanguage(Sequence<PlainAtom> text) : base(text) {
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdSpecificLanguage(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdSpecificLanguage(PlainAtom node) : base(node) {
			_ = InitToken;
		}

		#endregion // Constructors

		[ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.SpecificLanguage;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) {
				return slot.Fill(Languague);
			}
			throw new System.ArgumentException("Index out of bounds");

		}

		[ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;



		#region Factory methods

		/// <summary>
		/// Built on first access to Factory and reused afterwards.
		/// </summary>
		static NodeFactory factory = null;
		[ExcludeFromCodeCoverage]
		public static new Factory<TdSpecificLanguage, Builder> Factory => 
			factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<TdSpecificLanguage, Builder> {
			protected override TdSpecificLanguage CreateErrorNode(ref LocationInfo location) =>
				new(ref location);

			protected override TdSpecificLanguage CreateErrorNode(Sequence<PlainAtom> text) =>
				new(text);

			public override Builder CreateBuilder(TdSpecificLanguage node) =>
				new Builder(node);
		}
		#endregion // Factory methods


		

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdSpecificLanguage> {

			/// <summary>
			/// Fixed key that lets the serialization framework pair stored records with this
			/// serializer.
			/// </summary>
			const long uniqueKey = 639276723623472034L;

			public override long Key => uniqueKey;

			protected override void WriteChildren(TdSpecificLanguage node, SerializerContext ctx) {
				ctx.Write(node.Languague);
			}

			protected override TdSpecificLanguage CreateObject(SerializerContext ctx) {
				// Reads the one child written by WriteChildren and casts it to a language keyword
				// node, without a null check.
				return new TdSpecificLanguage(
					(TdLanguageNameKeyword) ctx.Read(), 0);
			}
		}

		// END Node Serialization code

		#region Copy template

		[ExcludeFromCodeCoverage]
		public TdSpecificLanguage Copy(
			LanguageNameKeyword? languague = null,
			ICopyTrackerTokenSource trackerTokenSource = null) {

			// With no argument the existing keyword node is reused; given a kind such as
			// Keyword.SQL, a new keyword node is emitted for it, with default as the second
			// argument.
			TdSpecificLanguage copy = TdEmit.Instance.CreateSpecificLanguage(
				languague == null ? Languague : TdEmit.Instance.LanguageNameKeyword(languague.Value, default));

			// Links the copy to this node using the optional token source.
			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		#endregion // Copy submethods

        #region Replace template

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the keyword before a new node is created.
            return TdEmit.Instance.CreateSpecificLanguage(
                ctx.Apply(Languague));
        }
        #endregion // Replace template
        #region LanguageServices template

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        #endregion // LanguageServices template
        #region Builder

        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdSpecificLanguage> {

			/// <summary>
			/// Holds the enum kind rather than a node, so this builder offers no sub-builder or
			/// slot proxy for the keyword.
			/// </summary>
			LanguageNameKeyword languague;

			public Builder(TdSpecificLanguage origin = null) : base(origin) {
				if (origin != null) {
					// The origin's keyword kind is cast to LanguageNameKeyword so the builder
					// starts with the same language.
					this.languague = (LanguageNameKeyword) origin.Languague.Kind;
				}
			}

			public override int TypeId => TdConstants.SpecificLanguage;
			public LanguageNameKeyword Languague {
				get => languague;
				set {
					var _origin = this.Origin;
					this.languague = value;
					// Marks the builder as changed after the new kind is stored.
					SetModified();
				}
			}

			protected override TdSpecificLanguage BuildImpl() {
				// The kind is always passed to Copy as a non-null value, so building from an
				// origin always emits a new keyword node, even when the kind is unchanged.
				if (this.Origin != null)
				{
					return Origin.Copy(
						new LanguageNameKeyword?(languague),
						CopyTrackerToken);
				}

				try {
					// Without an origin, the node is emitted from the stored kind and the
					// builder's comments.
					return TdEmit.Instance.SpecificLanguage(
						languague,
						Comments);
				} catch (System.ArgumentNullException e) {
					// An ArgumentNullException from emission is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion // Builder		
	}
}
