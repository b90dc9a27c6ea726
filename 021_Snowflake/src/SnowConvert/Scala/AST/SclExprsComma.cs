/*
 * Models a Scala expression list followed by a comma as an immutable tree node with two required
 * members, Exprs and Comma. The public constructors reject null for either member before
 * assignment, while the protected overloads used by the serializer and by error paths skip that
 * check. The nested Builder tracks only Exprs. It builds either by copying its origin, which keeps
 * the origin's comma, or through SclEmit, and Copy and Replace also create new nodes through
 * SclEmit. Slot order, serialization order and deserialization order all put Exprs before Comma.
 */
namespace Snowflake.SnowConvert.Scala.AST;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

/// <summary>
/// Scala Tree node that represents ExprsComma expression.
/// </summary>
public class SclExprsComma : SclCompound
{
    public const string NodeName = "ExprsComma";
    public readonly SclExprs Exprs;
    public readonly SclPunctuator Comma;
    /// <summary>
    /// Cached by the Factory property on first access.
    /// </summary>
    static Factory<SclExprsComma, Builder> factory;


    /// <summary>
    /// Validation runs inside the this(...) arguments, so a null member throws before any field is
    /// set; the 0 selects the unvalidated overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclExprsComma(SclExprs exprs, SclPunctuator comma)
        : this(MemberValidation(exprs, comma) ? exprs : default, comma, 0) { }

    /// <summary>
    /// Checks exprs before comma, so when both are null the exception names Exprs; it returns true
    /// only so it fits a conditional expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclExprs exprs, SclPunctuator comma)
    {
        var parameterNotNull =
        exprs == null ? nameof(Exprs) :
        comma == null ? nameof(Comma) :
        default;
        if (parameterNotNull != default)
        {
            throw new System.ArgumentNullException(parameterNotNull, "SclExprsComma must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The int parameter only separates this unchecked overload from the internal one; the
    /// serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclExprsComma(SclExprs exprs, SclPunctuator comma, int __filler)
        : base(0)
    {
        Exprs = exprs;
        Comma = comma;
    }

    /// <summary>
    /// Validates like the plain constructor and also passes the source location to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclExprsComma(SclExprs exprs, SclPunctuator comma, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(exprs, comma) ? exprs : default, comma) { }

    [ExcludeFromCodeCoverage]
    protected SclExprsComma(ref LocationInfo locationInfo, SclExprs exprs, SclPunctuator comma)
        : base(ref locationInfo, false)
    {
        Exprs = exprs;
        Comma = comma;
    }

    [ExcludeFromCodeCoverage]
    protected SclExprsComma(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal SclExprsComma(Sequence<PlainAtom> text)
        : base(text) { }

    /// <summary>
    /// Leaves both members unset and passes true as the error flag; NodeFactory uses it for error
    /// nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclExprsComma(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SclExprsComma(PlainAtom node)
        : base(node) { }

    [ExcludeFromCodeCoverage]
    override protected int AstType
    {
        get
        {
            {
                return SclConstants.ExprsComma;
            }
        }
    }

    /// <summary>
    /// Index 0 is Exprs and index 1 is Comma; any other index throws, which matches a SlotCount of
    /// 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    override protected int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            return slot.Fill(Exprs);
        }
        if (index == 1)
        {
            return slot.Fill(Comma);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    override protected int SlotCount
    {
        get
        {
            {
                return 2;
            }
        }
    }

    /// <summary>
    /// Creates a NodeFactory on first access and reuses it afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public static Factory<SclExprsComma, Builder> Factory
    {

        get
        {
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
    }

    /// <summary>
    /// A null exprs keeps the current Exprs, and the comma is always reused; for example,
    /// Copy(other) pairs other with this node's Comma before the result is passed to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public SclExprsComma Copy(SclExprs exprs = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
        var result = SclEmit.Instance.CreateExprsComma(exprs ?? Exprs, Comma);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Rebuilds the node with ctx.Apply run on both members in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    override protected Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateExprsComma(ctx.Apply(Exprs), ctx.Apply(Comma));
    }

    /// <summary>
    /// Tracks only Exprs; no comma is stored, and BuildImpl passes none to SclEmit.ExprsComma when
    /// there is no origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<SclExprsComma>
    {
        Member<SclExprs> exprs;
        public Builder(SclExprsComma origin = default)
            : base(origin)
        {
            if (origin != null)
            {
                // Exprs is required, so it is copied from the origin unconditionally rather than
                // behind a HasValue check.
                exprs.Value = origin.Exprs;
            }
        }

        override public int TypeId
        {
            get
            {
                return SclConstants.ExprsComma;
            }
        }

        public SclExprs Exprs
        {

            get
            {
                {
                    return exprs.Value;
                }
            }

            set
            {
                {
                    // Rejects null when it is assigned, so a missing Exprs is reported here rather
                    // than when the node is built.
                    exprs.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Exprs value can't be null."), this);
                }
            }
        }

        public TBuilder GetExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclExprs
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        { return GetBuilder(factory, ref exprs); }

        public SclExprs.Builder GetExprsBuilder()
        { return GetExprsBuilder(SclExprs.Factory); }

        public void SetExprsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclExprs
        { exprs.SetBuilder(builder, this); }

        public MemberProxy<SclExprs> GetExprsSlot()
        {
            {
                return CreateMemberProxy<SclExprsComma.Builder, SclExprs>(this, _=> ref _.exprs);
            }
        }
        /// <summary>
        /// A pending Exprs builder takes precedence over a set value. With an origin the node is
        /// copied and keeps its comma; otherwise it is emitted with the builder's Comments, and an
        /// ArgumentNullException is rethrown through GetMissingMemberException.
        /// </summary>
        protected override SclExprsComma BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(exprs.Builder?.Build() ?? exprs.Value, CopyTrackerToken);
            }

            try
            {
                return SclEmit.Instance.ExprsComma(exprs.Builder?.Build() ?? exprs.Value, Comments);
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SclExprsComma, Builder>
    {
        protected override SclExprsComma CreateErrorNode(ref LocationInfo location)
        {
            return new SclExprsComma(ref location);
        }

        protected override SclExprsComma CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclExprsComma(text);
        }

        public override Builder CreateBuilder(SclExprsComma node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    new internal class Serializer : CompoundSerializer<SclExprsComma>
    {
        override public long Key
        {
            get
            {
                return uniqueKey;
            }
        }

        override protected void WriteChildren(SclExprsComma node, SerializerContext ctx)
        {
            // Write order must match the read order in CreateObject.
            ctx.Write(node.Exprs);
            ctx.Write(node.Comma);
        }

        override protected SclExprsComma CreateObject(SerializerContext ctx)
        {
            // Uses the unvalidated filler constructor, so deserialized members are not
            // null-checked.
            return new SclExprsComma((SclExprs)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
        }
    }

    private const long uniqueKey = 637679415034377666L;
}
