/*
 * Defines two immutable syntax-tree node types for Scala patterns: one wraps a single Pattern2
 * child, and the other holds an underscore, a colon and a type. Each node exposes its children
 * through numbered slots. It rebuilds itself through SclEmit when copied, or when a
 * ReplacerContext rewrites its children. A nested Serializer writes the children in slot order and
 * reads them back in that order. A nested mutable Builder holds the one replaceable child and
 * builds either a copy of an origin node with the new child or a fresh node. A lazily created
 * NodeFactory makes builders and childless error nodes.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    using Snowflake.SnowConvert.Scala;


    public class SclPattern1Pattern2 : SclPattern1
    {
        /// <summary>
        /// The only child. It stays null in error nodes built from a location or from text, because
        /// those constructors never assign it.
        /// </summary>
        public readonly SclPattern2 Pattern2;
        
        
        public const string NodeName = "Pattern1Pattern2";
        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized nodes of this type to this
        /// class.
        /// </summary>
        const long uniqueKey = 637654046455257203L;
        /// <summary>
        /// Delegates to the wrapped child, so the result is whatever that Pattern2's own GetName
        /// returns.
        /// </summary>
        public override string GetName()
        {
            return Pattern2.GetName();
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always forwards pattern2
        /// unchanged. The ternary only makes the null check run before the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPattern1Pattern2(SclPattern2 pattern2) : this(MemberValidation(pattern2) ? pattern2 : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the null member, otherwise returns true. It never
        /// returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPattern2 pattern2)
        {
            var error =
                pattern2 == null ? "Pattern2" :
                null;
            if (error != null)
            {
                throw new ArgumentNullException(error, "SclPattern1Pattern2 must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked constructor. The unused int only separates this overload from the validating
        /// one, and the Serializer uses it to rebuild nodes without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPattern1Pattern2(SclPattern2 pattern2, int __filler) : base(0)
        {
            this.Pattern2 = pattern2;
        }

        /// <summary>
        /// Same null check as above, but the node also records the given source location and is
        /// marked as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPattern1Pattern2(SclPattern2 pattern2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pattern2) ? pattern2 : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern1Pattern2(ref LocationInfo locationInfo, SclPattern2 pattern2) : base(ref locationInfo, false)
        {
            this.Pattern2 = pattern2;
        }

        /// <summary>
        /// For subclasses that pass the error flag themselves. The child is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPattern1Pattern2(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text, used by NodeFactory. Pattern2 stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPattern1Pattern2(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location. It passes isError as true and leaves Pattern2 null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPattern1Pattern2(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern1Pattern2(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.Pattern1Pattern2;
            }
        }

        /// <summary>
        /// Maps slot indices to children. Valid indices run from 0 to SlotCount minus one, so here
        /// only 0 is accepted and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Pattern2);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of indices GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Created on the first read of Factory, then reused by every later read.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SclPattern1Pattern2, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a new node through SclEmit from the given pattern2, or from the current child
        /// when it is null, then records the copy with the optional tracker source. Because null
        /// means "keep", a child cannot be cleared this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPattern1Pattern2 Copy(SclPattern2 pattern2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SclEmit.Instance.CreatePattern1Pattern2(pattern2 ?? this.Pattern2);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Builds a new node from the child as transformed by the context. This node's readonly
        /// field is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreatePattern1Pattern2(ctx.Apply(this.Pattern2));
        }

        /// <summary>
        /// Backs the static Factory property: it supplies childless error nodes and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SclPattern1Pattern2, Builder>
        {
            protected override SclPattern1Pattern2 CreateErrorNode(ref LocationInfo location)
            {
                return new SclPattern1Pattern2(ref location);
            }

            protected override SclPattern1Pattern2 CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclPattern1Pattern2(text);
            }

            public override Builder CreateBuilder(SclPattern1Pattern2 node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPattern1Pattern2>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the child in slot order. CreateObject must read children back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(SclPattern1Pattern2 node, SerializerContext ctx)
            {
                ctx.Write(node.Pattern2);
            }

            /// <summary>
            /// Uses the unchecked constructor, so a null read gives a node with a null child
            /// instead of an exception.
            /// </summary>
            protected override SclPattern1Pattern2 CreateObject(SerializerContext ctx)
            {
                return new SclPattern1Pattern2((SclPattern2)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPattern1Pattern2>
        {
            /// <summary>
            /// Holds the child as a value or as a nested builder. It is seeded from the origin when
            /// one is given.
            /// </summary>
            Member<SclPattern2> pattern2;

            /// <summary>
            /// With an origin, the child is taken from it so BuildImpl can copy that origin.
            /// Without one, the child starts unset.
            /// </summary>
            public Builder(SclPattern1Pattern2 origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.pattern2.Value = origin.Pattern2;
                }
            }

            public override int TypeId
            {
                get { return SclConstants.Pattern1Pattern2; }
            }

            public SclPattern2 Pattern2
            {
                get
                {
                    return this.pattern2.Value;
                }

                // Rejects null, so a null child can only come from never assigning one.
                set
                {
                    this.pattern2.SetValue(value ?? throw new ArgumentNullException("value", "Pattern2 value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for the child from the given factory. It works on the pattern2 member
            /// by reference, so the result stays attached to this builder.
            /// </summary>
            public TBuilder GetPattern2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPattern2 where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclPattern2, TNode, TBuilder>(factory, ref pattern2);
            }

            /// <summary>
            /// Attaches a nested builder as the child's source instead of a finished node.
            /// </summary>
            public void SetPattern2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SclPattern2
            {
                this.pattern2.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the pattern2 field by reference, so writes through the
            /// proxy change this builder's member.
            /// </summary>
            public MemberProxy<SclPattern2> GetPattern2Slot()
            {
                return CreateMemberProxy(this, static builder => ref builder.pattern2);
            }

            /// <summary>
            /// With an origin, the result is a copy of that origin carrying this builder's child,
            /// so the origin's copy tracking applies. Otherwise a fresh node is created.
            /// </summary>
            protected override SclPattern1Pattern2 BuildImpl()
            {
                if (Origin != null)
                {
                    return this.Origin.Copy(this.pattern2.GetValue(), CopyTrackerToken);
                }

                // An ArgumentNullException from creation is rethrown as the exception
                // GetMissingMemberException builds from it.
                try
                {
                    return SclEmit.Instance.Pattern1Pattern2(this.pattern2.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    public class SclPattern1Underscore : SclPattern1
    {
        /// <summary>
        /// Underscore and Colon are kept as given. Only TypePat can be replaced through Copy or the
        /// Builder.
        /// </summary>
        public readonly SclPunctuator Underscore;
        public readonly SclPunctuator Colon;
        public readonly SclType TypePat;
        
        
        public const string NodeName = "Pattern1Underscore";
        /// <summary>
        /// Serializer key for this class; it differs from the Pattern1Pattern2 constant.
        /// </summary>
        const long uniqueKey = 637654046455267198L;

        /// <summary>
        /// Validation runs first through the always-true ternary and then chains to the unchecked
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPattern1Underscore(SclPunctuator underscore, SclPunctuator colon, SclType typePat) : this(MemberValidation(underscore, colon, typePat) ? underscore : null, colon, typePat, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator underscore, SclPunctuator colon, SclType typePat)
        {
            // Checks members in order and reports only the first null. For example, with both
            // colon and typePat null, the exception names Colon.
            var error =
                underscore == null ? "Underscore" :
                colon == null ? "Colon" :
                typePat == null ? "TypePat" :
                null;
            if (error != null)
            {
                throw new ArgumentNullException(error, "SclPattern1Underscore must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked form used by the Serializer. The int only selects this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPattern1Underscore(SclPunctuator underscore, SclPunctuator colon, SclType typePat, int __filler) : base(0)
        {
            this.Underscore = underscore;
            this.Colon = colon;
            this.TypePat = typePat;
        }

        [ExcludeFromCodeCoverage]
        internal SclPattern1Underscore(SclPunctuator underscore, SclPunctuator colon, SclType typePat, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(underscore, colon, typePat) ? underscore : null, colon, typePat)
        {
        }

        /// <summary>
        /// Assigns all three children and records the location, with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPattern1Underscore(ref LocationInfo locationInfo, SclPunctuator underscore, SclPunctuator colon, SclType typePat) : base(ref locationInfo, false)
        {
            this.Underscore = underscore;
            this.Colon = colon;
            this.TypePat = typePat;
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern1Underscore(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPattern1Underscore(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location. All three children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPattern1Underscore(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern1Underscore(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.Pattern1Underscore;
            }
        }

        /// <summary>
        /// Slots follow source order: 0 is the underscore, 1 the colon, 2 the type. Index 3 or any
        /// other value throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Underscore);
                case 1:
                    return slot.Fill(this.Colon);
                case 2:
                    return slot.Fill(this.TypePat);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must match the three indices GetSlot accepts.
                return 3;
            }
        }

        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SclPattern1Underscore, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Keeps this node's Underscore and Colon and replaces only TypePat. A null argument keeps
        /// the current type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPattern1Underscore Copy(SclType typePat = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SclEmit.Instance.CreatePattern1Underscore(this.Underscore, this.Colon, typePat ?? this.TypePat);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, all three children pass through the context, so the punctuators can be
            // replaced here too.
            return SclEmit.Instance.CreatePattern1Underscore(ctx.Apply(this.Underscore), ctx.Apply(this.Colon), ctx.Apply(this.TypePat));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SclPattern1Underscore, Builder>
        {
            protected override SclPattern1Underscore CreateErrorNode(ref LocationInfo location)
            {
                return new SclPattern1Underscore(ref location);
            }

            protected override SclPattern1Underscore CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclPattern1Underscore(text);
            }

            public override Builder CreateBuilder(SclPattern1Underscore node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPattern1Underscore>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Order must match CreateObject: underscore, colon, type.
            /// </summary>
            protected override void WriteChildren(SclPattern1Underscore node, SerializerContext ctx)
            {
                ctx.Write(node.Underscore);
                ctx.Write(node.Colon);
                ctx.Write(node.TypePat);
            }

            protected override SclPattern1Underscore CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads come back in write
                // order: underscore, colon, then type.
                return new SclPattern1Underscore((SclPunctuator)ctx.Read(), (SclPunctuator)ctx.Read(), (SclType)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPattern1Underscore>
        {
            /// <summary>
            /// Only the type is buildable. When an origin exists, the punctuators come from it
            /// through Copy.
            /// </summary>
            Member<SclType> typePat;

            public Builder(SclPattern1Underscore origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.typePat.Value = origin.TypePat;
                }
            }

            public override int TypeId
            {
                get { return SclConstants.Pattern1Underscore; }
            }

            public SclType TypePat
            {
                get
                {
                    return this.typePat.Value;
                }

                set
                {
                    this.typePat.SetValue(value ?? throw new ArgumentNullException("value", "TypePat value can't be null."), this);
                }
            }

            public TBuilder GetTypePatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclType, TNode, TBuilder>(factory, ref typePat);
            }

            public void SetTypePatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclType
            {
                this.typePat.SetBuilder(builder, this);
            }

            public MemberProxy<SclType> GetTypePatSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.typePat);
            }

            /// <summary>
            /// With an origin, the origin is copied with the built type, keeping its underscore and
            /// colon.
            /// </summary>
            protected override SclPattern1Underscore BuildImpl()
            {
                if (Origin != null)
                {
                    return this.Origin.Copy(this.typePat.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Also hands the builder's Comments to the creation call, which the
                    // Pattern1Pattern2 builder does not do.
                    return SclEmit.Instance.Pattern1Underscore(this.typePat.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
