using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
namespace Snowflake.SnowConvert.Scala.AST
{
    public partial class SclSimpleTypeTypeArgs
        : SclSimpleType
    {
        /// <summary>
        /// Required child in slot 0; the public constructors reject null here, but error-node
        /// constructors leave it null.
        /// </summary>
        public readonly SclSimpleType SympleType;
        /// <summary>
        /// Required child in slot 1; set together with SympleType by every non-error constructor
        /// and left null by the error-node ones.
        /// </summary>
        public readonly SclTypeArgs TypeArgs;
        public  const string NodeName = "SimpleTypeTypeArgs";
        private static SclSimpleTypeTypeArgs.Factory226 factory;
        /// <summary>
        /// Name is the simple type's name followed directly by the type arguments' name, with no
        /// separator added here.
        /// </summary>
        public override string GetName()
        {
            // Throws on error nodes, where both members are left null by the error constructors.
            return SympleType.GetName() + TypeArgs.GetName();
        }
    }
    public partial class SclSimpleTypeTypeArgs
    {
        /// <summary>
        /// Initializes a new instance of SclSimpleTypeTypeArgs.Original.
        /// </summary>
        /// <param name="sympleType">
        /// SympleType value.
        /// </param>
        /// <param name="typeArgs">
        /// TypeArgs value.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SclSimpleTypeTypeArgs(SclSimpleType sympleType, SclTypeArgs typeArgs)
            : this((MemberValidation(sympleType, typeArgs)) ? sympleType : default(SclSimpleType), typeArgs, 0)
        {
        }
        /// <summary>
        /// Runs inside the constructor initializer, so a null member throws before any base
        /// constructor work happens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclSimpleType sympleType, SclTypeArgs typeArgs)
        {
            string missingMemberName;
            // SympleType is checked first, so when both are null the exception names SympleType.
            missingMemberName = ((sympleType == null)) ? "SympleType" : (((typeArgs == null)) ? "TypeArgs" : null);
            if (missingMemberName != null)
            {
                throw new System.ArgumentNullException(missingMemberName, "SclSimpleTypeTypeArgs must not contain null members.");
            }

            // Always true when it returns; the conditional at the call site exists only to force
            // validation before chaining.
            return true;
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeArgs.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeTypeArgs(SclSimpleType sympleType, SclTypeArgs typeArgs, int __filler)
            : base(0)
        {
            // The filler-int constructor skips validation; deserialization reaches it directly, so
            // read nodes are not null-checked.
            this.SympleType = sympleType;
            this.TypeArgs = typeArgs;
        }
        /// <summary>
        /// Initializes a new instance of SclSimpleTypeTypeArgs.Original.
        /// </summary>
        /// <param name="sympleType">
        /// SympleType value.
        /// </param>
        /// <param name="typeArgs">
        /// TypeArgs value.
        /// </param>
        /// <param name="locationInfo">
        /// The LocationInfo where this node is located at.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SclSimpleTypeTypeArgs(SclSimpleType sympleType, SclTypeArgs typeArgs, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(sympleType, typeArgs)) ? sympleType : default(SclSimpleType), typeArgs)
        {
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeArgs.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeTypeArgs(ref LocationInfo locationInfo, SclSimpleType sympleType, SclTypeArgs typeArgs)
            : base(ref locationInfo, false)
        {
            this.SympleType = sympleType;
            this.TypeArgs = typeArgs;
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeArgs.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeTypeArgs(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeArgs.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimpleTypeTypeArgs(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeArgs.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimpleTypeTypeArgs(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeArgs.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeTypeArgs(PlainAtom node)
            : base(node)
        {
        }
        /// <summary>
        /// Numeric node kind shared with the builder's TypeId; both must stay equal for the builder
        /// to match this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.SimpleTypeTypeArgs;
            }

        }
        /// <summary>
        /// Slot order is 0 = SympleType, 1 = TypeArgs and must match SlotCount and the serializer's
        /// write order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(SympleType);
            }
            else if (index == 1)
            {
                return slot.Fill(TypeArgs);
            }
            else
            {
                // Any index other than 0 or 1, including negatives, throws.
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        /// <summary>
        /// Supplies error nodes and builders for the shared factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory226
            : Factory<SclSimpleTypeTypeArgs, SclSimpleTypeTypeArgs.Builder>
        {
            /// <summary>
            /// Creates a new instance of SclSimpleTypeTypeArgs of with the specified location.
            /// </summary>
            /// <param name="location">
            /// The location of text where the node is located.
            /// </param>
            /// <returns>
            /// A new instance of SclSimpleTypeTypeArgs.Original representing a syntax error.
            /// </returns>
            protected override SclSimpleTypeTypeArgs CreateErrorNode(ref LocationInfo location)
            {
                // This constructor marks the node as an error and leaves both members null.
                return new SclSimpleTypeTypeArgs(ref location);
            }
            /// <summary>
            /// Creates a new instance of SclSimpleTypeTypeArgs of with the specified text.
            /// </summary>
            /// <param name="text">
            /// The text to format as an invalid node.
            /// </param>
            /// <returns>
            /// A new instance of SclSimpleTypeTypeArgs representing a syntax error.
            /// </returns>
            protected override SclSimpleTypeTypeArgs CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclSimpleTypeTypeArgs(text);
            }
            /// <summary>
            /// Creates a new builder instance for the given node.
            /// </summary>
            /// <param name="node">
            /// The node used to initialize the builder.
            /// </param>
            /// <returns>
            /// A new instance of SclSimpleTypeTypeArgs.Builder.
            /// </returns>
            public override SclSimpleTypeTypeArgs.Builder CreateBuilder(SclSimpleTypeTypeArgs node)
            {
                return new SclSimpleTypeTypeArgs.Builder(node);
            }
        }
        /// <summary>
        /// Gets the cached instance of the associated factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclSimpleTypeTypeArgs, SclSimpleTypeTypeArgs.Builder> Factory
        {
            get
            {
                // Lazy cache with no locking; concurrent first reads may each create a factory,
                // and the last write wins.
                return (SclSimpleTypeTypeArgs.factory ?? (SclSimpleTypeTypeArgs.factory = new SclSimpleTypeTypeArgs.Factory226()));
            }
        }

        /// <summary>
        /// Serializer key for this node kind; changing it makes previously serialized data
        /// unreadable as this type.
        /// </summary>
        private const long uniqueKey = 637641173609898652L;

        /// <summary>
        /// Exported through MEF so the serialization infrastructure can discover it by its
        /// interface.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<SclSimpleTypeTypeArgs>
        {
            public override long Key
            {
                get
                {
                    return SclSimpleTypeTypeArgs.uniqueKey;
                }
            }
            protected override void WriteChildren(SclSimpleTypeTypeArgs node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: SympleType first, then
                // TypeArgs.
                ctx.Write(node.SympleType);
                ctx.Write(node.TypeArgs);
            }
            protected override SclSimpleTypeTypeArgs CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads happen in the order they
                // were written.
                return new SclSimpleTypeTypeArgs((SclSimpleType)ctx.Read(), (SclTypeArgs)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public SclSimpleTypeTypeArgs Copy(SclSimpleType sympleType = null, SclTypeArgs typeArgs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current member, so Copy cannot clear a member, which
            // it must not since both are required.
            SclSimpleTypeTypeArgs copy = SclEmit.Instance.CreateSimpleTypeTypeArgs((sympleType ?? this.SympleType), (typeArgs ?? this.TypeArgs));
            // Links the copy to this node so copy tracking can follow it.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer before a fresh node is built, since the fields
            // are readonly.
            SclSimpleTypeTypeArgs copy = SclEmit.Instance.CreateSimpleTypeTypeArgs(ctx.Apply<SclSimpleType>(this.SympleType), ctx.Apply<SclTypeArgs>(this.TypeArgs));
            return copy;
        }
        [ExcludeFromCodeCoverage]
        public class Builder
          : CompoundBuilder<SclSimpleTypeTypeArgs>
        {
            public Builder(SclSimpleTypeTypeArgs origin = null)
                : base(origin)
            {
                // With no origin the builder starts empty, and BuildImpl then fails unless both
                // members are set.
                if ((origin != null))
                {
                    this.sympleType.Value = origin.SympleType;
                    this.typeArgs.Value = origin.TypeArgs;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SclConstants.SimpleTypeTypeArgs;
                }

            }
            Member<SclSimpleType> sympleType;
            public SclSimpleType SympleType
            {
                get
                {
                    return this.sympleType.Value;
                }
                set
                {
                    // Null is rejected so a required member cannot be cleared through the
                    // property.
                    this.sympleType.SetValue(value ?? throw new System.ArgumentNullException("value", "SympleType value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for the property SympleType.
            /// </summary>
            /// <typeparam name="TNode">
            /// The node type of the builder.
            /// </typeparam>
            /// <typeparam name="TBuilder">
            /// The outer builder type.
            /// </typeparam>
            /// <param name="factory">
            /// Factory used to create the builder if it does not already exists, otherwise use the existing builder.
            /// </param>
            /// <returns>
            /// Builder used for property SympleType.
            /// </returns>
            public TBuilder GetSympleTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclSimpleType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the existing builder for this member if there is one, otherwise creates
                // one with the factory.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclSimpleType, TNode, TBuilder>(factory, ref this.sympleType);

            }

            /// <summary>
            /// Replaces the builder of SympleType with the specified one.
            /// </summary>
            /// <param name="builder">
            /// The new builder.
            /// </param>
            public void SetSympleTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclSimpleType
            {
                this.sympleType.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a token between the property SympleType of this node.
            /// </summary>
            public MemberProxy<SclSimpleType> GetSympleTypeSlot()
            {
                return BaseBuilder.CreateMemberProxy<SclSimpleTypeTypeArgs.Builder, SclSimpleType>(this,
                    new BaseBuilder.MemberAccessor<SclSimpleType, SclSimpleTypeTypeArgs.Builder>(builder => ref builder.sympleType));
            }

            Member<SclTypeArgs> typeArgs;
            public SclTypeArgs TypeArgs
            {
                get
                {
                    return this.typeArgs.Value;
                }
                set
                {
                    this.typeArgs.SetValue(value ?? throw new System.ArgumentNullException("value", "TypeArgs value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for the property TypeArgs.
            /// </summary>
            /// <typeparam name="TNode">
            /// The node type of the builder.
            /// </typeparam>
            /// <typeparam name="TBuilder">
            /// The outer builder type.
            /// </typeparam>
            /// <param name="factory">
            /// Factory used to create the builder if it does not already exists, otherwise use the existing builder.
            /// </param>
            /// <returns>
            /// Builder used for property TypeArgs.
            /// </returns>
            public TBuilder GetTypeArgsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclTypeArgs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclTypeArgs, TNode, TBuilder>(factory, ref this.typeArgs);

            }

            /// <summary>
            /// Gets a default builder for the property TypeArgs.
            /// </summary>
            /// <returns>
            /// The default builder of property TypeArgs.
            /// </returns>
            public SclTypeArgs.Builder GetTypeArgsBuilder()
            {
                // Convenience overload that uses the default TypeArgs factory; SympleType has no
                // such overload.
                return this.GetTypeArgsBuilder(SclTypeArgs.Factory);
            }

            /// <summary>
            /// Replaces the builder of TypeArgs with the specified one.
            /// </summary>
            /// <param name="builder">
            /// The new builder.
            /// </param>
            public void SetTypeArgsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTypeArgs
            {
                this.typeArgs.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a token between the property TypeArgs of this node.
            /// </summary>
            public MemberProxy<SclTypeArgs> GetTypeArgsSlot()
            {
                return BaseBuilder.CreateMemberProxy<SclSimpleTypeTypeArgs.Builder, SclTypeArgs>(this,
                    new BaseBuilder.MemberAccessor<SclTypeArgs, SclSimpleTypeTypeArgs.Builder>(builder => ref builder.typeArgs));
            }
            /// <summary>
            /// With an origin the node is rebuilt through Copy so tracking is kept; without one a
            /// new node is created.
            /// </summary>
            protected override SclSimpleTypeTypeArgs BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // SympleType uses GetValue while TypeArgs prefers a pending nested builder
                    // over the stored value.
                    return this.Origin.Copy(this.sympleType.GetValue(), (this.typeArgs.Builder?.Build() ?? this.typeArgs.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SclEmit.Instance.SimpleTypeTypeArgs(this.sympleType.GetValue(), (this.typeArgs.Builder?.Build() ?? this.typeArgs.Value));
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // Turns the null-member exception into one reported against this builder's
                        // missing member.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
