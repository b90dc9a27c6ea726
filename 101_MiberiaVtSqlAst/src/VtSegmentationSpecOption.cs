/*
 * Wraps a single VtSegmentationSpec child as an SQL compound node and implements the create-table
 * option, create-table property and DDL option interfaces. The internal constructors validate the
 * child and chain to protected constructors that store it. Every constructor also reads the static
 * InitToken. GetSlot exposes the one child, the Serializer writes and reads it, and Copy, Replace
 * and the nested Builder create new nodes through VtEmit instead of changing this one.
 */
namespace Miberia.Vt.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

/// <summary>
/// (Original defined in rewritten grammar)
/// <para>Corresponds to the rewritten grammar rule:</para>
/// <para>SegmentationSpecOption:</para>
/// <para>    SegmentationSpec</para>
/// </summary>
public class VtSegmentationSpecOption : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IVtAst
{
    public readonly VtSegmentationSpec SegmentationSpec;

    /// <summary>
    /// Member validation
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(VtSegmentationSpec segmentationSpec)
    {
        // SegmentationSpec is the only required member; a null value throws ArgumentNullException
        // naming "SegmentationSpec".
        string memberName =
            segmentationSpec is null ? "SegmentationSpec" :
            null;
        if (memberName != null)
          throw new ArgumentNullException(memberName, $"{nameof(VtSegmentationSpecOption)} must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    internal VtSegmentationSpecOption(VtSegmentationSpec segmentationSpec) : this(MemberValidation(segmentationSpec) ? segmentationSpec : default, 0) { }
    [ExcludeFromCodeCoverage]
    protected VtSegmentationSpecOption(VtSegmentationSpec segmentationSpec, int __filler)
        : base(0)
    {
        // Reading the static InitToken makes this class's static field initializers run, and those
        // read VtLanguageServices.InitToken. The value itself is discarded.
        _ = InitToken;
        SegmentationSpec = segmentationSpec;
    }
    [ExcludeFromCodeCoverage]
    internal VtSegmentationSpecOption(VtSegmentationSpec segmentationSpec, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(segmentationSpec) ? segmentationSpec : default) { }
    [ExcludeFromCodeCoverage]
    protected VtSegmentationSpecOption(ref LocationInfo locationInfo, VtSegmentationSpec segmentationSpec)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        this.SegmentationSpec = segmentationSpec;
    }
    /// <summary>
    /// Error-node constructors leave SegmentationSpec null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtSegmentationSpecOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtSegmentationSpecOption(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtSegmentationSpecOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected VtSegmentationSpecOption(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType => VtConstants.SegmentationSpecOption;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // Only index 0 is valid, which matches SlotCount 1; any other index throws.
        switch (index)
        {
            case 0:
                return slot.Fill(this.SegmentationSpec);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    public const string NodeName = "SegmentationSpecOption";

    private static readonly Zenletia.Common.Nil InitToken = VtLanguageServices.InitToken;
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<VtSegmentationSpecOption, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<VtSegmentationSpecOption, Builder>
    {
        protected override VtSegmentationSpecOption CreateErrorNode(ref LocationInfo location) => new VtSegmentationSpecOption(ref location);
        protected override VtSegmentationSpecOption CreateErrorNode(Sequence<PlainAtom> text) => new VtSegmentationSpecOption(text);
        public override Builder CreateBuilder(VtSegmentationSpecOption node) => new Builder(node);
    }
    /// <summary>
    /// Copies this instance. Optionally, the copy can be changed by the supplied parameters.
    /// </summary>
    /// <param name="segmentationSpec">VtSegmentationSpec</param>
    /// <param name="trackerTokenSource">If not null, will be used to pass a ICopyTrackerToken to the
    /// OnPreApply and OnPostApply events of the CopyTracker of the TreeReferenceManager.
    /// </param>
    /// <returns>
    /// A copy of this instance where the supplied (non-null) parameters and their children replace the original ones as children.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public VtSegmentationSpecOption Copy(VtSegmentationSpec segmentationSpec = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // A null argument keeps the current spec, so Copy can replace the child but never clear
        // it.
        var copy = VtEmit.Instance.CreateSegmentationSpecOption(segmentationSpec ?? this.SegmentationSpec);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return
            VtEmit.Instance.CreateSegmentationSpecOption(ctx.Apply<VtSegmentationSpec>(this.SegmentationSpec))
            ;
    }
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => VtLanguageServices.Instance;
    private const long uniqueKey = 639276723730592427;
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<VtSegmentationSpecOption>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(VtSegmentationSpecOption node, SerializerContext ctx)
        {
            // The single child is written here and read back, with a cast, in CreateObject.
            ctx.Write(node.SegmentationSpec);
        }
        /// <summary>
        /// Uses the storing overload (trailing 0), so deserialization skips MemberValidation.
        /// </summary>
        protected override VtSegmentationSpecOption CreateObject(SerializerContext ctx) => new VtSegmentationSpecOption((VtSegmentationSpec)ctx.Read(), 0);
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<VtSegmentationSpecOption>
    {
        public Builder(VtSegmentationSpecOption origin = default)
            : base(origin)
        {
            if (origin != null)
            {
                // Seeds the member from the origin, so a Builder made from an existing node starts
                // with its spec.
                this.segmentationSpec.Value = origin.SegmentationSpec;
            }
        }
        public override int TypeId => VtConstants.SegmentationSpecOption;
        private Member<VtSegmentationSpec> segmentationSpec;
        public VtSegmentationSpec SegmentationSpec
        {
            get => this.segmentationSpec.Value;
            // The setter throws on null before storing anything, so the member keeps its previous
            // value in that case.
            set => this.segmentationSpec.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.SegmentationSpec)} value can't be null."), this);
        }
        public TBuilder GetSegmentationSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : VtSegmentationSpec
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Passing the member field by ref lets the nested builder be kept inside
            // segmentationSpec. BuildImpl then prefers that builder's Build result over the stored
            // Value.
            return this.GetBuilder(factory, ref this.segmentationSpec);
        }
        public void SetSegmentationSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : VtSegmentationSpec
        {
            this.segmentationSpec.SetBuilder(builder, this);
        }

        /// <summary>
        /// The static lambda returns a ref to the builder's member field, so the proxy works on the
        /// member itself rather than on a copy.
        /// </summary>
        public MemberProxy<VtSegmentationSpec> GetSegmentationSpecSlot() => CreateMemberProxy<Builder, VtSegmentationSpec>(this, static builder => ref builder.segmentationSpec);
        protected override VtSegmentationSpecOption BuildImpl()
        {
            // With an origin, the build goes through Copy, so a spec that was never changed stays
            // the origin's. Without an origin, the spec goes to VtEmit. An ArgumentNullException
            // from that call, for example when no spec was ever set, is converted by
            // GetMissingMemberException.
            if (this.Origin != default)
                return this.Origin.Copy(this.segmentationSpec.Builder?.Build() ?? this.segmentationSpec.Value, CopyTrackerToken);
            try
            {
                return VtEmit.Instance.SegmentationSpecOption(this.segmentationSpec.Builder?.Build() ?? this.segmentationSpec.Value);
            }
            catch (ArgumentNullException e)
            {
              throw GetMissingMemberException(e);
            }
        }
    }
}
