/*
 * Declares the abstract SclRefineStat node family and SclRefineStatDcl, a variant that wraps a
 * single SclDcl child. The base class only forwards each constructor form to SclCompound, so a
 * variant can be built as a normal node, as an error node from a location, or from raw text. The
 * variant checks its child on construction and exposes it as its only traversal slot. It copies
 * and replaces itself through SclEmit.Instance, serializes the child through a serializer exported
 * as ISerializerDelegate, and offers a Builder that either copies an origin node or emits a new
 * one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#nullable enable
namespace Snowflake.SnowConvert.Scala.AST;

/// <summary>
/// Base for refinement statement nodes; it adds no fields or behavior beyond its constructor
/// overloads.
/// </summary>
public abstract class SclRefineStat : SclCompound
{
    public new const string NodeName = "RefineStat";

    /// <summary>
    /// The int parameter only distinguishes this overload from the others.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclRefineStat(int __filler) : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclRefineStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclRefineStat(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// The location-only form always marks the node as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclRefineStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclRefineStat(PlainAtom node) : base(node)
    {
    }
}

public class SclRefineStatDcl : SclRefineStat
{
    public new const string NodeName = "RefineStatDcl";
    public readonly SclDcl Dcl;
    private static NodeFactory? factory;
    private const long uniqueKey = 637666242823850877L;

    /// <summary>
    /// MemberValidation throws ArgumentNullException when dcl is null and otherwise returns true,
    /// so dcl reaches the filler constructor unchanged. The check runs in the initializer because
    /// no statement may come before this(...).
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclRefineStatDcl(SclDcl dcl) : this(MemberValidation(dcl) ? dcl : null!, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclDcl dcl)
    {
        string? missing = dcl is null ? "Dcl" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "SclRefineStatDcl must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SclRefineStatDcl(SclDcl dcl, int __filler) : base(0)
    {
        Dcl = dcl;
    }

    [ExcludeFromCodeCoverage]
    internal SclRefineStatDcl(SclDcl dcl, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dcl) ? dcl : null!)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclRefineStatDcl(ref LocationInfo locationInfo, SclDcl dcl) : base(ref locationInfo, false)
    {
        Dcl = dcl;
    }

    /// <summary>
    /// The error and raw-text forms leave Dcl null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclRefineStatDcl(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        Dcl = null!;
    }

    [ExcludeFromCodeCoverage]
    protected internal SclRefineStatDcl(Sequence<PlainAtom> text) : base(text)
    {
        Dcl = null!;
    }

    [ExcludeFromCodeCoverage]
    protected internal SclRefineStatDcl(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        Dcl = null!;
    }

    [ExcludeFromCodeCoverage]
    protected SclRefineStatDcl(PlainAtom node) : base(node)
    {
        Dcl = null!;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.RefineStatDcl;

    /// <summary>
    /// Dcl is the only slot, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            return slot.Fill((ICompound)Dcl);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Factory<SclRefineStatDcl, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public SclRefineStatDcl Copy(SclDcl? dcl = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // A null dcl argument keeps the current child; TrackCopy then records the new node against
        // trackerTokenSource.
        SclRefineStatDcl copy = SclEmit.Instance.CreateRefineStatDcl(dcl ?? Dcl);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateRefineStatDcl(ctx.Apply<SclDcl>(Dcl));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SclRefineStatDcl, Builder>
    {
        protected override SclRefineStatDcl CreateErrorNode(ref LocationInfo location)
        {
            return new SclRefineStatDcl(ref location);
        }

        protected override SclRefineStatDcl CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclRefineStatDcl(text);
        }

        public override Builder CreateBuilder(SclRefineStatDcl node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclRefineStatDcl>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The single child is written here and read back in CreateObject through the filler
        /// constructor, which skips validation.
        /// </summary>
        protected override void WriteChildren(SclRefineStatDcl node, SerializerContext ctx)
        {
            ctx.Write<SclDcl>(node.Dcl);
        }

        protected override SclRefineStatDcl CreateObject(SerializerContext ctx)
        {
            return new SclRefineStatDcl((SclDcl)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclRefineStatDcl>
    {
        private BaseBuilder.Member<SclDcl> dcl;

        public Builder(SclRefineStatDcl? origin = null) : base(origin)
        {
            if (origin is not null)
            {
                dcl.Value = origin.Dcl;
            }
        }

        public override int TypeId => SclConstants.RefineStatDcl;

        public SclDcl Dcl
        {
            get => dcl.Value;
            // Null is rejected at assignment instead of at build time.
            set => dcl.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Dcl value can't be null."), this);
        }

        public TBuilder GetDclBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclDcl where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclDcl, TNode, TBuilder>(factory, ref dcl);
        }

        public void SetDclBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclDcl
        {
            dcl.SetBuilder((IAstBuilder<SclDcl>)builder, this);
        }

        public MemberProxy<SclDcl> GetDclSlot()
        {
            // The static ref accessor lets the proxy read and write this builder's own dcl field
            // rather than a copy of it.
            return BaseBuilder.CreateMemberProxy<Builder, SclDcl>(this, static builder => ref builder.dcl);
        }

        /// <summary>
        /// With an origin, the node is copied using the current Dcl value and tracked by
        /// CopyTrackerToken. Otherwise a new node is emitted, and an ArgumentNullException for a
        /// missing Dcl becomes the missing-member exception.
        /// </summary>
        protected override SclRefineStatDcl BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(dcl.GetValue(), CopyTrackerToken);
            }
            try
            {
                return SclEmit.Instance.RefineStatDcl(dcl.GetValue());
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
