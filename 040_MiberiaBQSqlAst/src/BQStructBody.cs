/*
 * Represents one field of a struct type in the BQ SQL syntax tree: an optional field name and
 * colon, a required data type, and optional NOT NULL, options and comment clauses. Nodes are not
 * changed in place; new ones come from BQEmit, either through Copy, through Replace during tree
 * rewrites, or through the nested Builder, whose BuildImpl goes through Copy when the builder was
 * seeded from an existing node. The six children have one fixed order (name, colon, type,
 * not-null, options, comment), and GetSlot, Replace and the Serializer all follow it. Error nodes
 * are made by the NodeFactory from a location or from raw text.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.BQ.Sql.Ast
{
	public class BQStructBody : AnsiSql.AST.SqlStructBody
	{
		/// <summary>
		/// Options is the only child this class adds; the other five are passed to the ANSI base
		/// constructor and read back through its members.
		/// </summary>
		[AfterAttribute("NotNull")]
		public readonly Option<BQOptions> Options;

		public const string NodeName = "StructBody";

		/// <summary>
		/// Reading this field in every constructor makes the type initializer run, so
		/// BQLanguageServices.InitToken has been evaluated before any node exists.
		/// </summary>
		static readonly Nil InitToken = BQLanguageServices.InitToken;

		private static NodeFactory factory = null;

		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723730134322L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(AnsiSql.AST.SqlDataType dataType)
		{
			if (dataType == null) throw new System.ArgumentNullException("DataType", "BQStructBody must not contain null members.");
			return true;
		}

		/// <summary>
		/// Chains to the protected overload, with 0 only picking that overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal BQStructBody(Option<AnsiSql.AST.SqlName> fieldName, Option<AnsiSql.AST.SqlPunctuator> colon, AnsiSql.AST.SqlDataType dataType, Option<AnsiSql.AST.SqlNotNullClause> notNull, Option<BQOptions> options, Option<AnsiSql.AST.SqlCommentClause> comment) : this(MemberValidation(dataType) ? fieldName : default, colon, dataType, notNull, options, comment, 0) { }

		[ExcludeFromCodeCoverage]
		internal BQStructBody(Option<AnsiSql.AST.SqlName> fieldName, Option<AnsiSql.AST.SqlPunctuator> colon, AnsiSql.AST.SqlDataType dataType, Option<AnsiSql.AST.SqlNotNullClause> notNull, Option<BQOptions> options, Option<AnsiSql.AST.SqlCommentClause> comment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataType) ? fieldName : default, colon, dataType, notNull, options, comment) { }

		/// <summary>
		/// __filler exists only to tell this overload apart from the internal one with the same
		/// member parameters; its value is ignored and 0 is passed on to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQStructBody(Option<AnsiSql.AST.SqlName> fieldName, Option<AnsiSql.AST.SqlPunctuator> colon, AnsiSql.AST.SqlDataType dataType, Option<AnsiSql.AST.SqlNotNullClause> notNull, Option<BQOptions> options, Option<AnsiSql.AST.SqlCommentClause> comment, int __filler)
			 : base(fieldName, colon, dataType, notNull, comment, 0)
		{
			_ = InitToken;
			this.Options = options;
		}

		[ExcludeFromCodeCoverage]
		protected BQStructBody(ref LocationInfo locationInfo, Option<AnsiSql.AST.SqlName> fieldName, Option<AnsiSql.AST.SqlPunctuator> colon, AnsiSql.AST.SqlDataType dataType, Option<AnsiSql.AST.SqlNotNullClause> notNull, Option<BQOptions> options, Option<AnsiSql.AST.SqlCommentClause> comment)
			 : base(ref locationInfo, fieldName, colon, dataType, notNull, comment)
		{
			_ = InitToken;
			this.Options = options;
		}

		/// <summary>
		/// isError is passed to the base, so this constructor can build either a normal node or an
		/// error node at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQStructBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

		/// <summary>
		/// Used by NodeFactory to make an error node from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal BQStructBody(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

		/// <summary>
		/// Always passes true, so a node built from only a location is an error node; NodeFactory
		/// uses it for location-based errors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal BQStructBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected BQStructBody(PlainAtom node) : base(node) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return BQConstants.StructBody;
			}
		}

		/// <summary>
		/// Slot indexes follow the child order used across the class: GetSlot(4) fills the slot
		/// from Options, and any index from 6 upward throws, matching SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return FieldName.Fill(ref slot);
				case 1: return Colon.Fill(ref slot);
				case 2: return slot.Fill(this.DataType);
				case 3: return NotNull.Fill(ref slot);
				case 4: return Options.Fill(ref slot);
				case 5: return Comment.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 6; } }

		/// <summary>
		/// Created on first access and cached in the static field after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<BQStructBody, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Each null argument keeps this node's value for that member. Colon is a bool? rather than
		/// a node: Copy(colon: false) drops the colon, Copy(colon: true) puts in a fresh Colon
		/// punctuator, and the other members stay as they are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public BQStructBody Copy(Option<AnsiSql.AST.SqlName>? fieldName = null, bool? colon = null, AnsiSql.AST.SqlDataType dataType = null, Option<AnsiSql.AST.SqlNotNullClause>? notNull = null, Option<BQOptions>? options = null, Option<AnsiSql.AST.SqlCommentClause>? comment = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = BQEmit.Instance.CreateStructBody(fieldName.HasValue ? fieldName.Value : this.FieldName, colon.HasValue ? (colon.Value ? (Option<AnsiSql.AST.SqlPunctuator>)(AnsiSql.AST.SqlPunctuator)AnsiSql.AST.Punctuator.Colon : Option.Empty) : this.Colon, dataType ?? this.DataType, notNull.HasValue ? notNull.Value : this.NotNull, options.HasValue ? options.Value : this.Options, comment.HasValue ? comment.Value : this.Comment);
			// Records the new node as a copy of this one, using the given token source when there
			// is one.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child is passed through the replacer context and a new node is built from the
			// results, in the same member order as GetSlot.
			return BQEmit.Instance.CreateStructBody(ctx.Apply(this.FieldName), ctx.Apply(this.Colon), ctx.Apply(this.DataType), ctx.Apply(this.NotNull), ctx.Apply(this.Options), ctx.Apply(this.Comment));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return BQLanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<BQStructBody, Builder>
		{
			protected override BQStructBody CreateErrorNode(ref LocationInfo location)
			{
				return new BQStructBody(ref location);
			}

			protected override BQStructBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQStructBody(text);
			}

			public override Builder CreateBuilder(BQStructBody node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQStructBody>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order here must match the read order in CreateObject; the data type is
			/// written as a plain node because it is never optional.
			/// </summary>
			protected override void WriteChildren(BQStructBody node, SerializerContext ctx)
			{
				node.FieldName.Serialize(ctx);
				node.Colon.Serialize(ctx);
				ctx.Write(node.DataType);
				node.NotNull.Serialize(ctx);
				node.Options.Serialize(ctx);
				node.Comment.Serialize(ctx);
			}

			protected override BQStructBody CreateObject(SerializerContext ctx)
			{
				// Reads the children back in the order WriteChildren wrote them.
				return new BQStructBody(Option<AnsiSql.AST.SqlName>.Read(ctx), Option<AnsiSql.AST.SqlPunctuator>.Read(ctx), (AnsiSql.AST.SqlDataType)ctx.Read(), Option<AnsiSql.AST.SqlNotNullClause>.Read(ctx), Option<BQOptions>.Read(ctx), Option<AnsiSql.AST.SqlCommentClause>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQStructBody>
		{
			private BaseBuilder.Member<AnsiSql.AST.SqlName> fieldName;
			/// <summary>
			/// The colon is kept only as a presence flag, because the node's colon can only be the
			/// Colon punctuator.
			/// </summary>
			private bool? colon;
			private BaseBuilder.Member<AnsiSql.AST.SqlDataType> dataType;
			private BaseBuilder.Member<AnsiSql.AST.SqlNotNullClause> notNull;
			private BaseBuilder.Member<BQOptions> options;
			private BaseBuilder.Member<AnsiSql.AST.SqlCommentClause> comment;

			public Builder(BQStructBody origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.FieldName.HasValue) fieldName.Value = origin.FieldName.Value;
					// Sets true: when the origin has a colon, the builder records that one should
					// be present.
					if (origin.Colon.HasValue) colon = origin.Colon.HasValue;
					// Copied without a check because every node has a data type.
					dataType.Value = origin.DataType;
					if (origin.NotNull.HasValue) notNull.Value = origin.NotNull.Value;
					if (origin.Options.HasValue) options.Value = origin.Options.Value;
					if (origin.Comment.HasValue) comment.Value = origin.Comment.Value;
				}
			}

			public override int TypeId { get { return BQConstants.StructBody; } }

			public AnsiSql.AST.SqlName FieldName
			{
				get { return fieldName.Value; }
				set { fieldName.SetValue(value, this); }
			}

			public TBuilder GetFieldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref fieldName);
			}

			public void SetFieldNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlName
			{
				fieldName.SetBuilder(builder, this);
			}

			public MemberProxy<AnsiSql.AST.SqlName> GetFieldNameSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.fieldName);
			}

			public bool? Colon
			{
				get { return colon; }
				set
				{
					colon = value;
					SetModified();
				}
			}

			public AnsiSql.AST.SqlDataType DataType
			{
				get { return dataType.Value; }
				// DataType is the one required member, so null is refused here instead of at build
				// time.
				set { dataType.SetValue(value ?? throw new System.ArgumentNullException("value", "DataType value can't be null."), this); }
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.AST.SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlDataType
			{
				dataType.SetBuilder(builder, this);
			}

			public MemberProxy<AnsiSql.AST.SqlDataType> GetDataTypeSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.dataType);
			}

			public AnsiSql.AST.SqlNotNullClause NotNull
			{
				get { return notNull.Value; }
				set { notNull.SetValue(value, this); }
			}

			public TBuilder GetNotNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.AST.SqlNotNullClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref notNull);
			}

			public void SetNotNullBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlNotNullClause
			{
				notNull.SetBuilder(builder, this);
			}

			public MemberProxy<AnsiSql.AST.SqlNotNullClause> GetNotNullSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.notNull);
			}

			public BQOptions Options
			{
				get { return options.Value; }
				set { options.SetValue(value, this); }
			}

			public TBuilder GetOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : BQOptions where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref options);
			}

			/// <summary>
			/// Shortcut for GetOptionsBuilder that uses BQOptions.Factory to get an options
			/// builder.
			/// </summary>
			public BQOptions.Builder GetOptionsBuilder()
			{
				return this.GetOptionsBuilder<BQOptions, BQOptions.Builder>(BQOptions.Factory);
			}

			public void SetOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : BQOptions
			{
				options.SetBuilder(builder, this);
			}

			public MemberProxy<BQOptions> GetOptionsSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.options);
			}

			public AnsiSql.AST.SqlCommentClause Comment
			{
				get { return comment.Value; }
				set { comment.SetValue(value, this); }
			}

			public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.AST.SqlCommentClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref comment);
			}

			public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlCommentClause
			{
				comment.SetBuilder(builder, this);
			}

			public MemberProxy<AnsiSql.AST.SqlCommentClause> GetCommentSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.comment);
			}

			/// <summary>
			/// For each member, the Build result of an attached child builder comes first; the
			/// stored value is used only when no builder is attached.
			/// </summary>
			protected override BQStructBody BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, Copy keeps any member the builder left unset, for example a
					// null colon keeps the origin's colon, and the copy is tracked with this
					// builder's token.
					return Origin.Copy(Option.New(((IBuilder<AnsiSql.AST.SqlName>)this.fieldName.Builder)?.Build() ?? this.fieldName.Value), this.colon, this.dataType.GetValue(), Option.New(((IBuilder<AnsiSql.AST.SqlNotNullClause>)this.notNull.Builder)?.Build() ?? this.notNull.Value), Option.New(((IBuilder<BQOptions>)this.options.Builder)?.Build() ?? this.options.Value), Option.New(((IBuilder<AnsiSql.AST.SqlCommentClause>)this.comment.Builder)?.Build() ?? this.comment.Value), CopyTrackerToken);
				}

				try
				{
					// Without an origin, BQEmit builds a new node from the builder's values and
					// its collected comments.
					return BQEmit.Instance.StructBody(this.dataType.GetValue(), ((IBuilder<AnsiSql.AST.SqlName>)this.fieldName.Builder)?.Build() ?? this.fieldName.Value, this.colon, ((IBuilder<AnsiSql.AST.SqlNotNullClause>)this.notNull.Builder)?.Build() ?? this.notNull.Value, ((IBuilder<BQOptions>)this.options.Builder)?.Build() ?? this.options.Value, ((IBuilder<AnsiSql.AST.SqlCommentClause>)this.comment.Builder)?.Build() ?? this.comment.Value, Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// A null required member surfaces as ArgumentNullException and is turned into
					// the builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
