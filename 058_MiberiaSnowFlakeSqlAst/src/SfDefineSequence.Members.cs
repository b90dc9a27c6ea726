/*
 * Represents a parsed Snowflake sequence definition statement as an immutable syntax node with six
 * ordered children: the define keyword, the sequence keyword, the generator name, an optional WITH
 * keyword, the generator options and an optional comment clause. Nodes come from the validating
 * internal constructors, from the Copy and Replace paths through SfEmit, from the nested Builder,
 * or from the Serializer. The Serializer must read children in the same order it writes them.
 * GetSlot exposes the children by index in that same order. The Factory produces error nodes that
 * carry only location or raw text and leave all six members unset.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// A compound node whose readonly members are fixed at construction; changes go through Copy,
    /// Replace or Builder, each of which produces a new node.
    /// </summary>
    public class SfDefineSequence : SqlDataDefinitionLanguage
    {
        #region Members

        /// <summary>
        /// The node type name for <see cref="SfDefineSequence"/> nodes.
        /// </summary>
        public const string NodeName = "DefineSequence";

        /// <summary>
        /// Required member; MemberValidation rejects null for this, Sequence_,
        /// SequenceGeneratorName and Options on the internal constructors.
        /// </summary>
        public readonly SfKeyword Define;
        public readonly SqlKeyword Sequence_;
        public readonly SqlName SequenceGeneratorName;
        /// <summary>
        /// Empty when the statement has no WITH keyword; Copy and Builder map it to and from a
        /// nullable bool.
        /// </summary>
        public readonly Option<SqlKeyword> With;
        public readonly Sequence<ISqlCommonSequenceGeneratorOption> Options;
        public readonly Option<SfCommentClause> CommentClause;

        /// <summary>
        /// Copied from SfLanguageServices when the type is initialized, and read in each instance
        /// constructor.
        /// </summary>
        private static readonly Nil InitToken;

        static SfDefineSequence()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.DefineSequence; } }

        /// <summary>
        /// Must equal the number of cases in GetSlot, so valid slot indexes run from 0 to 5.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Fills slot with the child at index, in declaration order; the Option and Sequence
        /// members fill themselves so that an empty value can still occupy its slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Define);
                case 1: return slot.Fill(Sequence_);
                case 2: return slot.Fill(SequenceGeneratorName);
                case 3: return With.Fill(ref slot);
                case 4: return Options.Fill(ref slot);
                case 5: return CommentClause.Fill(ref slot);
            }
            // Reached for any index below 0 or above 5.
            throw new ArgumentException("Index out of bounds");
        }

        #endregion // Members

        #region Constructors

        #region TokenConstructors

        /// <summary>
        /// The validation call is folded into the first argument so it runs before the chained
        /// constructor; it either throws or returns true, so define passes through unchanged. The
        /// trailing 0 selects the overload that assigns without checking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineSequence(
            SfKeyword define,
            SqlKeyword sequence_,
            SqlName sequenceGeneratorName,
            Option<SqlKeyword> with,
            Sequence<ISqlCommonSequenceGeneratorOption> options,
            Option<SfCommentClause> commentClause
            ) : this (
            (MemberValidation(define, sequence_, sequenceGeneratorName, options) ? define : null),
            sequence_,
            sequenceGeneratorName,
            with,
            options,
            commentClause,
            0
            )
        {
        }

        /// <summary>
        /// Checks the four required members in declaration order and throws for the first null one;
        /// With and CommentClause are Option values and are not checked. For example, a non-null
        /// define with a null sequence_ throws with parameter name "Sequence_", even if the name is
        /// also null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SfKeyword define,
            SqlKeyword sequence_,
            SqlName sequenceGeneratorName,
            Sequence<ISqlCommonSequenceGeneratorOption> options
            )
        {
            var name =
                define == null ? "Define" :
                sequence_ == null ? "Sequence_" :
                sequenceGeneratorName == null ? "SequenceGeneratorName" :
                options == null ? "Options" :
                null;
            if (name != null)
            {
                throw new ArgumentNullException(
                    name,
                    "SfDefineSequence must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns members without null checks; the int parameter only distinguishes this overload
        /// from the validating one with the same member list. It is used by the Serializer and the
        /// token constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineSequence(
            SfKeyword define,
            SqlKeyword sequence_,
            SqlName sequenceGeneratorName,
            Option<SqlKeyword> with,
            Sequence<ISqlCommonSequenceGeneratorOption> options,
            Option<SfCommentClause> commentClause,
            int __filler
            ) : base(0)
        {
            /// Fake use to suppress unused member warning
            var __fake = InitToken;

            this.Define = define;
            this.Sequence_ = sequence_;
            this.SequenceGeneratorName = sequenceGeneratorName;
            this.With = with;
            this.Options = options;
            this.CommentClause = commentClause;
        }

        #endregion // TokenConstructors

        #region LocationConstructors

        /// <summary>
        /// Applies the same validation as the token constructor, then forwards to the location
        /// overload so the node also records where it was parsed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineSequence(
            SfKeyword define,
            SqlKeyword sequence_,
            SqlName sequenceGeneratorName,
            Option<SqlKeyword> with,
            Sequence<ISqlCommonSequenceGeneratorOption> options,
            Option<SfCommentClause> commentClause,
            ref LocationInfo locationInfo
            ) : this (
            ref locationInfo,
            (MemberValidation(define, sequence_, sequenceGeneratorName, options) ? define : null),
            sequence_,
            sequenceGeneratorName,
            with,
            options,
            commentClause
            )
        {
        }

        /// <summary>
        /// Performs unchecked assignment paired with location info, passing false as the error flag
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineSequence(
            ref LocationInfo locationInfo,
            SfKeyword define,
            SqlKeyword sequence_,
            SqlName sequenceGeneratorName,
            Option<SqlKeyword> with,
            Sequence<ISqlCommonSequenceGeneratorOption> options,
            Option<SfCommentClause> commentClause
            ) : base(ref locationInfo, false)
        {
            /// Fake use to suppress unused member warning
            var __fake = InitToken;

            this.Define = define;
            this.Sequence_ = sequence_;
            this.SequenceGeneratorName = sequenceGeneratorName;
            this.With = with;
            this.Options = options;
            this.CommentClause = commentClause;
        }

        #endregion // LocationConstructors

        #region TextConstructors

        /// <summary>
        /// Builds a node at a location with the given error flag; members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineSequence(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            /// Fake use to suppress unused member warning
            var __fake = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text atoms, used by the Factory's text-based
        /// CreateErrorNode; members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefineSequence(Sequence<PlainAtom> text)
            : base(text)
        {
            /// Fake use to suppress unused member warning
            var __fake = InitToken;
        }

        #endregion // TextConstructors

        /// <summary>
        /// Always marks the node as an error; the Factory's location-based CreateErrorNode calls
        /// this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefineSequence(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            /// Fake use to suppress unused member warning
            var __fake = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfDefineSequence(PlainAtom node)
            : base(node)
        {
            /// Fake use to suppress unused member warning
            var __fake = InitToken;
        }

        #endregion // Constructors

        #region Factory

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SfDefineSequence, SfDefineSequence.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Supplies error nodes and builders to the shared factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfDefineSequence, SfDefineSequence.Builder>
        {
            protected override SfDefineSequence CreateErrorNode(ref LocationInfo location)
            {
                return new SfDefineSequence(ref location);
            }

            protected override SfDefineSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDefineSequence(text);
            }

            public override Builder CreateBuilder(SfDefineSequence node)
            {
                return new Builder(node);
            }
        }

        #endregion // Factory

        #region Copy

        /// <summary>
        /// Returns a new node with chosen members replaced, where a null argument keeps the current
        /// value; Define and Sequence_ are always taken from this node. For with, true inserts the
        /// standard WITH keyword, false removes it and null keeps the existing one. A commentClause
        /// holding an empty Option removes the clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineSequence Copy(
            SqlName sequenceGeneratorName = null,
            bool? with = null,
            Sequence<ISqlCommonSequenceGeneratorOption> options = null,
            Option<SfCommentClause>? commentClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Goes through SfEmit rather than a constructor, so the result is built the same way
            // as emitted nodes.
            var result = SfEmit.Instance.CreateDefineSequence(
                this.Define,
                this.Sequence_,
                sequenceGeneratorName ?? this.SequenceGeneratorName,
                with.HasValue ? ( with.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With : Option.Empty ) : this.With,
                options ?? this.Options,
                commentClause.HasValue ? commentClause.Value : this.CommentClause
            );
            // Links the copy to this node through the optional tracker source before returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion // Copy

        #region Replace

        /// <summary>
        /// Rebuilds the node through SfEmit with each child passed through the context, in slot
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDefineSequence(
                ctx.Apply(this.Define),
                ctx.Apply(this.Sequence_),
                ctx.Apply(this.SequenceGeneratorName),
                ctx.Apply(this.With),
                ctx.Apply(this.Options),
                ctx.Apply(this.CommentClause)
            );
        }

        #endregion // Replace

        /// <summary>
        /// Ties this node to the Snowflake language services, the same source InitToken comes from.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        #region Builder

        /// <summary>
        /// A builder for <see cref="SfDefineSequence"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDefineSequence>
        {
            #region Properties

            /// <summary>
            /// Matches AstType on the node, so the builder and the node report the same type id.
            /// </summary>
            public override int TypeId { get { return SfConstants.DefineSequence; } }

            public SqlName SequenceGeneratorName
            {
                get { return sequenceGeneratorName.Value; }
                // Null is rejected at assignment, so the builder holds no name only when one was
                // never set.
                set { sequenceGeneratorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SequenceGeneratorName value can't be null."), this); }
            }

            public TBuilder GetSequenceGeneratorNameBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref sequenceGeneratorName);
            }

            public void SetSequenceGeneratorNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.sequenceGeneratorName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy that reaches the name member by reference, so callers can read or
            /// replace it through the slot.
            /// </summary>
            public MemberProxy<SqlName> GetSequenceGeneratorNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, delegate(Builder builder) { return ref builder.sequenceGeneratorName; });
            }

            /// <summary>
            /// Null means unset: when building from an origin, the existing WITH keyword is kept;
            /// otherwise DefineSequence receives null.
            /// </summary>
            public bool? With
            {
                get { return this.with; }
                set
                {
                    this.with = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Created lazily from the current options; once created, BuildImpl builds from it
            /// instead of from the Options value.
            /// </summary>
            public SequenceBuilder<ISqlCommonSequenceGeneratorOption> OptionsBuilder
            {
                get { return this.optionsBuilder ?? (this.optionsBuilder = CreateSequenceBuilder(this.options)); }
            }

            public Sequence<ISqlCommonSequenceGeneratorOption> Options
            {
                get { return this.options; }
                set
                {
                    this.options = value;
                    SetModified();
                    // Discards any sequence builder so that BuildImpl uses the assigned sequence
                    // and the next OptionsBuilder access starts from it.
                    this.optionsBuilder = null;
                }
            }

            public SfCommentClause CommentClause
            {
                get { return commentClause.Value; }
                // Unlike SequenceGeneratorName, this setter accepts null.
                set { commentClause.SetValue(value, this); }
            }

            /// <summary>
            /// When a comment clause builder is attached, BuildImpl builds it in preference to the
            /// stored value.
            /// </summary>
            public TBuilder GetCommentClauseBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfCommentClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref commentClause);
            }

            public void SetCommentClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfCommentClause
            {
                this.commentClause.SetBuilder(builder, this);
            }

            public MemberProxy<SfCommentClause> GetCommentClauseSlot()
            {
                return CreateMemberProxy<Builder, SfCommentClause>(this, delegate(Builder builder) { return ref builder.commentClause; });
            }

            #endregion // Properties

            #region Members

            private BaseBuilder.Member<SqlName> sequenceGeneratorName;
            private bool? with;
            private Sequence<ISqlCommonSequenceGeneratorOption> options;
            private SequenceBuilder<ISqlCommonSequenceGeneratorOption> optionsBuilder;
            private BaseBuilder.Member<SfCommentClause> commentClause;

            #endregion // Members

            #region Constructors

            /// <summary>
            /// Seeds the builder from origin; With and CommentClause are copied only when present,
            /// so for an origin without WITH the with field stays null.
            /// </summary>
            public Builder(SfDefineSequence origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.sequenceGeneratorName.Value = origin.SequenceGeneratorName;
                    if (origin.With.HasValue)
                    {
                        // HasValue is true inside this branch, so with becomes true.
                        this.with = origin.With.HasValue;
                    }
                    this.options = origin.Options;
                    if (origin.CommentClause.HasValue)
                    {
                        this.commentClause.Value = origin.CommentClause.Value;
                    }
                }
            }

            #endregion // Constructors

            #region Build

            /// <summary>
            /// With an origin, the changes are applied through Copy, so Define, Sequence_ and copy
            /// tracking follow the origin. Without one, a fresh node is emitted along with the
            /// builder's comments, and a null required member surfaces as a missing-member error.
            /// </summary>
            protected override SfDefineSequence BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The comment clause is always wrapped in Option.New, so Copy treats it as set
                    // and replaces the origin's clause with whatever the builder holds.
                    return this.Origin.Copy(
                        sequenceGeneratorName.GetValue(),
                        this.with,
                        this.optionsBuilder?.Build() ?? this.options,
                        Option.New( this.commentClause.Builder?.Build() ?? this.commentClause.Value),
                        this.CopyTrackerToken
                    );
                }
                try
                {
                    return SfEmit.Instance.DefineSequence(
                        sequenceGeneratorName.GetValue(),
                        this.with,
                        this.optionsBuilder?.Build() ?? this.options,
                        this.commentClause.Builder?.Build() ?? this.commentClause.Value,
                        this.Comments
                    );
                }
                catch (ArgumentNullException x)
                {
                    // Converts a null-argument failure, for example when SequenceGeneratorName was
                    // never assigned, into the builder's missing-member exception.
                    throw GetMissingMemberException(x);
                }
            }

            #endregion // Build
        }

        #endregion // Builder

        #region Serialization

        /// <summary>
        /// The unique key to identify <see cref="SfDefineSequence"/> in the compound serializer table.
        /// </summary>
        const long uniqueKey = 639314067891469921L;

        /// <summary>
        /// A serializer for <see cref="SfDefineSequence"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfDefineSequence>
        {
            /// <summary>
            /// Identifies this node type in the serializer table; the key must stay constant for
            /// serialized data to be read back.
            /// </summary>
            public override long Key { get { return SfDefineSequence.uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order; CreateObject reads them back in exactly this
            /// order, so the two must change together.
            /// </summary>
            protected override void WriteChildren(SfDefineSequence node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Define);
                ctx.Write(node.Sequence_);
                ctx.Write(node.SequenceGeneratorName);
                node.With.Serialize(ctx);
                node.Options.Serialize(ctx);
                node.CommentClause.Serialize(ctx);
            }

            protected override SfDefineSequence CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unchecked overload, so deserialized members are not validated for null.
                return new SfDefineSequence(
                    (SfKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Sequence<ISqlCommonSequenceGeneratorOption>.Read(ctx),
                    Option<SfCommentClause>.Read(ctx),
                    0
                    );
            }
        }

        #endregion // Serialization
    }
}
