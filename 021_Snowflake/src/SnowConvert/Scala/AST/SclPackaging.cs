/*
 * Models a Scala packaging, a package clause followed by a braced body, as an immutable syntax
 * node with five children: the package keyword, the qualified name, the opening brace, the
 * top-level statement sequence and the closing brace. Constructors either check all five for null
 * or skip the check for deserialization. Copy, Replace and the nested Builder produce new nodes
 * through SclEmit, and only the qualified name and statement sequence are editable, while the
 * keyword and braces are carried over. The nested Serializer writes the children in slot order and
 * reads them back in the same order.
 */
#nullable enable
namespace Snowflake.SnowConvert.Scala.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Represents a Scala package with body (e.g., <c>package foo.bar { ... }</c>).
    /// </summary>
    public class SclPackaging : SclCompound
    {
        /// <summary>
        /// Children in source order; GetSlot numbers them 0 to 4 and the Serializer writes them in
        /// this order.
        /// </summary>
        public readonly SclKeyword Package;
        public readonly SclQualId QualId;
        public readonly SclPunctuator Lbrace;
        public readonly SclTopStatSeq TopStatSeq;
        public readonly SclPunctuator Rbrace;

        public const string NodeName = "Packaging";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory59? factory;
        /// <summary>
        /// Reported by Serializer.Key as this node type's serialization key.
        /// </summary>
        private const long uniqueKey = 637650547372663170;

        /// <summary>Initializes a new instance of the <see cref="SclPackaging"/> node.</summary>
        [ExcludeFromCodeCoverage]
        internal SclPackaging(SclKeyword package, SclQualId qualId, SclPunctuator lbrace, SclTopStatSeq topStatSeq, SclPunctuator rbrace)
            : this(MemberValidation(package, qualId, lbrace, topStatSeq, rbrace) ? package : null!, qualId, lbrace, topStatSeq, rbrace, 0)
        {
        }

        /// <summary>
        /// Evaluated inside the constructor initializer, so it throws before the base constructor
        /// runs. Members are checked in source order and only the first null is named: if Lbrace
        /// and Rbrace are both null, the exception names Lbrace. It returns true on success, so
        /// package is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclKeyword package, SclQualId qualId, SclPunctuator lbrace, SclTopStatSeq topStatSeq, SclPunctuator rbrace)
        {
            string? nullMember =
                package == null ? "Package" :
                qualId == null ? "QualId" :
                lbrace == null ? "Lbrace" :
                topStatSeq == null ? "TopStatSeq" :
                rbrace == null ? "Rbrace" :
                null;
            if (nullMember != null) throw new ArgumentNullException(nullMember, "SclPackaging must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the int only separates its signature from the validating one.
        /// The Serializer relies on it, so deserialized children are not null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPackaging(SclKeyword package, SclQualId qualId, SclPunctuator lbrace, SclTopStatSeq topStatSeq, SclPunctuator rbrace, int __filler)
            : base(0)
        {
            this.Package = package;
            this.QualId = qualId;
            this.Lbrace = lbrace;
            this.TopStatSeq = topStatSeq;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Same null checks as the other internal constructor, plus source location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPackaging(SclKeyword package, SclQualId qualId, SclPunctuator lbrace, SclTopStatSeq topStatSeq, SclPunctuator rbrace, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(package, qualId, lbrace, topStatSeq, rbrace) ? package : null!, qualId, lbrace, topStatSeq, rbrace)
        {
        }

        /// <summary>
        /// Passes isError false, marking a well-formed located node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPackaging(ref LocationInfo locationInfo, SclKeyword package, SclQualId qualId, SclPunctuator lbrace, SclTopStatSeq topStatSeq, SclPunctuator rbrace)
            : base(ref locationInfo, false)
        {
            this.Package = package;
            this.QualId = qualId;
            this.Lbrace = lbrace;
            this.TopStatSeq = topStatSeq;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Lets derived types decide whether the located node is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPackaging(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text, used by the factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPackaging(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node with only a location: isError is true and all five children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPackaging(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SclPackaging(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.Packaging;

        /// <summary>
        /// Slot 3 is the statement sequence between the braces; any index outside 0 to 4 throws, in
        /// line with SlotCount 5.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(this.Package),
            1 => slot.Fill(this.QualId),
            2 => slot.Fill(this.Lbrace),
            3 => slot.Fill(this.TopStatSeq),
            4 => slot.Fill(this.Rbrace),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        public static Factory<SclPackaging, Builder> Factory => factory ?? (factory = new());

        /// <summary>
        /// Each null argument keeps the current child; for example, passing only topStatSeq keeps
        /// the same name, keyword and braces and swaps the body. TrackCopy then records the copy
        /// against the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPackaging Copy(SclQualId? qualId = null, SclTopStatSeq? topStatSeq = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreatePackaging(this.Package, qualId ?? this.QualId, this.Lbrace, topStatSeq ?? this.TopStatSeq, this.Rbrace);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to all five children in slot order and emits a new node
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreatePackaging(
                ctx.Apply(this.Package),
                ctx.Apply(this.QualId),
                ctx.Apply(this.Lbrace),
                ctx.Apply(this.TopStatSeq),
                ctx.Apply(this.Rbrace)
            );
        }

        /// <summary>
        /// Supplies error nodes for a location or raw text and creates builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class Factory59 : Factory<SclPackaging, Builder>
        {
            protected override SclPackaging CreateErrorNode(ref LocationInfo location)
                => new SclPackaging(ref location);

            protected override SclPackaging CreateErrorNode(Sequence<PlainAtom> text)
                => new SclPackaging(text);

            public override Builder CreateBuilder(SclPackaging node) => new Builder(node);
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<SclPackaging>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order has to match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SclPackaging node, SerializerContext ctx)
            {
                ctx.Write(node.Package);
                ctx.Write(node.QualId);
                ctx.Write(node.Lbrace);
                ctx.Write(node.TopStatSeq);
                ctx.Write(node.Rbrace);
            }

            /// <summary>
            /// Reads the five children back in written order and uses the unvalidated constructor.
            /// </summary>
            protected override SclPackaging CreateObject(SerializerContext ctx)
            {
                return new SclPackaging(
                    (SclKeyword)ctx.Read()!,
                    (SclQualId)ctx.Read()!,
                    (SclPunctuator)ctx.Read()!,
                    (SclTopStatSeq)ctx.Read()!,
                    (SclPunctuator)ctx.Read()!,
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPackaging>
        {
            /// <summary>
            /// Each member holds either a node value or a nested builder for that child.
            /// </summary>
            Member<SclQualId> qualId;
            Member<SclTopStatSeq> topStatSeq;
            public Builder(SclPackaging? origin = null) : base(origin)
            {
                // Seeding from an existing node preloads both editable children, so an unchanged
                // builder reproduces it.
                if (origin != null)
                {
                    this.qualId.Value = origin.QualId;
                    this.topStatSeq.Value = origin.TopStatSeq;
                }
            }

            public override int TypeId => SclConstants.Packaging;

            public SclQualId QualId
            {
                get => this.qualId.Value;
                // Null is rejected when assigned instead of failing later at build time.
                set => this.qualId.SetValue(value ?? throw new ArgumentNullException("value", "QualId value can't be null."), this);
            }

            public TBuilder GetQualIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclQualId
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclQualId, TNode, TBuilder>(factory, ref this.qualId);
            }

            /// <summary>
            /// Shortcut that uses SclQualId's own factory, so the returned builder produces a plain
            /// SclQualId.
            /// </summary>
            public SclQualId.Builder GetQualIdBuilder() => GetQualIdBuilder<SclQualId, SclQualId.Builder>(SclQualId.Factory);

            public void SetQualIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclQualId
            {
                this.qualId.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy over the qualId member, reached by reference through the static accessor.
            /// </summary>
            public MemberProxy<SclQualId> GetQualIdSlot() => CreateMemberProxy<Builder, SclQualId>(this, static a => ref a.qualId);

            public SclTopStatSeq TopStatSeq
            {
                get => this.topStatSeq.Value;
                // Null is rejected when assigned, as with QualId.
                set => this.topStatSeq.SetValue(value ?? throw new ArgumentNullException("value", "TopStatSeq value can't be null."), this);
            }

            public TBuilder GetTopStatSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclTopStatSeq
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclTopStatSeq, TNode, TBuilder>(factory, ref this.topStatSeq);
            }

            /// <summary>
            /// Shortcut that uses SclTopStatSeq's own factory.
            /// </summary>
            public SclTopStatSeq.Builder GetTopStatSeqBuilder() => GetTopStatSeqBuilder<SclTopStatSeq, SclTopStatSeq.Builder>(SclTopStatSeq.Factory);

            public void SetTopStatSeqBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclTopStatSeq
            {
                this.topStatSeq.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy over the topStatSeq member, reached by reference through the static accessor.
            /// </summary>
            public MemberProxy<SclTopStatSeq> GetTopStatSeqSlot() => CreateMemberProxy<Builder, SclTopStatSeq>(this, static a => ref a.topStatSeq);

            /// <summary>
            /// For each editable child, a nested builder takes precedence: its Build result is
            /// used, otherwise the stored node.
            /// </summary>
            protected override SclPackaging BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin the result is a copy, so the origin's package keyword and
                    // braces are kept.
                    return this.Origin.Copy(this.qualId.Builder?.Build() ?? this.qualId.Value,this.topStatSeq.Builder?.Build() ?? this.topStatSeq.Value, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin SclEmit builds a fresh node with the collected comments;
                    // if either child was never set, its ArgumentNullException is turned into the
                    // builder's missing-member exception.
                    return SclEmit.Instance.Packaging(this.qualId.Builder?.Build() ?? this.qualId.Value, this.topStatSeq.Builder?.Build() ?? this.topStatSeq.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
