/*
 * Represents a super-qualified path element (the super keyword, an optional class qualifier, a dot
 * and an identifier) as an immutable syntax-tree node whose parts are fixed at construction.
 * GetName renders these parts as text. GetSlot exposes them to tree walkers in source order, and
 * Copy and Replace rebuild the node through SclEmit.Instance. The nested Serializer writes and
 * reads the parts in that same order. The nested Builder lets callers change only the qualifier
 * and the identifier before it produces a new node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Snowflake.SnowConvert.Scala.AST.SclConstants;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclPath1SuperId : SclPath1
    {
        public readonly SclKeyword Super;
        public readonly Option<SclClassQualifier> ClassQualifier;
        public readonly SclPunctuator Dot;
        public readonly SclIdent Id;

        public const string NodeName = "Path1SuperId";

        /// <summary>
        /// When ClassQualifier.Value is null, the null-conditional call yields null, which string
        /// concatenation treats as empty, so an Id with text foo gives super.foo.
        /// </summary>
        public override string GetName() =>
            "super" + ClassQualifier.Value?.GetName() + "." + Id.Text;

        /// <summary>
        /// Validation runs in the constructor-chain argument, so a missing Super, Dot or Id throws
        /// ArgumentNullException before any field is set; ClassQualifier is an Option and is not
        /// checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPath1SuperId(SclKeyword super, Option<SclClassQualifier> classQualifier, SclPunctuator dot, SclIdent id) : this(MemberValidation(super, dot, id) ? super : default, classQualifier, dot, id, default)
        {
        }

        /// <summary>
        /// The checks run in the order Super, Dot, Id, so only the first null member is named in
        /// the exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclKeyword super, SclPunctuator dot, SclIdent id)
        {
            var message =
            ReferenceEquals(super, null) ? "Super" :
            ReferenceEquals(dot, null) ? "Dot" :
            ReferenceEquals(id, null) ? "Id" :
            null;
            if (message != null)
                throw new ArgumentNullException(message, "SclPath1SuperId must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only makes this overload distinct; it skips validation and is
        /// the constructor the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPath1SuperId(SclKeyword super, Option<SclClassQualifier> classQualifier, SclPunctuator dot, SclIdent id, int __filler) : base(0)
        {
            Super = super;
            ClassQualifier = classQualifier;
            Dot = dot;
            Id = id;
        }

        /// <summary>
        /// Applies the same validation as the plain constructor and then records the source
        /// location through the protected overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPath1SuperId(SclKeyword super, Option<SclClassQualifier> classQualifier, SclPunctuator dot, SclIdent id, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(super, dot, id) ? super : default), classQualifier, dot, id)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPath1SuperId(ref LocationInfo locationInfo, SclKeyword super, Option<SclClassQualifier> classQualifier, SclPunctuator dot, SclIdent id) : base(ref locationInfo, false)
        {
            Super = super;
            ClassQualifier = classQualifier;
            Dot = dot;
            Id = id;
        }

        [ExcludeFromCodeCoverage]
        protected SclPath1SuperId(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPath1SuperId(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPath1SuperId(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPath1SuperId(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.Path1SuperId;

        /// <summary>
        /// Slots 0 to 3 follow source order (Super, ClassQualifier, Dot, Id), which agrees with
        /// SlotCount and with the order the Serializer writes; other indices throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Super);
                case 1: return ClassQualifier.Fill(ref slot);
                case 2: return slot.Fill(Dot);
                case 3: return slot.Fill(Id);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 4; }

        private static Factory188 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SclPath1SuperId, Builder> Factory
        {
            // Created on first access and then cached in the static field.
            get => factory ?? (factory = new Factory188());
        }

        /// <summary>
        /// Returned as Key by the nested Serializer to tag this node type.
        /// </summary>
        private const long uniqueKey = 637655700950195477L;

        /// <summary>
        /// The qualifier parameter is a nullable Option, so leaving it out keeps the current
        /// qualifier while passing an Option replaces it; a null id keeps Id. Super and Dot always
        /// come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPath1SuperId Copy(Option<SclClassQualifier>? classQualifier = default, SclIdent id = null, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var _result = SclEmit.Instance.CreatePath1SuperId(Super, classQualifier.HasValue ? classQualifier.Value : ClassQualifier, Dot, id ?? Id);
            TrackCopy(_result, trackerTokenSource);
            return _result;
        }

        /// <summary>
        /// Unlike Copy, replacement applies the context to all four parts, including the keyword
        /// and the dot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SclEmit.Instance.CreatePath1SuperId(ctx.Apply(Super), ctx.Apply(ClassQualifier), ctx.Apply(Dot), ctx.Apply(Id));

        [ExcludeFromCodeCoverage]
        class Factory188 : Factory<SclPath1SuperId, Builder>
        {
            protected override SclPath1SuperId CreateErrorNode(ref LocationInfo location) => new SclPath1SuperId(ref location);

            protected override SclPath1SuperId CreateErrorNode(Sequence<PlainAtom> text) => new SclPath1SuperId(text);

            public override Builder CreateBuilder(SclPath1SuperId node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPath1SuperId>
        {
            override public long Key => uniqueKey;

            /// <summary>
            /// Writes the keyword, the qualifier option, the dot and the identifier; CreateObject
            /// reads them back in exactly this order and casts each plain read to its node type, so
            /// the two methods must change together.
            /// </summary>
            override protected void WriteChildren(SclPath1SuperId node, SerializerContext ctx)
            {
                ctx.Write<SclKeyword>(node.Super);
                node.ClassQualifier.Serialize(ctx);
                ctx.Write<SclPunctuator>(node.Dot);
                ctx.Write<SclIdent>(node.Id);
            }

            override protected SclPath1SuperId CreateObject(SerializerContext ctx) =>
                new SclPath1SuperId(
                    (SclKeyword)ctx.Read(),
                    Option<SclClassQualifier>.Read(ctx),
                    (SclPunctuator)ctx.Read(),
                    (SclIdent)ctx.Read(),
                    default);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPath1SuperId>
        {
            /// <summary>
            /// The qualifier is copied into the member only when the origin has one, so otherwise
            /// the member stays empty; Id is taken as is.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(SclPath1SuperId origin = default) : base(origin)
            {
                if (!ReferenceEquals(origin, null))
                {
                    if (origin.ClassQualifier.HasValue)
                        classQualifier.Value = origin.ClassQualifier.Value;
                    id = origin.Id;
                }
            }

            override public int TypeId => SclConstants.Path1SuperId;
            /// <summary>
            /// Holds either a qualifier value or a nested builder for one, and BuildImpl prefers
            /// the built result when a builder is set.
            /// </summary>
            Member<SclClassQualifier> classQualifier;
            public SclClassQualifier ClassQualifier
            {
                get => classQualifier.Value;
                set => classQualifier.SetValue(value, this);
            }

            public TBuilder GetClassQualifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            where TNode : SclClassQualifier =>
                ((IBaseBuilder)this).GetBuilder(factory, ref classQualifier);

            public void SetClassQualifierBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclClassQualifier =>
                classQualifier.SetBuilder(builder, this);

            /// <summary>
            /// The accessor returns a reference to this builder's own classQualifier field, so the
            /// proxy works on that field.
            /// </summary>
            public MemberProxy<SclClassQualifier> GetClassQualifierSlot() =>
                CreateMemberProxy(this, new MemberAccessor<SclClassQualifier, Builder>(b => ref b.classQualifier));

            SclIdent id;

            public SclIdent Id
            {
                get => id;
                // Null is rejected only for a builder with no origin; on a builder started from a
                // node a null id is accepted, and BuildImpl's Copy then keeps the origin's Id.
                set
                {
                    if (ReferenceEquals(Origin, null) && ReferenceEquals(value, null))
                        throw new ArgumentNullException("value", "Id value can't be null.");
                    id = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, Super and Dot come from the origin through Copy; without one, only
            /// id, the qualifier and Comments reach SclEmit.Instance.Path1SuperId, and an
            /// ArgumentNullException from it is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SclPath1SuperId BuildImpl()
            {
                if (!ReferenceEquals(Origin, null))
                    return Origin.Copy(classQualifier.Builder?.Build() ?? classQualifier.Value, id, CopyTrackerToken);
                try
                {
                    return SclEmit.Instance.Path1SuperId(id, classQualifier.Builder?.Build() ?? classQualifier.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
