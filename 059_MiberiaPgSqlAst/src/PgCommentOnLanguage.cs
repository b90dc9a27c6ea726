/*
 * Models a PostgreSQL COMMENT ON LANGUAGE target, with an optional Procedural keyword, as an
 * immutable AST node. The public-facing constructors validate Language and ObjectName and then
 * chain to field-only constructors. Children keep a fixed order (Procedural, Language, ObjectName)
 * that GetSlot, the serializer and Replace all follow. Nodes are produced by PgEmit through Copy
 * or through the nested Builder, and GetCommentType renders the keyword phrase.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using Atom = Zenletia.Common.AST.Atom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgCommentOnLanguage: PgCompound, ISqlCommentType
	{		
		public readonly Option<PgKeyword> Procedural;
		public readonly PgKeyword Language;
		public readonly SqlName ObjectName;

		public const string NodeName = "CommentOnLanguage";
		
		public string GetCommentType() {
			// For example, if Procedural's text is "PROCEDURAL" and Language's text is "LANGUAGE",
			// the result is "PROCEDURAL LANGUAGE". A null or empty Procedural value yields just
			// "LANGUAGE".
			if(this.Procedural.Value == null ||  string.IsNullOrEmpty(this.Procedural.Value.Text) ){
				return this.Language.Text;
			};
			return this.Procedural.Value.Text +" "+ this.Language.Text;
		}

		/// <summary>
		/// Cached NodeFactory instance, created on the first read of Factory.
		/// </summary>
		private static new NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PgKeyword language, SqlName objectName) {
			// Procedural is optional, so only Language and then ObjectName are checked, and the
			// first null one is named.
			String memberName = language == null
				? "Language"
				: objectName == null
					? "ObjectName"
					: null;
			if (memberName != null) {
				throw new ArgumentNullException(memberName, "PgCommentOnLanguage must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Validation runs in the chained argument list, before the base constructor; it throws
		/// rather than returning false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCommentOnLanguage(Option<PgKeyword> procedural, PgKeyword language, SqlName objectName) : this(MemberValidation(language, objectName) ? procedural : default, language, objectName, 0) { }

		[ExcludeFromCodeCoverage]
		internal PgCommentOnLanguage(Option<PgKeyword> procedural, PgKeyword language, SqlName objectName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(language, objectName) ? procedural : default, language, objectName) { }

		/// <summary>
		/// The int parameter only distinguishes this overload from the validating one; the
		/// serializer uses it to skip checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCommentOnLanguage(
			Option<PgKeyword> procedural,
			PgKeyword language,
			SqlName objectName,
			int __filler)
			: base(0)
		{
			this.Procedural = procedural;
			this.Language = language;
			this.ObjectName = objectName;
		}

		[ExcludeFromCodeCoverage]
		protected PgCommentOnLanguage(
			ref LocationInfo locationInfo,
			Option<PgKeyword> procedural,
			PgKeyword language,
			SqlName objectName)
			: base(ref locationInfo, false)
		{
			this.Procedural = procedural;
			this.Language = language;
			this.ObjectName = objectName;
		}

		/// <summary>
		/// Error-node path: no members are assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCommentOnLanguage(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal PgCommentOnLanguage(Sequence<PlainAtom> text)
			: base(text)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal PgCommentOnLanguage(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected PgCommentOnLanguage(PlainAtom node)
			: base(node)
		{ }


		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.CommentOnLanguage; } }

		/// <summary>
		/// The index order must match SlotCount and the serializer; the optional Procedural fills
		/// its own slot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				case 0: return this.Procedural.Fill(ref slot);
				case 1: return slot.Fill(this.Language);
				case 2: return slot.Fill(this.ObjectName);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static new Factory<PgCommentOnLanguage, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<PgCommentOnLanguage, Builder>
		{
			protected override PgCommentOnLanguage CreateErrorNode(ref LocationInfo location)
			{
				return new PgCommentOnLanguage(ref location);
			}

			protected override PgCommentOnLanguage CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCommentOnLanguage(text);
			}

			public override Builder CreateBuilder(PgCommentOnLanguage node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Serializer key for this node type; it must stay distinct from other node keys.
		/// </summary>
		private const long uniqueKey = 639276723731574512L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<PgCommentOnLanguage>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PgCommentOnLanguage node, SerializerContext ctx)
			{
				node.Procedural.Serialize(ctx);
				ctx.Write(node.Language);
				ctx.Write(node.ObjectName);
			}

			/// <summary>
			/// Reads the children in the order written and builds the node without validation.
			/// </summary>
			protected override PgCommentOnLanguage CreateObject(SerializerContext ctx)
			{
				return new PgCommentOnLanguage(
					Option<PgKeyword>.Read(ctx),
					(PgKeyword) ctx.Read(),
					(SqlName) ctx.Read(),
					0);
			}
		}

		/// <summary>
		/// Procedural true inserts the Procedural keyword, false removes it, and null keeps the
		/// current value. Language cannot be changed here and is always carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new PgCommentOnLanguage Copy(bool? procedural = null, SqlName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PgEmit.Instance.CreateCommentOnLanguage(
				procedural.HasValue ? (procedural.Value? (Option<PgKeyword>) (PgKeyword) Keyword.Procedural : Option.Empty) : this.Procedural,
				this.Language,
				(objectName == null ? this.ObjectName : objectName));
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Applies the replacer to each child and emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateCommentOnLanguage(
				ctx.Apply(this.Procedural),
				ctx.Apply(this.Language),
				ctx.Apply(this.ObjectName));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgCommentOnLanguage>
		{
			/// <summary>
			/// Null means keep the origin's Procedural value when the node is rebuilt through Copy.
			/// </summary>
			private bool? procedural;
			private Member<SqlName> objectName;

			public Builder(PgCommentOnLanguage origin = null): base(origin)
			{
				if (origin != null) {
					if (origin.Procedural.HasValue) {
						// Only a present keyword is stored, as true; an absent one leaves null,
						// which Copy also treats as keep.
						this.procedural = origin.Procedural.HasValue;
					}
					this.objectName.Value = origin.ObjectName;
				}
			}

			public override int TypeId { get { return PgConstants.CommentOnLanguage; } }

			public bool? Procedural
			{
				get { return this.procedural; }
				set
				{
					this.procedural = value;
					SetModified();
				}
			}

			public SqlName ObjectName
			{
				get { return this.objectName.Value; }
				set
				{
					// Null is always rejected; the member is given this builder, so presumably it
					// can record the change.
					this.objectName.SetValue((value ?? throw new ArgumentNullException("value", "ObjectName value can't be null.")), this);
				}
			}

			public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlName
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.objectName);
			}

			public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlName
			{
				this.objectName.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy writes straight into this builder's objectName field through a by-ref
			/// accessor.
			/// </summary>
			public MemberProxy<SqlName> GetObjectNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.objectName);
			}

			protected override PgCommentOnLanguage BuildImpl()
			{
				// Editing an existing node goes through Copy, so unset members keep their original
				// values.
				if (this.Origin != null) {
					return this.Origin.Copy(
						this.procedural,
						this.objectName.GetValue(),
						CopyTrackerToken);
				} else {
					try {
						// A new node gets a missing required member as ArgumentNullException,
						// which is translated into a missing-member error.
						return PgEmit.Instance.CommentOnLanguage(
							this.objectName.GetValue(),
							this.procedural,
							this.Comments);
					} catch (ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
