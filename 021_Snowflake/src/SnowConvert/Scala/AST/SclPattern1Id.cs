using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.Compound;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Identifier pattern with a type ascription. Its slots are Id, Colon and TypePat, in that
    /// order.
    /// </summary>
    public class SclPattern1Id : SclPattern1
    {
        /// <summary>
        /// Hides SclPattern1.NodeName.
        /// </summary>
        public new const string NodeName = "Pattern1Id" ;

        /// <summary>
        /// Member accessor for property "Id", which has type <see cref="SclIdent" />.
        /// </summary>
        public readonly SclIdent Id ;
        /// <summary>
        /// Member accessor for property "Colon", which has type <see cref="SclPunctuator" />.
        /// </summary>
        public readonly SclPunctuator Colon ;
        /// <summary>
        /// Member accessor for property "TypePat", which has type <see cref="SclType" />.
        /// </summary>
        public readonly SclType TypePat ;

        #region Constructors

        /// <summary>Initializes a new instance of the type <see cref="SclPattern1Id" /> as a placeholder for deserialization.</summary>
        /// <param name="__filler">Unused argument.</param>
        [ExcludeFromCodeCoverage]
        protected SclPattern1Id(SclIdent id, SclPunctuator colon, SclType typePat, int __filler) : base(0)
        {
            // Deserialization assigns the fields directly with no null check.
            this.Id = id;
            this.Colon = colon;
            this.TypePat = typePat;
        }

        /// <summary>
        /// Creates and ejects a new instance of <see cref="SclPattern1Id" /> at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPattern1Id(SclIdent id, SclPunctuator colon, SclType typePat, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(id, colon, typePat) ? id : null, colon, typePat)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPattern1Id(ref Zenletia.Common.AST.LocationInfo locationInfo, SclIdent id, SclPunctuator colon, SclType typePat)
            : base(ref locationInfo, false)
        {
            // The caller is responsible for validation here. The internal overload does it through
            // MemberValidation.
            this.Id = id;
            this.Colon = colon;
            this.TypePat = typePat;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPattern1Id(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal SclPattern1Id(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal SclPattern1Id(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPattern1Id(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        #endregion Constructors

        /// <summary>
        /// Creates and ejects a new instance of <see cref="SclPattern1Id" />.
        /// </summary>
        /// <param name="id">Value for the property <see cref="Id" /> on the new instance.</param>
        /// <param name="colon">Value for the property <see cref="Colon" /> on the new instance.</param>
        /// <param name="typePat">Value for the property <see cref="TypePat" /> on the new instance.</param>
        [ExcludeFromCodeCoverage]
        internal SclPattern1Id(SclIdent id, SclPunctuator colon, SclType typePat) : this(MemberValidation(id, colon, typePat) ? id : null, colon, typePat, 0)
        {
        }

        /// <summary>
        /// Reports the first null member in the order Id, Colon, TypePat. For example, if both
        /// colon and typePat are null, the parameter name is "Colon".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclIdent id, SclPunctuator colon, SclType typePat)
        {
            string NullMember = id == null ? "Id" : colon == null ? "Colon" : typePat == null ? "TypePat" : null;

            if (NullMember != null) throw new ArgumentNullException(NullMember, "SclPattern1Id must not contain null members.");
            return true;
        }

        /// <summary>
        /// Must equal Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.Pattern1Id;

        /// <summary>
        /// Indexes 0 to 2 follow the source order: Id, then the colon, then the type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(Id);
            case 1:
                return slot.Fill(Colon);
            case 2:
                return slot.Fill(TypePat);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Lazy and unsynchronized, the same as the other node factories.
        /// </summary>
        static Factory134 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SclPattern1Id, Builder> Factory => factory ?? (factory = new Factory134());

        [ExcludeFromCodeCoverage]
        private class Factory134 : Factory<SclPattern1Id, Builder>
        {
            /// <summary>
            /// Error nodes use isError true and leave all three members null.
            /// </summary>
            protected override SclPattern1Id CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclPattern1Id(ref location);
            }

            protected override SclPattern1Id CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclPattern1Id(text);
            }

            public override Builder CreateBuilder(SclPattern1Id node)
            {
                return new Builder(node);
            }
        }

        #region Copy

        /// <summary>
        /// Creates a copy of the current node and replaces the specified members.
        /// </summary>
        /// <param name="id">Value for the property <see cref="Id" /> on the new instance if it is not <b>null</b>; previous code otherwise.</param>
        /// <param name="typePat">Value for the property <see cref="TypePat" /> on the new instance if it is not <b>null</b>; previous code otherwise.</param>
        [ExcludeFromCodeCoverage]
        public SclPattern1Id Copy(SclIdent id = null, SclType typePat = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The Colon is always reused from this node, because Copy exposes no parameter for it.
            var target = SclEmit.Instance.CreatePattern1Id((id ?? Id), Colon, (typePat ?? TypePat));
            this.TrackCopy(target, trackerTokenSource);
            return target;
        }
        #endregion
        #region Compound

        /// <summary>
        /// Applies the specified replacements using the given context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member goes through the replacer, including Colon.
            return SclEmit.Instance.CreatePattern1Id(ctx.Apply(Id), ctx.Apply(Colon), ctx.Apply(TypePat));
        }
        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPattern1Id>
        {
            /// <summary>
            /// The stream key for this type. It must stay stable for serialized data to remain
            /// readable.
            /// </summary>
            public override long Key => SclPattern1Id.uniqueKey;

            /// <summary>
            /// The order Id, Colon, TypePat must match the Read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SclPattern1Id node, SerializerContext ctx)
            {
                ctx.Write<SclIdent>(node.Id);
                ctx.Write<SclPunctuator>(node.Colon);
                ctx.Write<SclType>(node.TypePat);
            }

            protected override SclPattern1Id CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls consume the
                // members in the order they were written.
                return new SclPattern1Id((SclIdent)ctx.Read(), (SclPunctuator)ctx.Read(), (SclType)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Unique among serializer keys. Do not change it.
        /// </summary>
        const long uniqueKey = 637667362646236532L;
        #endregion
        #region Builder

        /// <summary>
        /// Creates a builder of <see cref="SclPattern1Id" /> instances using this node as seed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPattern1Id>
        {
            /// <summary>
            /// Internal member.
            /// </summary>
            private SclIdent id;

            /// <summary>
            /// Internal member.
            /// </summary>
            private BaseBuilder.Member<SclType> typePat;

            /// <summary>
            /// The builder keeps no Colon. Builds from an origin reuse the origin's colon.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(SclPattern1Id origin = null) : base(origin)
            {

                if (origin != null)
                {
                    this.id = origin.Id;
                    this.typePat.Value = origin.TypePat;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get { return SclConstants.Pattern1Id; }
            }

            public SclIdent Id
            {
                get { return this.id; }
                set
                {
                    // Null is only rejected when there is no origin. With an origin, a null Id
                    // means "keep the origin's Id" when Copy is applied.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Id value can't be null.");
                    }

                    this.id = value;
                    // Id is a plain field rather than a Member, so the builder has to be flagged
                    // as modified here by hand.
                    SetModified();
                }
            }

            public SclType TypePat
            {
                get { return this.typePat.Value; }
                set
                {
                    // TypePat rejects null even when an origin is set, unlike Id.
                    this.typePat.SetValue(value ?? throw new ArgumentNullException("value", "TypePat value can't be null."), this);
                }
            }

            public TBuilder GetTypePatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.typePat);
            }

            public void SetTypePatBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclType
            {
                this.typePat.SetBuilder(builder, this);
            }

            public MemberProxy<SclType> GetTypePatSlot()
            {
                return CreateMemberProxy<Builder, SclType>(this, (node) => ref node.typePat);
            }

            [ExcludeFromCodeCoverage]
            protected override SclPattern1Id BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A null id falls back to origin.Id inside Copy.
                    return this.Origin.Copy(id, typePat.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    // This path passes Comments and no colon. A null id surfaces as
                    // ArgumentNullException and is converted below.
                    return SclEmit.Instance.Pattern1Id(id, typePat.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
