/*
 * Defines an immutable syntax-tree node with four children: a required PySlashNoDefault, two
 * parameter sequences, and an optional PyStarEtc. Public construction checks that the three
 * required members are non-null and then hands off to protected constructors that only store
 * fields. Location-bearing, parser and error constructors leave validation or members to the
 * caller. GetSlot exposes the children by index for the base class, and Copy and Replace rebuild
 * nodes through PyEmit. The nested Serializer writes and reads the children in one fixed order,
 * and the nested Builder collects member values or child builders before BuildImpl either copies
 * an origin node or emits a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using TextLocation = Zenletia.Common.AST.LocationInfo;

namespace Snowflake.SnowConvert.Python.AST;

public class PyParamsSlashNoDefault : PyParams
{
    #region Members
    /// <summary>
    /// Required child; MemberValidation rejects null for it, and GetName returns this child's name.
    /// </summary>
    public readonly PySlashNoDefault SlashNoDefault;
    public readonly Sequence<PyParamNoDefault> ParamsNoDefault;
    public readonly Sequence<PyParamWithDefault> ParamsWithDefault;
    /// <summary>
    /// Held as an Option, so MemberValidation never checks it and an absent value is allowed.
    /// </summary>
    public readonly Option<PyStarEtc> StarEtc;

    public const string NodeName = "ParamsSlashNoDefault";

    /// <summary>
    /// Created on the first read of the Factory property and reused afterwards.
    /// </summary>
    private static Factory458? factory;

    /// <summary>
    /// Returned as the Serializer's Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 638309936253329060L;

    public override string GetName() => SlashNoDefault.GetName();

    /// <summary>
    /// Returns true or throws, never false, so it can sit inside a constructor-initializer
    /// expression. The nested conditionals report only the first null in declared order: if both
    /// slashNoDefault and paramsWithDefault are null, the exception names SlashNoDefault.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        PySlashNoDefault slashNoDefault,
        Sequence<PyParamNoDefault> paramsNoDefault,
        Sequence<PyParamWithDefault> paramsWithDefault
        )
    {
        string? missingMemberName =
            slashNoDefault is null ? nameof(SlashNoDefault) :
            paramsNoDefault is null ? nameof(ParamsNoDefault) :
            paramsWithDefault is null ? nameof(ParamsWithDefault) : null;

        if (missingMemberName is not null)
        {
            throw new ArgumentNullException(missingMemberName, $"{nameof(PyParamsSlashNoDefault)}" + " must not contain null members.");
        }

        return true;
    }

    #endregion
    #region Production constructor
    
    /// <summary>
    /// A ": this(...)" initializer cannot run statements, so validation runs inside the argument
    /// expression. The null! branch is never taken because MemberValidation throws instead of
    /// returning false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyParamsSlashNoDefault(
        PySlashNoDefault slashNoDefault,
        Sequence<PyParamNoDefault> paramsNoDefault,
        Sequence<PyParamWithDefault> paramsWithDefault,
        Option<PyStarEtc> starEtc
        ) : this(
            MemberValidation(slashNoDefault, paramsNoDefault, paramsWithDefault) ? slashNoDefault : null!,
            paramsNoDefault,
            paramsWithDefault,
            starEtc,
            0
            )
    { }

    /// <summary>
    /// __filler only gives this overload a signature distinct from the internal four-argument
    /// constructor; its value is ignored. Callers include the Serializer, so deserialized nodes
    /// skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyParamsSlashNoDefault(
        PySlashNoDefault slashNoDefault,
        Sequence<PyParamNoDefault> paramsNoDefault,
        Sequence<PyParamWithDefault> paramsWithDefault,
        Option<PyStarEtc> starEtc,
        int __filler
        ) : base(0)
    {
        this.SlashNoDefault = slashNoDefault;
        this.ParamsNoDefault = paramsNoDefault;
        this.ParamsWithDefault = paramsWithDefault;
        this.StarEtc = starEtc;
    }

    #endregion
    #region Compiler constructor

    /// <summary>
    /// Same validation as the production constructor, but it also forwards the source location by
    /// reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyParamsSlashNoDefault(
        PySlashNoDefault slashNoDefault,
        Sequence<PyParamNoDefault> paramsNoDefault,
        Sequence<PyParamWithDefault> paramsWithDefault,
        Option<PyStarEtc> starEtc,
        ref TextLocation locationInfo
        ) : this(
            ref locationInfo,
            MemberValidation(slashNoDefault, paramsNoDefault, paramsWithDefault) ? slashNoDefault : null!,
            paramsNoDefault,
            paramsWithDefault,
            starEtc
            )
    { }

    /// <summary>
    /// Putting the location first keeps this signature apart from the internal overload; false
    /// tells the base this is not an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyParamsSlashNoDefault(
        ref TextLocation locationInfo,
        PySlashNoDefault slashNoDefault,
        Sequence<PyParamNoDefault> paramsNoDefault,
        Sequence<PyParamWithDefault> paramsWithDefault,
        Option<PyStarEtc> starEtc
        ) : base(ref locationInfo, false)
    {
        this.SlashNoDefault = slashNoDefault;
        this.ParamsNoDefault = paramsNoDefault;
        this.ParamsWithDefault = paramsWithDefault;
        this.StarEtc = starEtc;
    }

    #endregion
    #region Parser constructor

    /// <summary>
    /// Leaves all four members unassigned, so they hold their default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyParamsSlashNoDefault(ref TextLocation locationInfo, bool isError
        ) : base(ref locationInfo, isError)
    { }

    #endregion
    #region Error constructors

    /// <summary>
    /// Error nodes built from raw text or a location carry no child members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyParamsSlashNoDefault(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal PyParamsSlashNoDefault(ref TextLocation locationInfo)
        : base(ref locationInfo, isError: true)
    { }

    #endregion

    [ExcludeFromCodeCoverage]
    protected PyParamsSlashNoDefault(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.ParamsSlashNoDefault;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(SlashNoDefault);
            case 1:
                return ParamsNoDefault.Fill(ref slot);
            case 2:
                return ParamsWithDefault.Fill(ref slot);
            case 3:
                return StarEtc.Fill(ref slot);
            // Any index outside 0 to 3 throws, in line with SlotCount of 4.
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }


    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    [ExcludeFromCodeCoverage]
    public static Factory<PyParamsSlashNoDefault, Builder> Factory => factory ??= new Factory458();

    /// <summary>
    /// A null argument keeps this node's current member, so passing null for starEtc keeps the
    /// existing StarEtc instead of clearing it. The new node is registered with TrackCopy before it
    /// is returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamsSlashNoDefault Copy(
        PySlashNoDefault? slashNoDefault = default,
        Sequence<PyParamNoDefault>? paramsNoDefault = default,
        Sequence<PyParamWithDefault>? paramsWithDefault = default,
        Option<PyStarEtc>? starEtc = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null
        )
    {
        var copy = PyEmit.Instance.CreateParamsSlashNoDefault(
            slashNoDefault ?? SlashNoDefault,
            paramsNoDefault ?? ParamsNoDefault,
            paramsWithDefault ?? ParamsWithDefault,
            starEtc ?? StarEtc
            );
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Each child passes through the replacer context in slot order; unlike Copy, no copy tracking
    /// happens here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        => PyEmit.Instance.CreateParamsSlashNoDefault(
            ctx.Apply<PySlashNoDefault>(SlashNoDefault),
            ctx.Apply<PyParamNoDefault>(ParamsNoDefault),
            ctx.Apply<PyParamWithDefault>(ParamsWithDefault),
            ctx.Apply<PyStarEtc>(StarEtc)
            );

    [ExcludeFromCodeCoverage]
    private class Factory458 : Factory<PyParamsSlashNoDefault, Builder>
    {
        protected override PyParamsSlashNoDefault CreateErrorNode(ref TextLocation location) => new (ref location);

        protected override PyParamsSlashNoDefault CreateErrorNode(Sequence<PlainAtom> text) => new (text);

        public override Builder CreateBuilder(PyParamsSlashNoDefault node) => new (node);
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PyParamsSlashNoDefault>
    {
        public override System.Int64 Key => uniqueKey;

        /// <summary>
        /// CreateObject reads back in exactly this order, so any change here must be made there as
        /// well.
        /// </summary>
        protected override void WriteChildren(PyParamsSlashNoDefault node, SerializerContext ctx)
        {
            ctx.Write<PySlashNoDefault>(node.SlashNoDefault);
            node.ParamsNoDefault.Serialize(ctx);
            node.ParamsWithDefault.Serialize(ctx);
            node.StarEtc.Serialize(ctx);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the next serialized value is not a
        /// PySlashNoDefault.
        /// </summary>
        protected override PyParamsSlashNoDefault CreateObject(SerializerContext ctx)
        {
            return new PyParamsSlashNoDefault(
                (PySlashNoDefault)ctx.Read(),
                Sequence<PyParamNoDefault>.Read(ctx),
                Sequence<PyParamWithDefault>.Read(ctx),
                Option<PyStarEtc>.Read(ctx),
                0
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyParamsSlashNoDefault>
    {
        #region Members

        /// <summary>
        /// slashNoDefault and starEtc are Member wrappers that hold either a value or a child
        /// builder. Each sequence field pairs a stored sequence with a SequenceBuilder created on
        /// demand.
        /// </summary>
        private BaseBuilder.Member<PySlashNoDefault> slashNoDefault;
        private Sequence<PyParamNoDefault> paramsNoDefault;
        private SequenceBuilder<PyParamNoDefault>? paramsNoDefaultBuilder = null;
        private Sequence<PyParamWithDefault> paramsWithDefault;
        private SequenceBuilder<PyParamWithDefault>? paramsWithDefaultBuilder = null;
        private BaseBuilder.Member<PyStarEtc> starEtc;

        #endregion
        #region Constructors

        /// <summary>
        /// With an origin, every member is preloaded; starEtc is set only when the origin has one,
        /// otherwise it stays at its default. Without an origin all members start empty.
        /// </summary>
        public Builder(PyParamsSlashNoDefault? origin = null) : base(origin)
        {
            if (origin is not null)
            {
                this.slashNoDefault.Value = origin.SlashNoDefault;
                this.paramsNoDefault = origin.ParamsNoDefault;
                this.paramsWithDefault = origin.ParamsWithDefault;
                if (origin.StarEtc.HasValue)
                {
                    this.starEtc.Value = origin.StarEtc.Value;
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public override int TypeId => PyConstants.ParamsSlashNoDefault;

        #endregion
        #region SlashNoDefault API

        public PySlashNoDefault SlashNoDefault
        {
            get => this.slashNoDefault.Value;
            // Null is rejected here, while the StarEtc setter accepts any value.
            set => this.slashNoDefault.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(SlashNoDefault)+" value can't be null."), this);
        }

        /// <summary>
        /// Passes the member by reference so the returned builder is stored in slashNoDefault and
        /// its result is used at build time.
        /// </summary>
        public TBuilder GetSlashNoDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PySlashNoDefault
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref this.slashNoDefault);

        public PySlashNoDefault.Builder GetSlashNoDefaultBuilder()
            => GetSlashNoDefaultBuilder(PySlashNoDefault.Factory);

        public void SetSlashNoDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PySlashNoDefault
            => slashNoDefault.SetBuilder(builder, this);

        /// <summary>
        /// The static lambda returns a reference to the field, so the proxy reads and writes this
        /// builder's member in place.
        /// </summary>
        public MemberProxy<PySlashNoDefault> GetSlashNoDefaultSlot()
            => CreateMemberProxy(
                this,
                (static (builder) => ref builder.slashNoDefault));

        #endregion
        #region ParamsNoDefault API

        /// <summary>
        /// Created on first access from the current sequence. Because BuildImpl prefers this
        /// builder's Build() result, the setter below discards it; for example, after editing the
        /// builder and then assigning a new sequence, the assigned sequence is what gets built.
        /// </summary>
        public SequenceBuilder<PyParamNoDefault> ParamsNoDefaultBuilder => paramsNoDefaultBuilder ??= CreateSequenceBuilder<PyParamNoDefault>(paramsNoDefault);
        public Sequence<PyParamNoDefault> ParamsNoDefault
        {
            get => paramsNoDefault;
            set
            {
                paramsNoDefault = value;
                SetModified();
                paramsNoDefaultBuilder = null;
            }
        }

        #endregion
        #region ParamsWithDefault API

        /// <summary>
        /// Same on-demand creation and reset rule as ParamsNoDefaultBuilder.
        /// </summary>
        public SequenceBuilder<PyParamWithDefault> ParamsWithDefaultBuilder => paramsWithDefaultBuilder ??= CreateSequenceBuilder<PyParamWithDefault>(paramsWithDefault);
        public Sequence<PyParamWithDefault> ParamsWithDefault
        {
            get => paramsWithDefault;
            set
            {
                paramsWithDefault = value;
                SetModified();
                paramsWithDefaultBuilder = null;
            }
        }

        #endregion
        #region StarEtc API

        public PyStarEtc StarEtc
        {
            get => this.starEtc.Value;
            set => this.starEtc.SetValue(value, this);
        }

        public TBuilder GetStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyStarEtc
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref this.starEtc);

        public void SetStarEtcBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyStarEtc
            => starEtc.SetBuilder(builder, this);

        public MemberProxy<PyStarEtc> GetStarEtcSlot()
            => CreateMemberProxy(
                this,
                (static (builder) => ref builder.starEtc));

        #endregion

        /// <summary>
        /// Each member prefers its child builder's Build() result over the stored value.
        /// </summary>
        protected override PyParamsSlashNoDefault BuildImpl()
        {
            // With an origin, the node is built through Copy, which records the link with
            // CopyTrackerToken; this branch is outside the try block below.
            if (Origin is not null) {
                return Origin.Copy(
                    slashNoDefault.GetValue(),
                    paramsNoDefaultBuilder?.Build() ?? paramsNoDefault,
                    paramsWithDefaultBuilder?.Build() ?? paramsWithDefault,
                    starEtc.Builder?.Build() ?? starEtc.Value,
                    trackerTokenSource: CopyTrackerToken
                    );
            }
            // Without an origin, an ArgumentNullException from a missing member is rethrown as the
            // exception that GetMissingMemberException creates.
            try
            {
                return PyEmit.Instance.ParamsSlashNoDefault(
                    slashNoDefault.GetValue(),
                    paramsNoDefaultBuilder?.Build() ?? paramsNoDefault,
                    paramsWithDefaultBuilder?.Build() ?? paramsWithDefault,
                    starEtc.Builder?.Build() ?? starEtc.Value
                );
            }
            catch(ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
