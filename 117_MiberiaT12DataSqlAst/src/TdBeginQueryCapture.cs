using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdBeginQueryCapture : SqlStat, ISqlTopLevelStatement, IT12DataAst
    {
        public readonly SqlKeyword Begin;
        public readonly SqlKeyword Query;
        public readonly TdKeyword Capture;
        public readonly Option<TdQueryCaptureForIndezalnoTiais> ForIndezalnoTiais;
        public readonly Option<TdQueryCaptureWith> With;
        public readonly Option<TdQueryCaptureInto> Into;
        public readonly TdQueryCaptureAsWorkload AsWorkload;
        public const string NodeName = "BeginQueryCapture";

        private static readonly Nil InitToken;

        /// <summary>
        /// This constructor checks its arguments before chaining. MemberValidation runs inside the
        /// constructor-initializer argument, so it fires before any base or field setup. It always
        /// returns true when it returns, which passes begin through unchanged. It throws for a null
        /// required member, so no half-built node exists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdBeginQueryCapture(SqlKeyword begin, SqlKeyword query, TdKeyword capture, Option<TdQueryCaptureForIndezalnoTiais> forIndezalnoTiais, Option<TdQueryCaptureWith> @with, Option<TdQueryCaptureInto> into, TdQueryCaptureAsWorkload asWorkload)
            : this(MemberValidation(begin, query, capture, asWorkload) ? begin : null, query, capture, forIndezalnoTiais, @with, into, asWorkload, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword begin, SqlKeyword query, TdKeyword capture, TdQueryCaptureAsWorkload asWorkload)
        {
            // The checks stop at the first null in declaration order and report only that member.
            // If begin and capture are both null, the exception names only Begin. The optional
            // clauses are not checked because an empty Option is a valid value for them.
            var parameterWithNull =
                begin == null ? nameof(Begin) :
                query == null ? nameof(Query) :
                capture == null ? nameof(Capture) :
                asWorkload == null ? nameof(AsWorkload) :

                null;

            if (parameterWithNull != null)
            {
                throw new ArgumentNullException(parameterWithNull, $"{nameof(TdBeginQueryCapture)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// This constructor skips the null checks. The unused int parameter only sets this overload
        /// apart from the validating internal one, which has the same first seven parameter types.
        /// Both that constructor and the serializer's CreateObject reach this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdBeginQueryCapture(SqlKeyword begin, SqlKeyword query, TdKeyword capture, Option<TdQueryCaptureForIndezalnoTiais> forIndezalnoTiais, Option<TdQueryCaptureWith> @with, Option<TdQueryCaptureInto> into, TdQueryCaptureAsWorkload asWorkload, int __filler)
            : base(0)
        {
            // Reading InitToken makes this type's static constructor run first, and that
            // constructor reads TdLanguageServices.InitToken. So the language services type is
            // initialized before any node of this type is built.
            _ = TdBeginQueryCapture.InitToken;


            this.Begin = begin;

            this.Query = query;

            this.Capture = capture;

            this.ForIndezalnoTiais = forIndezalnoTiais;

            this.With = @with;

            this.Into = into;

            this.AsWorkload = asWorkload;
        }

        /// <summary>
        /// This has the same null checks as the first internal constructor, but it keeps the source
        /// location. MemberValidation again runs in the initializer argument before the protected
        /// constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdBeginQueryCapture(SqlKeyword begin, SqlKeyword query, TdKeyword capture, Option<TdQueryCaptureForIndezalnoTiais> forIndezalnoTiais, Option<TdQueryCaptureWith> @with, Option<TdQueryCaptureInto> into, TdQueryCaptureAsWorkload asWorkload, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(begin, query, capture, asWorkload) ? begin : null, query, capture, forIndezalnoTiais, @with, into, asWorkload)
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdBeginQueryCapture(ref LocationInfo locationInfo, SqlKeyword begin, SqlKeyword query, TdKeyword capture, Option<TdQueryCaptureForIndezalnoTiais> forIndezalnoTiais, Option<TdQueryCaptureWith> @with, Option<TdQueryCaptureInto> into, TdQueryCaptureAsWorkload asWorkload)
            : base(ref locationInfo, false)
        {
            _ = TdBeginQueryCapture.InitToken;


            this.Begin = begin;

            this.Query = query;

            this.Capture = capture;

            this.ForIndezalnoTiais = forIndezalnoTiais;

            this.With = @with;

            this.Into = into;

            this.AsWorkload = asWorkload;
        }

        /// <summary>
        /// This is the general error-node path; the caller chooses the isError flag. Members stay
        /// null because nothing assigns them here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdBeginQueryCapture(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            _ = TdBeginQueryCapture.InitToken;

        }

        /// <summary>
        /// This builds an error node from raw text, as NodeFactory does. All members stay unset, so
        /// callers must not assume Begin, Query, Capture or AsWorkload are non-null on such a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdBeginQueryCapture(Sequence<PlainAtom> text)
        : base(text)
        {
            _ = TdBeginQueryCapture.InitToken;

        }

        /// <summary>
        /// This builds an error node at a location and always passes isError true. NodeFactory uses
        /// it for its location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdBeginQueryCapture(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            _ = TdBeginQueryCapture.InitToken;

        }

        [ExcludeFromCodeCoverage]
        protected TdBeginQueryCapture(PlainAtom node) : base(node)
        {
            _ = TdBeginQueryCapture.InitToken;

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // This type id must equal the builder's TypeId, because both identify the same
                // node kind.
                return TdConstants.BeginQueryCapture;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot indexes follow the field order, and SlotCount must equal the number of
            // cases, which is 7. Cases 3 to 5 fill through the Option, so an absent clause still
            // takes its index. Indexes after it therefore keep their positions.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Begin);
                case 1:
                    return slot.Fill(this.Query);
                case 2:
                    return slot.Fill(this.Capture);
                case 3:
                    return this.ForIndezalnoTiais.Fill(ref slot);
                case 4:
                    return this.With.Fill(ref slot);
                case 5:
                    return this.Into.Fill(ref slot);
                case 6:
                    return slot.Fill(this.AsWorkload);
                default:
                    // Any index outside 0 to 6 lands here.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 7;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdBeginQueryCapture, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards. The check and the
                // assignment are not synchronized, so concurrent first calls can each create one.
                return TdBeginQueryCapture.factory ?? (TdBeginQueryCapture.factory =
                  new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TdBeginQueryCapture Copy(Option<TdQueryCaptureForIndezalnoTiais>? forIndezalnoTiais = null, Option<TdQueryCaptureWith>? with = null, Option<TdQueryCaptureInto>? into = null, TdQueryCaptureAsWorkload asWorkload = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep this node's current value". A non-null empty Option
            // clears that clause. For example, passing with: an empty Option drops the WITH
            // clause, while leaving it out keeps it. The three keywords always come from this node
            // and cannot be changed through Copy.
            var copy = TdEmit.Instance.CreateBeginQueryCapture(this.Begin, this.Query, this.Capture, forIndezalnoTiais ?? this.ForIndezalnoTiais, with ?? this.With, into ?? this.Into, asWorkload ?? this.AsWorkload);
            // Tracking links the copy to this node, using the given token source when one is
            // supplied.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through ctx.Apply, including the keywords and the absent optional
            // clauses. The rebuilt node keeps the same slot order as GetSlot.
            return TdEmit.Instance.CreateBeginQueryCapture(ctx.Apply(this.Begin), ctx.Apply(this.Query), ctx.Apply(this.Capture), ctx.Apply(this.ForIndezalnoTiais), ctx.Apply(this.With), ctx.Apply(this.Into), ctx.Apply(this.AsWorkload));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        /// <summary>
        /// The static constructor copies the language services token. That makes creating the first
        /// node of this type depend on TdLanguageServices being initialized.
        /// </summary>
        static TdBeginQueryCapture()
        {
            TdBeginQueryCapture.InitToken = TdLanguageServices.InitToken;
        }

        private static NodeFactory factory;

        /// <summary>
        /// This key identifies this node type in serialized data. Changing it means data written
        /// with the old key no longer maps to this serializer.
        /// </summary>
        private const long uniqueKey = 639276723623783849L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdBeginQueryCapture, Builder>
        {
            protected override TdBeginQueryCapture CreateErrorNode(ref LocationInfo location)
            {
                return new TdBeginQueryCapture(ref location);
            }

            protected override TdBeginQueryCapture CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdBeginQueryCapture(text);
            }

            public override Builder CreateBuilder(TdBeginQueryCapture node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdBeginQueryCapture>
        {
            public override long Key
            {
                get
                {
                    return TdBeginQueryCapture.uniqueKey;
                }
            }

            protected override void WriteChildren(TdBeginQueryCapture node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly. That order is
                // the three keywords, the three optional clauses, then AsWorkload. Reordering
                // either side silently misassigns the members.
                ctx.Write(node.Begin);
                ctx.Write(node.Query);
                ctx.Write(node.Capture);
                // Optional clauses serialize through their Option, which records presence as well
                // as any value. Option.Read reads them back in CreateObject.
                node.ForIndezalnoTiais.Serialize(ctx);
                node.With.Serialize(ctx);
                node.Into.Serialize(ctx);
                ctx.Write(node.AsWorkload);
            }

            protected override TdBeginQueryCapture CreateObject(SerializerContext ctx)
            {
                // This uses the non-validating constructor, selected by the trailing 0.
                // Deserialized members are therefore not null-checked here.
                return new TdBeginQueryCapture((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), Option<TdQueryCaptureForIndezalnoTiais>.Read(ctx), Option<TdQueryCaptureWith>.Read(ctx), Option<TdQueryCaptureInto>.Read(ctx), (TdQueryCaptureAsWorkload)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdBeginQueryCapture>
        {
            private Member<TdQueryCaptureForIndezalnoTiais> forIndezalnoTiais;
            private Member<TdQueryCaptureWith> with;
            private Member<TdQueryCaptureInto> into;
            private Member<TdQueryCaptureAsWorkload> asWorkload;

            /// <summary>
            /// A builder made from an existing node copies only the clauses that node has. Clauses
            /// it lacks stay unset. The keywords are not held by the builder; they come from the
            /// origin node or from TdEmit when the node is built.
            /// </summary>
            public Builder(TdBeginQueryCapture origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.ForIndezalnoTiais.HasValue)
                    {
                        this.forIndezalnoTiais.Value = origin.ForIndezalnoTiais.Value;
                    }

                    if (origin.With.HasValue)
                    {
                        this.with.Value = origin.With.Value;
                    }

                    if (origin.Into.HasValue)
                    {
                        this.into.Value = origin.Into.Value;
                    }

                    // AsWorkload is required, so it is always copied without a presence check.
                    this.asWorkload.Value = origin.AsWorkload;
                }
            }

            public override int TypeId
            {
                get
                {
                    // This must match AstType on the node.
                    return TdConstants.BeginQueryCapture;
                }
            }

            public TdQueryCaptureForIndezalnoTiais ForIndezalnoTiais
            {
                get
                {
                    return this.forIndezalnoTiais.Value;
                }
                set
                {
                    this.forIndezalnoTiais.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns the builder of the child node with type <see cref="TdQueryCaptureForIndezalnoTiais"/>, or creates a new one if no child with that type has been set.
            /// This method should only be used on optional members when an empty initial value of the child node is needed
            /// and modified through the child builder.
            /// In all other cases use <see cref="Builder.ForIndezalnoTiais"/> instead.
            /// </summary>
            public TBuilder GetForIndezalnoTiaisBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdQueryCaptureForIndezalnoTiais where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // This reuses an existing child builder if one is set; otherwise it creates one
                // through the given factory and stores it in this member.
                return this.GetBuilder<TdQueryCaptureForIndezalnoTiais, TNode, TBuilder>(factory, ref this.forIndezalnoTiais);
            }

            /// <summary>
            /// Sets a builder for a child with node type <see cref="TdQueryCaptureForIndezalnoTiais"/>.
            /// If a builder for this child is present, the child will be set when this parent node is built.
            /// </summary>
            public void SetForIndezalnoTiaisBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdQueryCaptureForIndezalnoTiais
            {
                // A builder set here is built together with the parent and takes precedence over a
                // plain value set through ForIndezalnoTiais.
                this.forIndezalnoTiais.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy to the parent node's <see cref="TdQueryCaptureForIndezalnoTiais"/> child to edit its value before the parent node is built.
            /// </summary>
            public MemberProxy<TdQueryCaptureForIndezalnoTiais> GetForIndezalnoTiaisSlot()
            {
                // The proxy edits the builder's field by reference. Changes made through it are
                // seen when this builder is built.
                return CreateMemberProxy(this, static (builder) => ref builder.forIndezalnoTiais);
            }

            public TdQueryCaptureWith With
            {
                get
                {
                    return this.with.Value;
                }
                set
                {
                    this.with.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns the builder of the child node with type <see cref="TdQueryCaptureWith"/>, or creates a new one if no child with that type has been set.
            /// This method should only be used on optional members when an empty initial value of the child node is needed
            /// and modified through the child builder.
            /// In all other cases use <see cref="Builder.With"/> instead.
            /// </summary>
            public TBuilder GetWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdQueryCaptureWith where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdQueryCaptureWith, TNode, TBuilder>(factory, ref this.with);
            }

            /// <summary>
            /// Returns the builder of the child node with type <see cref="TdQueryCaptureWith"/>, or creates a new one if no child with that type has been set.
            /// This method should only be used on optional members when an empty initial value of the child node is needed
            /// and modified through the child builder.
            /// In all other cases use <see cref="Builder.With"/> instead.
            /// </summary>
            public TdQueryCaptureWith.Builder GetWithBuilder()
            {
                // This is a shortcut that uses the standard factory of TdQueryCaptureWith.
                return this.GetWithBuilder<TdQueryCaptureWith, TdQueryCaptureWith.Builder>(TdQueryCaptureWith.Factory);
            }

            /// <summary>
            /// Sets a builder for a child with node type <see cref="TdQueryCaptureWith"/>.
            /// If a builder for this child is present, the child will be set when this parent node is built.
            /// </summary>
            public void SetWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdQueryCaptureWith
            {
                this.with.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy to the parent node's <see cref="TdQueryCaptureWith"/> child to edit its value before the parent node is built.
            /// </summary>
            public MemberProxy<TdQueryCaptureWith> GetWithSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.with);
            }

            public TdQueryCaptureInto Into
            {
                get
                {
                    return this.into.Value;
                }
                set
                {
                    this.into.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns the builder of the child node with type <see cref="TdQueryCaptureInto"/>, or creates a new one if no child with that type has been set.
            /// This method should only be used on optional members when an empty initial value of the child node is needed
            /// and modified through the child builder.
            /// In all other cases use <see cref="Builder.Into"/> instead.
            /// </summary>
            public TBuilder GetIntoBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdQueryCaptureInto where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdQueryCaptureInto, TNode, TBuilder>(factory, ref this.into);
            }

            /// <summary>
            /// Sets a builder for a child with node type <see cref="TdQueryCaptureInto"/>.
            /// If a builder for this child is present, the child will be set when this parent node is built.
            /// </summary>
            public void SetIntoBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdQueryCaptureInto
            {
                this.into.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy to the parent node's <see cref="TdQueryCaptureInto"/> child to edit its value before the parent node is built.
            /// </summary>
            public MemberProxy<TdQueryCaptureInto> GetIntoSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.into);
            }

            public TdQueryCaptureAsWorkload AsWorkload
            {
                get
                {
                    return this.asWorkload.Value;
                }
                set
                {
                    // AsWorkload is a required member, so null is rejected here rather than when
                    // the node is built.
                    this.asWorkload.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Builder.AsWorkload)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns the builder of the child node with type <see cref="TdQueryCaptureAsWorkload"/>, or creates a new one if no child with that type has been set.
            /// This method should only be used on optional members when an empty initial value of the child node is needed
            /// and modified through the child builder.
            /// In all other cases use <see cref="Builder.AsWorkload"/> instead.
            /// </summary>
            public TBuilder GetAsWorkloadBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdQueryCaptureAsWorkload where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdQueryCaptureAsWorkload, TNode, TBuilder>(factory, ref this.asWorkload);
            }

            /// <summary>
            /// Sets a builder for a child with node type <see cref="TdQueryCaptureAsWorkload"/>.
            /// If a builder for this child is present, the child will be set when this parent node is built.
            /// </summary>
            public void SetAsWorkloadBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdQueryCaptureAsWorkload
            {
                this.asWorkload.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy to the parent node's <see cref="TdQueryCaptureAsWorkload"/> child to edit its value before the parent node is built.
            /// </summary>
            public MemberProxy<TdQueryCaptureAsWorkload> GetAsWorkloadSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.asWorkload);
            }

            /// <summary>
            /// A child builder, when set, takes precedence over a plain value for the same member.
            /// </summary>
            protected override TdBeginQueryCapture BuildImpl()
            {
                // With an origin node, building goes through Copy. That keeps the origin's
                // keywords and records copy tracking with this builder's token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy
                    (
                        forIndezalnoTiais: Option.New<TdQueryCaptureForIndezalnoTiais>(this.forIndezalnoTiais.Builder?.Build() ?? this.forIndezalnoTiais.Value),
                        with: Option.New<TdQueryCaptureWith>(this.with.Builder?.Build() ?? this.with.Value),
                        into: Option.New<TdQueryCaptureInto>(this.into.Builder?.Build() ?? this.into.Value),
                        asWorkload: this.asWorkload.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }

                try
                {
                    // Without an origin node, TdEmit supplies the keywords, and the builder's
                    // comments are attached. AsWorkload comes first in this call, unlike the field
                    // order.
                    return TdEmit.Instance.BeginQueryCapture(this.asWorkload.GetValue(), this.forIndezalnoTiais.Builder?.Build() ?? this.forIndezalnoTiais.Value, this.with.Builder?.Build() ?? this.with.Value, this.into.Builder?.Build() ?? this.into.Value, comments: this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException, such as one caused by an unset AsWorkload, is
                    // rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
