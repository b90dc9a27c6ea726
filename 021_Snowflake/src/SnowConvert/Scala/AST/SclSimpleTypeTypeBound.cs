using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
namespace Snowflake.SnowConvert.Scala.AST
{
    public partial class SclSimpleTypeTypeBound
        : SclSimpleType
    {
        /// <summary>
        /// Required punctuator in slot 0; the only member validated for null.
        /// </summary>
        public readonly SclPunctuator Underscore;
        /// <summary>
        /// Optional lower bound in slot 1; absence is held in the Option, not as null.
        /// </summary>
        public readonly Option<SclLowerType> LowerType;
        /// <summary>
        /// Optional upper bound in slot 2; either bound, both, or neither may be present.
        /// </summary>
        public readonly Option<SclUpperType> UpperType;
        public  const string NodeName = "SimpleTypeTypeBound";
        /// <summary>
        /// Cached factory, created on first access of Factory.
        /// </summary>
        private static SclSimpleTypeTypeBound.Factory227 factory;
    }
    public partial class SclSimpleTypeTypeBound
    {
        /// <summary>
        /// Initializes a new instance of SclSimpleTypeTypeBound.Original.
        /// </summary>
        /// <param name="underscore">
        /// Underscore value.
        /// </param>
        /// <param name="lowerType">
        /// LowerType value.
        /// </param>
        /// <param name="upperType">
        /// UpperType value.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SclSimpleTypeTypeBound(SclPunctuator underscore, Option<SclLowerType> lowerType, Option<SclUpperType> upperType)
            : this((MemberValidation(underscore)) ? underscore : default(SclPunctuator), lowerType, upperType, 0)
        {
        }
        /// <summary>
        /// Only Underscore is checked; both bounds are Options and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPunctuator underscore)
        {
            string missingMemberName;
            // Null Underscore throws ArgumentNullException naming Underscore.
            missingMemberName = ((underscore == null)) ? "Underscore" : null;
            if (missingMemberName != null)
            {
                throw new System.ArgumentNullException(missingMemberName, "SclSimpleTypeTypeBound must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeBound.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeTypeBound(SclPunctuator underscore, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, int __filler)
            : base(0)
        {
            // Filler constructor skips validation and is used by deserialization.
            this.Underscore = underscore;
            this.LowerType = lowerType;
            this.UpperType = upperType;
        }
        /// <summary>
        /// Initializes a new instance of SclSimpleTypeTypeBound.Original.
        /// </summary>
        /// <param name="underscore">
        /// Underscore value.
        /// </param>
        /// <param name="lowerType">
        /// LowerType value.
        /// </param>
        /// <param name="upperType">
        /// UpperType value.
        /// </param>
        /// <param name="locationInfo">
        /// The LocationInfo where this node is located at.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SclSimpleTypeTypeBound(SclPunctuator underscore, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(underscore)) ? underscore : default(SclPunctuator), lowerType, upperType)
        {
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeBound.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeTypeBound(ref LocationInfo locationInfo, SclPunctuator underscore, Option<SclLowerType> lowerType, Option<SclUpperType> upperType)
            : base(ref locationInfo, false)
        {
            this.Underscore = underscore;
            this.LowerType = lowerType;
            this.UpperType = upperType;
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeBound.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeTypeBound(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeBound.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimpleTypeTypeBound(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeBound.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimpleTypeTypeBound(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Constructs a new instance of SclSimpleTypeTypeBound.Original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeTypeBound(PlainAtom node)
            : base(node)
        {
        }
        /// <summary>
        /// Must match the builder's TypeId for this node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.SimpleTypeTypeBound;
            }

        }
        /// <summary>
        /// Slot order 0 = Underscore, 1 = LowerType, 2 = UpperType; an empty Option fills its slot
        /// through Option.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Underscore);
                case 1: return this.LowerType.Fill(ref slot);
                case 2: return this.UpperType.Fill(ref slot);
                // Any index outside 0 to 2 throws.
                default: throw new System.ArgumentException("Index out of bounds");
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
                return 3;
            }
        }
        [ExcludeFromCodeCoverage]
        private class Factory227
            : Factory<SclSimpleTypeTypeBound, SclSimpleTypeTypeBound.Builder>
        {
            /// <summary>
            /// Creates a new instance of SclSimpleTypeTypeBound of with the specified location.
            /// </summary>
            /// <param name="location">
            /// The location of text where the node is located.
            /// </param>
            /// <returns>
            /// A new instance of SclSimpleTypeTypeBound.Original representing a syntax error.
            /// </returns>
            protected override SclSimpleTypeTypeBound CreateErrorNode(ref LocationInfo location)
            {
                // Error node with location only; Underscore stays null.
                return new SclSimpleTypeTypeBound(ref location);
            }
            /// <summary>
            /// Creates a new instance of SclSimpleTypeTypeBound of with the specified text.
            /// </summary>
            /// <param name="text">
            /// The text to format as an invalid node.
            /// </param>
            /// <returns>
            /// A new instance of SclSimpleTypeTypeBound representing a syntax error.
            /// </returns>
            protected override SclSimpleTypeTypeBound CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node built from raw text.
                return new SclSimpleTypeTypeBound(text);
            }
            /// <summary>
            /// Creates a new builder instance for the given node.
            /// </summary>
            /// <param name="node">
            /// The node used to initialize the builder.
            /// </param>
            /// <returns>
            /// A new instance of SclSimpleTypeTypeBound.Builder.
            /// </returns>
            public override SclSimpleTypeTypeBound.Builder CreateBuilder(SclSimpleTypeTypeBound node)
            {
                return new SclSimpleTypeTypeBound.Builder(node);
            }
        }
        /// <summary>
        /// Gets the cached instance of the associated factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclSimpleTypeTypeBound, SclSimpleTypeTypeBound.Builder> Factory
        {
            get
            {
                // Lazy, unsynchronized cache; a race may create an extra factory.
                return (SclSimpleTypeTypeBound.factory ?? (SclSimpleTypeTypeBound.factory = new SclSimpleTypeTypeBound.Factory227()));
            }
        }

        /// <summary>
        /// Serializer key; changing it breaks reading existing serialized data.
        /// </summary>
        private const long uniqueKey = 638217682549807000L;

        /// <summary>
        /// Exported through MEF for discovery by the serializer infrastructure.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<SclSimpleTypeTypeBound>
        {
            public override long Key
            {
                get
                {
                    return SclSimpleTypeTypeBound.uniqueKey;
                }
            }
            protected override void WriteChildren(SclSimpleTypeTypeBound node, SerializerContext ctx)
            {
                // Write order must match CreateObject: Underscore, then LowerType, then UpperType;
                // each Option serializes its own presence.
                ctx.Write(node.Underscore);
                node.LowerType.Serialize(ctx);
                node.UpperType.Serialize(ctx);
            }
            protected override SclSimpleTypeTypeBound CreateObject(SerializerContext ctx)
            {
                // Reads follow the write order and rely on left-to-right argument evaluation.
                return new SclSimpleTypeTypeBound((SclPunctuator)ctx.Read(), Option<SclLowerType>.Read(ctx), Option<SclUpperType>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public SclSimpleTypeTypeBound Copy(Option<SclLowerType>? lowerType = null, Option<SclUpperType>? upperType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null nullable Option keeps the current bound; passing an empty Option clears it.
            // Underscore is always carried over unchanged.
            SclSimpleTypeTypeBound copy = SclEmit.Instance.CreateSimpleTypeTypeBound(this.Underscore, (lowerType != null) ? lowerType.Value : this.LowerType, (upperType != null) ? upperType.Value : this.UpperType);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to every child, including the optional bounds.
            SclSimpleTypeTypeBound copy = SclEmit.Instance.CreateSimpleTypeTypeBound(ctx.Apply<SclPunctuator>(this.Underscore), ctx.Apply<SclLowerType>(this.LowerType), ctx.Apply<SclUpperType>(this.UpperType));
            return copy;
        }
        [ExcludeFromCodeCoverage]
        public class Builder
          : CompoundBuilder<SclSimpleTypeTypeBound>
        {
            public Builder(SclSimpleTypeTypeBound origin = null)
                : base(origin)
            {
                // Underscore is not copied into the builder; BuildImpl uses the origin's
                // Underscore through Copy.
                if ((origin != null))
                {
                    // Only present bounds are copied, so absent ones stay unset in the builder.
                    if (origin.LowerType.HasValue)
                    {
                        this.lowerType.Value = origin.LowerType.Value;
                    }

                    if (origin.UpperType.HasValue)
                    {
                        this.upperType.Value = origin.UpperType.Value;
                    }

                }
            }
            public override int TypeId
            {
                get
                {
                    return SclConstants.SimpleTypeTypeBound;
                }

            }
            Member<SclLowerType> lowerType;
            public SclLowerType LowerType
            {
                get
                {
                    return this.lowerType.Value;
                }
                set
                {
                    // Null is accepted here, since both bounds are optional.
                    this.lowerType.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets a builder for the property LowerType.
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
            /// Builder used for property LowerType.
            /// </returns>
            public TBuilder GetLowerTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclLowerType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclLowerType, TNode, TBuilder>(factory, ref this.lowerType);

            }

            /// <summary>
            /// Replaces the builder of LowerType with the specified one.
            /// </summary>
            /// <param name="builder">
            /// The new builder.
            /// </param>
            public void SetLowerTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclLowerType
            {
                this.lowerType.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a token between the property LowerType of this node.
            /// </summary>
            public MemberProxy<SclLowerType> GetLowerTypeSlot()
            {
                return BaseBuilder.CreateMemberProxy<SclSimpleTypeTypeBound.Builder, SclLowerType>(this,
                    new BaseBuilder.MemberAccessor<SclLowerType, SclSimpleTypeTypeBound.Builder>(builder => ref builder.lowerType));
            }

            Member<SclUpperType> upperType;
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

            /// <summary>
            /// Gets a builder for the property UpperType.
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
            /// Builder used for property UpperType.
            /// </returns>
            public TBuilder GetUpperTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclUpperType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclUpperType, TNode, TBuilder>(factory, ref this.upperType);

            }

            /// <summary>
            /// Replaces the builder of UpperType with the specified one.
            /// </summary>
            /// <param name="builder">
            /// The new builder.
            /// </param>
            public void SetUpperTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclUpperType
            {
                this.upperType.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a token between the property UpperType of this node.
            /// </summary>
            public MemberProxy<SclUpperType> GetUpperTypeSlot()
            {
                return BaseBuilder.CreateMemberProxy<SclSimpleTypeTypeBound.Builder, SclUpperType>(this,
                    new BaseBuilder.MemberAccessor<SclUpperType, SclSimpleTypeTypeBound.Builder>(builder => ref builder.upperType));
            }
            /// <summary>
            /// With an origin the node is rebuilt through Copy, which keeps the origin's
            /// Underscore.
            /// </summary>
            protected override SclSimpleTypeTypeBound BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // A pending nested builder wins over the stored value for each bound.
                    return this.Origin.Copy((this.lowerType.Builder?.Build() ?? this.lowerType.Value), (this.upperType.Builder?.Build() ?? this.upperType.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin no Underscore is passed, and the builder's Comments
                        // are attached to the new node.
                        return SclEmit.Instance.SimpleTypeTypeBound((this.lowerType.Builder?.Build() ?? this.lowerType.Value), (this.upperType.Builder?.Build() ?? this.upperType.Value), this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // Reports any null-member failure as this builder's missing-member error.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
