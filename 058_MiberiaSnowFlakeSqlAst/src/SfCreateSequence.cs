using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfCreateSequence : SqlSequenceGeneratorDefinition
    {
        public const string NodeName = "CreateSequence";

        private static readonly Nil InitToken;

        static SfCreateSequence()
        {
            // Ties this node type's static setup to the language services initialisation.
            InitToken = SfLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.CreateSequence; } }

        /// <summary>
        /// Slot order must match the written statement order and the serializer order; the optional
        /// parts fill through their own Option so absent ones are handled there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return StartOption.Fill(ref slot);
                case 2: return slot.Fill(Sequence_);
                case 3: return IfNotExists.Fill(ref slot);
                case 4: return slot.Fill(SequenceGeneratorName);
                case 5: return With.Fill(ref slot);
                case 6: return Options.Fill(ref slot);
                case 7: return CommentClause.Fill(ref slot);
                // Only indexes 0 through 7 are valid, matching SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }

        /// <summary>
        /// Placement hint for the extra members this subclass adds to the base statement's member
        /// order.
        /// </summary>
        [AfterAttribute("SequenceGeneratorName")]
        public readonly Option<SqlKeyword> With;

        [AfterAttribute("Options")]
        public readonly Option<SfCommentClause> CommentClause;

		#region Factory

		#pragma warning disable 1591

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfCreateSequence, Builder>
		{
			protected override SfCreateSequence CreateErrorNode(ref LocationInfo location) { return new SfCreateSequence(ref location); }
			protected override SfCreateSequence CreateErrorNode(Sequence<PlainAtom> text) { return new SfCreateSequence(text);  }
			public override Builder CreateBuilder(SfCreateSequence node) { return new Builder(node); }
		}

		#pragma warning restore 1591

		public static Factory<SfCreateSequence, Builder> Factory
		{
			[ExcludeFromCodeCoverage]
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private static NodeFactory factory;

		#endregion

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal SfCreateSequence(
			SqlKeyword create, Option<SqlStartOption> startOption, SqlKeyword sequence_, Option<SqlIfNotExists> ifNotExists, SqlName sequenceGeneratorName, Option<SqlKeyword> with,
			Sequence<ISqlCommonSequenceGeneratorOption> options ,Option<SfCommentClause> commentClause
			)
			:this(MemberValidation(create, sequence_, sequenceGeneratorName, options)? create : null, startOption, sequence_, ifNotExists, sequenceGeneratorName, with, options, commentClause, 0) {
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword sequence_, SqlName sequenceGeneratorName, Sequence<ISqlCommonSequenceGeneratorOption> options)
		{
			// Reports only the first null member, checked in order Create, Sequence_,
			// SequenceGeneratorName, Options; StartOption, IfNotExists, With and CommentClause are
			// optional and not checked.
			string member = create == null ? "Create" : sequence_ == null ? "Sequence_" : sequenceGeneratorName == null ? "SequenceGeneratorName" : options == null ? "Options" : null;
			if (member != null)
				throw new ArgumentNullException(member, "SfCreateSequence must not contain null members.");
			return true;
		}
		
        [ExcludeFromCodeCoverage]
        protected SfCreateSequence(
			SqlKeyword create, Option<SqlStartOption> startOption, SqlKeyword sequence_, Option<SqlIfNotExists> ifNotExists, SqlName sequenceGeneratorName, Option<SqlKeyword> with,
			Sequence<ISqlCommonSequenceGeneratorOption> options ,Option<SfCommentClause> commentClause
            , int __filler
			)
			: base(create, startOption, sequence_, ifNotExists, sequenceGeneratorName, options, 0)
		{
			// Reading the static token makes sure the static constructor and the language services
			// it touches have run before the node is used.
			var __init = InitToken;
			With = with;
			CommentClause = commentClause;
		}

        [ExcludeFromCodeCoverage]
        internal SfCreateSequence(
			SqlKeyword create, Option<SqlStartOption> startOption, SqlKeyword sequence_, Option<SqlIfNotExists> ifNotExists, SqlName sequenceGeneratorName, Option<SqlKeyword> with,
			Sequence<ISqlCommonSequenceGeneratorOption> options ,Option<SfCommentClause> commentClause
            , ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, sequence_, sequenceGeneratorName, options)? create : null, startOption, sequence_, ifNotExists, sequenceGeneratorName, with, options, commentClause) {
        }

        [ExcludeFromCodeCoverage]
        protected SfCreateSequence(
			ref LocationInfo locationInfo, SqlKeyword create, Option<SqlStartOption> startOption, SqlKeyword sequence_, Option<SqlIfNotExists> ifNotExists, SqlName sequenceGeneratorName, Option<SqlKeyword> with,
			Sequence<ISqlCommonSequenceGeneratorOption> options ,Option<SfCommentClause> commentClause
			)
			: base(ref locationInfo, create, startOption, sequence_, ifNotExists, sequenceGeneratorName, options)
		{
			var __init = InitToken;
			With = with;
			CommentClause = commentClause;
		}

		[ExcludeFromCodeCoverage]
		protected SfCreateSequence(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var __init = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfCreateSequence(Sequence<PlainAtom> text): base(text)
		{
			var __init = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfCreateSequence(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
			var __init = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected SfCreateSequence(PlainAtom node): base(node)
		{
			var __init = InitToken;
		}

		#endregion

		#region Serialization

		#pragma warning disable 1591

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfCreateSequence>
        {
			public override long Key { get { return uniqueKey; }}

			/// <summary>
			/// Write order defines the stream format and must match the read order in CreateObject
			/// exactly; a reorder breaks existing serialized data.
			/// </summary>
			protected override void WriteChildren(SfCreateSequence node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
				node.StartOption.Serialize(ctx);
				ctx.Write(node.Sequence_);
				node.IfNotExists.Serialize(ctx);
				ctx.Write(node.SequenceGeneratorName);
				node.With.Serialize(ctx);
				node.Options.Serialize(ctx);
				node.CommentClause.Serialize(ctx);
            }

            /// <summary>
            /// Uses the non-validating constructor, so a stream is trusted to hold the required
            /// members.
            /// </summary>
            protected override SfCreateSequence CreateObject(SerializerContext ctx)
            {
                return new SfCreateSequence(
					(SqlKeyword) ctx.Read(), Option<SqlStartOption>.Read(ctx), (SqlKeyword) ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName) ctx.Read(), Option<SqlKeyword>.Read(ctx),
					Sequence<ISqlCommonSequenceGeneratorOption>.Read(ctx) ,Option<SfCommentClause>.Read(ctx)
                    , 0);
            }
        }

        /// <summary>
        /// Identifies this serializer in the stream; changing it makes earlier serialized nodes
        /// unreadable.
        /// </summary>
        private const long uniqueKey = 639276724022789926L;

		#pragma warning restore 1591

        #endregion

		#region Builder

		#pragma warning disable 1591

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfCreateSequence>
		{
			private Member<SqlStartOption> startOption;
			private Member<SqlIfNotExists> ifNotExists;
			private Member<SqlName> sequenceGeneratorName;
			/// <summary>
			/// Null means "not changed": keep the origin's WITH on build, or no WITH when built
			/// from scratch.
			/// </summary>
			private bool? with;
			/// <summary>
			/// Options and optionsBuilder are alternatives; once the builder exists it wins at
			/// build time.
			/// </summary>
			private Sequence<ISqlCommonSequenceGeneratorOption> options;
			private SequenceBuilder<ISqlCommonSequenceGeneratorOption> optionsBuilder;
			private Member<SfCommentClause> commentClause;


			public Builder(SfCreateSequence origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Absent optional parts leave their Member slots unset, so BuildImpl wraps
					// them back into empty options instead of nodes.
					if (origin.StartOption.HasValue) startOption.Value = origin.StartOption.Value;
					if (origin.IfNotExists.HasValue) ifNotExists.Value = origin.IfNotExists.Value;
					sequenceGeneratorName.Value = origin.SequenceGeneratorName;
					// Only presence of the WITH keyword is kept: with stays null when the origin
					// had none, and Copy treats null as "keep the origin's value".
					if (origin.With.HasValue) with = origin.With.HasValue;
					options = origin.Options;
					if (origin.CommentClause.HasValue) commentClause.Value = origin.CommentClause.Value;
				}
			}

			public override int TypeId
			{
				get { return SfConstants.CreateSequence; }
			}


			#region StartOption

			/// <summary>
			/// The node <see cref="Miberia.AnsiSql.AST.SqlStartOption"/> in the <see cref="SfCreateSequence.Builder"/>.
			/// </summary>
			public SqlStartOption StartOption
			{
				get { return startOption.Value; }
				set { startOption.SetValue(value, this); }
			}

			/// <summary>
			/// Gets or creates a builder for the node <see cref="Miberia.AnsiSql.AST.SqlStartOption"/> in the <see cref="SfCreateSequence.Builder"/>
			/// using the specified mini-factory.
			/// </summary>
			/// <typeparam name="TNode">The node type produced by the factory.</typeparam>
			/// <typeparam name="TBuilder">The builder type produced by the factory.</typeparam>
			/// <param name="factory">The node factory to use.</param>
			public TBuilder GetStartOptionBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) 
				where TNode: SqlStartOption where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref startOption);
			}

			/// <summary>
			/// Sets the builder for the node <see cref="Miberia.AnsiSql.AST.SqlStartOption"/> in the <see cref="SfCreateSequence.Builder"/>.
			/// </summary>
			/// <typeparam name="TNode">The node type generated by the builder.</typeparam>
			/// <param name="builder">The builder to use.</param>
			public void SetStartOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlStartOption
			{
				startOption.SetBuilder((IAstBuilder<SqlStartOption>)builder, this);
			}

			/// <summary>
			/// Gets a slot referring to the node <see cref="Miberia.AnsiSql.AST.SqlStartOption"/>  in the <see cref="SfCreateSequence.Builder"/>.
			/// This creates or gets a sub-builder for the node.
			/// </summary>
			public MemberProxy<SqlStartOption> GetStartOptionSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.startOption);
			}

			#endregion


			#region IfNotExists

			/// <summary>
			/// The node <see cref="Miberia.AnsiSql.AST.SqlIfNotExists"/> in the <see cref="SfCreateSequence.Builder"/>.
			/// </summary>
			public SqlIfNotExists IfNotExists
			{
				get { return ifNotExists.Value; }
				set { ifNotExists.SetValue(value, this); }
			}

			/// <summary>
			/// Gets or creates a builder for the node <see cref="Miberia.AnsiSql.AST.SqlIfNotExists"/> in the <see cref="SfCreateSequence.Builder"/>
			/// using the specified mini-factory.
			/// </summary>
			/// <typeparam name="TNode">The node type produced by the factory.</typeparam>
			/// <typeparam name="TBuilder">The builder type produced by the factory.</typeparam>
			/// <param name="factory">The node factory to use.</param>
			public TBuilder GetIfNotExistsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) 
				where TNode: SqlIfNotExists where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref ifNotExists);
			}

			/// <summary>
			/// Sets the builder for the node <see cref="Miberia.AnsiSql.AST.SqlIfNotExists"/> in the <see cref="SfCreateSequence.Builder"/>.
			/// </summary>
			/// <typeparam name="TNode">The node type generated by the builder.</typeparam>
			/// <param name="builder">The builder to use.</param>
			public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlIfNotExists
			{
				ifNotExists.SetBuilder((IAstBuilder<SqlIfNotExists>)builder, this);
			}

			/// <summary>
			/// Gets a slot referring to the node <see cref="Miberia.AnsiSql.AST.SqlIfNotExists"/>  in the <see cref="SfCreateSequence.Builder"/>.
			/// This creates or gets a sub-builder for the node.
			/// </summary>
			public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.ifNotExists);
			}

			#endregion


			#region SequenceGeneratorName

			/// <summary>
			/// The node <see cref="Miberia.AnsiSql.AST.SqlName"/> in the <see cref="SfCreateSequence.Builder"/>.
			/// </summary>
			public SqlName SequenceGeneratorName
			{
				get { return sequenceGeneratorName.Value; }
				// The name is required, so null is rejected here rather than at build time.
				set { sequenceGeneratorName.SetValue(value ?? throw new ArgumentNullException("value", "SequenceGeneratorName value can't be null."), this); }
			}

			/// <summary>
			/// Gets or creates a builder for the node <see cref="Miberia.AnsiSql.AST.SqlName"/> in the <see cref="SfCreateSequence.Builder"/>
			/// using the specified mini-factory.
			/// </summary>
			/// <typeparam name="TNode">The node type produced by the factory.</typeparam>
			/// <typeparam name="TBuilder">The builder type produced by the factory.</typeparam>
			/// <param name="factory">The node factory to use.</param>
			public TBuilder GetSequenceGeneratorNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) 
				where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref sequenceGeneratorName);
			}

			/// <summary>
			/// Sets the builder for the node <see cref="Miberia.AnsiSql.AST.SqlName"/> in the <see cref="SfCreateSequence.Builder"/>.
			/// </summary>
			/// <typeparam name="TNode">The node type generated by the builder.</typeparam>
			/// <param name="builder">The builder to use.</param>
			public void SetSequenceGeneratorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{
				sequenceGeneratorName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			/// <summary>
			/// Gets a slot referring to the node <see cref="Miberia.AnsiSql.AST.SqlName"/>  in the <see cref="SfCreateSequence.Builder"/>.
			/// This creates or gets a sub-builder for the node.
			/// </summary>
			public MemberProxy<SqlName> GetSequenceGeneratorNameSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.sequenceGeneratorName);
			}

			#endregion


			#region With

			/// <summary>
			/// Gets or sets a value indicating whether a <see cref="SqlKeyword"/> representing '<c>WITH</c>' has been set in the node.
			/// </summary>
			public bool? With {
				get { return with; }
				// Marks the builder modified so a build with an origin produces a new node.
				set { with = value; SetModified(); }
			}

			#endregion


			#region Options

			/// <summary>
			/// Gets a builder for the <see cref="SfCreateSequence.Builder.Options"/> list in the node <see cref="SfCreateSequence"/>.
			/// </summary>
			public SequenceBuilder<ISqlCommonSequenceGeneratorOption> OptionsBuilder
			{
				// Created on first access from the current list; later edits go through it.
				get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
			}

			/// <summary>
			/// Gets or sets the <see cref="Sequence"/> of <see cref="ISqlCommonSequenceGeneratorOption"/> in the node <see cref="SfCreateSequence"/>.
			/// </summary>
			public Sequence<ISqlCommonSequenceGeneratorOption> Options
			{
				get { return options; }
				// Dropping the builder makes the assigned list authoritative; a builder obtained
				// earlier no longer affects the build.
				set { options = value; SetModified(); optionsBuilder = null; }
			}

			#endregion


			#region CommentClause

			/// <summary>
			/// The node <see cref="SfCommentClause"/> in the <see cref="SfCreateSequence.Builder"/>.
			/// </summary>
			public SfCommentClause CommentClause
			{
				get { return commentClause.Value; }
				set { commentClause.SetValue(value, this); }
			}

			/// <summary>
			/// Gets or creates a builder for the node <see cref="SfCommentClause"/> in the <see cref="SfCreateSequence.Builder"/>
			/// using the specified mini-factory.
			/// </summary>
			/// <typeparam name="TNode">The node type produced by the factory.</typeparam>
			/// <typeparam name="TBuilder">The builder type produced by the factory.</typeparam>
			/// <param name="factory">The node factory to use.</param>
			public TBuilder GetCommentClauseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) 
				where TNode: SfCommentClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref commentClause);
			}

			/// <summary>
			/// Sets the builder for the node <see cref="SfCommentClause"/> in the <see cref="SfCreateSequence.Builder"/>.
			/// </summary>
			/// <typeparam name="TNode">The node type generated by the builder.</typeparam>
			/// <param name="builder">The builder to use.</param>
			public void SetCommentClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SfCommentClause
			{
				commentClause.SetBuilder((IAstBuilder<SfCommentClause>)builder, this);
			}

			/// <summary>
			/// Gets a slot referring to the node <see cref="SfCommentClause"/>  in the <see cref="SfCreateSequence.Builder"/>.
			/// This creates or gets a sub-builder for the node.
			/// </summary>
			public MemberProxy<SfCommentClause> GetCommentClauseSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.commentClause);
			}

			#endregion


			protected override SfCreateSequence BuildImpl()
			{
				// When editing an existing node, Copy keeps the origin's Create and Sequence_
				// keywords and passes only the builder's parts, so untouched parts come back
				// unchanged.
				if (Origin != null) return Origin.Copy(
					startOption: Zenletia.Common.AST.Option.New((startOption.Builder as IBuilder<SqlStartOption>)?.Build() ?? startOption.Value),
					ifNotExists: Zenletia.Common.AST.Option.New((ifNotExists.Builder as IBuilder<SqlIfNotExists>)?.Build() ?? ifNotExists.Value),
					sequenceGeneratorName: sequenceGeneratorName.GetValue(),
					with: with,
					options: (optionsBuilder as BaseBuilder<Sequence<ISqlCommonSequenceGeneratorOption>>)?.Build() ?? options,
					commentClause: Zenletia.Common.AST.Option.New((commentClause.Builder as IBuilder<SfCommentClause>)?.Build() ?? commentClause.Value),
					trackerTokenSource: CopyTrackerToken
				);

				// Without an origin the node is made from scratch, and a missing required member
				// such as the name surfaces as ArgumentNullException.
				try
				{
					return SfEmit.Instance.CreateSequence(
						sequenceGeneratorName.GetValue(),
						startOption: (startOption.Builder as IBuilder<SqlStartOption>)?.Build() ?? startOption.Value,
						ifNotExists: (ifNotExists.Builder as IBuilder<SqlIfNotExists>)?.Build() ?? ifNotExists.Value,
						with: with,
						options: (optionsBuilder as BaseBuilder<Sequence<ISqlCommonSequenceGeneratorOption>>)?.Build() ?? options,
						commentClause: (commentClause.Builder as IBuilder<SfCommentClause>)?.Build() ?? commentClause.Value,
						comments: Comments
					);
				}
				catch(ArgumentNullException ex)
				{
					// Rethrown as the base builder's missing-member error so the caller learns
					// which part was not set.
					throw GetMissingMemberException(ex);
				}
			}
		}

		#pragma warning restore 1591

		#endregion

		#region Node Methods

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from every part after the replacer is applied, including the fixed
            // keywords.
            return SfEmit.Instance.CreateCreateSequence (
				create : ctx.Apply(Create),
				startOption : ctx.Apply(StartOption),
				sequence_ : ctx.Apply(Sequence_),
				ifNotExists : ctx.Apply(IfNotExists),
				sequenceGeneratorName : ctx.Apply(SequenceGeneratorName),
				with : ctx.Apply(With),
				options : ctx.Apply(Options),
				commentClause : ctx.Apply(CommentClause)
            );
        }

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		public SfCreateSequence Copy (
			Option<SqlStartOption>? startOption = null,
			Option<SqlIfNotExists>? ifNotExists = null,
			SqlName sequenceGeneratorName = null,
			bool? with = null,
			Sequence<ISqlCommonSequenceGeneratorOption> options = null,
			Option<SfCommentClause>? commentClause = null,
			ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			var result = SfEmit.Instance.CreateCreateSequence (
				create : Create,
				startOption : startOption != null? startOption.Value : StartOption,
				sequence_ : Sequence_,
				ifNotExists : ifNotExists != null? ifNotExists.Value : IfNotExists,
				sequenceGeneratorName : sequenceGeneratorName != null? sequenceGeneratorName : SequenceGeneratorName,
				with : with != null? with.Value? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With : Option.Empty : With,
				options : options != null? options : Options,
				commentClause : commentClause != null? commentClause.Value : CommentClause
			);
			// Records the copy against the source so tracking can relate the new node to this one.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		#endregion
    }
}
