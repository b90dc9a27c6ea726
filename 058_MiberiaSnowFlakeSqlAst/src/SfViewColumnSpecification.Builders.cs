/*
 * Supports copying, rewriting and incremental construction of the view column specification node.
 * A lazily created static factory supplies error nodes and builders. Copy swaps in only the
 * members it is given and records the copy. Replace rebuilds the node with every child passed
 * through a replacer context. The Builder is seeded from an optional origin and holds each child
 * either as a plain value or as a nested builder. When building, it prefers the nested builder's
 * result, goes through Copy when there is an origin, and otherwise creates a fresh node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfViewColumnSpecification
    {
        /// <summary>
        /// Created on the first read of Factory and then reused for every later request.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfViewColumnSpecification, Builder> Factory
        {
            get
            {
                // The ??= creates the NodeFactory once and then returns the cached instance.
                return factory ??= new NodeFactory();
            }
        }

        /// <summary>
        /// Optional members are wrapped in a nullable so that two cases stay apart. Leaving an
        /// argument at null keeps this node's member, while passing an option replaces it even if
        /// the option holds no value. ColumnName and InlineConstraints are reference arguments, so
        /// they simply fall back through ??.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfViewColumnSpecification Copy(SqlName columnName = null, Option<SfColumnWithProjectionPolicy>? projectionPolicy = null, Option<SfColumnWithMaskingPolicy>? maskingPolicy = null, Option<SfWithTagOption>? tagClause = null, Option<SfWithPrivacyDomain>? privacyDomain = null, Option<SfCommentClause>? commentClause = null, Sequence<SfInlineViewConstraint> inlineConstraints = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateViewColumnSpecification((columnName ?? this.ColumnName), projectionPolicy.HasValue ? projectionPolicy.Value : this.ProjectionPolicy, maskingPolicy.HasValue ? maskingPolicy.Value : this.MaskingPolicy, tagClause.HasValue ? tagClause.Value : this.TagClause, privacyDomain.HasValue ? privacyDomain.Value : this.PrivacyDomain, commentClause.HasValue ? commentClause.Value : this.CommentClause, (inlineConstraints ?? this.InlineConstraints));
            // Registers the new node as a copy of this one with the given token source, so copy
            // tracking follows the node through edits.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Lets the shared factory machinery create error nodes of this type and builders seeded
        /// from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SfViewColumnSpecification, Builder>
        {
            /// <summary>
            /// Builds a node that is marked as an error at the given location and has no members
            /// set.
            /// </summary>
            protected override SfViewColumnSpecification CreateErrorNode(ref LocationInfo location)
            {
                return new SfViewColumnSpecification(ref location);
            }

            /// <summary>
            /// Wraps raw text that could not be parsed into this node type.
            /// </summary>
            protected override SfViewColumnSpecification CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfViewColumnSpecification(text);
            }

            public override Builder CreateBuilder(SfViewColumnSpecification node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Every child, including empty options and the constraint sequence, goes through ctx.Apply
        /// before a new node is created. Unlike Copy, this path does not call TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateViewColumnSpecification(ctx.Apply(this.ColumnName), ctx.Apply(this.ProjectionPolicy), ctx.Apply(this.MaskingPolicy), ctx.Apply(this.TagClause), ctx.Apply(this.PrivacyDomain), ctx.Apply(this.CommentClause), ctx.Apply(this.InlineConstraints));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SfViewColumnSpecification>
        {
            /// <summary>
            /// Each Member slot holds either a finished value or a nested builder. BuildImpl asks
            /// the builder first and falls back to the value.
            /// </summary>
            BaseBuilder.Member<SqlName> columnName;
            BaseBuilder.Member<SfColumnWithProjectionPolicy> projectionPolicy;
            BaseBuilder.Member<SfColumnWithMaskingPolicy> maskingPolicy;
            BaseBuilder.Member<SfWithTagOption> tagClause;
            BaseBuilder.Member<SfWithPrivacyDomain> privacyDomain;
            BaseBuilder.Member<SfCommentClause> commentClause;
            /// <summary>
            /// The constraints are kept as a plain sequence, plus a sequence builder that is only
            /// created when InlineConstraintsBuilder is first read.
            /// </summary>
            Sequence<SfInlineViewConstraint> inlineConstraints;
            SequenceBuilder<SfInlineViewConstraint> inlineConstraintsBuilder;

            public Builder(SfViewColumnSpecification origin = null)
                : base(origin)
            {
                // With no origin every slot starts empty. Building then fails unless ColumnName is
                // set, because the node requires it.
                if (origin != null)
                {
                    this.columnName.Value = origin.ColumnName;

                    // Only options that hold a value are copied in, so an absent clause leaves its
                    // slot untouched.
                    if (origin.ProjectionPolicy.HasValue)
                    {
                        this.projectionPolicy.Value = origin.ProjectionPolicy.Value;
                    }

                    if (origin.MaskingPolicy.HasValue)
                    {
                        this.maskingPolicy.Value = origin.MaskingPolicy.Value;
                    }

                    if (origin.TagClause.HasValue)
                    {
                        this.tagClause.Value = origin.TagClause.Value;
                    }

                    if (origin.PrivacyDomain.HasValue)
                    {
                        this.privacyDomain.Value = origin.PrivacyDomain.Value;
                    }

                    if (origin.CommentClause.HasValue)
                    {
                        this.commentClause.Value = origin.CommentClause.Value;
                    }
                    // The origin's sequence is stored as it is, and no sequence builder is made
                    // until one is asked for.
                    this.inlineConstraints = origin.InlineConstraints;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SfConstants.ViewColumnSpecification;
                }
            }

            public SqlName ColumnName
            {
                get
                {
                    return  this.columnName.Value;
                }
                set
                {
                    // ColumnName is the only single member that rejects null here, which matches
                    // the node's rule that it must be present. The optional clauses below accept
                    // null to clear them.
                    this.columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ColumnName)} value can't be null."), this);
                }
            }

            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference, so any change GetBuilder makes lands in this
                // builder's own field.
                return this.GetBuilder(factory, ref this.columnName);
            }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                // The static lambda hands back a reference to the field, so the proxy reads and
                // writes this builder's slot without capturing state.
                return CreateMemberProxy<Builder, SqlName>(this, static b => ref b.columnName);
            }

            public SfColumnWithProjectionPolicy ProjectionPolicy
            {
                get
                {
                    return  this.projectionPolicy.Value;
                }
                set
                {
                    this.projectionPolicy.SetValue(value, this);
                }
            }

            public TBuilder GetProjectionPolicyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SfColumnWithProjectionPolicy where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.projectionPolicy);
            }

            public void SetProjectionPolicyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SfColumnWithProjectionPolicy
            {
                this.projectionPolicy.SetBuilder(builder, this);
            }

            public MemberProxy<SfColumnWithProjectionPolicy> GetProjectionPolicySlot()
            {
                return CreateMemberProxy<Builder, SfColumnWithProjectionPolicy>(this, static b => ref b.projectionPolicy);
            }

            public SfColumnWithMaskingPolicy MaskingPolicy
            {
                get
                {
                    return  this.maskingPolicy.Value;
                }
                set
                {
                    this.maskingPolicy.SetValue(value, this);
                }
            }

            public TBuilder GetMaskingPolicyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SfColumnWithMaskingPolicy where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.maskingPolicy);
            }

            public void SetMaskingPolicyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SfColumnWithMaskingPolicy
            {
                this.maskingPolicy.SetBuilder(builder, this);
            }

            public MemberProxy<SfColumnWithMaskingPolicy> GetMaskingPolicySlot()
            {
                return CreateMemberProxy<Builder, SfColumnWithMaskingPolicy>(this, static b => ref b.maskingPolicy);
            }

            public SfWithTagOption TagClause
            {
                get
                {
                    return  this.tagClause.Value;
                }
                set
                {
                    this.tagClause.SetValue(value, this);
                }
            }

            public TBuilder GetTagClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SfWithTagOption where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.tagClause);
            }

            /// <summary>
            /// A shortcut that uses the tag option's own factory. Only the tag clause offers this
            /// overload without a factory argument.
            /// </summary>
            public SfWithTagOption.Builder GetTagClauseBuilder()
            {
                return this.GetTagClauseBuilder<SfWithTagOption, SfWithTagOption.Builder>(SfWithTagOption.Factory);
            }

            public void SetTagClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SfWithTagOption
            {
                this.tagClause.SetBuilder(builder, this);
            }

            public MemberProxy<SfWithTagOption> GetTagClauseSlot()
            {
                return CreateMemberProxy<Builder, SfWithTagOption>(this, static b => ref b.tagClause);
            }

            public SfWithPrivacyDomain PrivacyDomain
            {
                get
                {
                    return  this.privacyDomain.Value;
                }
                set
                {
                    this.privacyDomain.SetValue(value, this);
                }
            }

            public TBuilder GetPrivacyDomainBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SfWithPrivacyDomain where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.privacyDomain);
            }

            public void SetPrivacyDomainBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SfWithPrivacyDomain
            {
                this.privacyDomain.SetBuilder(builder, this);
            }

            public MemberProxy<SfWithPrivacyDomain> GetPrivacyDomainSlot()
            {
                return CreateMemberProxy<Builder, SfWithPrivacyDomain>(this, static b => ref b.privacyDomain);
            }

            public SfCommentClause CommentClause
            {
                get
                {
                    return  this.commentClause.Value;
                }
                set
                {
                    this.commentClause.SetValue(value, this);
                }
            }

            public TBuilder GetCommentClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SfCommentClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.commentClause);
            }

            public void SetCommentClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SfCommentClause
            {
                this.commentClause.SetBuilder(builder, this);
            }

            public MemberProxy<SfCommentClause> GetCommentClauseSlot()
            {
                return CreateMemberProxy<Builder, SfCommentClause>(this, static b => ref b.commentClause);
            }

            public SequenceBuilder<SfInlineViewConstraint> InlineConstraintsBuilder
            {
                get
                {
                    // The sequence builder starts from the current sequence and is cached. Once it
                    // exists, BuildImpl takes its result instead of the plain sequence.
                    return this.inlineConstraintsBuilder ??= base.CreateSequenceBuilder(this.inlineConstraints);
                }
            }

            public Sequence<SfInlineViewConstraint> InlineConstraints
            {
                get
                {
                    return this.inlineConstraints;
                }
                set
                {
                    // Replaces the whole sequence and flags the builder as modified.
                    this.inlineConstraints = value;
                    base.SetModified();
                    // Drops the cached sequence builder. Otherwise BuildImpl would still take that
                    // builder's output and ignore the sequence that was just set.
                    this.inlineConstraintsBuilder = null;
                }
            }

            protected override SfViewColumnSpecification BuildImpl()
            {
                // With an origin the node is produced through Copy with this builder's tracker
                // token. Every option is wrapped in Option.New, so the builder's current state,
                // including a cleared clause, replaces the origin's member instead of falling back
                // to it.
                if (base.Origin != null)
                {
                    return base.Origin.Copy(columnName.GetValue(), Option.New(((IBuilder<SfColumnWithProjectionPolicy>)this.projectionPolicy.Builder)?.Build() ?? this.projectionPolicy.Value), Option.New(((IBuilder<SfColumnWithMaskingPolicy>)this.maskingPolicy.Builder)?.Build() ?? this.maskingPolicy.Value), Option.New(((IBuilder<SfWithTagOption>)this.tagClause.Builder)?.Build() ?? this.tagClause.Value), Option.New(((IBuilder<SfWithPrivacyDomain>)this.privacyDomain.Builder)?.Build() ?? this.privacyDomain.Value), Option.New(((IBuilder<SfCommentClause>)this.commentClause.Builder)?.Build() ?? this.commentClause.Value), this.inlineConstraintsBuilder?.Build() ?? this.inlineConstraints, CopyTrackerToken);
                }
                try
                {
                    // Without an origin a fresh node is created from each slot, again preferring a
                    // nested builder's result over the stored value.
                    return SfEmit.Instance.ViewColumnSpecification(columnName.GetValue(), ((IBuilder<SfColumnWithProjectionPolicy>)this.projectionPolicy.Builder)?.Build() ?? this.projectionPolicy.Value, ((IBuilder<SfColumnWithMaskingPolicy>)this.maskingPolicy.Builder)?.Build() ?? this.maskingPolicy.Value, ((IBuilder<SfWithTagOption>)this.tagClause.Builder)?.Build() ?? this.tagClause.Value, ((IBuilder<SfWithPrivacyDomain>)this.privacyDomain.Builder)?.Build() ?? this.privacyDomain.Value, ((IBuilder<SfCommentClause>)this.commentClause.Builder)?.Build() ?? this.commentClause.Value, this.inlineConstraintsBuilder?.Build() ?? this.inlineConstraints);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException, raised when a required member such as the column
                    // name is missing, is rethrown as this builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
