/*
 * An immutable syntax-tree node pairing a SqlName with an SfCommentClause, both of them required.
 * Validating constructors reject null children, while the error-node constructors used by the
 * nested NodeFactory leave them null. The MEF-exported Serializer reads children back through a
 * non-validating constructor. Generic tree walkers reach the two children through ordered slots,
 * and Copy, Replace and the Builder all create new nodes through SfEmit.Instance. The Builder
 * keeps each child in a BaseBuilder.Member, which accepts either a node value or a child builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfDcmViewColumn : SfCompound
	{
		public readonly SqlName Name;
		public readonly SfCommentClause Comment;
		public const string NodeName = "DcmViewColumn";
		static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key so that serialized records can be matched back to this node
		/// type.
		/// </summary>
		const long uniqueKey = 639300328274250796L;

		/// <summary>
		/// MemberValidation runs inside the initializer and either throws or returns true, so name
		/// is always passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfDcmViewColumn(SqlName name, SfCommentClause comment) : this((MemberValidation(name, comment))? 
			name: null,
			comment,
			0) {
		}
		/// <summary>
		/// Name is checked before Comment, so when both are null only Name is reported.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName name, SfCommentClause comment)
		{
			var param = name == null? "Name": comment == null? "Comment": null;
			if (param != null)
				throw new ArgumentNullException(param, "SfDcmViewColumn must not contain null members.");
			return true;
		}
		/// <summary>
		/// Stores the children unchecked. The int argument only selects this overload, and the
		/// deserializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfDcmViewColumn(SqlName name, SfCommentClause comment, int __filler): base(0)
		{
			this.Name = name;
			this.Comment = comment;
		}
		/// <summary>
		/// Validates like the other internal constructor, then records the source location, and the
		/// node is not marked as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfDcmViewColumn(SqlName name, SfCommentClause comment, ref LocationInfo locationInfo)
		: this(ref locationInfo, (MemberValidation(name,comment)) ? name: null,comment)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SfDcmViewColumn(ref LocationInfo locationInfo, SqlName name, SfCommentClause comment): base(ref locationInfo, false)
		{
			this.Name = name;
			this.Comment = comment;
		}
		[ExcludeFromCodeCoverage]
		protected SfDcmViewColumn(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SfDcmViewColumn(Sequence<PlainAtom> text)
		: base(text)
		{
		}
		/// <summary>
		/// Error node: the true passed to the base flags it, and Name and Comment are never
		/// assigned, so they stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfDcmViewColumn(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SfDcmViewColumn(PlainAtom node)
		: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.DcmViewColumn; } }

		/// <summary>
		/// Slot 0 is Name and slot 1 is Comment. Any other index throws, in line with a SlotCount
		/// of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(this.Name);
			case 1: return slot.Fill(this.Comment);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		[ExcludeFromCodeCoverage]
		public static Factory<SfDcmViewColumn, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// A null argument keeps the current child, so a child cannot be cleared through Copy. The
		/// new node is registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfDcmViewColumn Copy(SqlName name = null, SfCommentClause comment = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SfEmit.Instance.CreateDcmViewColumn(name ?? this.Name, comment ?? this.Comment);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Comment is applied under its declared type SfCommentClause, and both results feed a
			// newly created node.
			return SfEmit.Instance.CreateDcmViewColumn(ctx.Apply(this.Name), ctx.Apply<SfCommentClause>(this.Comment));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : global::Zenletia.Common.AST.Factory<SfDcmViewColumn, Builder>
		{
			protected override SfDcmViewColumn CreateErrorNode(ref LocationInfo location)
			{
				return new SfDcmViewColumn(ref location);
			}
			protected override SfDcmViewColumn CreateErrorNode(Sequence<PlainAtom> text) {
				return new SfDcmViewColumn(text);
			}
			public override Builder CreateBuilder(SfDcmViewColumn node) {
				return new Builder(node);}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfDcmViewColumn>
		{
			public override long Key { get { return SfDcmViewColumn.uniqueKey; } }
			/// <summary>
			/// Write order must match the read order in CreateObject: Name first, then Comment.
			/// </summary>
			protected override void WriteChildren(SfDcmViewColumn node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				ctx.Write(node.Comment);
			}
			/// <summary>
			/// No null check happens here, because the filler constructor skips MemberValidation.
			/// </summary>
			protected override SfDcmViewColumn CreateObject(SerializerContext ctx)
			{
				return new SfDcmViewColumn((SqlName)ctx.Read(), (SfCommentClause)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SfDcmViewColumn>
		{
			/// <summary>
			/// Each member holds a node value or a child builder for that child, and BuildImpl
			/// reads them through GetValue.
			/// </summary>
			private BaseBuilder.Member<SqlName> name;
			private BaseBuilder.Member<SfCommentClause> comment;
			public Builder(SfDcmViewColumn origin = null)
			: base(origin)
			{
				// Seeds the members from the origin by assigning Value directly rather than going
				// through the public setters.
				if (origin != null)  {
					this.name.Value = origin.Name;
					this.comment.Value = origin.Comment;
				}
			}
			public override int TypeId { get { return SfConstants.DcmViewColumn; } }
			public SqlName Name {
				get { return this.name.Value; }
				// Null is refused whether or not the builder has an Origin.
				set { this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
			}
			/// <summary>
			/// Gets the child builder through the given factory, passing the member by reference so
			/// the result is held in this builder's own field.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}
			/// <summary>
			/// The proxy reaches the member through the static ref accessor, so reads and writes
			/// act on this builder's field.
			/// </summary>
			public MemberProxy<SqlName> GetNameSlot() {
				return CreateMemberProxy(this, Builder.nameGetter);
			}
			private static MemberAccessor<SqlName, Builder> nameGetter = (Builder builder) => ref builder.name;
			public SfCommentClause Comment {
				get { return this.comment.Value; }
				set { this.comment.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Comment value can't be null."), this); }
			}
			public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SfCommentClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.comment);
			}
			public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfCommentClause
			{
				this.comment.SetBuilder(builder, this);
			}
			public MemberProxy<SfCommentClause> GetCommentSlot() {
				return CreateMemberProxy(this, Builder.commentGetter);
			}
			private static MemberAccessor<SfCommentClause, Builder> commentGetter = (Builder builder) => ref builder.comment;
			/// <summary>
			/// With an Origin, Copy builds the node from the resolved members. Otherwise
			/// SfEmit.Instance.DcmViewColumn builds it, and an ArgumentNullException from a missing
			/// member is rethrown as the builder's missing-member exception.
			/// </summary>
			protected override SfDcmViewColumn BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.name.GetValue(), this.comment.GetValue(), this.CopyTrackerToken);
				try{
					return SfEmit.Instance.DcmViewColumn(this.name.GetValue(), this.comment.GetValue());
				}catch(ArgumentNullException e) { throw this.GetMissingMemberException(e); }
			}
		}
	}
}
