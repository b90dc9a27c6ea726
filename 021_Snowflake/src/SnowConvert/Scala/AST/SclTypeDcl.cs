/*
 * Represents a Scala type declaration as a node with one required identifier and three optional
 * parts: a type parameter clause, a lower type and an upper type. Nodes come from the validating
 * internal constructors, from the serializer, or from the nested Builder. The Builder either
 * copies an existing node through Copy or creates a new one through SclEmit. Children are exposed
 * to the tree framework as four numbered slots, and the serializer writes and reads them in that
 * same order. Error nodes are made through the private factory, which wraps the error-only
 * constructors.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Serialization = Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclTypeDcl : SclCompound
    {
        /// <summary>
        /// The only required member: the validating constructors reject null here, and GetName
        /// reads its Text.
        /// </summary>
        public readonly SclIdent Id;
        /// <summary>
        /// Optional members are Option values, so an absent part is an empty Option rather than
        /// null, and the Builder constructor checks HasValue before copying each one.
        /// </summary>
        public readonly Option<SclTypeParamClause> TypeParamClause;
        public readonly Option<SclLowerType> LowerType;
        public readonly Option<SclUpperType> UpperType;
        public const string NodeName = "TypeDcl";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory66 factory;
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 637649718521224734L;
        public override string GetName()
        {
            return Id.Text;
        }
        
        /// <summary>
        /// MemberValidation runs inside the constructor chain, so a null id throws
        /// ArgumentNullException before the base constructor is reached. The ": null" branch is
        /// never taken, because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTypeDcl(SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType) : this(MemberValidation(id) ? id : null, typeParamClause, lowerType, upperType, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclIdent id)
        {
            var error = id == null ? "Id" : null;
            if (error != null)
            {
                throw new System.ArgumentNullException(error, "SclTypeDcl must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns members without any validation. The int parameter is never read; it only gives
        /// this overload a different signature from the validating one. The serializer's
        /// CreateObject builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTypeDcl(SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, int __filler) : base(0)
        {
            this.Id = id;
            this.TypeParamClause = typeParamClause;
            this.LowerType = lowerType;
            this.UpperType = upperType;
        }

        /// <summary>
        /// Applies the same null check as the first constructor, then records the source location
        /// by forwarding to the protected overload with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTypeDcl(SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(id) ? id : null, typeParamClause, lowerType, upperType)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTypeDcl(ref LocationInfo locationInfo, SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType) : base(ref locationInfo, false)
        {
            this.Id = id;
            this.TypeParamClause = typeParamClause;
            this.LowerType = lowerType;
            this.UpperType = upperType;
        }
        
        /// <summary>
        /// Creates an error node: no members are assigned, so Id stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTypeDcl(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Used by Factory66 to make an error node from raw text; Id stays null and the Options
        /// stay at their default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTypeDcl(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Location-only error node; it always passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTypeDcl(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclTypeDcl(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.TypeDcl;
        /// <summary>
        /// Slot indices follow declaration order: 0 Id, 1 TypeParamClause, 2 LowerType, 3
        /// UpperType. Optional members fill the slot through their Option. Any index outside 0..3
        /// throws ArgumentException, which matches SlotCount of 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Id);
                case 1:
                    return TypeParamClause.Fill(ref slot);
                case 2:
                    return LowerType.Fill(ref slot);
                case 3:
                    return UpperType.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<SclTypeDcl, Builder> Factory => factory ?? (factory = new Factory66());
        /// <summary>
        /// Each argument left null keeps this node's current value. For the Options, null means
        /// "not passed", so passing even an empty Option replaces the member. Example:
        /// Copy(lowerType: x) keeps Id, TypeParamClause and UpperType and takes x as LowerType.
        /// SclEmit builds the new node, and TrackCopy then records it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTypeDcl Copy(SclIdent id = null, Option<SclTypeParamClause>? typeParamClause = null, Option<SclLowerType>? lowerType = null, Option<SclUpperType>? upperType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateTypeDcl(id == null ? Id : id, typeParamClause.HasValue ? typeParamClause.Value : TypeParamClause, lowerType.HasValue ? lowerType.Value : LowerType, upperType.HasValue ? upperType.Value : UpperType);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds a replacement node by running every member through ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTypeDcl(ctx.Apply(Id), ctx.Apply(TypeParamClause), ctx.Apply(LowerType), ctx.Apply(UpperType));
        }

        [ExcludeFromCodeCoverage]
        private class Factory66 : Factory<SclTypeDcl, Builder>
        {
            protected override SclTypeDcl CreateErrorNode(ref LocationInfo location)
            {
                return new SclTypeDcl(ref location);
            }
            protected override SclTypeDcl CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTypeDcl(text);
            }
            public override Builder CreateBuilder(SclTypeDcl node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclTypeDcl>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order Id, TypeParamClause, LowerType, UpperType matches the positional
            /// read order in CreateObject; changing one without the other would misassign members.
            /// </summary>
            protected override void WriteChildren(SclTypeDcl node, Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Id);
                node.TypeParamClause.Serialize(ctx);
                node.LowerType.Serialize(ctx);
                node.UpperType.Serialize(ctx);
            }
            protected override SclTypeDcl CreateObject(Serialization.SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so no MemberValidation runs on
                // deserialized members.
                return new SclTypeDcl((SclIdent)ctx.Read(), Option<SclTypeParamClause>.Read(ctx), Option<SclLowerType>.Read(ctx), Option<SclUpperType>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclTypeDcl>
        {
            /// <summary>
            /// Id is a plain field. The optional members use BaseBuilder.Member, which holds either
            /// a value or a nested builder, as BuildImpl shows.
            /// </summary>
            SclIdent id;
            BaseBuilder.Member<SclTypeParamClause> typeParamClause;
            BaseBuilder.Member<SclLowerType> lowerType;
            BaseBuilder.Member<SclUpperType> upperType;
            /// <summary>
            /// When started from an existing node, the builder copies Id and only those optional
            /// members that have a value, so an empty Option leaves its Member unset.
            /// </summary>
            public Builder(SclTypeDcl origin = null) : base(origin)
            {
                if (origin != null)
                {
                    id = origin.Id;
                    if (origin.TypeParamClause.HasValue)
                    {
                        typeParamClause.Value = origin.TypeParamClause.Value;
                    }
                    if (origin.LowerType.HasValue)
                    {
                        lowerType.Value = origin.LowerType.Value;
                    }
                    if (origin.UpperType.HasValue)
                    {
                        upperType.Value = origin.UpperType.Value;
                    }
                }
            }
            public override int TypeId => SclConstants.TypeDcl;
            public SclIdent Id
            {
                get
                {
                    return id;
                }
                set
                {
                    // Null is refused only for a fresh builder. With an Origin, a null id is
                    // accepted, because BuildImpl passes it to Copy, and Copy falls back to the
                    // original Id.
                    if (Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Id value can't be null.");
                    }
                    this.id = value;
                    this.SetModified();
                }
            }
            public SclTypeParamClause TypeParamClause
            {
                get
                {
                    return this.typeParamClause.Value;
                }
                set
                {
                    this.typeParamClause.SetValue(value, this);
                }
            }
            /// <summary>
            /// Delegates to GetBuilder with the member passed by reference, so the returned builder
            /// is held in this member and used by BuildImpl.
            /// </summary>
            public TBuilder GetTypeParamClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclTypeParamClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SclTypeParamClause, TNode, TBuilder>(factory, ref typeParamClause);
            }
            public SclTypeParamClause.Builder GetTypeParamClauseBuilder()
            {
                return GetTypeParamClauseBuilder<SclTypeParamClause, SclTypeParamClause.Builder>(SclTypeParamClause.Factory);
            }
            public void SetTypeParamClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTypeParamClause
            {
                this.typeParamClause.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy bound to the typeParamClause field through a ref-returning lambda.
            /// </summary>
            public MemberProxy<SclTypeParamClause> GetTypeParamClauseSlot()
            {
                return CreateMemberProxy(this, x => ref x.typeParamClause);
            }
            public SclLowerType LowerType
            {
                get
                {
                    return this.lowerType.Value;
                }
                set
                {
                    this.lowerType.SetValue(value, this);
                }
            }
            public TBuilder GetLowerTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclLowerType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SclLowerType, TNode, TBuilder>(factory, ref lowerType);
            }
            public void SetLowerTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclLowerType
            {
                this.lowerType.SetBuilder(builder, this);
            }
            public MemberProxy<SclLowerType> GetLowerTypeSlot()
            {
                return CreateMemberProxy(this, x => ref x.lowerType);
            }
            public SclUpperType UpperType
            {
                get
                {
                    return this.upperType.Value;
                }
                set
                {
                    this.upperType.SetValue(value, this);
                }
            }
            public TBuilder GetUpperTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclUpperType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SclUpperType, TNode, TBuilder>(factory, ref upperType);
            }
            public void SetUpperTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclUpperType
            {
                this.upperType.SetBuilder(builder, this);
            }
            public MemberProxy<SclUpperType> GetUpperTypeSlot()
            {
                return CreateMemberProxy(this, x => ref x.upperType);
            }
            /// <summary>
            /// Each optional member takes its nested builder's Build result when a builder was set,
            /// and the stored value otherwise. With an Origin, the node is produced by Copy with
            /// CopyTrackerToken, so the copy is tracked. Otherwise SclEmit creates it, and
            /// GetMissingMemberException converts any ArgumentNullException for a missing member.
            /// </summary>
            protected override SclTypeDcl BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(id, typeParamClause.Builder?.Build() ?? typeParamClause.Value, lowerType.Builder?.Build() ?? lowerType.Value, upperType.Builder?.Build() ?? upperType.Value, CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.TypeDcl(id, typeParamClause.Builder?.Build() ?? typeParamClause.Value, lowerType.Builder?.Build() ?? lowerType.Value, upperType.Builder?.Build() ?? upperType.Value);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
