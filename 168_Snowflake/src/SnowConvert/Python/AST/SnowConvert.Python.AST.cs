/*
 * Defines three Python syntax-tree node classes: a wrapper around one star-pattern child, a
 * keyword-plus-capture-pattern pair, and a dot-separated name sequence, plus the abstract base of
 * the first. Each node keeps its children in readonly fields, checks them for null on its internal
 * constructors, and exposes them to generic tree code through numbered slots. Copies and
 * replacements are built through PyEmit.Instance, and TrackCopy links each copy to its source.
 * Each class has a MEF-exported serializer that writes children in slot order and reads them back
 * in that order. Each also has a Builder that seeds itself from an optional origin node and, on
 * build, copies that origin or creates a new node.
 */
namespace Snowflake.SnowConvert.Python.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
/// <summary>
/// Concrete subclass of the abstract PyMaybeStarPattern that holds exactly one PyStarPattern child,
/// stored in slot 0.
/// </summary>
public class PyMaybeSPattern : PyMaybeStarPattern {
    public readonly PyStarPattern StarPattern;
    public const string NodeName = "MaybeSPattern";
    /// <summary>
    /// Created on first access to the Factory property and cached here for every later call.
    /// </summary>
    private static PyMaybeSPattern.Factory385? factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data; each class in this file
    /// uses a different value.
    /// </summary>
    private const long uniqueKey = 638309936253251250L;
    /// <summary>
    /// The node's name is taken from its single child.
    /// </summary>
    public override string GetName() {
        return this.StarPattern.GetName();
    }
    [ExcludeFromCodeCoverage]
    internal PyMaybeSPattern(PyStarPattern starPattern) : this(MemberValidation(starPattern)? starPattern : null, default) {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyStarPattern starPattern) {
        string? error = default;
        if (starPattern is null) {
            error = "StarPattern";
        }
        if (error is not null) {
            throw new System.ArgumentNullException(error, "PyMaybeSPattern must not contain null members.");
        }
        return true;
    }
    [ExcludeFromCodeCoverage]
    protected PyMaybeSPattern(PyStarPattern starPattern, int __filler) : base(0) {
        this.StarPattern = starPattern;
    }
    [ExcludeFromCodeCoverage]
    internal PyMaybeSPattern(PyStarPattern starPattern, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starPattern)? starPattern : null) {
    }
    [ExcludeFromCodeCoverage]
    protected PyMaybeSPattern(ref LocationInfo locationInfo, PyStarPattern starPattern) : base(ref locationInfo, false) {
        this.StarPattern = starPattern;
    }
    [ExcludeFromCodeCoverage]
    protected PyMaybeSPattern(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    [ExcludeFromCodeCoverage]
    protected internal PyMaybeSPattern(Sequence<PlainAtom> text) : base(text) {
    }
    [ExcludeFromCodeCoverage]
    protected internal PyMaybeSPattern(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
    [ExcludeFromCodeCoverage]
    protected PyMaybeSPattern(PlainAtom node) : base(node) {
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.MaybeSPattern;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) {
            return slot.Fill(this.StarPattern);
        }
        throw new System.ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;
    [ExcludeFromCodeCoverage]
    public static Factory<PyMaybeSPattern, Builder> Factory {
        get {
            return factory ?? (factory = new Factory385());
        }
    }
    [ExcludeFromCodeCoverage]
    public PyMaybeSPattern Copy(PyStarPattern? starPattern = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
        var result = PyEmit.Instance.CreateMaybeSPattern(starPattern ?? this.StarPattern);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return PyEmit.Instance.CreateMaybeSPattern(ctx.Apply(this.StarPattern));
    }
    [ExcludeFromCodeCoverage]
    private class Factory385 : Factory<PyMaybeSPattern, Builder> {
        protected override PyMaybeSPattern CreateErrorNode(ref LocationInfo location) {
            return new PyMaybeSPattern(ref location);
        }
        protected override PyMaybeSPattern CreateErrorNode(Sequence<PlainAtom> text) {
            return new PyMaybeSPattern(text);
        }
        public override Builder CreateBuilder(PyMaybeSPattern node) {
            return new Builder(node);
        }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyMaybeSPattern> {
        public override long Key => uniqueKey;
        protected override void WriteChildren(PyMaybeSPattern node, SerializerContext ctx) {
            // The single child written here is the single value CreateObject reads back.
            ctx.Write(node.StarPattern);
        }
        protected override PyMaybeSPattern CreateObject(SerializerContext ctx) {
            // Casts the next value read to PyStarPattern and uses the non-validating constructor.
            return new PyMaybeSPattern((PyStarPattern)ctx.Read()!, default);
        }
    }
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyMaybeSPattern> {
        /// <summary>
        /// Holds either a plain value or, through SetStarPatternBuilder, a child builder; BuildImpl
        /// reads it with GetValue.
        /// </summary>
        private BaseBuilder.Member<PyStarPattern> starPattern;
        public Builder(PyMaybeSPattern? origin = null) : base(origin) {
            if (origin is not null) {
                this.starPattern.Value = origin.StarPattern;
            }
        }
        public override int TypeId => PyConstants.MaybeSPattern;
        public PyStarPattern StarPattern {
            get {
                return this.starPattern.Value;
            }
            set {
                // Rejects null before storing, so the builder's value can be unset only when it
                // was never given one.
                this.starPattern.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "StarPattern value can't be null."), this);
            }
        }
        public TBuilder GetStarPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarPattern where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            // Passes the member by reference so the child builder obtained through the factory is
            // stored in this builder's own field.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarPattern, TNode,  TBuilder>(factory, ref this.starPattern);
        }
        public void SetStarPatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarPattern {
            this.starPattern.SetBuilder(builder, this);
        }
        public MemberProxy<global::Snowflake.SnowConvert.Python.AST.PyStarPattern> GetStarPatternSlot() {
            // The static local function returns a reference to the field itself, so the proxy
            // reads and writes this builder's member rather than a copy of it.
            return CreateMemberProxy(this, Member);
            static ref BaseBuilder.Member<global::Snowflake.SnowConvert.Python.AST.PyStarPattern> Member(Builder builder) {
                return ref builder.starPattern;
            }
        }
        /// <summary>
        /// With an origin, the value goes to Copy, which falls back to the origin's child when
        /// GetValue yields null; without one, a missing child surfaces as ArgumentNullException and
        /// is rethrown as the builder's missing-member exception.
        /// </summary>
        protected override PyMaybeSPattern BuildImpl() {
            if (this.Origin is not null) {
                return this.Origin.Copy(this.starPattern.GetValue(),  this.CopyTrackerToken);
            }
            try {
                return PyEmit.Instance.MaybeSPattern(this.starPattern.GetValue()!);
            } catch (System.ArgumentNullException e) {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
/// <summary>
/// Abstract base with no members of its own; its constructors only forward the same creation modes
/// to PyCompound.
/// </summary>
public abstract class PyMaybeStarPattern : PyCompound {
    public const string NodeName = "MaybeStarPattern";
    [ExcludeFromCodeCoverage]
    protected PyMaybeStarPattern(int __filler) : base(0) {
    }
    [ExcludeFromCodeCoverage]
    protected PyMaybeStarPattern(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    [ExcludeFromCodeCoverage]
    protected PyMaybeStarPattern(Sequence<PlainAtom> text) : base(text) {
    }
    [ExcludeFromCodeCoverage]
    protected PyMaybeStarPattern(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
    [ExcludeFromCodeCoverage]
    protected PyMaybeStarPattern(PlainAtom node) : base(node) {
    }
}
/// <summary>
/// Node with two required children: a PyKeyword in slot 0 and a PyCapturePattern in slot 1.
/// </summary>
public class PyAsPatternCaptureTarget : PyCompound {
    public readonly PyKeyword As;
    public readonly PyCapturePattern CapturePattern;
    public const string NodeName = "AsPatternCaptureTarget";
    private static PyAsPatternCaptureTarget.Factory386? factory;
    private const long uniqueKey = 638309936253252400L;
    /// <summary>
    /// The name comes from the capture pattern, not from the keyword.
    /// </summary>
    public override string GetName() {
        return this.CapturePattern.GetName();
    }
    [ExcludeFromCodeCoverage]
    internal PyAsPatternCaptureTarget(PyKeyword @as, PyCapturePattern capturePattern) : this(MemberValidation(@as, capturePattern)? @as : null, capturePattern, default) {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyKeyword @as, PyCapturePattern capturePattern) {
        string? error = default;
        if (@as is null) {
            error = "As";
        }
        else if (capturePattern is null) {
            error = "CapturePattern";
        }
        if (error is not null) {
            throw new System.ArgumentNullException(error, "PyAsPatternCaptureTarget must not contain null members.");
        }
        return true;
    }
    [ExcludeFromCodeCoverage]
    protected PyAsPatternCaptureTarget(PyKeyword @as, PyCapturePattern capturePattern, int __filler) : base(0) {
        this.As = @as;
        this.CapturePattern = capturePattern;
    }
    [ExcludeFromCodeCoverage]
    internal PyAsPatternCaptureTarget(PyKeyword @as, PyCapturePattern capturePattern, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@as, capturePattern)? @as : null, capturePattern) {
    }
    [ExcludeFromCodeCoverage]
    protected PyAsPatternCaptureTarget(ref LocationInfo locationInfo, PyKeyword @as, PyCapturePattern capturePattern) : base(ref locationInfo, false) {
        this.As = @as;
        this.CapturePattern = capturePattern;
    }
    [ExcludeFromCodeCoverage]
    protected PyAsPatternCaptureTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    [ExcludeFromCodeCoverage]
    protected internal PyAsPatternCaptureTarget(Sequence<PlainAtom> text) : base(text) {
    }
    [ExcludeFromCodeCoverage]
    protected internal PyAsPatternCaptureTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
    [ExcludeFromCodeCoverage]
    protected PyAsPatternCaptureTarget(PlainAtom node) : base(node) {
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.AsPatternCaptureTarget;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) {
            return slot.Fill(this.As);
        }
        if (index == 1) {
            return slot.Fill(this.CapturePattern);
        }
        throw new System.ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;
    [ExcludeFromCodeCoverage]
    public static Factory<PyAsPatternCaptureTarget, Builder> Factory {
        get {
            return factory ?? (factory = new Factory386());
        }
    }
    [ExcludeFromCodeCoverage]
    public PyAsPatternCaptureTarget Copy(PyCapturePattern? capturePattern = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
        var result = PyEmit.Instance.CreateAsPatternCaptureTarget(this.As, capturePattern ?? this.CapturePattern);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Unlike Copy, both children pass through the replacer.
        return PyEmit.Instance.CreateAsPatternCaptureTarget(ctx.Apply(this.As), ctx.Apply(this.CapturePattern));
    }
    [ExcludeFromCodeCoverage]
    private class Factory386 : Factory<PyAsPatternCaptureTarget, Builder> {
        protected override PyAsPatternCaptureTarget CreateErrorNode(ref LocationInfo location) {
            return new PyAsPatternCaptureTarget(ref location);
        }
        protected override PyAsPatternCaptureTarget CreateErrorNode(Sequence<PlainAtom> text) {
            return new PyAsPatternCaptureTarget(text);
        }
        public override Builder CreateBuilder(PyAsPatternCaptureTarget node) {
            return new Builder(node);
        }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyAsPatternCaptureTarget> {
        public override long Key => uniqueKey;
        protected override void WriteChildren(PyAsPatternCaptureTarget node, SerializerContext ctx) {
            // Writes As first and CapturePattern second; CreateObject must read them in the same
            // order.
            ctx.Write(node.As);
            ctx.Write(node.CapturePattern);
        }
        protected override PyAsPatternCaptureTarget CreateObject(SerializerContext ctx) {
            // The two reads follow the written order and go to the non-validating constructor.
            return new PyAsPatternCaptureTarget(
                (PyKeyword)ctx.Read()!,
                (PyCapturePattern)ctx.Read()!,
                default
            );
        }
    }
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyAsPatternCaptureTarget> {
        private BaseBuilder.Member<PyCapturePattern> capturePattern;
        public Builder(PyAsPatternCaptureTarget? origin = null) : base(origin) {
            if (origin is not null) {
                this.capturePattern.Value = origin.CapturePattern;
            }
        }
        public override int TypeId => PyConstants.AsPatternCaptureTarget;
        public PyCapturePattern CapturePattern {
            get {
                return this.capturePattern.Value;
            }
            set {
                // Null is rejected before the value is stored.
                this.capturePattern.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "CapturePattern value can't be null."), this);
            }
        }
        public TBuilder GetCapturePatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyCapturePattern where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            // The member is passed by reference so the obtained child builder is kept in this
            // builder's field.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyCapturePattern, TNode,  TBuilder>(factory, ref this.capturePattern);
        }
        public void SetCapturePatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyCapturePattern {
            this.capturePattern.SetBuilder(builder, this);
        }
        public MemberProxy<global::Snowflake.SnowConvert.Python.AST.PyCapturePattern> GetCapturePatternSlot() {
            // The proxy works on the builder's own capturePattern field through the returned
            // reference.
            return CreateMemberProxy(this, Member);
            static ref BaseBuilder.Member<global::Snowflake.SnowConvert.Python.AST.PyCapturePattern> Member(Builder builder) {
                return ref builder.capturePattern;
            }
        }
        /// <summary>
        /// With an origin, Copy keeps the origin's keyword; without one, only the capture pattern
        /// and this builder's Comments are passed, and a null-argument failure becomes a
        /// missing-member exception.
        /// </summary>
        protected override PyAsPatternCaptureTarget BuildImpl() {
            if (this.Origin is not null) {
                return this.Origin.Copy(this.capturePattern.GetValue(),  this.CopyTrackerToken);
            }
            try {
                return PyEmit.Instance.AsPatternCaptureTarget(this.capturePattern.GetValue()!, this.Comments);
            } catch (System.ArgumentNullException e) {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
/// <summary>
/// Node holding one Sequence&lt;PyName, PyDot&gt;, the only child, kept whole in slot 0.
/// </summary>
public class PyAttr : PyCompound {
    public readonly Sequence<PyName,  PyDot> Names;
    public const string NodeName = "Attr";
    private static PyAttr.Factory387? factory;
    private const long uniqueKey = 638309936253253240L;
    /// <summary>
    /// Uses the first element's name; an empty sequence gives null.
    /// </summary>
    public override string? GetName() {
        return this.Names.FirstOrDefault()?.GetName();
    }
    [ExcludeFromCodeCoverage]
    internal PyAttr(Sequence<PyName,  PyDot> names) : this(MemberValidation(names)? names : null, default) {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<PyName,  PyDot> names) {
        string? error = default;
        // Only the sequence reference is checked; an empty sequence passes.
        if (names is null) {
            error = "Names";
        }
        if (error is not null) {
            throw new System.ArgumentNullException(error, "PyAttr must not contain null members.");
        }
        return true;
    }
    [ExcludeFromCodeCoverage]
    protected PyAttr(Sequence<PyName,  PyDot> names, int __filler) : base(0) {
        this.Names = names;
    }
    [ExcludeFromCodeCoverage]
    internal PyAttr(Sequence<PyName,  PyDot> names, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(names)? names : null) {
    }
    [ExcludeFromCodeCoverage]
    protected PyAttr(ref LocationInfo locationInfo, Sequence<PyName,  PyDot> names) : base(ref locationInfo, false) {
        this.Names = names;
    }
    [ExcludeFromCodeCoverage]
    protected PyAttr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    [ExcludeFromCodeCoverage]
    protected internal PyAttr(Sequence<PlainAtom> text) : base(text) {
    }
    [ExcludeFromCodeCoverage]
    protected internal PyAttr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
    [ExcludeFromCodeCoverage]
    protected PyAttr(PlainAtom node) : base(node) {
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.Attr;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) {
            // The sequence fills the slot itself, so the whole list occupies one slot.
            return this.Names.Fill(ref slot);
        }
        throw new System.ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;
    [ExcludeFromCodeCoverage]
    public static Factory<PyAttr, Builder> Factory {
        get {
            return factory ?? (factory = new Factory387());
        }
    }
    [ExcludeFromCodeCoverage]
    public PyAttr Copy(Sequence<PyName,  PyDot>? names = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
        var result = PyEmit.Instance.CreateAttr(names ?? this.Names);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // The whole sequence is handed to ctx.Apply as one child.
        return PyEmit.Instance.CreateAttr(ctx.Apply(this.Names));
    }
    [ExcludeFromCodeCoverage]
    private class Factory387 : Factory<PyAttr, Builder> {
        protected override PyAttr CreateErrorNode(ref LocationInfo location) {
            return new PyAttr(ref location);
        }
        protected override PyAttr CreateErrorNode(Sequence<PlainAtom> text) {
            return new PyAttr(text);
        }
        public override Builder CreateBuilder(PyAttr node) {
            return new Builder(node);
        }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyAttr> {
        public override long Key => uniqueKey;
        protected override void WriteChildren(PyAttr node, SerializerContext ctx) {
            // SequenceExt.Serialize here and Sequence.Read in CreateObject must stay paired so the
            // sequence round-trips.
            SequenceExt.Serialize(node.Names, ctx);
        }
        protected override PyAttr CreateObject(SerializerContext ctx) {
            return new PyAttr(
                Sequence<PyName,  PyDot>.Read(ctx),
                default
            );
        }
    }
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyAttr> {
        private Sequence<PyName,  PyDot> names;
        private SequenceBuilder<PyName,  PyDot>? namesBuilder;
        public Builder(PyAttr? origin = null) : base(origin) {
            if (origin is not null) {
                this.names = origin.Names;
            }
        }
        public override int TypeId => PyConstants.Attr;
        public SequenceBuilder<PyName,  PyDot> NamesBuilder {
            get {
                // On first access the sequence builder starts from the current names, so edits
                // extend or change that sequence.
                return this.namesBuilder ?? (this.namesBuilder = this.CreateSequenceBuilder(this.names));
            }
        }
        public Sequence<PyName,  PyDot> Names {
            get {
                return this.names;
            }
            // Replacing the sequence drops any sequence builder; for example, after editing
            // NamesBuilder and then assigning Names = s, BuildImpl uses s and the edits are lost.
            set {
                this.names = value;
                this.SetModified();
                this.namesBuilder = null;
            }
        }
        protected override PyAttr BuildImpl() {
            if (this.Origin is not null) {
                // Takes the built sequence when a sequence builder exists, otherwise the stored
                // one, and lets Copy fall back to the origin's names if both are null.
                return this.Origin.Copy(this.namesBuilder?.Build() ?? this.names,  this.CopyTrackerToken);
            }
            try {
                // The null-forgiving operator only quiets the compiler; an ArgumentNullException
                // from PyEmit.Attr is rethrown as the builder's missing-member exception.
                return PyEmit.Instance.Attr(this.namesBuilder?.Build() ?? this.names!);
            } catch (System.ArgumentNullException e) {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
