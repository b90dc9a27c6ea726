/*
 * Models a PostgreSQL COMMENT ON target formed from a Foreign keyword, a data-table keyword, an
 * optional Wrapper keyword and an object name, as an immutable AST node. The public-facing
 * constructors validate that required members are present and then chain to protected constructors
 * that only assign fields. Children are exposed in a fixed order (Foreign, Keyword, Wrapper,
 * ObjectName), and that same order is used by GetSlot, the serializer and Replace. New nodes come
 * from PgEmit, either through Copy on an existing node or through the nested Builder, which keeps
 * partial edits until BuildImpl runs.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Atom = Zenletia.Common.AST.Atom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgCommentOnForeign: PgCompound, ISqlCommentType
	{		
		public readonly SqlKeyword Foreign;
		public readonly PgDataTableKeyword Keyword;
		public readonly Option<SqlKeyword> Wrapper;
		public readonly SqlName ObjectName;

		public const string NodeName = "CommentOnForeign";
		
		/// <summary>
		/// Built from Foreign and Keyword, followed by the Wrapper keyword when it is present.
		/// </summary>
		public string GetCommentType() {
			// For example, if Foreign's text is "FOREIGN" and Keyword's text is "TABLE" with no
			// Wrapper, the result is "FOREIGN TABLE".
			return this.Foreign.Text +" "+ this.Keyword.Text
				+ (this.Wrapper.HasValue ? " " + this.Wrapper.Value.Text : "");
		}

		/// <summary>
		/// Cached NodeFactory instance, created on the first read of Factory.
		/// </summary>
		private static new NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword foreign, PgDataTableKeyword keyword, SqlName objectName) {
			// Reports only the first null among Foreign, Keyword and ObjectName, in that order;
			// Wrapper is an Option and is not checked.
			String memberName = foreign == null
				? "Foreign"
				: keyword == null
					? "Keyword"
					: objectName == null
						? "ObjectName"
						: null;
			if (memberName != null) {
				// Validation throws instead of returning false, so the boolean result only lets it
				// run inside a constructor initializer.
				throw new ArgumentNullException(memberName, "PgCommentOnForeign must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The validation call sits in the chained argument list so it runs before the base
		/// constructor; the trailing 0 selects the non-validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCommentOnForeign(
			SqlKeyword foreign,
			PgDataTableKeyword keyword,
			Option<SqlKeyword> wrapper,
			SqlName objectName)
			: this(
				MemberValidation(foreign, keyword, objectName) ? foreign : default(SqlKeyword),
				keyword,
				wrapper,
				objectName,
				0)
		{ }

		/// <summary>
		/// The int parameter only separates this overload from the validating one with the same
		/// four members; the serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCommentOnForeign(
			SqlKeyword foreign,
			PgDataTableKeyword keyword,
			Option<SqlKeyword> wrapper,
			SqlName objectName,
			int __filler)
			: base(0)
		{
			this.Foreign = foreign;
			this.Keyword = keyword;
			this.Wrapper = wrapper;
			this.ObjectName = objectName;
		}


		/// <summary>
		/// Same validation as the plain overload, but it forwards the source location to the base
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCommentOnForeign(
			SqlKeyword foreign,
			PgDataTableKeyword keyword,
			Option<SqlKeyword> wrapper,
			SqlName objectName,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(foreign, keyword, objectName) ? foreign : default(SqlKeyword),
				keyword,
				wrapper,
				objectName)
		{ }

		[ExcludeFromCodeCoverage]
		protected PgCommentOnForeign(
			ref LocationInfo locationInfo,
			SqlKeyword foreign,
			PgDataTableKeyword keyword,
			Option<SqlKeyword> wrapper,
			SqlName objectName)
			: base(ref locationInfo, false)
		{
			this.Foreign = foreign;
			this.Keyword = keyword;
			this.Wrapper = wrapper;
			this.ObjectName = objectName;
		}

		/// <summary>
		/// With isError set, no members are assigned, so all four fields stay null or default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCommentOnForeign(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal PgCommentOnForeign(Sequence<PlainAtom> text)
			: base(text)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal PgCommentOnForeign(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected PgCommentOnForeign(PlainAtom node)
			: base(node)
		{ }


		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.CommentOnForeign; } }

		/// <summary>
		/// Slot indices must match SlotCount and the serializer order; index 2 lets the Option fill
		/// the slot itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				case 0: return slot.Fill(this.Foreign);
				case 1: return slot.Fill(this.Keyword);
				case 2: return this.Wrapper.Fill(ref slot);
				case 3: return slot.Fill(this.ObjectName);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[ExcludeFromCodeCoverage]
		public static new Factory<PgCommentOnForeign, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<PgCommentOnForeign, Builder>
		{
			protected override PgCommentOnForeign CreateErrorNode(ref LocationInfo location)
			{
				return new PgCommentOnForeign(ref location);
			}

			protected override PgCommentOnForeign CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCommentOnForeign(text);
			}

			public override Builder CreateBuilder(PgCommentOnForeign node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Identifies this node type to the serialization layer, so it must remain unique among
		/// serializer keys.
		/// </summary>
		private const long uniqueKey = 639276723731571908L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<PgCommentOnForeign>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PgCommentOnForeign node, SerializerContext ctx)
			{
				ctx.Write(node.Foreign);
				ctx.Write(node.Keyword);
				node.Wrapper.Serialize(ctx);
				ctx.Write(node.ObjectName);
			}

			/// <summary>
			/// Reads the children in the same order WriteChildren wrote them and uses the
			/// non-validating constructor.
			/// </summary>
			protected override PgCommentOnForeign CreateObject(SerializerContext ctx)
			{
				return new PgCommentOnForeign(
					(SqlKeyword) ctx.Read(),
					(PgDataTableKeyword) ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					(SqlName) ctx.Read(),
					0);
			}
		}

		/// <summary>
		/// Null or unset arguments keep the current values; wrapper true substitutes the Wrapper
		/// keyword and false removes it. Foreign is always carried over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new PgCommentOnForeign Copy(
			PgDataTableKeyword keyword = null,
			bool? wrapper = null,
			SqlName objectName = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PgEmit.Instance.CreateCommentOnForeign(
				this.Foreign,
				(keyword == null ? this.Keyword : keyword),
				wrapper.HasValue ? (wrapper.Value ? (Option<SqlKeyword>) (SqlKeyword) Miberia.AnsiSql.AST.Keyword.Wrapper : Option.Empty) : this.Wrapper,
				(objectName == null ? this.ObjectName : objectName));
			// Records the link between this node and the copy, using the optional token source.
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Runs the replacer over every child, including the optional Wrapper, and emits a fresh
		/// node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateCommentOnForeign(
				ctx.Apply(this.Foreign),
				ctx.Apply(this.Keyword),
				ctx.Apply(this.Wrapper),
				ctx.Apply(this.ObjectName));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgCommentOnForeign>
		{
			/// <summary>
			/// Null in keyword or wrapper means the origin's value is kept when BuildImpl calls
			/// Copy.
			/// </summary>
			private PgDataTableKeyword keyword;
			private bool? wrapper;
			private Member<SqlName> objectName;

			public Builder(PgCommentOnForeign origin = null): base(origin)
			{
				if (origin != null) {
					this.keyword = origin.Keyword;
					if (origin.Wrapper.HasValue) {
						// Only a present Wrapper is recorded, as true; an absent one leaves the
						// field null, which Copy also reads as keep.
						this.wrapper = origin.Wrapper.HasValue;
					}
					this.objectName.Value = origin.ObjectName;
				}
			}

			public override int TypeId { get { return PgConstants.CommentOnForeign; } }

			public PgDataTableKeyword Keyword
			{
				get { return this.keyword; }
				set
				{
					// Null is accepted only when editing an existing node, where it means keep the
					// origin's keyword.
					if (this.Origin == null && value == null) {
						throw new ArgumentNullException("value", "Keyword value can't be null.");
					}
					this.keyword = value;
					SetModified();
				}
			}

			public bool? Wrapper
			{
				get { return this.wrapper; }
				set
				{
					this.wrapper = value;
					SetModified();
				}
			}

			public SqlName ObjectName
			{
				get { return this.objectName.Value; }
				set
				{
					// The member is given this builder, so presumably it can flag the builder as
					// modified; null is rejected in every case.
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
			/// The proxy reaches the objectName field through a by-ref accessor, so writes made
			/// through it change this builder.
			/// </summary>
			public MemberProxy<SqlName> GetObjectNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.objectName);
			}

			protected override PgCommentOnForeign BuildImpl()
			{
				// With an origin, unchanged members fall through as null and Copy keeps them.
				if (this.Origin != null) {
					return this.Origin.Copy(
						this.keyword,
						this.wrapper,
						this.objectName.GetValue(),
						CopyTrackerToken);
				} else {
					try {
						// Without an origin, any missing required member surfaces as
						// ArgumentNullException and is rethrown as a missing-member error.
						return PgEmit.Instance.CommentOnForeign(
							this.keyword,
							this.objectName.GetValue(),
							this.wrapper,
							this.Comments);
					} catch (ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
