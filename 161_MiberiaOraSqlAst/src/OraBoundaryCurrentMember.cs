/*
 * Wraps one OraCurrentMember child as an AST node derived from OraPrecedingBoundaryEnd. Callers
 * create well-formed nodes through the validating internal constructors, and the AST machinery
 * reaches the child through GetSlot and SlotCount. Copy and Replace both rebuild the node through
 * OraEmit instead of changing it in place. The nested Serializer writes and reads the single
 * child, and NodeFactory supplies error nodes and builders. Builder holds either a child value or
 * a child builder until BuildImpl creates the node.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast;

public class OraBoundaryCurrentMember : OraPrecedingBoundaryEnd
{
    /// <summary>
    /// Only the non-error constructors assign this field, so error nodes leave it null.
    /// </summary>
    public readonly OraCurrentMember CurrentMember;

    public const string NodeName = "BoundaryCurrentMember";

    private static NodeFactory? factory;
    /// <summary>
    /// This constant is exposed to the serialization framework through Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723780020736L;

    /// <summary>
    /// MemberValidation runs inside the initializer, before the chained constructor. It either
    /// returns true or throws, so the null! branch is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraBoundaryCurrentMember(OraCurrentMember currentMember)
        : this(MemberValidation(currentMember) ? currentMember : null!, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraCurrentMember currentMember)
    {
        string? missing = currentMember is null ? "CurrentMember" : null;
        if (missing != null)
        {
            // The exception's parameter name is the member name "CurrentMember", not the argument
            // name. Builder.BuildImpl turns this exception into its missing-member error.
            throw new ArgumentNullException(missing, "OraBoundaryCurrentMember must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The int parameter is unused and only separates this unchecked overload from the validating
    /// one. The Serializer calls this overload directly, skipping the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraBoundaryCurrentMember(OraCurrentMember currentMember, int __filler)
        : base(0)
    {
        CurrentMember = currentMember;
    }

    /// <summary>
    /// This overload does the same null check as the first constructor and also records the given
    /// source location on the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraBoundaryCurrentMember(OraCurrentMember currentMember, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(currentMember) ? currentMember : null!)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraBoundaryCurrentMember(ref LocationInfo locationInfo, OraCurrentMember currentMember)
        : base(ref locationInfo, false)
    {
        CurrentMember = currentMember;
    }

    /// <summary>
    /// This error-node overload takes the error flag from the caller. The two overloads below
    /// always create error nodes, from raw text or from a location with the flag set to true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraBoundaryCurrentMember(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraBoundaryCurrentMember(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// NodeFactory.CreateErrorNode uses this overload, so CurrentMember stays null on the resulting
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraBoundaryCurrentMember(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraBoundaryCurrentMember(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.BoundaryCurrentMember;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the only valid slot, which matches SlotCount of 1. Any other index throws.
        if (index == 0)
        {
            return slot.Fill(CurrentMember);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// The factory is created on first access and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraBoundaryCurrentMember, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public OraBoundaryCurrentMember Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // The child is copied through its own Copy with the same tracker source, and the wrapper
        // is then rebuilt through OraEmit.
        OraBoundaryCurrentMember copy = OraEmit.Instance.CreateBoundaryCurrentMember(CurrentMember.Copy(trackerTokenSource));
        // The copy is registered against this node only after it has been created.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The child passes through the replacer context first, so a replaced child ends up inside
        // a newly created wrapper.
        return OraEmit.Instance.CreateBoundaryCurrentMember(ctx.Apply<OraCurrentMember>(CurrentMember));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraBoundaryCurrentMember, Builder>
    {
        protected override OraBoundaryCurrentMember CreateErrorNode(ref LocationInfo location)
        {
            return new OraBoundaryCurrentMember(ref location);
        }

        protected override OraBoundaryCurrentMember CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraBoundaryCurrentMember(text);
        }

        public override Builder CreateBuilder(OraBoundaryCurrentMember node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The MEF export lets a composition container discover this class as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraBoundaryCurrentMember>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(OraBoundaryCurrentMember node, SerializerContext ctx)
        {
            ctx.Write<OraCurrentMember>(node.CurrentMember);
        }

        protected override OraBoundaryCurrentMember CreateObject(SerializerContext ctx)
        {
            // This reads back the single child that WriteChildren wrote, using the unvalidated
            // constructor.
            return new OraBoundaryCurrentMember((OraCurrentMember)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraBoundaryCurrentMember>
    {
        /// <summary>
        /// This slot holds either a plain value or a child builder for CurrentMember. BuildImpl
        /// prefers the builder when both are present.
        /// </summary>
        private BaseBuilder.Member<OraCurrentMember> currentMember;

        public Builder(OraBoundaryCurrentMember? origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                // Seeding from origin lets a builder from NodeFactory.CreateBuilder start with the
                // existing node's child.
                currentMember.Value = origin.CurrentMember;
            }
        }

        public override int TypeId => OraConstants.BoundaryCurrentMember;

        public OraCurrentMember CurrentMember
        {
            get => currentMember.Value;
            // A null value is rejected here, at assignment time, rather than later at build time.
            set => currentMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CurrentMember value can't be null."), this);
        }

        public TBuilder GetCurrentMemberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraCurrentMember
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // The slot is passed by ref so GetBuilder can store the builder it obtains directly in
            // this builder's field.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraCurrentMember, TNode, TBuilder>(factory, ref currentMember);
        }

        public void SetCurrentMemberBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraCurrentMember
        {
            currentMember.SetBuilder((IAstBuilder<OraCurrentMember>)builder, this);
        }

        public MemberProxy<OraCurrentMember> GetCurrentMemberSlot()
        {
            // The lambda returns the field by reference, which gives the proxy read and write
            // access to this builder's slot.
            return CreateMemberProxy<Builder, OraCurrentMember>(this, (Builder builder) => ref builder.currentMember);
        }

        protected override OraBoundaryCurrentMember BuildImpl()
        {
            try
            {
                // A pending child builder is built and takes precedence over the stored value.
                // Origin is not consulted here, so this always creates a new node through OraEmit.
                return OraEmit.Instance.BoundaryCurrentMember(currentMember.Builder?.Build() ?? currentMember.Value);
            }
            catch (ArgumentNullException ex)
            {
                // An ArgumentNullException raised while building is rethrown as the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
