/*
 * Defines the syntax-tree node for a BTEQ RUN statement: a required RUN keyword, an optional
 * leading point operator, and optional run command, equals operator, file path and skip clause.
 * Instances are made through the emitter (TdsEmit) or read back by the nested Serializer, and
 * cannot be changed afterwards. To change a node, either call Copy with per-member overrides,
 * which rebuilds it through the emitter, or fill in the nested Builder. The slot accessor, the
 * Replace override and the serializer all visit the members in the same fixed order: point,
 * keyword, command, equals, filename, skip.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast;
#pragma warning disable 1591 

/// <summary>
/// Statement node that also takes part in script lineage, reporting itself as a Run relation.
/// </summary>
[Category("BTEQ")]
[GrammarElement("RUN")]
public class TdsRun
        : TdsStatWithPoint
    , IBteqAst
    , IScriptLineageRelation     {

    /// <summary>
    /// The only member that is never empty once validated; the other five are Option values that
    /// may hold nothing.
    /// </summary>
    public readonly TdsKeyword Run;
    public readonly Option<TdsKeyword> RunCommand;
    public readonly Option<TdsOperator> Equals;
    public readonly Option<TdsPath> Filename;
    public readonly Option<TdsSkip> Skip;

    public const string NodeName = "Run";

    public RelationKind RelationKind { get { return RelationKind.Run; } }

    /// <summary>
    /// Returns true only so it can be called inside the constructor-chaining expression before the
    /// base constructor runs. A null run keyword throws ArgumentNullException, with NodeName as the
    /// parameter name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword run) {
        var name = run == null ? NodeName : null;
        if (name != null) throw new ArgumentNullException(name, "TdsRun must not contain null members.");
        return true;
    }
    /// <summary>
    /// Validating entry point: point is passed through unchanged when validation succeeds, because
    /// MemberValidation throws rather than returning false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsRun(Option<TdsOperator> point, TdsKeyword run, Option<TdsKeyword> runCommand, Option<TdsOperator> equals, Option<TdsPath> filename, Option<TdsSkip> skip) : this(MemberValidation(run) ? point : default, run, runCommand, equals, filename, skip, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdsRun(Option<TdsOperator> point, TdsKeyword run, Option<TdsKeyword> runCommand, Option<TdsOperator> equals, Option<TdsPath> filename, Option<TdsSkip> skip, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(run) ? point : default, run, runCommand, equals, filename, skip) { }

    /// <summary>
    /// The unused int parameter only separates this unvalidated overload from the internal one. The
    /// serializer calls it directly, so that path does not run MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsRun(Option<TdsOperator> point, TdsKeyword run, Option<TdsKeyword> runCommand, Option<TdsOperator> equals, Option<TdsPath> filename, Option<TdsSkip> skip, int __filler)
        : base(point, 0) {
        this.Run = run;
        this.RunCommand = runCommand;
        this.Equals = equals;
        this.Filename = filename;
        this.Skip = skip;
    }
    [ExcludeFromCodeCoverage]
    protected TdsRun(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword run, Option<TdsKeyword> runCommand, Option<TdsOperator> equals, Option<TdsPath> filename, Option<TdsSkip> skip)
        : base(ref locationInfo, point) {
        this.Run = run;
        this.RunCommand = runCommand;
        this.Equals = equals;
        this.Filename = filename;
        this.Skip = skip;
    }
    /// <summary>
    /// Builds an error node from a location, leaving every member field at its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsRun(ref LocationInfo locationInfo, Boolean isError)
        : base(ref locationInfo, isError) { }

    /// <summary>
    /// Builds an error node that holds only raw text atoms.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsRun(Sequence<PlainAtom> text)
        : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal TdsRun(ref LocationInfo locationInfo)
        : this(ref locationInfo, isError: true) { }

    [ExcludeFromCodeCoverage]
    protected TdsRun(PlainAtom node)
        : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.Run; } }
    /// <summary>
    /// Maps child indexes 0 to 5 to the members in declaration order; any other index throws. Empty
    /// options fill the slot through their own Fill method.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return this.Point.Fill(ref slot);
            case 1: return slot.Fill(this.Run);
            case 2: return this.RunCommand.Fill(ref slot);
            case 3: return this.Equals.Fill(ref slot);
            case 4: return this.Filename.Fill(ref slot);
            case 5: return this.Skip.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must stay equal to the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 SlotCount { get { return 6; } }

    #region Factory
    /// <summary>
    /// Supplies error nodes and builders for this node type to the shared factory framework.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsRun, Builder> {
        protected override TdsRun CreateErrorNode(ref LocationInfo location) {
            return new TdsRun(ref location);
        }
        protected override TdsRun CreateErrorNode(Sequence<PlainAtom> text) {
            return new TdsRun(text);
        }
        public override Builder CreateBuilder(TdsRun node) {
            return new Builder(node);
        }
    }

    private static NodeFactory factory;

    /// <summary>
    /// Created lazily on first access and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsRun, Builder> Factory { get { 
            return factory ?? (factory = new NodeFactory());
        }
    }
    #endregion

    #region Copy Operations
    /// <summary>
    /// (Internal) Copy operation overridden by derived class.
    /// </summary>
    /// <param name="point">The new value of the corresponding node member or <c>null</c> to maintain its value.</param>
    /// <param name="trackerTokenSource">Copy-tracker of the original tree.</param>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(Boolean? point, ICopyTrackerTokenSource trackerTokenSource) {
        // Base-class copy hook: forwards only the point flag, so every other member keeps its
        // current value.
        var @do = point;
        var n = trackerTokenSource;
        return Copy(@do, trackerTokenSource: n);
    }

    /// <summary>
    /// <para> Creates a copy of the node object with the specified changes</para>
    /// </summary>
    /// <param name="point">The new value of the <see cref="Point"/> member or <c>null</c> to maintain its value.</param>
    /// <param name="runCommand">The new value of the <see cref="RunCommand"/> member or <c>null</c> to maintain its value.</param>
    /// <param name="equals">The new value of the <see cref="Equals"/> member or <c>null</c> to maintain its value.</param>
    /// <param name="filename">The new value of the <see cref="Filename"/> member or <c>null</c> to maintain its value.</param>
    /// <param name="skip">The new value of the <see cref="Skip"/> member or <c>null</c> to maintain its value.</param>
    [ExcludeFromCodeCoverage]
    public TdsRun Copy(Boolean? point = null, Boolean? runCommand = null, Boolean? equals = null, Option<TdsPath>? filename = null, Option<TdsSkip>? skip = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // Each flag is three-way: null keeps the current member, true puts in a fresh
        // Operator.Point or Keyword.RunCommand, and false makes it empty. For example, Copy(point:
        // false) gives a RUN node with no leading point operator and everything else unchanged.
        // The Run keyword itself is always carried over.
        TdsRun result = TdsEmit.Instance.CreateRun((point != null ? point.Value ? (TdsOperator)Operator.Point : Option.Empty : this.Point), this.Run, (runCommand != null ? runCommand.Value ? (TdsKeyword)Keyword.RunCommand : Option.Empty : this.RunCommand), (equals != null ? equals.Value ? (TdsOperator)Operator.Equals : Option.Empty : this.Equals), (filename != null ? filename.Value : this.Filename), (skip != null ? skip.Value : this.Skip));
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    #endregion

    #region Replace
    /// <summary>
    /// Rebuilds the node with the replacer context applied to each member in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return TdsEmit.Instance.CreateRun(ctx.Apply(this.Point), ctx.Apply(this.Run), ctx.Apply(this.RunCommand), ctx.Apply(this.Equals), ctx.Apply(this.Filename), ctx.Apply(this.Skip));
    }
    #endregion

    #region Builder
    /// <summary>
    /// Mutable counterpart used to assemble or edit a RUN node. Optional tokens are kept as
    /// nullable flags, and child nodes are kept as members that can hold either a value or a nested
    /// builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsRun> {
        Boolean? point;
        Boolean? runCommand;
        Boolean? equals;
        Member<TdsPath> filename;
        Member<TdsSkip> skip;

        public Builder(TdsRun origin = null)
            : base(origin) {
            // Seeds the builder from an existing node: a present optional token becomes true,
            // while an absent one stays null rather than false.
            if (origin != null) {
                if (origin.Point.HasValue)
                    this.point = origin.Point.HasValue;
                if (origin.RunCommand.HasValue)
                    this.runCommand = origin.RunCommand.HasValue;
                if (origin.Equals.HasValue)
                    this.equals = origin.Equals.HasValue;
                if (origin.Filename.HasValue)
                    this.filename.Value = origin.Filename.Value;
                if (origin.Skip.HasValue)
                    this.skip.Value = origin.Skip.Value;
            }
        }

        public override int TypeId { get { return TdsConstants.Run; } }

        public Boolean? Point
        {
            get { return this.point; }
            set { this.point = value; SetModified(); }
        }
        public Boolean? RunCommand
        {
            get { return this.runCommand; }
            set { this.runCommand = value; SetModified(); }
        }
        public Boolean? Equals
        {
            get { return this.equals; }
            set { this.equals = value; SetModified(); }
        }
        /// <summary>
        /// Goes through the member helper with this builder passed in, rather than calling
        /// SetModified directly as the flag setters do.
        /// </summary>
        public TdsPath Filename
        {
            get { return this.filename.Value; }
            set { this.filename.SetValue(value, this); }
        }
        /// <summary>
        /// Returns a nested builder for the filename held in the member slot; BuildImpl later
        /// builds it in preference to the stored value.
        /// </summary>
        public TBuilder GetFilenameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsPath where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder(factory, ref this.filename);
        }
        public TdsPath.Builder GetFilenameBuilder() {
            return GetFilenameBuilder(TdsPath.Factory);
        }
        public void SetFilenameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsPath {
            this.filename.SetBuilder(builder, this);
        }

        /// <summary>
        /// Hands out a proxy that reaches the filename member by reference, so outside code can
        /// read or replace it in place.
        /// </summary>
        public MemberProxy<TdsPath> GetFilenameSlot() {
            return CreateMemberProxy(this, (builder) => ref builder.filename);
        }
        public TdsSkip Skip
        {
            get { return this.skip.Value; }
            set { this.skip.SetValue(value, this); }
        }
        public TBuilder GetSkipBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsSkip where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder(factory, ref this.skip);
        }
        public void SetSkipBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSkip {
            this.skip.SetBuilder(builder, this);
        }

        public MemberProxy<TdsSkip> GetSkipSlot() {
            return CreateMemberProxy(this, (builder) => ref builder.skip);
        }

        /// <summary>
        /// With an origin, the node is copied with the builder's flags and children. A nested child
        /// builder takes precedence over a stored child value. Filename and skip are always passed
        /// as explicit options, so they are replaced by whatever the builder holds.
        /// </summary>
        protected override TdsRun BuildImpl() {
            if (this.Origin != null) {
                return this.Origin.Copy((this.point) is { } v ? v : default(Boolean?), (this.runCommand) is { } v2 ? v2 : default(Boolean?), (this.equals) is { } v3 ? v3 : default(Boolean?), Option.New(this.filename.Builder?.Build() ?? this.filename.Value), Option.New(this.skip.Builder?.Build() ?? this.skip.Value), CopyTrackerToken);
            }
            // Without an origin the emitter builds the node from scratch, along with the builder's
            // comments. A null argument error from the emitter is turned into the builder's
            // missing-member exception.
            try {
                 return TdsEmit.Instance.Run(this.point, this.runCommand, this.equals, this.filename.Builder?.Build() ?? this.filename.Value, this.skip.Builder?.Build() ?? this.skip.Value, Comments);
            } catch (ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion
    #region Serializer
    /// <summary>
    /// Exported through MEF as a serializer delegate, and identified in the stream by uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsRun> {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TdsRun node, SerializerContext ctx) {
            node.Point.Serialize(ctx);
            ctx.Write<TdsKeyword>(node.Run);
            node.RunCommand.Serialize(ctx);
            node.Equals.Serialize(ctx);
            node.Filename.Serialize(ctx);
            node.Skip.Serialize(ctx);
        }
        /// <summary>
        /// Reads the members back in the exact order WriteChildren wrote them; changing one order
        /// without the other breaks round-tripping.
        /// </summary>
        protected override TdsRun CreateObject(SerializerContext ctx) {
            return new TdsRun(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsOperator>.Read(ctx), Option<TdsPath>.Read(ctx), Option<TdsSkip>.Read(ctx), __filler: 0);
        }
    }
    #endregion
    /// <summary>
    /// Stream key that ties serialized data to this node type; it must differ from every other
    /// node's key.
    /// </summary>
    private const Int64 uniqueKey = 639276723738754451L;
}
