/*
 * Defines an immutable AST node that wraps a single type and takes that type's name as its own, so
 * a Type named String gives String. Internal constructors run MemberValidation before chaining to
 * protected constructors that store the child. Error-node constructors back a lazily created
 * factory. The one child is slot 0, the serializer writes it alone, and Copy and Replace rebuild
 * nodes through SclEmit. The nested Builder holds the Type member and either copies its origin or
 * calls SclEmit.ParamTypeType with that value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclParamTypeType : SclParamType
    {
        public readonly SclType Type;
        public const string NodeName = "ParamTypeType";
        /// <summary>
        /// Delegates wholly to Type, so it requires a node whose Type was set, unlike the
        /// error-node constructors that leave it null.
        /// </summary>
        public override string GetName()
        {
            return Type.GetName();
        }


        /// <summary>
        /// The conditional always yields type, because MemberValidation returns true or throws. The
        /// 0 picks the storing overload, which would otherwise share this signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclParamTypeType([NotNull] SclType type) :
            this((MemberValidation(type)? type: null), 0) 



        {}

        /// <summary>
        /// Throws ArgumentNullException naming Type when the child is null. It returns a bool so it
        /// can be called inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation([NotNull] SclType type)
        {
            string childName = object.ReferenceEquals(type, null) ? "Type": null;
            if (childName != null) throw new ArgumentNullException(childName, "SclParamTypeType must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without validation; the serializer's CreateObject reaches this overload
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclParamTypeType([NotNull] SclType type, int __filler) : 
            base(0)

        
        {
            this.Type = type;
        }
        
        /// <summary>
        /// Validates the child, then records locationInfo through the base constructor with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclParamTypeType(SclType type, ref LocationInfo locationInfo) :
            this(ref locationInfo, (MemberValidation(type) ? type : null))



        { }

        [ExcludeFromCodeCoverage]
        protected SclParamTypeType(ref LocationInfo locationInfo, SclType type) : 
            base(ref locationInfo, false)

        
        {
            this.Type = type;
        }
        
        [ExcludeFromCodeCoverage]
        protected SclParamTypeType(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        
        { }
        
        [ExcludeFromCodeCoverage]
        protected internal SclParamTypeType(Zenletia.Common.AST.Sequence<PlainAtom> text) : 
            base(text)
        
        { }

        /// <summary>
        /// Error-node form used by the factory: isError is true and Type stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclParamTypeType(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        
        { }

        [ExcludeFromCodeCoverage]
        protected SclParamTypeType(PlainAtom node) : 
            base(node)
        
        { }

        /// <summary>
        /// All AST must return a type different than None.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.ParamTypeType;
            }
        }
        
        /// <summary>
        /// Only index 0, the Type, exists, which matches SlotCount of 1; every other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Type);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Filled on the first read of Factory and reused from then on.
        /// </summary>
        private static Factory234 factory = null;
        [ExcludeFromCodeCoverage]
        public static new Factory<SclParamTypeType, Builder> Factory
        {
            get { return factory ?? (factory = new Factory234()); }
        }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and builders started from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory234 : Factory<SclParamTypeType, Builder>
        {
            protected override SclParamTypeType CreateErrorNode(ref LocationInfo location)
            {
                return new SclParamTypeType(ref location);
            }

            protected override SclParamTypeType CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SclParamTypeType(text);
            }
            public override Builder CreateBuilder(SclParamTypeType node) =>
            new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate under uniqueKey; its single child is written and read
        /// back as an SclType.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclParamTypeType>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SclParamTypeType node, SerializerContext ctx)
            {
                ctx.Write(node.Type);
            }
            protected override SclParamTypeType CreateObject(SerializerContext ctx)
            {
                return new SclParamTypeType((SclType)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 637642996725195198L;


        /// <summary>
        /// A null type keeps the current Type, so Copy() rebuilds an equal child. The new node and
        /// the optional token source then go to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclParamTypeType Copy(SclType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateParamTypeType(type ?? this.Type);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }



        /// <summary>
        /// Applies the replacer context to the child and wraps the result in a new node; this node
        /// is not changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) =>
            SclEmit.Instance.CreateParamTypeType(ctx.Apply(this.Type));

        /// <summary>
        /// Collects the Type for a new node or for an edited copy of an existing one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclParamTypeType>
        {
            Zenletia.Common.AST.BaseBuilder.Member<SclType> type;





            /// <summary>
            /// Copies origin.Type into the member, so an unchanged build reproduces the origin's
            /// child.
            /// </summary>
            public Builder(SclParamTypeType origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.type.Value = origin.Type;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SclConstants.ParamTypeType;
                }
            }


            /// @raise ArgumentNullException if the Value to assign is null.
            public SclType Type
            {
                get
                {
                    return this.type.Value;
                }
                set
                {
                    this.type.SetValue(value ?? throw new ArgumentNullException(nameof(value),"Type value can't be null."), this);
                }
            }

            /// <summary>
            /// Hands the type field by reference to GetBuilder, so the nested builder made by
            /// factory is tied to this builder's member.
            /// </summary>
            public TBuilder GetTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclType
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> =>
            this.GetBuilder<SclType, TNode, TBuilder>(factory, ref this.type);

            /// <summary>
            /// Attaches a child builder to the type member in place of a fixed value.
            /// </summary>
            public void SetTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclType =>
            this.type.SetBuilder(builder, this);

            /// <summary>
            /// The ref-returning lambda lets the proxy work on this builder's own field rather than
            /// a copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SclType> GetTypeSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.type);
            }

            /// <summary>
            /// With an origin, Copy receives the member's current value. Without one,
            /// SclEmit.ParamTypeType gets only that value, and any ArgumentNullException becomes
            /// the base class's missing-member exception.
            /// </summary>
            protected override SclParamTypeType BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.type.GetValue(), base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SclEmit.Instance.ParamTypeType(this.type.GetValue());
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw base.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
