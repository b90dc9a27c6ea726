/*
 * Holds an AST node with four optional children (priority, memcompress, distribute and duplicate)
 * in readonly fields and exposes them by position through GetSlot, in the order 0 to 3. New nodes
 * are made by OraEmit through Copy, Replace or Builder.BuildImpl, while NodeFactory supplies error
 * nodes and builders for the static Factory. Serializer writes the four children in that same
 * order and CreateObject reads them back in it, so the slot order, WriteChildren and CreateObject
 * must change together. Builder keeps each child either as a value or as a nested builder, and the
 * nested builder's result wins when building.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
public class OraInmemoryAttributesOptions : OraCompound
{
    /// <summary>
    /// Each child is wrapped in Option and may be absent; the Builder constructor copies only those
    /// whose HasValue is true.
    /// </summary>
    public readonly Option<OraInmemoryPriority> Priority;
    public readonly Option<OraInmemoryMemcompress> Memcompress;
    public readonly Option<OraInmemoryDistribute> Distribute;
    public readonly Option<OraInmemoryDuplicate> Duplicate;

    public const string NodeName = "InmemoryAttributesOptions";
    /// <summary>
    /// Created by the Factory property on first access and reused on every later access.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key, so changing it changes the key this type's serializer reports.
    /// </summary>
    private const long uniqueKey = 639276723778724473L;

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation()
    {
        string param = null;
        if (param != null)
            throw new ArgumentNullException(param, "OraInmemoryAttributesOptions must not contain null members.");

        return true;
    }

    /// <summary>
    /// Passes a 0 filler so overload resolution picks the constructor that calls base(0), which
    /// carries no location info.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraInmemoryAttributesOptions(Option<OraInmemoryPriority> priority, Option<OraInmemoryMemcompress> memcompress, Option<OraInmemoryDistribute> distribute, Option<OraInmemoryDuplicate> duplicate) : this(MemberValidation() ? priority : default, memcompress, distribute, duplicate, 0) { }

    /// <summary>
    /// Forwards to the location-taking constructor, which gives the base a false error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraInmemoryAttributesOptions(Option<OraInmemoryPriority> priority, Option<OraInmemoryMemcompress> memcompress, Option<OraInmemoryDistribute> distribute, Option<OraInmemoryDuplicate> duplicate, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? priority : default, memcompress, distribute, duplicate) { }

    /// <summary>
    /// The __filler parameter is never read; it gives this overload a signature distinct from the
    /// internal four-argument constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraInmemoryAttributesOptions(Option<OraInmemoryPriority> priority, Option<OraInmemoryMemcompress> memcompress, Option<OraInmemoryDistribute> distribute, Option<OraInmemoryDuplicate> duplicate
, int __filler) : base(0)
    {
        this.Priority = priority;
        this.Memcompress = memcompress;
        this.Distribute = distribute;
        this.Duplicate = duplicate;
    }

    /// <summary>
    /// Passes false as the error flag to the base, so a node built here is a regular node that
    /// keeps its source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraInmemoryAttributesOptions(ref LocationInfo locationInfo, Option<OraInmemoryPriority> priority, Option<OraInmemoryMemcompress> memcompress, Option<OraInmemoryDistribute> distribute, Option<OraInmemoryDuplicate> duplicate
) : base(ref locationInfo, false)
    {
        this.Priority = priority;
        this.Memcompress = memcompress;
        this.Distribute = distribute;
        this.Duplicate = duplicate;
    }

    [ExcludeFromCodeCoverage]
    protected OraInmemoryAttributesOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Builds an error node from raw text; NodeFactory calls it when it has text instead of a
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraInmemoryAttributesOptions(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Passes true as the error flag; NodeFactory uses this for error nodes, and all four children
    /// stay at their default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraInmemoryAttributesOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraInmemoryAttributesOptions(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.InmemoryAttributesOptions; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index order here must match SlotCount and the serializer's write and read order; any
        // index outside 0 to 3 throws ArgumentException.
        switch (index)
        {
            case 0:
                return this.Priority.Fill(ref slot);
            case 1:
                return this.Memcompress.Fill(ref slot);
            case 2:
                return this.Distribute.Fill(ref slot);
            case 3:
                return this.Duplicate.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return (4); } }

    [ExcludeFromCodeCoverage]
    public static Factory<OraInmemoryAttributesOptions, OraInmemoryAttributesOptions.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Each argument is a nullable Option: null keeps this node's member, while a supplied Option,
    /// even an empty one, replaces it. For example, Copy(distribute: d) yields a node with this
    /// node's Priority, Memcompress and Duplicate plus d. The result comes from OraEmit rather than
    /// a constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraInmemoryAttributesOptions Copy(
        Option<OraInmemoryPriority>? priority = null,
        Option<OraInmemoryMemcompress>? memcompress = null,
        Option<OraInmemoryDistribute>? distribute = null,
        Option<OraInmemoryDuplicate>? duplicate = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = OraEmit.Instance.CreateInmemoryAttributesOptions(
            priority.HasValue ? priority.Value : this.Priority,
            memcompress.HasValue ? memcompress.Value : this.Memcompress,
            distribute.HasValue ? distribute.Value : this.Distribute,
            duplicate.HasValue ? duplicate.Value : this.Duplicate);
        // TrackCopy runs only after the new node exists so it can link result to this node;
        // trackerTokenSource defaults to null.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Runs the replacer context over each of the four children in slot order and emits a fresh
    /// node from the results, leaving this node unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateInmemoryAttributesOptions(
            ctx.Apply<OraInmemoryPriority>(this.Priority),
            ctx.Apply<OraInmemoryMemcompress>(this.Memcompress),
            ctx.Apply<OraInmemoryDistribute>(this.Distribute),
            ctx.Apply<OraInmemoryDuplicate>(this.Duplicate));
    }

    /// <summary>
    /// Gives the static Factory its error nodes and builders; the location form of CreateErrorNode
    /// sets the error flag, and the other form builds from raw text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraInmemoryAttributesOptions, OraInmemoryAttributesOptions.Builder>
    {
        protected override OraInmemoryAttributesOptions CreateErrorNode(ref LocationInfo location)
        {
            return new OraInmemoryAttributesOptions(ref location);
        }
        protected override OraInmemoryAttributesOptions CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraInmemoryAttributesOptions(text);
        }
        public override OraInmemoryAttributesOptions.Builder CreateBuilder(OraInmemoryAttributesOptions node)
        {
            return new OraInmemoryAttributesOptions.Builder(node);
        }
    }

    /// <summary>
    /// The MEF Export attribute makes this class discoverable as an ISerializerDelegate, so
    /// composition can find it without explicit registration.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraInmemoryAttributesOptions>
    {
        public override long Key { get { return OraInmemoryAttributesOptions.uniqueKey; } }

        /// <summary>
        /// Writes children in slot order; CreateObject reads them back in exactly this order, so
        /// the two must stay in step.
        /// </summary>
        protected override void WriteChildren(OraInmemoryAttributesOptions node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            node.Priority.Serialize(ctx);
            node.Memcompress.Serialize(ctx);
            node.Distribute.Serialize(ctx);
            node.Duplicate.Serialize(ctx);
        }

        /// <summary>
        /// Rebuilds through the filler constructor, so a deserialized node carries no location
        /// info.
        /// </summary>
        protected override OraInmemoryAttributesOptions CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new OraInmemoryAttributesOptions(
                Zenletia.Common.AST.Option<OraInmemoryPriority>.Read(ctx),
                Zenletia.Common.AST.Option<OraInmemoryMemcompress>.Read(ctx),
                Zenletia.Common.AST.Option<OraInmemoryDistribute>.Read(ctx),
                Zenletia.Common.AST.Option<OraInmemoryDuplicate>.Read(ctx),
                0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraInmemoryAttributesOptions>
    {
        /// <summary>
        /// Each Member holds a plain value or a nested builder for that child; BuildImpl prefers
        /// the nested builder's result.
        /// </summary>
        private BaseBuilder.Member<OraInmemoryPriority> priority;
        private BaseBuilder.Member<OraInmemoryMemcompress> memcompress;
        private BaseBuilder.Member<OraInmemoryDistribute> distribute;
        private BaseBuilder.Member<OraInmemoryDuplicate> duplicate;

        public Builder(OraInmemoryAttributesOptions origin = null) : base(origin)
        {
            // A null origin starts an empty builder; otherwise only children present on the origin
            // are copied in, and absent ones keep the Member default.
            if (origin != null)
            {
                if (origin.Priority.HasValue) this.priority.Value = origin.Priority.Value;
                if (origin.Memcompress.HasValue) this.memcompress.Value = origin.Memcompress.Value;
                if (origin.Distribute.HasValue) this.distribute.Value = origin.Distribute.Value;
                if (origin.Duplicate.HasValue) this.duplicate.Value = origin.Duplicate.Value;
            }
        }

        public override int TypeId { get { return OraConstants.InmemoryAttributesOptions; } }

        public OraInmemoryPriority Priority
        {
            get { return this.priority.Value; }
            set { this.priority.SetValue(value, this); }
        }

        public TBuilder GetPriorityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraInmemoryPriority
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Calls GetBuilder through the IBaseBuilder interface and passes the field by ref, so
            // the nested builder is stored in or reused from the field itself.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraInmemoryPriority, TNode, TBuilder>(factory, ref this.priority);
        }

        public void SetPriorityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraInmemoryPriority
        {
            this.priority.SetBuilder(builder, this);
        }

        public MemberProxy<OraInmemoryPriority> GetPrioritySlot()
        {
            // The ref-returning lambda lets the proxy reach this builder's priority field in
            // place.
            return CreateMemberProxy(this, (b) => ref b.priority);
        }

        public OraInmemoryMemcompress Memcompress
        {
            get { return this.memcompress.Value; }
            set { this.memcompress.SetValue(value, this); }
        }

        public TBuilder GetMemcompressBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraInmemoryMemcompress
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraInmemoryMemcompress, TNode, TBuilder>(factory, ref this.memcompress);
        }

        public OraInmemoryMemcompress.Builder GetMemcompressBuilder()
        {
            // Uses the child type's own static Factory as the builder factory, giving the generic
            // overload a fixed node and builder type.
            return this.GetMemcompressBuilder<OraInmemoryMemcompress, OraInmemoryMemcompress.Builder>(OraInmemoryMemcompress.Factory);
        }

        public void SetMemcompressBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraInmemoryMemcompress
        {
            this.memcompress.SetBuilder(builder, this);
        }

        public MemberProxy<OraInmemoryMemcompress> GetMemcompressSlot()
        {
            return CreateMemberProxy(this, (b) => ref b.memcompress);
        }

        public OraInmemoryDistribute Distribute
        {
            get { return this.distribute.Value; }
            set { this.distribute.SetValue(value, this); }
        }

        public TBuilder GetDistributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraInmemoryDistribute
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraInmemoryDistribute, TNode, TBuilder>(factory, ref this.distribute);
        }

        public void SetDistributeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraInmemoryDistribute
        {
            this.distribute.SetBuilder(builder, this);
        }

        public MemberProxy<OraInmemoryDistribute> GetDistributeSlot()
        {
            return CreateMemberProxy(this, (b) => ref b.distribute);
        }

        public OraInmemoryDuplicate Duplicate
        {
            get { return this.duplicate.Value; }
            set { this.duplicate.SetValue(value, this); }
        }

        public TBuilder GetDuplicateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraInmemoryDuplicate
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraInmemoryDuplicate, TNode, TBuilder>(factory, ref this.duplicate);
        }

        public OraInmemoryDuplicate.Builder GetDuplicateBuilder()
        {
            // Like GetMemcompressBuilder, fixes the node and builder types by using
            // OraInmemoryDuplicate.Factory.
            return this.GetDuplicateBuilder<OraInmemoryDuplicate, OraInmemoryDuplicate.Builder>(OraInmemoryDuplicate.Factory);
        }

        public void SetDuplicateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraInmemoryDuplicate
        {
            this.duplicate.SetBuilder(builder, this);
        }

        public MemberProxy<OraInmemoryDuplicate> GetDuplicateSlot()
        {
            return CreateMemberProxy(this, (b) => ref b.duplicate);
        }

        protected override OraInmemoryAttributesOptions BuildImpl()
        {
            // With an origin, every child is passed to Copy wrapped in Option.New, so Copy's
            // null-means-keep rule never applies and each child takes the builder's current state.
            // A nested builder's Build result wins, and the stored Value is used only when there
            // is no builder or Build returns null.
            if (this.Origin != null)
                return this.Origin.Copy(
                    priority: Option.New<OraInmemoryPriority>(this.priority.Builder?.Build() ?? this.priority.Value),
                    memcompress: Option.New<OraInmemoryMemcompress>(this.memcompress.Builder?.Build() ?? this.memcompress.Value),
                    distribute: Option.New<OraInmemoryDistribute>(this.distribute.Builder?.Build() ?? this.distribute.Value),
                    duplicate: Option.New<OraInmemoryDuplicate>(this.duplicate.Builder?.Build() ?? this.duplicate.Value),
                    trackerTokenSource: this.CopyTrackerToken);
            // Without an origin, the node comes from OraEmit.InmemoryAttributesOptions, and any
            // ArgumentNullException it throws is turned into this builder's missing-member
            // exception.
            try
            {
                return OraEmit.Instance.InmemoryAttributesOptions(
                    this.priority.Builder?.Build() ?? this.priority.Value,
                    this.memcompress.Builder?.Build() ?? this.memcompress.Value,
                    this.distribute.Builder?.Build() ?? this.distribute.Value,
                    this.duplicate.Builder?.Build() ?? this.duplicate.Value);
            }
            catch (ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
        }
    }

}
}
