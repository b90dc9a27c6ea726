/*
 * Represents a Scala type parameter written as an underscore, holding the underscore punctuator
 * alongside the clause, bounds, view types and colon types inherited from SclTypeParam. Nodes come
 * from internal constructors that reject null required members, from Copy and Replace (both via
 * SclEmit), from the nested Serializer, or from the mutable Builder. GetSlot, WriteChildren and
 * CreateObject walk the six members in one fixed order, so they must change together. On BuildImpl
 * the Builder either copies its origin node or asks SclEmit for a fresh node, preferring any
 * nested member builder over a stored value.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;

public class SclTypeParamUnderscore : SclTypeParam
{
    /// <summary>
    /// The underscore token; it is slot 0 and is serialized first. The Builder has no member for
    /// it, so a node built from an origin keeps the origin's token.
    /// </summary>
    [First]
    public readonly SclPunctuator Underscore;

    public const string NodeName = "TypeParamUnderscore";

    /// <summary>
    /// Returns "_" for every instance, without reading the Underscore token.
    /// </summary>
    public override System.String GetName()
    {
        return "_";
    }

    /// <summary>
    /// Validates the required members, then chains to the protected constructor; the trailing
    /// default(int) only picks that overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTypeParamUnderscore(SclPunctuator underscore, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes)
        : this(
            MemberValidation(underscore, viewTypes, colonTypes) ? underscore : default,
            typeParamClause,
            lowerType,
            upperType,
            viewTypes,
            colonTypes,
            default(int)
        )
    {
    }

    /// <summary>
    /// Runs inside the constructor initializer, so a null member is caught before the base
    /// constructor runs. It returns true whenever it returns at all, which lets the ternary pass
    /// underscore through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclPunctuator underscore, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes)
    {
        // Checks underscore, viewTypes and colonTypes in that order and names only the first null
        // one; with both viewTypes and colonTypes null, for example, the exception reports
        // "ViewTypes". The Option members are not checked.
        var parameterName = (underscore is null ? "Underscore" : viewTypes is null ? "ViewTypes" :
            colonTypes is null ? "ColonTypes" : null);
        if (parameterName is not null)
        {
            throw new System.ArgumentNullException(parameterName, "SclTypeParamUnderscore must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores the members without validation; the serializer reaches this overload directly, so
    /// deserialized nodes skip the null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclTypeParamUnderscore(
    SclPunctuator underscore, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes, int __filler) :
        base(
            typeParamClause,
            lowerType,
            upperType,
            viewTypes,
            colonTypes,
            default(int)
        )
    {
        this.Underscore = underscore;
    }

    /// <summary>
    /// Same validation as the first constructor, but keeps the source location by chaining to the
    /// protected overload that takes it first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTypeParamUnderscore(SclPunctuator underscore, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes, ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(underscore, viewTypes, colonTypes) ? underscore : default,
            typeParamClause,
            lowerType,
            upperType,
            viewTypes,
            colonTypes
        )
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclTypeParamUnderscore(
    ref LocationInfo locationInfo,
    SclPunctuator underscore, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes)
        : base(
            ref locationInfo,
            typeParamClause,
            lowerType,
            upperType,
            viewTypes,
            colonTypes)
    {
        this.Underscore = underscore;
    }

    [ExcludeFromCodeCoverage]
    protected SclTypeParamUnderscore(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    /// <summary>
    /// Builds an error node from raw text; Factory230 uses this overload for text-based error
    /// nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclTypeParamUnderscore(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Location-only error node; it passes true for isError, and the factory uses it for
    /// location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclTypeParamUnderscore(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SclTypeParamUnderscore(PlainAtom node) : base(node) { }

    /// <summary>
    /// Node-type id; Builder.TypeId returns the same constant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SclConstants.TypeParamUnderscore; } }
    /// <summary>
    /// Maps slot indices 0 to 5 onto the members, matching SlotCount; any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            // The punctuator goes through slot.Fill, while the optional and sequence members fill
            // the slot themselves.
            case 0: return slot.Fill(Underscore);
            case 1: return TypeParamClause.Fill(ref slot);
            case 2: return LowerType.Fill(ref slot);
            case 3: return UpperType.Fill(ref slot);
            case 4: return ViewTypes.Fill(ref slot);
            case 5: return ColonTypes.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    /// <summary>
    /// Factory instance created on the first read of Factory and then reused.
    /// </summary>
    private static Factory230 factory;
    [ExcludeFromCodeCoverage]
    public static Factory<SclTypeParamUnderscore, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new Factory230());
        }
    }
    /// <summary>
    /// Supplies error nodes, built from a location or from raw text, and builders seeded with an
    /// existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class Factory230 : Factory<SclTypeParamUnderscore, Builder>
    {
        protected override SclTypeParamUnderscore CreateErrorNode(ref LocationInfo location)
        {
            return new SclTypeParamUnderscore(ref location);
        }
        protected override SclTypeParamUnderscore CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclTypeParamUnderscore(text);
        }
        public override Builder CreateBuilder(SclTypeParamUnderscore node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Routes a copy requested through the SclTypeParam base to this type's Copy, so the result
    /// stays an SclTypeParamUnderscore with the same underscore.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SclTypeParam CopyTypeParam(
        Option<SclTypeParamClause>? typeParamClause,
         Option<SclLowerType>? lowerType,
         Option<SclUpperType>? upperType,
         Sequence<SclViewType> viewTypes,
         Sequence<SclColonType> colonTypes,
        ICopyTrackerTokenSource trackerTokenSource)
         => Copy(typeParamClause, lowerType, upperType, viewTypes, colonTypes, trackerTokenSource);
    /// <summary>
    /// Copies the `SclTypeParamUnderscore` Ast node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new SclTypeParamUnderscore Copy(
        Option<SclTypeParamClause>? typeParamClause = default,
         Option<SclLowerType>? lowerType = default,
         Option<SclUpperType>? upperType = default,
         Sequence<SclViewType> viewTypes = default,
         Sequence<SclColonType> colonTypes = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // A null nullable Option or a null sequence keeps the current member. A supplied Option is
        // passed on as is, even one without a value. The underscore is always reused.
        var result = SclEmit.Instance.CreateTypeParamUnderscore(
            underscore: Underscore,
            typeParamClause: typeParamClause is null ? TypeParamClause : typeParamClause.Value,
            lowerType: lowerType is null ? LowerType : lowerType.Value,
            upperType: upperType is null ? UpperType : upperType.Value,
            viewTypes: viewTypes ?? ViewTypes,
            colonTypes: colonTypes ?? ColonTypes);
        // Records the copy against the tracker token source before returning it.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node with every member, the underscore included, passed through the
        // replacer context.
        return SclEmit.Instance.CreateTypeParamUnderscore(
            underscore: ctx.Apply(Underscore),
            typeParamClause: ctx.Apply(TypeParamClause),
            lowerType: ctx.Apply(LowerType),
            upperType: ctx.Apply(UpperType),
            viewTypes: ctx.Apply(ViewTypes),
            colonTypes: ctx.Apply(ColonTypes));
    }

    /// <summary>
    /// Returned as the serializer's Key for this node type.
    /// </summary>
    private const System.Int64 uniqueKey = 637653078609341256L;

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, so composition can discover it without a
    /// direct reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclTypeParamUnderscore>
    {
        public override System.Int64 Key => uniqueKey;

        /// <summary>
        /// Writes the underscore, then the five inherited members; CreateObject reads them back in
        /// exactly this order.
        /// </summary>
        protected override void WriteChildren(SclTypeParamUnderscore node, SerializerContext ctx)
        {
            ctx.Write(node.Underscore);
            node.TypeParamClause.Serialize(ctx);
            node.LowerType.Serialize(ctx);
            node.UpperType.Serialize(ctx);
            node.ViewTypes.Serialize(ctx);
            node.ColonTypes.Serialize(ctx);
        }

        /// <summary>
        /// The trailing default selects the int-filler constructor, so no null check runs when
        /// reading.
        /// </summary>
        protected override SclTypeParamUnderscore CreateObject(SerializerContext ctx)
        {
            return new SclTypeParamUnderscore(
                (SclPunctuator)ctx.Read(),
                Option<SclTypeParamClause>.Read(ctx),
                Option<SclLowerType>.Read(ctx),
                Option<SclUpperType>.Read(ctx),
                Sequence<SclViewType>.Read(ctx),
                Sequence<SclColonType>.Read(ctx),
                default);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclTypeParamUnderscore>
    {
        /// <summary>
        /// Ref accessors shared by all builders; each is created on the first call to its matching
        /// Get...Slot method.
        /// </summary>
        private static BaseBuilder.MemberAccessor<SclTypeParamClause, Builder> typeParamClauseAccessor;
        private static BaseBuilder.MemberAccessor<SclLowerType, Builder> lowerTypeAccessor;
        private static BaseBuilder.MemberAccessor<SclUpperType, Builder> upperTypeAccessor;

        /// <summary>
        /// Each member holds either a plain value or a nested builder; BuildImpl uses the nested
        /// builder's result when there is one.
        /// </summary>
        private BaseBuilder.Member<SclTypeParamClause> typeParamClause;
        private BaseBuilder.Member<SclLowerType> lowerType;
        private BaseBuilder.Member<SclUpperType> upperType;
        /// <summary>
        /// Each sequence is paired with a lazily created builder; once that builder exists,
        /// BuildImpl uses its output instead of the stored sequence.
        /// </summary>
        private Sequence<SclViewType> viewTypes;
        private SequenceBuilder<SclViewType> viewTypesBuilder;
        private Sequence<SclColonType> colonTypes;
        private SequenceBuilder<SclColonType> colonTypesBuilder;

        /// <summary>
        /// Seeds only the members present on origin. The underscore is not copied, because
        /// BuildImpl takes it from Origin.Copy.
        /// </summary>
        public Builder(SclTypeParamUnderscore origin = default)
            : base(origin)
        {
            if (origin is not null)
            {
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
                this.viewTypes = origin.ViewTypes;
                this.colonTypes = origin.ColonTypes;
            }
        }

        public override int TypeId => SclConstants.TypeParamUnderscore;

        /// <summary>
        /// Gets or sets the `TypeParamClause` member.
        /// </summary>
        public SclTypeParamClause TypeParamClause
        {
            get
            {
                return typeParamClause.Value;
            }
            set
            {
                typeParamClause.SetValue(value, this);
            }
        }
        /// <summary>
        /// Gets the builder of the `TypeParamClause` member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TBuilder GetTypeParamClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclTypeParamClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Passes the member field by ref, so the helper works on this builder's own storage.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclTypeParamClause, TNode, TBuilder>(factory, ref typeParamClause);
        }

        /// <inheritdoc cref="GetTypeParamClauseBuilder``2(IBuilderFactory{``0,``1})" />
        [ExcludeFromCodeCoverage]
        public SclTypeParamClause.Builder GetTypeParamClauseBuilder()
        {
            return GetTypeParamClauseBuilder<SclTypeParamClause, SclTypeParamClause.Builder>(SclTypeParamClause.Factory);
        }
        /// <inheritdoc cref="GetTypeParamClauseBuilder``2(IBuilderFactory{``0,``1})" />
        [ExcludeFromCodeCoverage]
        public void SetTypeParamClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTypeParamClause
        {
            typeParamClause.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a <see cref="MemberProxy{T}"/> that points to the `TypeParamClause` member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<SclTypeParamClause> GetTypeParamClauseSlot()
        {
            // The accessor lambda returns a ref to the field, so the proxy reads and writes the
            // builder's own member.
            return CreateMemberProxy(this, typeParamClauseAccessor ?? (typeParamClauseAccessor = new BaseBuilder.MemberAccessor<SclTypeParamClause, Builder>(builder => ref builder.typeParamClause)));
        }
        /// <summary>
        /// Gets or sets the `LowerType` member.
        /// </summary>
        public SclLowerType LowerType
        {
            get
            {
                return lowerType.Value;
            }
            set
            {
                lowerType.SetValue(value, this);
            }
        }
        /// <summary>
        /// Gets the builder of the `LowerType` member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TBuilder GetLowerTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclLowerType where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclLowerType, TNode, TBuilder>(factory, ref lowerType);
        }

        [ExcludeFromCodeCoverage]
        public void SetLowerTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclLowerType
        {
            lowerType.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a <see cref="MemberProxy{T}"/> that points to the `LowerType` member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<SclLowerType> GetLowerTypeSlot()
        {
            return CreateMemberProxy(this, lowerTypeAccessor ?? (lowerTypeAccessor = new BaseBuilder.MemberAccessor<SclLowerType, Builder>(builder => ref builder.lowerType)));
        }
        /// <summary>
        /// Gets or sets the `UpperType` member.
        /// </summary>
        public SclUpperType UpperType
        {
            get
            {
                return upperType.Value;
            }
            set
            {
                upperType.SetValue(value, this);
            }
        }
        /// <summary>
        /// Gets the builder of the `UpperType` member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TBuilder GetUpperTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclUpperType where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclUpperType, TNode, TBuilder>(factory, ref upperType);
        }

        [ExcludeFromCodeCoverage]
        public void SetUpperTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclUpperType
        {
            upperType.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a <see cref="MemberProxy{T}"/> that points to the `UpperType` member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<SclUpperType> GetUpperTypeSlot()
        {
            return CreateMemberProxy(this, upperTypeAccessor ?? (upperTypeAccessor = new BaseBuilder.MemberAccessor<SclUpperType, Builder>(builder => ref builder.upperType)));
        }
        /// <summary>
        /// Created on first access from whatever ViewTypes holds at that moment.
        /// </summary>
        public SequenceBuilder<SclViewType> ViewTypesBuilder => viewTypesBuilder ?? (viewTypesBuilder = this.CreateSequenceBuilder<SclViewType>(this.viewTypes));
        public Sequence<SclViewType> ViewTypes
        {
            get
            {
                return this.viewTypes;
            }
            set
            {
                this.viewTypes = value;
                SetModified();
                // Dropping the cached builder makes BuildImpl use the newly assigned sequence;
                // otherwise the output of an older ViewTypesBuilder would take its place.
                this.viewTypesBuilder = null;
            }
        }

        /// <summary>
        /// Created on first access from whatever ColonTypes holds at that moment.
        /// </summary>
        public SequenceBuilder<SclColonType> ColonTypesBuilder => colonTypesBuilder ?? (colonTypesBuilder = this.CreateSequenceBuilder<SclColonType>(this.colonTypes));
        public Sequence<SclColonType> ColonTypes
        {
            get
            {
                return this.colonTypes;
            }
            set
            {
                this.colonTypes = value;
                SetModified();
                // Dropping the cached builder makes BuildImpl use the newly assigned sequence
                // instead of the output of an older ColonTypesBuilder.
                this.colonTypesBuilder = null;
            }
        }

        /// <summary>
        /// With an Origin, the node is built by copying it, so its underscore and copy tracking
        /// carry over. Otherwise SclEmit creates a new node; no underscore is passed, and the
        /// builder's comments are attached.
        /// </summary>
        protected override SclTypeParamUnderscore BuildImpl()
        {
            if (this.Origin != null)
            {
                // For each member, a nested builder's Build result wins over the stored value. For
                // example, once ViewTypesBuilder has been read, the stored viewTypes is ignored.
                var result_3953 = this.Origin.Copy(typeParamClause: ((IBuilder<SclTypeParamClause>)typeParamClause.Builder)?.Build() ?? typeParamClause.Value,
                    lowerType: ((IBuilder<SclLowerType>)lowerType.Builder)?.Build() ?? lowerType.Value,
                    upperType: ((IBuilder<SclUpperType>)upperType.Builder)?.Build() ?? upperType.Value,
                    viewTypes: viewTypesBuilder?.Build() ?? viewTypes,
                    colonTypes: colonTypesBuilder?.Build() ?? colonTypes, trackerTokenSource: CopyTrackerToken);
                return result_3953;
            }
            // Only the fresh-node path is wrapped.
            try
            {
                return SclEmit.Instance.TypeParamUnderscore(
                                typeParamClause: ((IBuilder<SclTypeParamClause>)typeParamClause.Builder)?.Build() ?? typeParamClause.Value,
                    lowerType: ((IBuilder<SclLowerType>)lowerType.Builder)?.Build() ?? lowerType.Value,
                    upperType: ((IBuilder<SclUpperType>)upperType.Builder)?.Build() ?? upperType.Value,
                    viewTypes: viewTypesBuilder?.Build() ?? viewTypes,
                    colonTypes: colonTypesBuilder?.Build() ?? colonTypes,
                    comments: this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                // A null required member surfaces as the exception from GetMissingMemberException
                // rather than as the raw ArgumentNullException.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
