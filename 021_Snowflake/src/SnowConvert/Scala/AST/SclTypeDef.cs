/*
 * Represents a Scala type definition as a node with a required identifier, an optional type
 * parameter clause, a required assignment operator and a required type. Nodes are created by the
 * validating constructors, the serializer and the nested Builder. The four children are exposed as
 * numbered slots in the same order the serializer writes them. The Builder keeps no assignment
 * operator of its own. A builder started from an existing node reuses that node's Assign through
 * Copy, while a fresh builder passes id, type, parameter clause and Comments to SclEmit.TypeDef.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Serialization = Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclTypeDef : SclCompound
    {
        public readonly SclIdent Id;
        public readonly Option<SclTypeParamClause> TypeParamClause;
        public readonly SclOperator Assign;
        public readonly SclType Type;
        public const string NodeName = "TypeDef";
        private static Factory67 factory;
        private const long uniqueKey = 637660313226790429L;
        /// <summary>
        /// Uses Id.GetName(), whereas SclTypeDcl reads Id.Text.
        /// </summary>
        public override string GetName()
        {
            return Id.GetName();
        }

        /// <summary>
        /// Delegates to the required Type member, so it relies on Type having been set.
        /// </summary>
        public string GetTypeName()
        {
            return Type.GetName();
        }
        
        /// <summary>
        /// Checks all three required members inside the constructor chain before the base
        /// constructor runs; the ": null" branch is never reached, because validation returns true
        /// or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTypeDef(SclIdent id, Option<SclTypeParamClause> typeParamClause, SclOperator assign, SclType type) : this(MemberValidation(id, assign, type) ? id : null, typeParamClause, assign, type, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclIdent id, SclOperator assign, SclType type)
        {
            // The first null in the order Id, Assign, Type names the exception parameter. Example:
            // id set, assign null and type null gives "Assign".
            var error = id == null ? "Id" : assign == null ? "Assign" : type == null ? "Type" : null;
            if (error != null)
            {
                throw new System.ArgumentNullException(error, "SclTypeDef must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns members without validation; the int parameter only separates this overload's
        /// signature, and the serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTypeDef(SclIdent id, Option<SclTypeParamClause> typeParamClause, SclOperator assign, SclType type, int __filler) : base(0)
        {
            this.Id = id;
            this.TypeParamClause = typeParamClause;
            this.Assign = assign;
            this.Type = type;
        }

        /// <summary>
        /// Same null checks as the first constructor, plus the source location, forwarded with
        /// isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTypeDef(SclIdent id, Option<SclTypeParamClause> typeParamClause, SclOperator assign, SclType type, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(id, assign, type) ? id : null, typeParamClause, assign, type)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTypeDef(ref LocationInfo locationInfo, SclIdent id, Option<SclTypeParamClause> typeParamClause, SclOperator assign, SclType type) : base(ref locationInfo, false)
        {
            this.Id = id;
            this.TypeParamClause = typeParamClause;
            this.Assign = assign;
            this.Type = type;
        }
        
        [ExcludeFromCodeCoverage]
        protected SclTypeDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node from raw text, used by Factory67; no members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTypeDef(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Location-only error node; it always passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTypeDef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclTypeDef(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.TypeDef;
        /// <summary>
        /// Slot order is 0 Id, 1 TypeParamClause, 2 Assign, 3 Type; only TypeParamClause fills
        /// through an Option. Any other index throws, which matches SlotCount of 4.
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
                    return slot.Fill(Assign);
                case 3:
                    return slot.Fill(Type);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<SclTypeDef, Builder> Factory => factory ?? (factory = new Factory67());
        /// <summary>
        /// Assign cannot be changed through Copy and always comes from this node. A null id or type
        /// keeps the current value, and a passed typeParamClause, even an empty one, replaces the
        /// member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTypeDef Copy(SclIdent id = null, Option<SclTypeParamClause>? typeParamClause = null, SclType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateTypeDef(id == null ? Id : id, typeParamClause.HasValue ? typeParamClause.Value : TypeParamClause, Assign, type ?? Type);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, including Assign, goes through ctx.Apply in slot order.
            return SclEmit.Instance.CreateTypeDef(ctx.Apply(Id), ctx.Apply(TypeParamClause), ctx.Apply(Assign), ctx.Apply(Type));
        }

        [ExcludeFromCodeCoverage]
        private class Factory67 : Factory<SclTypeDef, Builder>
        {
            protected override SclTypeDef CreateErrorNode(ref LocationInfo location)
            {
                return new SclTypeDef(ref location);
            }
            protected override SclTypeDef CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTypeDef(text);
            }
            public override Builder CreateBuilder(SclTypeDef node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclTypeDef>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes in the order CreateObject reads back: Id, TypeParamClause, Assign, Type.
            /// </summary>
            protected override void WriteChildren(SclTypeDef node, Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Id);
                node.TypeParamClause.Serialize(ctx);
                ctx.Write(node.Assign);
                ctx.Write(node.Type);
            }
            protected override SclTypeDef CreateObject(Serialization.SerializerContext ctx)
            {
                // Uses the unchecked constructor, so deserialized members skip MemberValidation.
                return new SclTypeDef((SclIdent)ctx.Read(), Option<SclTypeParamClause>.Read(ctx), (SclOperator)ctx.Read(), (SclType)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclTypeDef>
        {
            /// <summary>
            /// There is no builder field for Assign, so a builder cannot set or change it.
            /// </summary>
            SclIdent id;
            BaseBuilder.Member<SclTypeParamClause> typeParamClause;
            BaseBuilder.Member<SclType> type;
            /// <summary>
            /// Type is copied unconditionally because the node requires it; the parameter clause is
            /// copied only when it has a value.
            /// </summary>
            public Builder(SclTypeDef origin = null) : base(origin)
            {
                if (origin != null)
                {
                    id = origin.Id;
                    if (origin.TypeParamClause.HasValue)
                    {
                        typeParamClause.Value = origin.TypeParamClause.Value;
                    }
                    type.Value = origin.Type;
                }
            }
            public override int TypeId => SclConstants.TypeDef;
            public SclIdent Id
            {
                get
                {
                    return id;
                }
                set
                {
                    // Only a fresh builder rejects null; with an Origin, a null id makes Copy keep
                    // the original Id.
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
            public MemberProxy<SclTypeParamClause> GetTypeParamClauseSlot()
            {
                return CreateMemberProxy(this, x => ref x.typeParamClause);
            }
            public SclType Type
            {
                get
                {
                    return this.type.Value;
                }
                set
                {
                    // Unlike Id, Type rejects null even when the builder has an Origin.
                    this.type.SetValue(value ?? throw new System.ArgumentNullException("value", "Type value can't be null."), this);
                }
            }
            /// <summary>
            /// Delegates to GetBuilder with the member passed by reference, so the returned builder
            /// is held in this member and used when building.
            /// </summary>
            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SclType, TNode, TBuilder>(factory, ref type);
            }
            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclType
            {
                this.type.SetBuilder(builder, this);
            }
            public MemberProxy<SclType> GetTypeSlot()
            {
                return CreateMemberProxy(this, x => ref x.type);
            }
            /// <summary>
            /// The parameter clause takes its nested builder's Build result when a builder was set,
            /// and the stored value otherwise; type is read through type.GetValue(). With an
            /// Origin, Copy keeps the original Assign and tracks the copy with CopyTrackerToken.
            /// Otherwise SclEmit.TypeDef receives id, type, clause and Comments, in that order,
            /// which differs from the member order. GetMissingMemberException converts any
            /// ArgumentNullException.
            /// </summary>
            protected override SclTypeDef BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(id, typeParamClause.Builder?.Build() ?? typeParamClause.Value, type.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.TypeDef(id, type.GetValue(), typeParamClause.Builder?.Build() ?? typeParamClause.Value, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
