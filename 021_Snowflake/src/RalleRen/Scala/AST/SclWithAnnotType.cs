/*
 * Represents a Scala with keyword followed by an annotated type as an immutable node with two
 * children, With and AnnotType, which GetSlot exposes at indexes 0 and 1. Checked constructors
 * reject null children, while the serializer reconstructs nodes through the unchecked filler
 * constructor. Copy and Replace create new nodes through SclEmit instead of changing fields. The
 * nested Builder edits only AnnotType. It copies an origin node when there is one, and otherwise
 * asks SclEmit.WithAnnotType for a fresh node carrying the builder's comments.
 */
namespace Snowflake.SnowConvert.Scala.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using SclLocation = Zenletia.Common.AST.LocationInfo;

/// <summary>
/// A <c>with</c> keyword followed by an annotated type.
/// </summary>
public class SclWithAnnotType : SclCompound
{
    public readonly SclKeyword With;
    public readonly SclAnnotType AnnotType;

    public const string NodeName = "WithAnnotType";

    /// <summary>
    /// Cached by the Factory property on its first read and reused afterwards.
    /// </summary>
    private static WithAnnotTypeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 637641093594341039L;

    /// <summary>
    /// Takes the node's name from the annotated type, not from the keyword.
    /// </summary>
    public override string GetName() => AnnotType.GetName();

    [ExcludeFromCodeCoverage]
    internal SclWithAnnotType(SclKeyword @with, SclAnnotType annotType)
        : this(MemberValidation(@with, annotType) ? @with : null, annotType, 0)
    {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclKeyword @with, SclAnnotType annotType)
    {
        // With is checked before AnnotType, so when both are null the exception names "With".
        string missing = @with is null ? "With" : annotType is null ? "AnnotType" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "SclWithAnnotType must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SclWithAnnotType(SclKeyword @with, SclAnnotType annotType, int __filler)
        : base(0)
    {
        With = @with;
        AnnotType = annotType;
    }

    /// <summary>
    /// Applies the same null checks, then records the given location with the error flag set to
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclWithAnnotType(SclKeyword @with, SclAnnotType annotType, ref SclLocation locationInfo)
        : this(ref locationInfo, MemberValidation(@with, annotType) ? @with : null, annotType)
    {}

    [ExcludeFromCodeCoverage]
    protected SclWithAnnotType(ref SclLocation locationInfo, SclKeyword @with, SclAnnotType annotType)
        : base(ref locationInfo, false)
    {
        With = @with;
        AnnotType = annotType;
    }

    [ExcludeFromCodeCoverage]
    protected SclWithAnnotType(ref SclLocation locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {}

    /// <summary>
    /// Error-node constructors, used by WithAnnotTypeFactory, that leave With and AnnotType unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclWithAnnotType(Sequence<PlainAtom> text)
        : base(text)
    {}

    [ExcludeFromCodeCoverage]
    protected internal SclWithAnnotType(ref SclLocation locationInfo)
        : base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage]
    protected SclWithAnnotType(PlainAtom node)
        : base(node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.WithAnnotType;

    /// <summary>
    /// Index 0 yields the With keyword as an Atom and 1 yields AnnotType, matching SlotCount of 2.
    /// Any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill((Atom)With);
            case 1:
                return slot.Fill((ICompound)AnnotType);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SclWithAnnotType, Builder> Factory => factory ??= new WithAnnotTypeFactory();

    /// <summary>
    /// The With keyword is always reused, and a null annotType keeps the current one, so Copy
    /// cannot clear it. TrackCopy registers the copy with the given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclWithAnnotType Copy(SclAnnotType annotType = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SclWithAnnotType copy = SclEmit.Instance.CreateWithAnnotType(With, annotType ?? AnnotType);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Both children, the keyword included, pass through the replacer context, unlike Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateWithAnnotType(ctx.Apply<SclKeyword>(With), ctx.Apply<SclAnnotType>(AnnotType));
    }

    [ExcludeFromCodeCoverage]
    private class WithAnnotTypeFactory : Factory<SclWithAnnotType, Builder>
    {
        protected override SclWithAnnotType CreateErrorNode(ref SclLocation location) => new SclWithAnnotType(ref location);

        protected override SclWithAnnotType CreateErrorNode(Sequence<PlainAtom> text) => new SclWithAnnotType(text);

        public override Builder CreateBuilder(SclWithAnnotType node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclWithAnnotType>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order With then AnnotType must match the positional reads in CreateObject.
        /// </summary>
        protected override void WriteChildren(SclWithAnnotType node, SerializerContext ctx)
        {
            ctx.Write<SclKeyword>(node.With);
            ctx.Write<SclAnnotType>(node.AnnotType);
        }

        protected override SclWithAnnotType CreateObject(SerializerContext ctx)
        {
            return new SclWithAnnotType((SclKeyword)ctx.Read(), (SclAnnotType)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Only AnnotType is editable. The keyword comes from the origin node when building from one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclWithAnnotType>
    {
        private BaseBuilder.Member<SclAnnotType> annotType;

        public Builder(SclWithAnnotType origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                annotType.Value = origin.AnnotType;
            }
        }

        public override int TypeId => SclConstants.WithAnnotType;

        public SclAnnotType AnnotType
        {
            get => annotType.Value;
            // Null is rejected, so the member can be replaced but not cleared.
            set => annotType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AnnotType value can't be null."), this);
        }

        public TBuilder GetAnnotTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclAnnotType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclAnnotType, TNode, TBuilder>(factory, ref annotType);
        }

        public SclAnnotType.Builder GetAnnotTypeBuilder() => GetAnnotTypeBuilder<SclAnnotType, SclAnnotType.Builder>(SclAnnotType.Factory);

        public void SetAnnotTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclAnnotType
        {
            annotType.SetBuilder((IAstBuilder<SclAnnotType>)builder, this);
        }

        public MemberProxy<SclAnnotType> GetAnnotTypeSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SclAnnotType>(this, builder => ref builder.annotType);
        }

        /// <summary>
        /// With an origin the result is a Copy that keeps the origin's keyword. Without one,
        /// SclEmit builds the node from the annotated type and comments, and an
        /// ArgumentNullException is rethrown through GetMissingMemberException.
        /// </summary>
        protected override SclWithAnnotType BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(annotType.GetValue(), CopyTrackerToken);
            }

            try
            {
                return SclEmit.Instance.WithAnnotType(annotType.GetValue(), Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
