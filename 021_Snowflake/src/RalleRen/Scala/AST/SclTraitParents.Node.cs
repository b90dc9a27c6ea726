/*
 * Defines the node for a trait's parent list: one sequence of annotated types with 'with'
 * separators, reached through a single slot. Construction, copying, replacement, serialization and
 * the Builder all pass this one sequence, by way of the SclEmit emitter where a node is created. A
 * null sequence is refused by the validating constructors, while an empty one is allowed. The
 * Builder keeps either a plain sequence or a lazily created sequence builder, and its output takes
 * precedence when the node is built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

// The node members of SclTraitParents (SclTraitParents.cs holds its name helper), written as the
// other nodes of this part are: the annotated types a trait extends, separated by 'with'.
namespace Snowflake.SnowConvert.Scala.AST;

public partial class SclTraitParents
{
    public const string NodeName = "TraitParents";
    private const long uniqueKey = 637638515957462064;
    private static NodeFactory factory;

    /// <summary>
    /// Only null is refused: an empty sequence passes, since MemberValidation checks nothing else.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTraitParents(Sequence<SclAnnotType, SclWith> annotTypes)
        : this(MemberValidation(annotTypes) ? annotTypes : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<SclAnnotType, SclWith> annotTypes)
    {
        // The parameter name reported is NodeName, not a member name.
        if (annotTypes == null)
            throw new System.ArgumentNullException(NodeName, "SclTraitParents must not contain null members.");
        return true;
    }

    /// <summary>Builds the node without validation (the emitter's empty sequence, the serializer).</summary>
    [ExcludeFromCodeCoverage]
    protected internal SclTraitParents(Sequence<SclAnnotType, SclWith> annotTypes, int __filler) : base(0)
    {
        AnnotTypes = annotTypes;
    }

    [ExcludeFromCodeCoverage]
    internal SclTraitParents(Sequence<SclAnnotType, SclWith> annotTypes, ref LocationInfo locationInfo)
        : base(ref locationInfo, false)
    {
        MemberValidation(annotTypes);
        AnnotTypes = annotTypes;
    }

    [ExcludeFromCodeCoverage]
    protected internal SclTraitParents(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal SclTraitParents(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.TraitParents;

    /// <summary>
    /// The whole parent list occupies slot 0; any other index throws, matching SlotCount 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return AnnotTypes.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Factory<SclTraitParents, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// A null sequence keeps AnnotTypes, so Copy() gives a tracked node with the same parents.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTraitParents Copy(Sequence<SclAnnotType, SclWith> annotTypes = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = SclEmit.Instance.CreateTraitParents(annotTypes ?? AnnotTypes);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        => SclEmit.Instance.CreateTraitParents(ctx.Apply(AnnotTypes));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SclTraitParents, Builder>
    {
        protected override SclTraitParents CreateErrorNode(ref LocationInfo location) => new SclTraitParents(ref location);
        protected override SclTraitParents CreateErrorNode(Sequence<PlainAtom> text) => new SclTraitParents(text);
        public override Builder CreateBuilder(SclTraitParents node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclTraitParents>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// CreateObject reads the sequence back through the constructor without validation,
        /// mirroring this single write.
        /// </summary>
        protected override void WriteChildren(SclTraitParents node, SerializerContext ctx)
            => node.AnnotTypes.Serialize(ctx);

        protected override SclTraitParents CreateObject(SerializerContext ctx)
            => new SclTraitParents(Sequence<SclAnnotType, SclWith>.Read(ctx), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclTraitParents>
    {
        /// <summary>
        /// The builder holds either a whole sequence or, once AnnotTypesBuilder is read, a sequence
        /// builder seeded from it; BuildImpl prefers the builder.
        /// </summary>
        private Sequence<SclAnnotType, SclWith> annotTypes;
        private SequenceBuilder<SclAnnotType, SclWith> annotTypesBuilder;

        public Builder(SclTraitParents origin = null) : base(origin)
        {
            // The origin's sequence is taken as it stands; the sequence builder is created only on
            // first use.
            if (origin != null)
                annotTypes = origin.AnnotTypes;
        }

        public override int TypeId => SclConstants.TraitParents;

        /// <summary>
        /// Created on first access from the current annotTypes, so later assignments to AnnotTypes
        /// must come before it is read.
        /// </summary>
        public SequenceBuilder<SclAnnotType, SclWith> AnnotTypesBuilder
            => annotTypesBuilder ??= CreateSequenceBuilder(annotTypes);

        public Sequence<SclAnnotType, SclWith> AnnotTypes
        {
            get => annotTypes;
            set
            {
                // Unlike Id in SclTraitDef, null is not refused here. The sequence builder is
                // dropped so later builder edits start from this value; edits made on it before
                // this assignment are lost.
                annotTypes = value;
                SetModified();
                annotTypesBuilder = null;
            }
        }

        protected override SclTraitParents BuildImpl()
        {
            // With an origin the result is a tracked copy; passing a null sequence keeps the
            // origin's list.
            if (Origin != null)
                return Origin.Copy(annotTypesBuilder?.Build() ?? annotTypes, CopyTrackerToken);
            try
            {
                // Without an origin a null sequence reaches the emitter, and an
                // ArgumentNullException is rethrown through GetMissingMemberException.
                return SclEmit.Instance.TraitParents(annotTypesBuilder?.Build() ?? annotTypes);
            }
            catch (System.ArgumentNullException exc)
            {
                throw GetMissingMemberException(exc);
            }
        }
    }
}
