/*
 * Models a SKIPDOUBLE script statement as a compound node. It adds a required SkipDouble keyword
 * and optional parameters to the point, set and on/off options inherited from TdsStatWithOnOrOFF.
 * Children follow the fixed order Point, Set, SkipDouble, OnOrOff, Parameters, and GetSlot, the
 * serializer and Replace all use that order. The base-class copy hooks all route to Copy, which
 * rebuilds the node through TdsEmit using tri-state flags: null keeps a child, true inserts the
 * standard token, and false removes it. The nested Builder holds those flags plus a parameters
 * member that may carry a node or a nested builder, and it builds either by copying its origin or
 * through TdsEmit.
 */
namespace Miberia.T12Data.Script.Ast;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System.Linq;

[Category("BTEQ", true, false)]
[GrammarElement("SKIPDOUBLE", true, false)]
public class TdsSkipDouble : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement, ITdsScriptStatement
{
    [Compound.After("Set")]
    public TdsKeyword SkipDouble;

    /// <summary>
    /// These optional trailing parameters are replaced by Copy only when its nullable parameters
    /// argument has a value; otherwise the existing Option, empty or not, is kept.
    /// </summary>
    [Compound.Last]
    public Option<TdsSkipDoubleParameters> Parameters;

    #region  Node struct

    public const string NodeName = "SkipDouble";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        TdsKeyword skipDouble
    ) {
        // Only SkipDouble is checked, because the other children are Option values and pass
        // through unchecked.
        var nullMember = skipDouble == null ? NodeName : default;
        if (nullMember != null)
            throw new ArgumentNullException(
                nullMember,
                "TdsSkipDouble must not contain null members.");
        return true;
    }

    /// <summary>
    /// Validation runs in the chained-constructor argument before the base constructor or any field
    /// assignment. The conditional always yields point, because validation returns true or throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsSkipDouble(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword skipDouble, Option<TdsKeyword> onOrOff, Option<TdsSkipDoubleParameters> parameters) : this(MemberValidation(skipDouble) ? point : default, set, skipDouble, onOrOff, parameters, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsSkipDouble(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword skipDouble, Option<TdsKeyword> onOrOff, Option<TdsSkipDoubleParameters> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(skipDouble) ? point : default, set, skipDouble, onOrOff, parameters) { }

    /// <summary>
    /// This non-validating overload is selected by __filler and is used by the serializer's
    /// CreateObject.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsSkipDouble(
        Option<TdsOperator> point,
        Option<TdsKeyword> set,
        TdsKeyword skipDouble,
        Option<TdsKeyword> onOrOff,
        Option<TdsSkipDoubleParameters> parameters,
        int __filler
    ) : base(point, set, onOrOff, 0) {
        this.SkipDouble = skipDouble;
        this.Parameters = parameters;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsSkipDouble(
        ref LocationInfo locationInfo,
        Option<TdsOperator> point,
        Option<TdsKeyword> set,
        TdsKeyword skipDouble,
        Option<TdsKeyword> onOrOff,
        Option<TdsSkipDoubleParameters> parameters) : base(ref locationInfo, point, set, onOrOff) {
        this.SkipDouble = skipDouble;
        this.Parameters = parameters;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsSkipDouble(
        ref LocationInfo locationInfo,
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060", Justification = "Distinct from public constructor.")] bool isError
    ) : base(ref locationInfo, isError) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsSkipDouble(
        Sequence<PlainAtom> text
    ) : base(text) { }

    /// <summary>
    /// Builds an error node with only a location. SkipDouble stays null and Parameters keeps its
    /// default value.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsSkipDouble(
        ref LocationInfo locationInfo
    ) : base(ref locationInfo, isError: true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsSkipDouble(
        PlainAtom node
    ) : base(node) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.SkipDouble;

    /// <summary>
    /// Slots 0 to 4 follow the constructor and serializer order. Optional children fill the slot
    /// through their Option, while the keyword fills it directly. Any other index throws, so
    /// SlotCount must stay 5.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return this.Point.Fill(ref slot);
            case 1: return this.Set.Fill(ref slot);
            case 2: return slot.Fill(SkipDouble);
            case 3: return this.OnOrOff.Fill(ref slot);
            case 4: return this.Parameters.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdsSkipDouble, Builder> Factory => factory ?? (factory = new NodeFactory());

    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsSkipDouble, Builder> {
        protected override TdsSkipDouble CreateErrorNode(ref LocationInfo location)
            => new(ref location);

        protected override TdsSkipDouble CreateErrorNode(Sequence<PlainAtom> text)
            => new(text);

        public override Builder CreateBuilder(TdsSkipDouble node) => new(node);
    }

    /// <summary>
    /// Each base-class hook forwards to Copy with null for every argument it lacks, so those
    /// children are kept; Parameters is always kept by these hooks.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(
        bool? point,
        bool? set,
        bool? onOrOff,
        ICopyTrackerTokenSource trackerTokenSource) =>
        this.Copy(point, set, onOrOff, null, trackerTokenSource);

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override TdsStatWithSet CopyStatWithSet(
        bool? point,
        bool? set,
        ICopyTrackerTokenSource trackerTokenSource) =>
        this.Copy(point, set, null, null, trackerTokenSource);

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(
        bool? point,
        ICopyTrackerTokenSource trackerTokenSource) =>
        this.Copy(point, null, null, null, trackerTokenSource);

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdsSkipDouble Copy(
        bool? point = default,
        bool? set = default,
        bool? onOrOff = default,
        Option<TdsSkipDoubleParameters>? parameters = default,
        ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)
    ) {
        // Each flag works as a tri-state. Null keeps the current child, true inserts the token
        // from Operator or Keyword in place of the existing one, and false empties the child. For
        // example, Copy(set: false) returns the same statement without SET. SkipDouble itself is
        // never changed by Copy.
        var self = TdsEmit.Instance.CreateSkipDouble(
            point.HasValue ? point.Value ? (Option<TdsOperator>)Operator.Point : Option.Empty : this.Point,
            set.HasValue ? set.Value ? (Option<TdsKeyword>)Keyword.Set : Option.Empty : this.Set,
            this.SkipDouble,
            onOrOff.HasValue ? onOrOff.Value ? (Option<TdsKeyword>)Keyword.OnOrOff : Option.Empty : this.OnOrOff,
            parameters.HasValue ? parameters.Value : Parameters);
        this.TrackCopy(self, trackerTokenSource);
        return self;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Every child, including the optional ones, passes through ctx.Apply, and a new statement
        // is emitted from the results.
        return TdsEmit.Instance.CreateSkipDouble(
            ctx.Apply(this.Point),
            ctx.Apply(this.Set),
            ctx.Apply(this.SkipDouble),
            ctx.Apply(this.OnOrOff),
            ctx.Apply(this.Parameters));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsSkipDouble> {
        public override long Key => uniqueKey;

        /// <summary>
        /// Optional children are written through their Option serializer and the keyword directly.
        /// CreateObject must read them in exactly this sequence.
        /// </summary>
        protected override void WriteChildren(TdsSkipDouble node, SerializerContext ctx) {
            node.Point.Serialize(ctx);
            node.Set.Serialize(ctx);
            ctx.Write(node.SkipDouble);
            node.OnOrOff.Serialize(ctx);
            node.Parameters.Serialize(ctx);
        }

        /// <summary>
        /// This uses the filler constructor, so a deserialized node is not null-checked.
        /// </summary>
        protected override TdsSkipDouble CreateObject(SerializerContext ctx)
            => new(
                Option<TdsOperator>.Read(ctx),
                Option<TdsKeyword>.Read(ctx),
                (TdsKeyword)ctx.Read(),
                Option<TdsKeyword>.Read(ctx),
                Option<TdsSkipDoubleParameters>.Read(ctx),
                0);
    }

    private const long uniqueKey = 639276723738785843L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsSkipDouble> {
        /// <summary>
        /// Null means the flag was not set. When copying from an origin, null keeps the origin's
        /// child; otherwise it is passed unchanged to TdsEmit.SkipDouble.
        /// </summary>
        private bool? point;
        private bool? set;
        private bool? onOrOff;
        Member<TdsSkipDoubleParameters> parameters;

        /// <summary>
        /// A flag becomes true only when origin has that child; absent children leave the flag
        /// null, which Copy treats as keep. Parameters are copied into the member's Value only when
        /// present.
        /// </summary>
        public Builder(TdsSkipDouble origin = default) : base(origin) {
            if (origin is not null) {
                if (origin.Point.HasValue) {
                    this.point = origin.Point.HasValue;
                }
                if (origin.Set.HasValue) {
                    this.set = origin.Set.HasValue;
                }
                if (origin.OnOrOff.HasValue) {
                    this.onOrOff = origin.OnOrOff.HasValue;
                }
                if (origin.Parameters.HasValue) {
                    this.parameters.Value = origin.Parameters.Value;
                }
            }
        }

        public override int TypeId => TdsConstants.SkipDouble;

        public bool? Point
        {
            get => this.point;
            set
            {
                this.point = value;
                this.SetModified();
            }
        }

        public bool? Set
        {
            get => this.set;
            set
            {
                this.set = value;
                this.SetModified();
            }
        }

        public bool? OnOrOff
        {
            get => this.onOrOff;
            set
            {
                this.onOrOff = value;
                this.SetModified();
            }
        }

        public TdsSkipDoubleParameters Parameters
        {
            get => this.parameters.Value;
            // The value is stored through the Member helper, together with a reference to this
            // builder.
            set => this.parameters.SetValue(value, this);
        }

        /// <summary>
        /// Gets a nested parameters builder from the given factory through the base builder,
        /// passing the parameters member by reference. BuildImpl later prefers that nested
        /// builder's result over a stored value.
        /// </summary>
        public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdsSkipDoubleParameters
            where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            ((IBaseBuilder)this).GetBuilder(factory, ref this.parameters);
        public TdsSkipDoubleParameters.Builder GetParametersBuilder() => this.GetParametersBuilder(TdsSkipDoubleParameters.Factory);
        public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSkipDoubleParameters =>
            this.parameters.SetBuilder(builder, this);
        /// <summary>
        /// Returns a proxy over the parameters member, reached through a static lambda that returns
        /// the field by reference.
        /// </summary>
        public MemberProxy<TdsSkipDoubleParameters> GetParametersSlot() {
            return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.parameters);
        }

        /// <summary>
        /// With an origin, a nested parameters builder takes precedence over a stored value, and
        /// the result is wrapped with Option.New. Copy therefore always receives a parameters
        /// argument with a value and replaces the origin's Parameters. For example, setting Set =
        /// false on a builder made from a node with SET makes Copy drop SET and keep everything
        /// else.
        /// </summary>
        protected override TdsSkipDouble BuildImpl() {
            if (this.Origin is not null) {
                return this.Origin.Copy(
                    this.point,
                    this.set,
                    this.onOrOff,
                    Option.New(this.parameters.Builder?.Build() ?? this.parameters.Value),
                    this.CopyTrackerToken);
            }
            // Without an origin, TdsEmit.SkipDouble receives the three flags, the parameters and
            // the comments, but no SkipDouble keyword. An ArgumentNullException it throws becomes
            // the builder's missing-member exception.
            try {
                return TdsEmit.Instance.SkipDouble(
                    this.point,
                    this.set,
                    this.onOrOff,
                    this.parameters.Builder?.Build() ?? this.parameters.Value,
                    this.Comments);
            }
            catch (System.ArgumentNullException e) {
                throw this.GetMissingMemberException(e);
            }
        }
    }

    #endregion
}
