using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.AST {
    /*
     *  Represents SelfTypeId:
     *    Id ColonType? RightArrow
     */
    public class SclSelfTypeId: SclSelfType {
        public const string NodeName = "SelfTypeId";

        public readonly SclIdent Id;
        public readonly Option<SclColonType> ColonType;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclSelfTypeId(
                SclIdent id,
                Option<SclColonType> colonType,
                SclOperator rightArrow) :this( MemberValidation(id, rightArrow) ? id : default(SclIdent) , colonType, rightArrow, default(int)) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclIdent id, SclOperator rightArrow) {
            // Members are checked in declaration order, so when several are null the exception
            // names the first one, Id before RightArrow; ColonType is optional and never checked.
            var __invalid = 
                id == null ? "Id" :
                rightArrow == null ? "RightArrow" :
                null;
            if (__invalid != null) {
                throw new ArgumentNullException(__invalid, "SclSelfTypeId must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only tells this overload apart from the internal one with the
        /// same member types; it skips validation, which the deserializer relies on.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSelfTypeId(
                SclIdent id,
                Option<SclColonType> colonType,
                SclOperator rightArrow,
                int __filler) : base(rightArrow, default(int)) {
            Id = id;
            ColonType = colonType;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclSelfTypeId(
                SclIdent id,
                Option<SclColonType> colonType,
                SclOperator rightArrow,
                ref LocationInfo locationInfo) :this(
                    ref locationInfo, MemberValidation(id, rightArrow) ? id : default(SclIdent), colonType, rightArrow) {
        }

        /// <summary>
        /// This overload puts the location first so it does not collide with the internal one that
        /// takes the location last by ref.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSelfTypeId(
            ref LocationInfo locationInfo,
            SclIdent id,
            Option<SclColonType> colonType,
            SclOperator rightArrow) : base(ref locationInfo, rightArrow) {
            Id = id;
            ColonType = colonType;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSelfTypeId(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclSelfTypeId(Sequence<PlainAtom> text) : base(text) {
        }

        /// <summary>
        /// A node built from a location alone is always flagged as an error node, passing true for
        /// isError.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclSelfTypeId(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSelfTypeId(PlainAtom node) : base(node) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.SelfTypeId; } }

        /// <summary>
        /// Slot order must match the grammar order Id, ColonType, RightArrow and the order the
        /// serializer writes; the absent ColonType still occupies index 1, so SlotCount stays 3.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Id);
                case 1: return ColonType.Fill(ref slot);
                case 2: return slot.Fill(RightArrow);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory221: Factory<SclSelfTypeId, Builder> {
            protected override SclSelfTypeId CreateErrorNode(ref LocationInfo location) {
                return new SclSelfTypeId(ref location);
            }
            protected override SclSelfTypeId CreateErrorNode(Sequence<PlainAtom> text) {
                return new SclSelfTypeId(text);
            }
            public override Builder CreateBuilder(SclSelfTypeId node) { return new Builder(node); }
        }

        private static Factory221 factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SclSelfTypeId, Builder> Factory { get { return factory ?? (factory = new Factory221()); } }

        /// <summary>
        /// Exported through MEF so the serializer registry finds it by Key; changing uniqueKey
        /// breaks reading data written with the old key.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclSelfTypeId> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in the same order CreateObject reads them back; the optional
            /// ColonType writes its own presence marker through Option.Serialize.
            /// </summary>
            protected override void WriteChildren(SclSelfTypeId node, SerializerContext ctx) {
                ctx.Write<SclIdent>(node.Id);
                node.ColonType.Serialize(ctx);
                ctx.Write<SclOperator>(node.RightArrow);
            }

            protected override SclSelfTypeId CreateObject(SerializerContext ctx) {
                // Calls the unvalidated protected constructor, so stored nodes are rebuilt without
                // the null checks.
                return new SclSelfTypeId((SclIdent)ctx.Read(), Option<SclColonType>.Read(ctx), (SclOperator)ctx.Read(), default(int));
            }
        }

        private const long uniqueKey = 637653131615334202L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclSelfType CopySelfType(ICopyTrackerTokenSource trackerTokenSource) {
            ICopyTrackerTokenSource __trackerTokenSource = trackerTokenSource;
            return Copy(null, default(System.Nullable<Option<SclColonType>>), __trackerTokenSource);
        }

        /// <summary>
        /// A null colonType argument means keep the current ColonType, while a non-null Option,
        /// even an empty one, replaces it, so passing an empty Option removes the colon type.
        /// RightArrow is always kept from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclSelfTypeId Copy(SclIdent id = null, System.Nullable<Option<SclColonType>> colonType = default(System.Nullable<Option<SclColonType>>), ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = SclEmit.Instance.CreateSelfTypeId(id == null ? Id : id, colonType != null ? colonType.Value : ColonType, RightArrow);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SclEmit.Instance.CreateSelfTypeId(ctx.Apply(Id), ctx.Apply(ColonType), ctx.Apply(RightArrow));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SclSelfTypeId> {
            /// <summary>
            /// Copies only the members the builder lets you change; RightArrow is not held here and
            /// comes from the origin on build.
            /// </summary>
            public Builder(SclSelfTypeId origin = null): base(origin) {
                if (origin != null) {
                    id = origin.Id;
                    if (origin.ColonType.HasValue)
                        colonType.Value = origin.ColonType.Value;
                }
            }

            public override int TypeId { get { return SclConstants.SelfTypeId; } }

            private SclIdent id;
            public SclIdent Id {
                get {
                    return id;
                }
                set {
                    // With an origin, null is allowed and means keep the origin's Id when
                    // BuildImpl calls Copy; without one, Id is required.
                    if(Origin == null && value == null) 
                        throw new ArgumentNullException(nameof(value), "Id value can't be null.");
                    id = value;
                    SetModified();
                }
            }

            private Member<SclColonType> colonType;
            public SclColonType ColonType {
                get {
                    return colonType.Value;
                }
                set {
                    colonType.SetValue(value, this);
                }
            }

            public TBuilder GetColonTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclColonType where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref colonType);
            }

            public void SetColonTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclColonType {
                colonType.SetBuilder(builder, this);
            }

            public MemberProxy<SclColonType> GetColonTypeSlot() {
                return CreateMemberProxy(this, builder => ref builder.colonType);
            }

            /// <summary>
            /// A pending ColonType builder wins over a plain value. With an origin the result is a
            /// tracked copy; without one a fresh node is emitted and a null member becomes a
            /// missing-member exception.
            /// </summary>
            protected override SclSelfTypeId BuildImpl() {
                if (Origin != null) {
                    // Converts the member to the nullable Option Copy expects, so an unset
                    // ColonType is passed on as an empty Option and clears the origin's one.
                    return Origin.Copy(id, colonType.Builder?.Build() ?? colonType.Value, CopyTrackerToken);
                } else {
                    try {
                        return SclEmit.Instance.SelfTypeId(id, colonType.Builder?.Build() ?? colonType.Value, Comments);
                    } catch(ArgumentNullException e) {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }

    /*
     *  Represents SelfTypeThis:
     *    This! Colon Type RightArrow
     */
    public partial class SclSelfTypeThis: SclSelfType {
        public const string NodeName = "SelfTypeThis";

        public readonly SclKeyword This;
        public readonly SclPunctuator Colon;
        public readonly SclType Type;

        /// <summary>
        /// Checks members in declaration order, so the exception names the first null of This,
        /// Colon, Type, RightArrow.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword @this, SclPunctuator colon, SclType type, SclOperator rightArrow) {
            var __invalid = 
                @this == null ? "This" :
                colon == null ? "Colon" :
                type == null ? "Type" :
                rightArrow == null ? "RightArrow" :
                null;
            if (__invalid != null) {
                throw new ArgumentNullException(__invalid, "SclSelfTypeThis must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSelfTypeThis(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclSelfTypeThis(Sequence<PlainAtom> text) : base(text) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclSelfTypeThis(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSelfTypeThis(PlainAtom node) : base(node) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.SelfTypeThis; } }

        /// <summary>
        /// Slot order follows the grammar This, Colon, Type, RightArrow and matches the
        /// serializer's write order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(This);
                case 1: return slot.Fill(Colon);
                case 2: return slot.Fill(Type);
                case 3: return slot.Fill(RightArrow);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory222: Factory<SclSelfTypeThis, Builder> {
            protected override SclSelfTypeThis CreateErrorNode(ref LocationInfo location) {
                return new SclSelfTypeThis(ref location);
            }
            protected override SclSelfTypeThis CreateErrorNode(Sequence<PlainAtom> text) {
                return new SclSelfTypeThis(text);
            }
            public override Builder CreateBuilder(SclSelfTypeThis node) { return new Builder(node); }
        }

        private static Factory222 factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SclSelfTypeThis, Builder> Factory { get { return factory ?? (factory = new Factory222()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclSelfTypeThis> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Must stay in the same order as the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(SclSelfTypeThis node, SerializerContext ctx) {
                ctx.Write<SclKeyword>(node.This);
                ctx.Write<SclPunctuator>(node.Colon);
                ctx.Write<SclType>(node.Type);
                ctx.Write<SclOperator>(node.RightArrow);
            }

            protected override SclSelfTypeThis CreateObject(SerializerContext ctx) {
                // Uses a constructor taking an int filler, following the same unvalidated restore
                // path as SclSelfTypeId.
                return new SclSelfTypeThis((SclKeyword)ctx.Read(), (SclPunctuator)ctx.Read(), (SclType)ctx.Read(), (SclOperator)ctx.Read(), default(int));
            }
        }

        private const long uniqueKey = 637653131615344176L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclSelfType CopySelfType(ICopyTrackerTokenSource trackerTokenSource) {
            return Copy(null, trackerTokenSource);
        }

        /// <summary>
        /// Only Type can be replaced; This, Colon and RightArrow are always taken from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclSelfTypeThis Copy(SclType type = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = SclEmit.Instance.CreateSelfTypeThis(This, Colon, type ?? Type, RightArrow);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SclEmit.Instance.CreateSelfTypeThis(ctx.Apply(This), ctx.Apply(Colon), ctx.Apply(Type), ctx.Apply(RightArrow));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SclSelfTypeThis> {
            public Builder(SclSelfTypeThis origin = null): base(origin) {
                if (origin != null) {
                    // Only Type is copied, since it is the one member the builder can change.
                    type.Value = origin.Type;
                }
            }

            public override int TypeId { get { return SclConstants.SelfTypeThis; } }

            private Member<SclType> type;
            public SclType Type {
                get {
                    return type.Value;
                }
                set {
                    // Null is rejected even when there is an origin, unlike SclSelfTypeId's Id, so
                    // Type can never be cleared through the builder.
                    type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this);
                }
            }

            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclType where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref type);
            }

            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclType {
                type.SetBuilder(builder, this);
            }

            public MemberProxy<SclType> GetTypeSlot() {
                return CreateMemberProxy(this, builder => ref builder.type);
            }

            /// <summary>
            /// Without an origin only Type is supplied, so the emitter must produce This, Colon and
            /// RightArrow itself; a missing Type surfaces as a missing-member exception.
            /// </summary>
            protected override SclSelfTypeThis BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(type.GetValue(), CopyTrackerToken);
                } else {
                    try {
                        return SclEmit.Instance.SelfTypeThis(type.GetValue(), Comments);
                    } catch(ArgumentNullException e) {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }

}
