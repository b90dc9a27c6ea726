/*
 * Defines three Scala syntax tree nodes: a constructor expression wrapping a constructor block, a
 * constructor expression wrapping a self invocation, and a block statement preceded by a semicolon
 * token. Each node follows the same pattern. Public-facing constructors validate that no child is
 * null and then delegate to protected constructors that store the children. Extra constructors
 * build error nodes from a location or raw text, which the nested factory uses. A nested
 * serializer writes and reads the children in a fixed order, and a nested Builder collects
 * children, either as values or as nested builders, before producing an immutable node through
 * SclEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST {
    /// <summary>
    /// Node whose single child is a constructor block; child access by index, serialization,
    /// copying and rebuilding all go through that one ConstrBlock field.
    /// </summary>
    public class SclConstrExprConstrBlock : SclConstrExpr {
        public readonly SclConstrBlock ConstrBlock;
        public const string NodeName = "ConstrExprConstrBlock";
        /// <summary>
        /// Backing field for Factory, created on first access and reused afterwards.
        /// </summary>
        private static Factory28 factory;

        /// <summary>
        /// MemberValidation must run inside the constructor initializer, before the base
        /// constructor, so it sits in a ternary; it either throws or returns true, so the null
        /// branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclConstrExprConstrBlock(SclConstrBlock constrBlock)
            : this((MemberValidation(constrBlock)) ? constrBlock : null, default(int)) {
        }
        /// <summary>
        /// Throws ArgumentNullException naming the null child; returns true only when every child
        /// is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclConstrBlock constrBlock) {
            string memberName = (constrBlock == null) ? "ConstrBlock" : null;
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "SclConstrExprConstrBlock must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int only gives this overload a distinct signature; it stores the child
        /// without validation, and the serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstrExprConstrBlock(SclConstrBlock constrBlock, int __filler)
            : base(0) {
            ConstrBlock = constrBlock;
        }
        /// <summary>
        /// Validated counterpart that also records a source location, reaching the location-storing
        /// constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclConstrExprConstrBlock(SclConstrBlock constrBlock, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(constrBlock)) ? constrBlock : null) {
        }
        [ExcludeFromCodeCoverage]
        protected SclConstrExprConstrBlock(ref LocationInfo locationInfo, SclConstrBlock constrBlock)
            : base(ref locationInfo, false) {
            ConstrBlock = constrBlock;
        }
        /// <summary>
        /// Passes isError through and assigns no child, so ConstrBlock stays null on nodes built
        /// this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstrExprConstrBlock(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Builds an error node from raw text; Factory28 calls this for its text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclConstrExprConstrBlock(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Location-only constructor that always passes true as the error flag; Factory28 uses it
        /// for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclConstrExprConstrBlock(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SclConstrExprConstrBlock(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.ConstrExprConstrBlock;
        /// <summary>
        /// Index 0 yields ConstrBlock, and any other index, for example 1, throws
        /// ArgumentException; this must stay consistent with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(ConstrBlock);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SclConstrExprConstrBlock, Builder> Factory => factory ?? (factory = new Factory28());
        /// <summary>
        /// Key that identifies this node type to the serializer; the three classes here each use a
        /// different value.
        /// </summary>
        private const long uniqueKey = 637662671005320106L;

        /// <summary>
        /// Supplies error nodes and builders for this type; the base Factory class decides when
        /// each method is called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory28 : Factory<SclConstrExprConstrBlock, Builder> {
            protected override SclConstrExprConstrBlock CreateErrorNode(ref LocationInfo location) => new SclConstrExprConstrBlock(ref location);
            protected override SclConstrExprConstrBlock CreateErrorNode(Sequence<PlainAtom> text) => new SclConstrExprConstrBlock(text);
            public override Builder CreateBuilder(SclConstrExprConstrBlock node) => new Builder(node);
        }

        /// <summary>
        /// The Export attribute lets a composition container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclConstrExprConstrBlock> {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the child in the same order that CreateObject reads it back; changing one
            /// without the other would misread stored trees.
            /// </summary>
            protected override void WriteChildren(SclConstrExprConstrBlock node, SerializerContext ctx) {
                ctx.Write(node.ConstrBlock);
            }

            protected override SclConstrExprConstrBlock CreateObject(SerializerContext ctx) {
                return new SclConstrExprConstrBlock((SclConstrBlock)ctx.Read(), default(int));
            }
        }
        /// <summary>
        /// The parameters do not replace this node's child; they are all forwarded to
        /// ConstrBlock.Copy, and the new child is wrapped in a fresh node whose copy is recorded
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclConstrExprConstrBlock Copy(SclSelfInvocation selfInvocation = null, Sequence<SclSemiBlockStat> blockStats = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SclConstrExprConstrBlock result = SclEmit.Instance.CreateConstrExprConstrBlock(ConstrBlock.Copy(selfInvocation, blockStats, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SclEmit.Instance.CreateConstrExprConstrBlock(ctx.Apply(ConstrBlock));
        }

        /// <summary>
        /// Mutable counterpart used to assemble or edit a node before building it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclConstrExprConstrBlock> {
            /// <summary>
            /// Holds either a finished child value or a nested builder that produces one.
            /// </summary>
            Member<SclConstrBlock> constrBlock;
            /// <summary>
            /// When started from an existing node, the child value is preloaded so that an
            /// unchanged build reproduces it.
            /// </summary>
            public Builder(SclConstrExprConstrBlock origin = null)
                : base(origin) {
                if (origin != null) {
                    constrBlock.Value = origin.ConstrBlock;
                }
            }
            public override int TypeId => SclConstants.ConstrExprConstrBlock;
            public SclConstrBlock ConstrBlock {
                get => constrBlock.Value;
                // Rejects null with ArgumentNullException and passes this builder to SetValue
                // along with the value.
                set => constrBlock.SetValue(value ?? throw new ArgumentNullException("value", "ConstrBlock value can't be null."), this);
            }
            /// <summary>
            /// Returns a nested builder for the child created from the given factory, stored in the
            /// constrBlock member.
            /// </summary>
            public TBuilder GetConstrBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclConstrBlock where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.constrBlock);
            }
            /// <summary>
            /// Convenience overload that uses the default factory of SclConstrBlock.
            /// </summary>
            public SclConstrBlock.Builder GetConstrBlockBuilder() {
                return GetConstrBlockBuilder(SclConstrBlock.Factory);
            }
            public void SetConstrBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclConstrBlock {
                this.constrBlock.SetBuilder(builder, this);
            }
            /// <summary>
            /// Exposes the member by reference so outside code can read or replace the child slot
            /// directly.
            /// </summary>
            public MemberProxy<SclConstrBlock> GetConstrBlockSlot() {
                return CreateMemberProxy(this, builder => ref builder.constrBlock);
            }
            /// <summary>
            /// A nested builder wins over a stored value: if constrBlock.Builder is set, its Build
            /// result is used, otherwise the plain Value; an ArgumentNullException raised during
            /// emission is turned into the exception from GetMissingMemberException.
            /// </summary>
            protected override SclConstrExprConstrBlock BuildImpl() {
                try {
                    return SclEmit.Instance.ConstrExprConstrBlock((constrBlock.Builder?.Build()) ?? constrBlock.Value);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
namespace Snowflake.SnowConvert.Scala.AST {
    /// <summary>
    /// Node whose single child is a self invocation, with the same construction, slot,
    /// serialization and builder scheme as the constructor-block node above.
    /// </summary>
    public class SclConstrExprSelfInvocation : SclConstrExpr {
        public readonly SclSelfInvocation SelfInvocation;
        public const string NodeName = "ConstrExprSelfInvocation";
        private static Factory29 factory;

        /// <summary>
        /// Validates selfInvocation through MemberValidation before the filler-overload constructor
        /// stores it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclConstrExprSelfInvocation(SclSelfInvocation selfInvocation)
            : this((MemberValidation(selfInvocation)) ? selfInvocation : null, default(int)) {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclSelfInvocation selfInvocation) {
            // Yields the child's name only when it is null, so the exception names the missing
            // member.
            string memberName = (selfInvocation == null) ? "SelfInvocation" : null;
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "SclConstrExprSelfInvocation must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Unvalidated storing constructor reached from validated paths and from the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstrExprSelfInvocation(SclSelfInvocation selfInvocation, int __filler)
            : base(0) {
            SelfInvocation = selfInvocation;
        }
        [ExcludeFromCodeCoverage]
        internal SclConstrExprSelfInvocation(SclSelfInvocation selfInvocation, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(selfInvocation)) ? selfInvocation : null) {
        }
        /// <summary>
        /// Stores the child together with the location and a false error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstrExprSelfInvocation(ref LocationInfo locationInfo, SclSelfInvocation selfInvocation)
            : base(ref locationInfo, false) {
            SelfInvocation = selfInvocation;
        }
        /// <summary>
        /// Error constructor that leaves SelfInvocation unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstrExprSelfInvocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclConstrExprSelfInvocation(Sequence<PlainAtom> text) : base(text) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclConstrExprSelfInvocation(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SclConstrExprSelfInvocation(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.ConstrExprSelfInvocation;
        /// <summary>
        /// Only index 0 is valid and returns SelfInvocation; other indexes throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(SelfInvocation);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SclConstrExprSelfInvocation, Builder> Factory => factory ?? (factory = new Factory29());
        /// <summary>
        /// Serializer key for this node type, distinct from the other two in this document.
        /// </summary>
        private const long uniqueKey = 637662671005330100L;

        /// <summary>
        /// Creates error nodes from a location or from text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory29 : Factory<SclConstrExprSelfInvocation, Builder> {
            protected override SclConstrExprSelfInvocation CreateErrorNode(ref LocationInfo location) => new SclConstrExprSelfInvocation(ref location);
            protected override SclConstrExprSelfInvocation CreateErrorNode(Sequence<PlainAtom> text) => new SclConstrExprSelfInvocation(text);
            public override Builder CreateBuilder(SclConstrExprSelfInvocation node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclConstrExprSelfInvocation> {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the single Read in CreateObject.
            /// </summary>
            protected override void WriteChildren(SclConstrExprSelfInvocation node, SerializerContext ctx) {
                ctx.Write(node.SelfInvocation);
            }

            protected override SclConstrExprSelfInvocation CreateObject(SerializerContext ctx) {
                return new SclConstrExprSelfInvocation((SclSelfInvocation)ctx.Read(), default(int));
            }
        }
        /// <summary>
        /// argumentExprs goes to SelfInvocation.Copy rather than replacing the child directly; the
        /// tracker source is used both there and for this node's TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclConstrExprSelfInvocation Copy(Sequence<SclArgumentExprs> argumentExprs = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SclConstrExprSelfInvocation result = SclEmit.Instance.CreateConstrExprSelfInvocation(SelfInvocation.Copy(argumentExprs, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SclEmit.Instance.CreateConstrExprSelfInvocation(ctx.Apply(SelfInvocation));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclConstrExprSelfInvocation> {
            /// <summary>
            /// Either a concrete self invocation or a nested builder for one.
            /// </summary>
            Member<SclSelfInvocation> selfInvocation;
            public Builder(SclConstrExprSelfInvocation origin = null)
                : base(origin) {
                if (origin != null) {
                    selfInvocation.Value = origin.SelfInvocation;
                }
            }
            public override int TypeId => SclConstants.ConstrExprSelfInvocation;
            public SclSelfInvocation SelfInvocation {
                get => selfInvocation.Value;
                // Null assignments throw ArgumentNullException.
                set => selfInvocation.SetValue(value ?? throw new ArgumentNullException("value", "SelfInvocation value can't be null."), this);
            }
            public TBuilder GetSelfInvocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclSelfInvocation where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.selfInvocation);
            }
            /// <summary>
            /// Uses SclSelfInvocation.Factory as the default builder factory.
            /// </summary>
            public SclSelfInvocation.Builder GetSelfInvocationBuilder() {
                return GetSelfInvocationBuilder(SclSelfInvocation.Factory);
            }
            public void SetSelfInvocationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclSelfInvocation {
                this.selfInvocation.SetBuilder(builder, this);
            }
            /// <summary>
            /// Reference-based proxy over the selfInvocation member.
            /// </summary>
            public MemberProxy<SclSelfInvocation> GetSelfInvocationSlot() {
                return CreateMemberProxy(this, builder => ref builder.selfInvocation);
            }
            /// <summary>
            /// Builds from a nested builder when one is set, otherwise from the stored value,
            /// translating an ArgumentNullException into a missing-member exception.
            /// </summary>
            protected override SclConstrExprSelfInvocation BuildImpl() {
                try {
                    return SclEmit.Instance.ConstrExprSelfInvocation((selfInvocation.Builder?.Build()) ?? selfInvocation.Value);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
namespace Snowflake.SnowConvert.Scala.AST {
    /// <summary>
    /// Node pairing a semicolon token with the block statement that follows it; unlike the two
    /// nodes above it has two ordered children.
    /// </summary>
    public class SclSemiBlockStat : SclCompound {
        public readonly SclSemi Semi;
        public readonly SclBlockStat BlockStat;
        public const string NodeName = "SemiBlockStat";
        private static Factory30 factory;

        /// <summary>
        /// Validates both children; blockStat is passed straight through because the validation
        /// result only gates semi.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSemiBlockStat(SclSemi semi, SclBlockStat blockStat)
            : this((MemberValidation(semi, blockStat)) ? semi : null, blockStat, default(int)) {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclSemi semi, SclBlockStat blockStat) {
            // Checks Semi before BlockStat, so when both are null the exception names Semi.
            string memberName = (semi == null) ? "Semi" : (blockStat == null) ? "BlockStat" : null;
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "SclSemiBlockStat must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores both children without validation; used by the serializer and the validated paths.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSemiBlockStat(SclSemi semi, SclBlockStat blockStat, int __filler)
            : base(0) {
            Semi = semi;
            BlockStat = blockStat;
        }
        [ExcludeFromCodeCoverage]
        internal SclSemiBlockStat(SclSemi semi, SclBlockStat blockStat, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(semi, blockStat)) ? semi : null, blockStat) {
        }
        [ExcludeFromCodeCoverage]
        protected SclSemiBlockStat(ref LocationInfo locationInfo, SclSemi semi, SclBlockStat blockStat)
            : base(ref locationInfo, false) {
            Semi = semi;
            BlockStat = blockStat;
        }
        /// <summary>
        /// Error constructor that leaves both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSemiBlockStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclSemiBlockStat(Sequence<PlainAtom> text) : base(text) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclSemiBlockStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SclSemiBlockStat(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.SemiBlockStat;
        /// <summary>
        /// Index 0 is Semi and index 1 is BlockStat; any other index throws, matching SlotCount of
        /// 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(Semi);
            }
            if (index == 1) {
                return slot.Fill(BlockStat);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SclSemiBlockStat, Builder> Factory => factory ?? (factory = new Factory30());
        private const long uniqueKey = 637662671005340095L;

        [ExcludeFromCodeCoverage]
        private class Factory30 : Factory<SclSemiBlockStat, Builder> {
            protected override SclSemiBlockStat CreateErrorNode(ref LocationInfo location) => new SclSemiBlockStat(ref location);
            protected override SclSemiBlockStat CreateErrorNode(Sequence<PlainAtom> text) => new SclSemiBlockStat(text);
            public override Builder CreateBuilder(SclSemiBlockStat node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclSemiBlockStat> {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Semi then BlockStat; CreateObject must read them back in this same order.
            /// </summary>
            protected override void WriteChildren(SclSemiBlockStat node, SerializerContext ctx) {
                ctx.Write(node.Semi);
                ctx.Write(node.BlockStat);
            }

            protected override SclSemiBlockStat CreateObject(SerializerContext ctx) {
                return new SclSemiBlockStat((SclSemi)ctx.Read(), (SclBlockStat)ctx.Read(), default(int));
            }
        }
        /// <summary>
        /// A semi value, when given, creates a new semicolon token with default comments; without
        /// one the existing token is kept. A null blockStat keeps the current BlockStat. For
        /// example, Copy(null, null) reproduces both children unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSemiBlockStat Copy(Semi? semi = null, SclBlockStat blockStat = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SclSemiBlockStat result = SclEmit.Instance.CreateSemiBlockStat(((semi.HasValue) ? SclEmit.Instance.Semi(semi.Value, default(Comments)) : Semi), blockStat ?? BlockStat);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SclEmit.Instance.CreateSemiBlockStat(ctx.Apply(Semi), ctx.Apply(BlockStat));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclSemiBlockStat> {
            /// <summary>
            /// The semicolon is held as a plain Semi value rather than a member, so it has no
            /// nested builder and no null check.
            /// </summary>
            Semi semi;
            Member<SclBlockStat> blockStat;
            public Builder(SclSemiBlockStat origin = null)
                : base(origin) {
                if (origin != null) {
                    // Only the token's Kind, cast to Semi, is kept from the origin node, not the
                    // token itself.
                    semi = (Semi)origin.Semi.Kind;
                    blockStat.Value = origin.BlockStat;
                }
            }
            public override int TypeId => SclConstants.SemiBlockStat;
            public Semi Semi {
                get => semi;
                // Marks the builder as modified after storing the new value.
                set { var origin = Origin; semi = value; SetModified(); }
            }
            public SclBlockStat BlockStat {
                get => blockStat.Value;
                // Null assignments throw ArgumentNullException.
                set => blockStat.SetValue(value ?? throw new ArgumentNullException("value", "BlockStat value can't be null."), this);
            }
            public TBuilder GetBlockStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclBlockStat where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.blockStat);
            }
            public void SetBlockStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclBlockStat {
                this.blockStat.SetBuilder(builder, this);
            }
            public MemberProxy<SclBlockStat> GetBlockStatSlot() {
                return CreateMemberProxy(this, builder => ref builder.blockStat);
            }
            /// <summary>
            /// With an origin, building goes through Origin.Copy: semi is always passed, so a new
            /// semicolon token is always created, and a null blockStat value falls back to the
            /// origin's BlockStat. This path is outside the try block, so its exceptions are not
            /// translated. Without an origin, the node is emitted from the builder's semi,
            /// blockStat and Comments.
            /// </summary>
            protected override SclSemiBlockStat BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(semi, blockStat.GetValue(), CopyTrackerToken);
                }
                try {
                    return SclEmit.Instance.SemiBlockStat(semi, blockStat.GetValue(), Comments);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
